/*
 * Drives the double-landlord overlay of a card table. It covers a dice throw toward one seat, a
 * head-to-head reveal that gives two players red and blue Dizhu markers, the Dizhumao idle effect
 * at a seat, and a banner clip for each condition state. Awake fills every widget field from a
 * UIRuntimeComponents and then hides the transient nodes, so the public play methods can assume
 * the fields are set. Each play method shows its node, starts Animator clips and DOTween moves,
 * and schedules Timer.DelayCallBack callbacks that hide the node again. diceTween and the
 * endPref/movePref pair are the only state kept between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class DoubleLandlord : DDZMonoBehaviour
    {
        public void InitUi()
        {
            var mViewController = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset() runs before the sequence of CurrentObject() reads, and each field takes
            // exactly one read. Each `as` cast yields null rather than throwing when the object
            // has another type, so a mismatch only surfaces later as a NullReferenceException in
            // InitView or a play method.
            mViewController.Reset();
            m_baHeNodeObj = (mViewController.CurrentObject()) as GameObject;
            m_baheAni = (mViewController.CurrentObject()) as Animator;
            m_maizi_L_Img = (mViewController.CurrentObject()) as GameObject;
            m_maizi_R_Img = (mViewController.CurrentObject()) as GameObject;
            m_userNameBg1 = (mViewController.CurrentObject()) as GameObject;
            m_userNameBg2 = (mViewController.CurrentObject()) as GameObject;
            m_username1= (mViewController.CurrentObject()) as Text;
            m_username2= (mViewController.CurrentObject()) as Text;
            m_redDizhu = (mViewController.CurrentObject()) as RectTransform;
            m_blueDizhu = (mViewController.CurrentObject()) as RectTransform;
            m_conditionNodeObj = (mViewController.CurrentObject()) as GameObject;
            m_doubleLandlordAni = (mViewController.CurrentObject()) as Animator;
            m_TirggerNodeObj = (mViewController.CurrentObject()) as GameObject;
            m_ReachNodeObj = (mViewController.CurrentObject()) as GameObject;
            m_NotReach02_GameObject = (mViewController.CurrentObject()) as GameObject;
            m_JieSuanNode_GameObject = (mViewController.CurrentObject()) as GameObject;
            m_diceNodeObj = (mViewController.CurrentObject()) as GameObject;
            m_end_Left = (mViewController.CurrentObject()) as RectTransform;
            m_end_Right = (mViewController.CurrentObject()) as RectTransform;
            m_end_My = (mViewController.CurrentObject()) as RectTransform;
            m_diceAni = (mViewController.CurrentObject()) as Animator;
            m_leftShouChuAni = (mViewController.CurrentObject()) as Animator;
            m_rightShouChuAni = (mViewController.CurrentObject()) as Animator;
            m_myShouChuAni = (mViewController.CurrentObject()) as Animator;
        }
        void Awake()
        {
            // InitUi must run before InitView, because InitView dereferences fields such as
            // m_baheAni.gameObject that only InitUi fills.
            InitUi();
            InitView();
        }
        public void RegisterEventHandler()
        {
        }
        public void UnRegisterEventHandler()
        {
        }
        void OnEnable()
        {
            // Registration here is mirrored in OnDisable, so each disable/enable cycle removes
            // what the previous enable added before adding it again.
            RegisterEventHandler();
            OnAddListener();
            SetView();
        }
        void OnDisable()
        {
            UnRegisterEventHandler();
            OnRemoveListener();
        }
        private void OnAddListener()
        {
        }
        private void OnRemoveListener()
        {
        }

        // 巴和节点
        public GameObject m_baHeNodeObj;
        // 巴和动画
        public Animator m_baheAni;

        // 左麦子
        public GameObject m_maizi_L_Img;
        // 右麦子
        public GameObject m_maizi_R_Img;
        public GameObject m_userNameBg1;
        public GameObject m_userNameBg2;
        public Text m_username1;
        public Text m_username2;

        // 左红底座
        public RectTransform m_redDizhu;
        // 右蓝底座
        public RectTransform m_blueDizhu;

        // 大地主条件节点
        public GameObject m_conditionNodeObj;
        // 大地主动画
        public Animator m_doubleLandlordAni;
        // 触发地主条件节点
        public GameObject m_TirggerNodeObj;
        // 达到地主条件节点
        public GameObject m_ReachNodeObj;
        // 达到但不是地主
        public GameObject m_NotReach02_GameObject;
        // 结算
        public GameObject m_JieSuanNode_GameObject;

        // 骰子节点
        public GameObject m_diceNodeObj;
        // 左边结束位置
        public RectTransform m_end_Left;
        // 右边结束位置
        public RectTransform m_end_Right;
        // 自己的结束位置
        public RectTransform m_end_My;
        // 骰子动画
        public Animator m_diceAni;
        public Animator m_leftShouChuAni;
        public Animator m_rightShouChuAni;
        public Animator m_myShouChuAni;

        private Tweener staticRotationTweeen;
        private Sequence rotationQuence;
        /// <summary>
        /// Holds the handle returned for the most recent PlayDoubleLandlordAni delay; it is
        /// assigned nowhere else in this class.
        /// </summary>
        public TimeEvent _timeEvent = null;

        /// <summary>
        /// endPref is the instantiated Dizhumao idle effect, kept so SetDizhumaoShow can reuse it
        /// instead of loading again. movePref, when set, is destroyed as soon as endPref is shown.
        /// </summary>
        public Transform movePref = null;
        public Transform endPref = null;
        /// <summary>
        /// The current leg of the dice flight. FlyDice kills it before starting a new leg and
        /// clears it after the final hold.
        /// </summary>
        public Tweener diceTween;


        public string dizhumaoAppearPath = "doublelandlord/DDZ_doubleLandlord_maozi/DDZ_doubleLandlord_Dizhumao_Appear.prefab";
        public string dizhumaoIdlePath = "doublelandlord/DDZ_doubleLandlord_maozi/DDZ_doubleLandlord_Dizhumao_Idle.prefab";



        /// <summary>
        /// Hides everything the play methods switch on, so ResetInitView can return the overlay to
        /// idle. The Dizhu markers and the condition subnodes are left alone because PlayBaHe and
        /// PlayDoubleLandlordAni set them explicitly when they start.
        /// </summary>
        public void InitView()
        {

            GameObjectEx.SetActiveEx(m_baHeNodeObj, false);
            GameObjectEx.SetActiveEx(m_baheAni.gameObject, false);
            GameObjectEx.SetActiveEx(m_userNameBg1.gameObject, false);
            GameObjectEx.SetActiveEx(m_userNameBg2.gameObject, false);
            GameObjectEx.SetActiveEx(m_conditionNodeObj, false);
            GameObjectEx.SetActiveEx(m_diceNodeObj, false);
            GameObjectEx.SetActiveEx(m_leftShouChuAni.gameObject, false);
            GameObjectEx.SetActiveEx(m_rightShouChuAni.gameObject, false);
            GameObjectEx.SetActiveEx(m_myShouChuAni.gameObject, false);
        }

        public void SetView()
        { }
        public void ResetInitView()
        {
            InitView();
        }

        /// <summary>
        /// Picks the end anchor, leg timings and clip for the seat, and shows that seat's ShouChu
        /// animator. It then collects the anchor's child positions as the flight path and hands
        /// them to FlyDice. Any value other than Left or Right falls through to the player's own
        /// seat.
        /// </summary>
        public void PlayDice(DiceEndPos endPos)
        {
            GameObjectEx.SetActiveEx(m_diceNodeObj, true);
            Transform _end = null;
            var _posList = new List<Vector3>();
            List<float> timeList = null;
            string aniName = "";
            if (endPos == DiceEndPos.Left)
            {
                _end = m_end_Left;
                // Five timings cover at most five legs, so the anchor may have up to six children;
                // timeList[k] is the duration of the leg that ends at child k+1.
                timeList = new List<float>() {
                    0.1f,0.233f,0.166f,0.1f,0.7f
                };
                aniName = "L";
                GameObjectEx.SetActiveEx(m_leftShouChuAni.gameObject, true);
                m_leftShouChuAni.Play("shouxianchupai_Ani_R");
            }
            else if (endPos == DiceEndPos.Right)
            {
                _end = m_end_Right;
                aniName = "R";

                timeList = new List<float>() {
                    0.1f,0.233f,0.166f,0.1f,0.7f
                };

                GameObjectEx.SetActiveEx(m_rightShouChuAni.gameObject, true);
                m_rightShouChuAni.Play("shouxianchupai_Ani_L");
            }
            else
            {
                _end = m_end_My;
                aniName = "oneself";
                timeList = new List<float>() {
                    0.066f,0.266f,0.1f,0.166f,0.7f
                };
                GameObjectEx.SetActiveEx(m_myShouChuAni.gameObject, true);
                m_myShouChuAni.Play("shouxianchupai_Ani_R");
            }

            // Path points come from the anchor's children in hierarchy order, so reordering those
            // children changes the flight. An anchor with no children makes _posList[0] throw.
            for (int i = 0; i < _end.childCount; i++)
            {
                _posList.Add(_end.GetChild(i).position);
            }

            // The dice snaps to child 0, and the flight starts at index 1 because that first point
            // is already reached.
            m_diceAni.transform.position = _posList[0];
            FlyDice(_posList, timeList, 1);
            m_diceAni.Play(aniName);
            SoundMgr.Instance.PlayVoice("shuangdizhu_shaizi");
        }

        /// <summary>
        /// Each call tweens the dice from wherever it is to posList[index] in timeList[index - 1]
        /// seconds, and OnComplete starts the next call with index + 1. Example for Left with six
        /// children: the legs take 0.1, 0.233, 0.166, 0.1 and 0.7 s, about 1.3 s in total. After
        /// the last point, the dice node and all three ShouChu animators are hidden 2.15 s later.
        /// With only one child, posList[1] throws on the first call.
        /// </summary>
        public void FlyDice(List<Vector3> posList, List<float> timeList, int index)
        {

            // Killing the previous tween stops an earlier chain from driving the same transform
            // when PlayDice is called again mid-flight.
            if (diceTween != null)
                diceTween.Kill();
            diceTween = m_diceAni.transform.DOMove(posList[index], timeList[index - 1]).OnComplete(() =>
            {

                if (index == posList.Count - 1)
                {
                    Timer.DelayCallBack(2.15f, (obj) =>
                    {
                        GameObjectEx.SetActiveEx(m_diceNodeObj.gameObject, false);
                        GameObjectEx.SetActiveEx(m_leftShouChuAni.gameObject, false);
                        GameObjectEx.SetActiveEx(m_rightShouChuAni.gameObject, false);
                        GameObjectEx.SetActiveEx(m_myShouChuAni.gameObject, false);
                        diceTween.Kill();
                        diceTween = null;
                    });
                }
                else
                {
                    FlyDice(posList, timeList, ++index);
                }

            });
        }

        /// <summary>
        /// Copies both players' avatars into the overlay, brings them to the centre, and plays the
        /// clip. It then swaps the maizi images for the red and blue Dizhu markers and flies the
        /// markers and the avatar copies back to the seats. The real avatars are never moved; only
        /// the copies are animated and later destroyed.
        /// </summary>
        public void PlayBaHe(DLJDHeadPlayerInfo info1, DLJDHeadPlayerInfo info2, bool leftIsRedDizu = true)
        {
            GameObjectEx.SetActiveEx(m_baHeNodeObj, true);
            m_maizi_L_Img.GetComponent<Image>().enabled = true;
            m_maizi_R_Img.GetComponent<Image>().enabled = true;
            GameObjectEx.SetActiveEx(m_redDizhu.gameObject, false);
            GameObjectEx.SetActiveEx(m_blueDizhu.gameObject, false);
            m_username1.text = info1._userNameText.text;
            m_username2.text = info2._userNameText.text;

            // worldPositionStays = true keeps each copy exactly over its source avatar after
            // reparenting, so the tweens below start from the seat.
            Transform leftHeadTrans = GameObject.Instantiate(info1._userAvatarInfo.transform, m_baHeNodeObj.transform, true);
            Transform rightHeadTrans = GameObject.Instantiate(info2._userAvatarInfo.transform, m_baHeNodeObj.transform, true);

            // A Canvas that overrides sorting at order 6 draws the copy above the overlay canvas
            // regardless of its parent's sorting.
            var leftHeadCanvas = GameObjectEx.TryAddComponent<Canvas>(leftHeadTrans.gameObject);
            leftHeadCanvas.pixelPerfect = false;
            leftHeadCanvas.overrideSorting = true; // 取消canvasparent覆盖
            leftHeadCanvas.sortingOrder = 6;
            MonoSingleton<DecorationEffectManager>.Instance.SetChildOrder(7, leftHeadTrans);

            var rightHeadCanvas = GameObjectEx.TryAddComponent<Canvas>(rightHeadTrans.gameObject);
            rightHeadCanvas.pixelPerfect = false;
            rightHeadCanvas.overrideSorting = true; // 取消canvasparent覆盖
            rightHeadCanvas.sortingOrder = 6;
            MonoSingleton<DecorationEffectManager>.Instance.SetChildOrder(7, rightHeadTrans);
            // A single duration shared by the scale and move tweens of both heads and both markers
            // keeps each pair moving in step.
            float liefre = 0.6f;

            leftHeadTrans.DOScale(Vector3.one, liefre);
            rightHeadTrans.DOScale(Vector3.one, liefre);

            leftHeadTrans.DOLocalMove(new Vector2(-255f, 140f), liefre).SetEase(Ease.OutCubic);
            // The continuation hangs only on the right head's tween; both heads use the same
            // duration, so the left one arrives at the same moment.
            rightHeadTrans.DOLocalMove(new Vector2(255f, 140f), liefre).SetEase(Ease.OutCubic).onComplete += () =>
            {
                GameObjectEx.SetActiveEx(m_baheAni.gameObject, true);
                GameObjectEx.SetActiveEx(m_userNameBg1.gameObject, true);
                GameObjectEx.SetActiveEx(m_userNameBg2.gameObject, true);

                m_baheAni.Play("DDZ_doubleLandlord_maozi_line");
                SoundMgr.Instance.PlayVoice("shuangdizhu_bahe");

                // The 2.15 s timer and the 3 s timer start together, so the markers sit on the
                // maizi images for about 0.85 s before they fly out.
                Timer.DelayCallBack(2.15f, (obj) =>
                {
                    if (leftIsRedDizu)
                    {
                        // Parenting each marker to a maizi image at zero local offset and unit
                        // scale puts it exactly where that image was. Disabling the images then
                        // makes the marker appear to replace them.
                        m_redDizhu.SetParent(m_maizi_L_Img.transform);
                        m_blueDizhu.SetParent(m_maizi_R_Img.transform);
                    }
                    else
                    {
                        m_redDizhu.SetParent(m_maizi_R_Img.transform);
                        m_blueDizhu.SetParent(m_maizi_L_Img.transform);
                    }
                    m_redDizhu.localPosition = Vector2.zero;
                    m_blueDizhu.localPosition = Vector2.zero;
                    m_redDizhu.localScale = Vector3.one;
                    m_blueDizhu.localScale = Vector3.one;
                    GameObjectEx.SetActiveEx(m_redDizhu.gameObject, true);
                    GameObjectEx.SetActiveEx(m_blueDizhu.gameObject, true);
                    m_maizi_L_Img.GetComponent<Image>().enabled = false;
                    m_maizi_R_Img.GetComponent<Image>().enabled = false;
                });


                Timer.DelayCallBack(3f, (obj) =>
                {
                    // The markers are moved back under m_baHeNodeObj before they fly, so that
                    // hiding this node later also hides them.
                    m_redDizhu.SetParent(m_baHeNodeObj.transform);
                    m_blueDizhu.SetParent(m_baHeNodeObj.transform);
                    GameObjectEx.SetActiveEx(m_baheAni.gameObject, false);
                    GameObjectEx.SetActiveEx(m_userNameBg1.gameObject, false);
                    GameObjectEx.SetActiveEx(m_userNameBg2.gameObject, false);
                    leftHeadTrans.DOMove(info1._userAvatarInfo.transform.position, 0.6f).SetEase(Ease.OutCubic);
                    rightHeadTrans.DOMove(info2._userAvatarInfo.transform.position, 0.6f).SetEase(Ease.OutCubic);

                    Vector3 pos1, pos2;
                    // The destinations follow the side: with leftIsRedDizu true, red goes to
                    // info1's dizhumaoPos and blue to info2's; otherwise the targets are swapped.
                    if (leftIsRedDizu)
                    {
                        pos1 = info1.dizhumaoPos.position;
                        pos2 = info2.dizhumaoPos.position;
                    }
                    else
                    {
                        pos1 = info2.dizhumaoPos.position;
                        pos2 = info1.dizhumaoPos.position;
                    }

                    m_redDizhu.DOScale(Vector3.one, liefre);
                    m_blueDizhu.DOScale(Vector3.one, liefre);

                    m_redDizhu.DOMove(pos1, liefre).SetEase(Ease.OutCubic);
                    // Cleanup waits for the blue marker's move, which ends together with the red
                    // one and the heads because all use 0.6 s.
                    m_blueDizhu.DOMove(pos2, liefre).SetEase(Ease.OutCubic).onComplete += () =>
                    {
                        GameObject.Destroy(leftHeadTrans.gameObject);
                        GameObject.Destroy(rightHeadTrans.gameObject);
                        GameObjectEx.SetActiveEx(m_baHeNodeObj, false);
                    };
                    // Copies of other players shrink to 0.8 on the way back, while the local
                    // player's copy stays at full scale.
                    if (info1.thisSeatId != MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        leftHeadTrans.DOScale(Vector3.one * 0.8f, liefre);
                    }

                    if (info2.thisSeatId != MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        rightHeadTrans.DOScale(Vector3.one * 0.8f, liefre);
                    }
                });
            };
        }


        /// <summary>
        /// On the first call, the idle effect is loaded through ResourceMgr and instantiated under
        /// _endPos from its callback, so endPref stays null until the load returns. Later calls
        /// reuse endPref and only reset its local position, which is relative to the parent it was
        /// first created under. Either way, movePref is destroyed once the idle effect is shown.
        /// </summary>
        public void SetDizhumaoShow(Transform _endPos)
        {
            if (endPref == null)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(dizhumaoIdlePath, (obj) =>
                {
                    if (obj != null)
                    {
                        var go = Instantiate(obj, _endPos);
                        go.transform.localPosition = Vector3.zero;
                        endPref = go.transform;
                        GameObjectEx.SetActiveEx(go, true);

                        if (movePref)
                        {
                            Destroy(movePref.gameObject);
                            movePref = null;
                        }
                    }
                });
            }
            else
            {
                endPref.transform.localPosition = Vector3.zero;
                GameObjectEx.SetActiveEx(endPref.gameObject, true);

                if (movePref)
                {
                    Destroy(movePref.gameObject);
                    movePref = null;
                }
            }
        }

        /// <summary>
        /// The fields keep their references, but Unity's overloaded null check reports a destroyed
        /// Transform as null once destruction completes, which sends the next SetDizhumaoShow back
        /// to the load branch.
        /// </summary>
        public void ResetDiZhuMao()
        {
            if (movePref != null)
            {
                Destroy(movePref.gameObject);
            }
            if (endPref != null)
            {
                Destroy(endPref.gameObject);
            }
        }

        public void PlayDoubleLandlordAni(DoubleLandlordAni condition)
        {
            // Every condition subnode is hidden first, so at most one is visible whatever the
            // previous call showed.
            GameObjectEx.SetActiveEx(m_conditionNodeObj.gameObject, true);
            GameObjectEx.SetActiveEx(m_TirggerNodeObj, false);
            GameObjectEx.SetActiveEx(m_ReachNodeObj, false);
            GameObjectEx.SetActiveEx(m_NotReach02_GameObject, false);
            GameObjectEx.SetActiveEx(m_JieSuanNode_GameObject, false);
            string str = "";
            if (condition == DoubleLandlordAni.Trigger)
            {
                str = "doubleLandlord_trigger";
                GameObjectEx.SetActiveEx(m_TirggerNodeObj, true);
            }
            else if (condition == DoubleLandlordAni.Reach)
            {
                str = "doubleLandlord_reach";
                // 已经达到条件
                GameObjectEx.SetActiveEx(m_ReachNodeObj, true);
            }
            else if (condition == DoubleLandlordAni.NotReach)
            {
                // NotReach plays its clip with no extra subnode shown.
                str = "doubleLandlord_notreach";
            }
            else if (condition == DoubleLandlordAni.NotReach_Common)
            {
                str = "doubleLandlord_notreach_02";
                GameObjectEx.SetActiveEx(m_NotReach02_GameObject, true);
            }
            else if (condition == DoubleLandlordAni.JieSuan)
            {
                str = "doubleLandlord_jiesuan";
                GameObjectEx.SetActiveEx(m_JieSuanNode_GameObject, true);
            }

            m_doubleLandlordAni.Play(str);

            // After 2.3 s the whole condition node is hidden and
            // DLJingdianManager.isTriggerDoubleDizhu is reset to false.
            _timeEvent = Timer.DelayCallBack(2.3f, (obj) =>
            {
                GameObjectEx.SetActiveEx(m_conditionNodeObj.gameObject, false);
                MonoSingleton<DLJingdianManager>.Instance.isTriggerDoubleDizhu = false;
            });

        }
    }
}
