/*
 * Drives one level button on the endgame level map. Awake caches children by fixed paths. Init
 * fills the node from a dictionary and picks the lock colour, cup, selection marker, hanging sign
 * and player head, reading the selection from DDZCanjuMgr when IsNewCanju is set and from CanjuMgr
 * otherwise. A click goes to GotoGame, which either starts the level through the matching manager
 * or plays the locked animation; ReAddClickAction replaces that handler with one supplied by the
 * caller. The head prefab is loaded at most once per node, and headIsSelected decides its
 * visibility when it arrives.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using LitJson;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class CanjuLevelNode : MonoBehaviour
    {
        private Text levelIdxText;
        private GameObject imgComp;
        private GameObject imgCup;
        private GameObject imgCupGet;
        private GameObject imgSel;
        private GameObject imgUnlock;
        private GameObject imgCompAll;
        private Button touchPanel;
        private Animator lockedAnimator;
        private GameObject openedParticleObj;
        private GameObject guapaiObj;
        private URLRawImage _urlImage;


        private Color colorLock = new Color(0.4745098f, 0.53333336f, 0.6784314f, 1f);
        private Color colorUnLock = new Color(0.8117647f, 0.4392157f, 0.20392157f, 1f);

        private string prefabHeadPath = "UI/Prefabs/View/Canju/CanjuHeadNode.prefab";

        /// <summary>
        /// Stays -1 until Init parses levelidx; it also becomes the GameObject name and the id
        /// passed to click handlers.
        /// </summary>
        private int levelId = -1;
        private bool iscanplay;
        public Vector2 screenPos = Vector2.zero;

        /// <summary>
        /// Must be set before Init, which reads it to choose between DDZCanjuMgr and CanjuMgr and
        /// to allow the hanging sign.
        /// </summary>
        public bool IsNewCanju { get; set; }

        private void Awake()
        {
            // Each lookup assumes the child exists; a missing path throws here.
            levelIdxText = transform.Find("Text_level_num").GetComponent<Text>();
            imgComp = transform.Find("img_comp").gameObject;
            imgCup = transform.Find("img_cup").gameObject;
            imgCupGet = imgCup.transform.Find("img_cup_get").gameObject;
            imgSel = transform.Find("img_sel").gameObject;
            imgUnlock = transform.Find("img_unlock").gameObject;
            touchPanel = transform.Find("panel_touch").GetComponent<Button>();
            lockedAnimator = transform.Find("CanJuMapUnloack").GetComponent<Animator>();
            openedParticleObj = transform.Find("CanJuSelect").gameObject;
            guapaiObj = transform.Find("guapai").gameObject;
            _urlImage = transform.Find("guapai/root/image").GetComponent<URLRawImage>();
            imgCompAll = transform.Find("img_mark_comp_all").gameObject;
            imgCompAll.SetActive(false);
        }


        public void Init(Dictionary<string, object> dict)
        {
            // Required keys are levelidx (any value whose string parses as an int), iscanplay and
            // islastlevel (boxed bools); a missing key throws KeyNotFoundException, and a non-bool
            // value makes the cast throw.
            levelId = int.Parse(dict["levelidx"].ToString());
            name = levelId.ToString();
            levelIdxText.text = levelId.ToString();

            iscanplay = (bool)dict["iscanplay"];

            imgComp.SetActive(iscanplay);

            if (!iscanplay)
            {
                levelIdxText.color = colorLock;
            }
            else
            {
                levelIdxText.color = colorUnLock;
            }

            // Every node is set to 0.7 scale whatever its state.
            this.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            if (dict.TryGetValue("isZBCanju", out var outvalue))
            {
                var iszb = (bool)outvalue;
            }

            //最终8关挂牌；
            var markvalue = MonoSingleton<DDZCanjuMgr>.Instance.GetMarkedValue(levelId);
            // The sign shows only for new-mode levels with a nonzero mark and a non-empty URL;
            // with an empty URL in that case, guapaiObj keeps its previous active state.
            if (IsNewCanju && markvalue != 0)
            {
                var markurl = MonoSingleton<DDZCanjuMgr>.Instance.GetMarkedUrl(markvalue);
                if (!string.IsNullOrEmpty(markurl))
                {
                    guapaiObj.SetActive(true);
                    _urlImage.imgSizeType = ImageSizeType.NativeSize;
                    _urlImage.ImgUrl = markurl;
                }
            }
            else
            {
                guapaiObj.SetActive(false);
            }

            // Compares the level with CurSelLevel of whichever manager IsNewCanju selects; the
            // result is also stored for the head's async load callback.
            var headIsSelected = IsNewCanju ? (levelId == MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel) : levelId == MonoSingleton<CanjuMgr>.Instance.CurSelLevel;
            this.headIsSelected = headIsSelected;
            imgSel.SetActive(headIsSelected);
            openedParticleObj.SetActive(headIsSelected);
            // A selected node raises its number by 4 units and requests the head; an unselected
            // node hides any head it already has, so a re-initialised node stays consistent.
            if (headIsSelected)
            {
                levelIdxText.transform.localPosition = new Vector3(0f, 4f, 0f);
                ShowHeadAsync();
            }
            else if (_headNode != null)
            {
                Debug.Log("111");
                _headNode.gameObject.SetActive(false);
            }

            // The last level shows a cup instead of its number, and the cup's collected state
            // follows iscanplay.
            var lastLevel = (bool)dict["islastlevel"];
            imgCup.SetActive(lastLevel);
            levelIdxText.transform.gameObject.SetActive(!lastLevel);
            imgCupGet.SetActive(lastLevel && iscanplay);

            // The all-complete mark needs DDZCanjuMgr's CurLevelId to exceed its MaxLevelNum, e.g.
            // 31 against 30; this always reads DDZCanjuMgr, even when IsNewCanju is false.
            imgCompAll.SetActive(lastLevel && MonoSingleton<DDZCanjuMgr>.Instance.CurLevelId > MonoSingleton<DDZCanjuMgr>.Instance.MaxLevelNum);

            // The unlock marker appears only on a selected node that is not the last level.
            imgUnlock.SetActive(!lastLevel && headIsSelected);
            touchPanel.onClick.AddListener(GotoGame);
        }

        private void GotoGame()
        {
            // The click is tracked before the playable check, so clicks on locked levels are
            // counted too.
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.cjendgameclick, "endgameId", levelId);
            if (iscanplay)
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                if (IsNewCanju)
                {
                    // New mode stores the selection and requests level start info; the other path
                    // stores it in CanjuMgr and asks to enter the table for that same level.
                    MonoSingleton<DDZCanjuMgr>.Instance.CurSelLevel = levelId;
                    MonoSingleton<DDZCanjuMgr>.Instance.SendReqLevelStartInfo(levelId);
                    MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage",levelId.ToString(),"");
                    
                }
                else
                {
                    MonoSingleton<CanjuMgr>.Instance.CurSelLevel=levelId;
                    MonoSingleton<CanjuMgr>.Instance.SendReqEnterTable(MonoSingleton<CanjuMgr>.Instance.CurSelLevel);
                }
            }
            else
            {
                // A locked level plays the close sound, shows a tip and runs the lock animation
                // instead of starting.
                SoundMgr.Instance.PlayVoice("effect_btn_close", null);
                GameCommon.ShowTips("未解锁");
                lockedAnimator.Play("AnimCanJu_Unlock");
            }
        }

        private GameObject _headNode;
        private bool headIsSelected;
        /// <summary>
        /// Prevents a second head load from starting while one is pending.
        /// </summary>
        private bool isLoading;

        private void ShowHeadAsync()
        {
            // Loads only when there is no head and no load in progress; an existing head is just
            // shown.
            if (_headNode == null && !isLoading)
            {
                isLoading = true;
                // The transform is captured so the callback can skip instantiation if this node
                // was destroyed in the meantime.
                var headParent = transform;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabHeadPath, typeof(GameObject), delegate (UnityEngine.Object pref)
                {
                    if (pref == null || headParent == null)
                    {
                        return;
                    }
                    isLoading = false;
                    _headNode = GameObject.Instantiate((GameObject)pref, headParent);
                    // Searches for img_head under this node, which now includes the new head, and
                    // sets the user's avatar with the key item:<headKindId>.
                    var headImgTrans = UITools.GetChild("img_head", transform);
                    if (headImgTrans != null)
                    {
                        var urlImage = headImgTrans.GetComponent<URLRawImage>();
                        if (urlImage != null)
                        {
                            string key = "item:" + UserData.Instance.headKindId;
                            GameCommon.SetHeadAvatar(urlImage, UserData.Instance.purl, key);
                        }
                    }
                    // Reads the latest headIsSelected, so a node deselected by a later Init during
                    // the load ends up with a hidden head.
                    _headNode.SetActive(headIsSelected);
                }, true);
            }
            else if (_headNode != null)
            {
                // While a load is still pending, the loaded node takes headIsSelected instead.
                _headNode.SetActive(true);
            }
        }

        public void ReAddClickAction(Action<int> callBack)
        {
            // Removes every existing listener, GotoGame included, so only callBack runs; it
            // receives levelId as it is at click time.
            touchPanel.onClick.RemoveAllListeners();
            touchPanel.onClick.AddListener(() =>
            {
                callBack(levelId);
            });
        }
    }
}
