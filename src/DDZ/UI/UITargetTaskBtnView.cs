/*
 * Task button shown at the bottom of the table. Awake loads its prefab asynchronously through
 * ResourceMgr; the load callback instantiates it under this object, caches the child nodes and
 * hooks the click. The button refreshes after the load and whenever UI_TARGET_TASK_UPDATE_BTNSTATE
 * fires while this object is active, and that event is registered only between OnEnable and
 * OnDisable. DoMove flies a node into the button, so it needs the prefab to have loaded first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 在桌面底部显示的按钮
    /// </summary>
    public class UITargetTaskBtnView : MonoBehaviour
    {
        string prefabStr = "UI/Prefabs/View/targetTask/target_task_node.prefab";
        Transform btnNode;
        UISoundButton btn;
        Transform flyBlueNode;
        Transform flyYellowNode;
        Text textNum;
        Text textType;
        Text textTypeFly;
        Image fillImage;
        Slider slider;
        public void Awake()
        {
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(this.prefabStr, typeof(GameObject), delegate (Object pref)
            {
                GameObject gameObject = pref as GameObject;
                // An existing child means the prefab is already instantiated, so any further load
                // result is discarded.
                if (this.transform.childCount > 0)
                {
                    return;
                }
                btnNode = Object.Instantiate<GameObject>(gameObject, base.transform).transform;
                btn = btnNode.Find("clickBtn").GetComponent<UISoundButton>();
                // Clearing the listeners first means BtnFunc is attached only once.
                btn.RemoveAllListeners();
                btn.AddListener(BtnFunc);
                flyBlueNode = btnNode.Find("flyBlueNode");
                flyYellowNode = btnNode.Find("flyYellowNode");
                textNum = btnNode.Find("normalNode/TextNum").GetComponent<Text>();
                textType = btnNode.Find("normalNode/TextType").GetComponent<Text>();
                textTypeFly = btnNode.Find("flyBlueNode/textType").GetComponent<Text>();
                fillImage = btnNode.Find("normalNode/Fill").GetComponent<Image>();
                RefrashUI();
            }, false, false));
        }

        public void RefrashUI()
        {
            var now = Singleton<TargetTaskMgr>.Instance.targetTaskResult;
        }

        private void DoMove(Transform trans)
        {
            GameObjectEx.SetActiveEx(trans.gameObject, true);
            // The node shrinks to 1% of its current scale. The sequence then grows it to exactly 1
            // over 0.15 s with an overshoot, waits 3 s, flies it to the button in 0.3 s and hides
            // it.
            trans.localScale *= 0.01f;
            // This needs a 'taskPosTag' child on the node three parents above the moved node.
            trans.position = trans.transform.parent.parent.parent.Find("taskPosTag").position;
            Sequence doSequence = DOTween.Sequence();
            doSequence.Append(trans.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack));
            doSequence.AppendInterval(3);
            doSequence.Append(trans.transform.DOMove(btn.transform.position, 0.3f));
            doSequence.AppendCallback(() =>
            {
                GameObjectEx.SetActiveEx(trans.gameObject, false);
            });
        }

        protected void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_TARGET_TASK_UPDATE_BTNSTATE, new EventCenter.EventNoneHandler(CheckRefrashState));
        }

        protected void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TARGET_TASK_UPDATE_BTNSTATE, new EventCenter.EventNoneHandler(CheckRefrashState));
        }

        void CheckRefrashState()
        {
            // activeSelf checks only this object's own flag, not the flags of its parents.
            if (this.gameObject.activeSelf)
            {
                RefrashUI();
            }
        }

        void BtnFunc()
        {
            // A click only reports an analytics event.
            MonoSingleton<GAHelper>.Instance.GADailyStarCoin("InTablePlaying");
        }
    }
}
