/*
 * Shows the opening effect at the game table that matches the table-start decoration the player
 * wears. Awake runs InitView, which activates one grade's effect object together with the common
 * entry object and schedules CloseView two seconds later through a tween. Awake then hooks every
 * MButton from UIRuntimeComponents to OnButtonClick. initView separately binds the six effect
 * objects from UIRuntimeComponents, and OnDestroy detaches the buttons and kills the pending
 * tween.
 */
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIStartGameView : UIBaseView
    {

        public UnityEngine.GameObject m_dashi_GameObject;
        public UnityEngine.GameObject m_dianfeng_GameObject;

        public UnityEngine.GameObject m_wangzhe_GameObject;
        public UnityEngine.GameObject m_ruchang_GameObject;
        public UnityEngine.GameObject m_xingyao_GameObject;
        public UnityEngine.GameObject m_mingxing_GameObject;
        private Tween _tween_info;
        public override void initView()
        {
            base.initView();

            InitUi();

        }
        public void InitUi()
        {
            // The six CurrentObject calls after Reset are matched to fields purely by position, so
            // this order must match the order of objects stored on UIRuntimeComponents; reordering
            // either side swaps the effects.
            UIRuntimeComponents uiRunComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRunComponents.Reset();
            this.m_dashi_GameObject = uiRunComponents.CurrentObject() as UnityEngine.GameObject;
            this.m_dianfeng_GameObject = uiRunComponents.CurrentObject() as UnityEngine.GameObject;
            this.m_wangzhe_GameObject = uiRunComponents.CurrentObject() as UnityEngine.GameObject;
            this.m_ruchang_GameObject = uiRunComponents.CurrentObject() as UnityEngine.GameObject;
            this.m_xingyao_GameObject = uiRunComponents.CurrentObject() as UnityEngine.GameObject;
            this.m_mingxing_GameObject = uiRunComponents.CurrentObject() as UnityEngine.GameObject;

        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRunComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Takes the component's button list; the loop below walks it backward.
            this.ButtonList = uiRunComponents.ButtonList;

            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backward because RemoveButtonListener removes each button from this same list,
            // so a forward loop would skip entries.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.RemoveButtonListener(button);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Adds only buttons not yet listed, so a button passed twice is not duplicated.
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                // Clearing first leaves exactly one OnButtonClick listener on the button, however
                // often this runs.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            this.InitView();
            this.RegisterButton();
        }
        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {


        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
            // Killing the delayed tween keeps CloseView from firing on a destroyed view.
            if (_tween_info != null)
            {
                _tween_info.Kill();
            }
        }
        public override void OnAddListener()
        {


        }
        public override void OnRemoveListener()
        {


        }

        public void InitView()
        {
            ShowRuChangAni();
            // The returned tween is kept so that OnDestroy can kill it.
            this._tween_info = GameCommon.DelayCallBack(2f, CloseView);
        }

        ////刷新界面
        public void SetView()
        {

        }

        /// <summary>
        /// 按钮响应枚举
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            // A click on a button that reports HasBeenClicked is ignored.
            if (mButton.HasBeenClicked())
                return;
            var buttonEventId = mButton.eventID;
            switch (buttonEventId)
            {

            }
        }

        private List<MButton> ButtonList = new List<MButton>();
        private void ShowRuChangAni()
        {
            // With no table-start decoration worn, nothing is activated.
            WoreItemData wearItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData((int)WearLoactionType.GameTable, DecorationType.TableStartEffect);

            if (wearItemData != null)
            {
                // The grade string picks the effect: "B" shows dashi, "A" shows dianfeng and "B+"
                // shows xingyao, and the other two of these are set inactive in the same pass.
                // wangzhe and mingxing are touched only for "S".
                string wearAni = MonoSingleton<TableManager>.Instance.GetResLevel(wearItemData.kindId, "startItemId");
                GameObjectEx.SetActiveEx(this.m_dashi_GameObject, wearAni == "B");
                GameObjectEx.SetActiveEx(this.m_dianfeng_GameObject, wearAni == "A");
                GameObjectEx.SetActiveEx(this.m_xingyao_GameObject, wearAni == "B+");
                if (wearAni == "S")
                {
                    // For "S", a dark-card star room shows mingxing and any other room shows
                    // wangzhe.
                    var isStarRoom = MonoSingleton<RoomMgr>.Instance.isDarkCardStarRoom(MonoSingleton<RoomMgr>.Instance.curRoomId);

                    GameObjectEx.SetActiveEx(this.m_wangzhe_GameObject, !isStarRoom);
                    GameObjectEx.SetActiveEx(this.m_mingxing_GameObject, isStarRoom);
                }


                // The entry object is shown for every worn decoration, whatever its grade.
                GameObjectEx.SetActiveEx(this.m_ruchang_GameObject, true);
            }
        }

        void CloseView()
        {
        }
    }
}
