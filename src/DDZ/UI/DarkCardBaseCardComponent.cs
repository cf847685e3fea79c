/*
 * Base for a dark card view: it caches the named child nodes of its prefab, keeps the card back
 * image in step with the player's decoration, and stores a card count. Awake runs Init, which
 * looks up the Panel, Front, Normal, Joker, Eye and Back nodes and paints the back straight away.
 * While enabled, the component listens for UPDATE_EVERYONE_MY_DECORATION and repaints the back
 * each time that event fires; disabling removes the listener. Subclasses can override Init and
 * SetCardInfoByServerNum to fill in the face.
 */
using DDZ;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 暗牌卡基类脚本
    /// </summary>
    public class DarkCardBaseCardComponent : DDZMonoBehaviour
    {
        public DarkCardBaseOperator Operator;
        #region
        protected const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        //红底卡牌数字图片路径（带参数）
        protected const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        //黑底卡牌数字图片路径（带参数）
        protected const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        //卡牌花色图片路径（带参数）
        protected const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
        #endregion
        //Panel
        protected Transform _panel;

        //正面节点
        protected Transform _front;
        //正面普牌
        protected Transform _normalTrans;
        //正面普牌数字
        protected Image _imgNormalNum;
        //正面Joker牌
        protected Transform _jokerTrans;
        //正面大王
        protected Image _imgJokerBig;
        //正面小王
        protected Image _imgJokerSmall;
        //眼睛
        protected Image _imgEye;

        //背面
        protected Transform _back;

        //数字牌牌号枚举
        protected readonly string[] cnNumberString = {"零", "一", "二", "三", "四", "五", "六", "七", "八", "九"};
        /// <summary>
        /// Only stored and returned in this class; it stays 0 until SetCardNum is called.
        /// </summary>
        private int _cardNum;

        #region 生命周期

        /// <summary>
        /// Awake runs before the first OnEnable, so the nodes and the card back are ready before
        /// the decoration listener can fire.
        /// </summary>
        protected void Awake()
        {
            Init();
        }

        public virtual void Init() 
        {
            // Every lookup assumes the child exists under this exact name; a missing Panel, Front,
            // Normal or Joker node leaves a null Transform, and the next Find or GetComponent call
            // on it throws.
            _panel = transform.Find("Panel");
            //正面Front
            _front = _panel.Find("Front");
            //正面普牌 显示花色和大小
            _normalTrans = _front.Find("Normal");
            //正面普牌数字
            _imgNormalNum = _normalTrans.Find("CardNum").gameObject.GetComponent<Image>();
            //正面小王大王牌组
            _jokerTrans = _front.Find("Joker");
            //正面大王节点
            _imgJokerBig = _jokerTrans.Find("JokerBig").gameObject.GetComponent<Image>();
            //正面小王节点
            _imgJokerSmall = _jokerTrans.Find("JokerSmall").gameObject.GetComponent<Image>();
            //眼睛
            _imgEye = _panel.Find("Eye").GetComponent<Image>();

            //正面牌背
            _back = _panel.Find("Back");
            // Applies the current back at once, because the update event may not fire again before
            // the card is shown.
            UpdateMyDecoration();
        }

        protected virtual void OnEnable()
        {
            // Paired with the unregister in OnDisable, so a disabled card stops receiving
            // decoration updates.
            OnAddListener();
        }

        protected virtual void OnDisable()
        {
            OnRemoveListener();
        }

        protected virtual void OnDestroy()
        {
        }

        #endregion

        /// <summary>
        /// 添加事件监听
        /// </summary>
        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventID.UPDATE_EVERYONE_MY_DECORATION, UpdateMyDecoration);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventID.UPDATE_EVERYONE_MY_DECORATION, UpdateMyDecoration);
        }

        private void UpdateMyDecoration()
        {
            UpdateCardBack();
        }

        //更新牌背
        public void UpdateCardBack()
        {
            // Returns without change when the Back node was not found, so the event handler cannot
            // fail on a hierarchy that lacks it.
            if (null == transform || null == _back)
            {
                return;
            }
            Image imgCardBack = _back.GetComponent<Image>();
            if (imgCardBack != null)
            {
                // Only an Image found on the Back node is passed on; a Back node without one is
                // left untouched.
                TableManager.Instance.ChangeCardBg(imgCardBack, true);
            }
        }

        #region public

        /// <summary>
        /// 路牌一组暗牌的总ui 控制显示隐藏
        /// </summary>
        /// <param name="isActive">默认隐藏</param>
        public void SetPanelActive(bool isActive)
        {
            if (isActive)
            {
                _panel.gameObject.SetActiveEx(true);
            }
            else
            {
                _panel.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 设置暗牌张数-暗牌放置几张 UI表现效果不同 需要通过此张数进行计算
        /// </summary>
        /// <param name="cardNum"></param>
        public void SetCardNum(int cardNum)
        {
            _cardNum = cardNum;
        }

        /// <summary>
        /// 返回暗牌张数
        /// </summary>
        public int GetCardNum()
        {
            return _cardNum;
        }

        /// <summary>
        /// Empty in the base class; subclasses override it to turn serverNum into the front images.
        /// </summary>
        public virtual void SetCardInfoByServerNum(int serverNum) { }

        #endregion
    }
}
