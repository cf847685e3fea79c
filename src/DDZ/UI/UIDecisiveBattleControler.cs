/*
 * Table-side UI helper for the hunt mode. It fills the top row of hunt cards from the card list
 * held by XLManager and fades that row in with a voice cue, loading each card's sprites
 * asynchronously. The listener hooks and Awake are empty, and CheckIsGeneral accepts any card
 * info. Disabling the component destroys its GameObject.
 */
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DDZ.UI
{
    public class UIDecisiveBattleControler : DDZMonoBehaviour
    {
        public void Awake()
        {
        }

        /// <summary>
        /// 记牌器点选牌检查方法
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool CheckIsGeneral(XLMoPaiInfo info)
        {
            // Returns true for every input, so every card passes this check.
            return true;
        }

        #region 自身模块添加及移除监听
        public void OnAddListener()
        {
        }
        public void OnRemoveListener()
        {
        }
        #endregion

        #region 夺宝模式
        private const string CARD_PREFAB = "UI/Prefabs/Common/XueLiu/XLDisCardPrefab.prefab";
        private GameObject _cardPrefab;


        /// <summary>
        /// 红中夺宝开启后 展示顶部夺宝牌
        /// </summary>
        public void ShowDuoBaoTipCards(Transform topDuobao)
        {
            // With no card list the method returns before touching topDuobao, so the row keeps
            // whatever state it had.
            if (MonoSingleton<XLManager>.Instance.duobaoCards == null)
            {
                return;
            }
            Transform cards = topDuobao.Find("cards");
            for (int i = 0; i < cards.childCount; i++)
            {
                Transform card = cards.GetChild(i);
                // Children beyond the card count are hidden; for example, with 5 children and 3
                // cards, children 3 and 4 are deactivated. Children inside the range are not
                // re-activated here.
                if (i > MonoSingleton<XLManager>.Instance.duobaoCards.Count - 1)
                {
                    card.gameObject.SetActiveEx(false);
                    continue;
                }
                Image numImg = card.Find("num").GetComponent<Image>();
                Image colorImg = card.Find("type").GetComponent<Image>();

                SetDuoBaoCardInfo(MonoSingleton<XLManager>.Instance.duobaoCards[i], numImg, colorImg);
            }

            topDuobao.gameObject.SetActiveEx(true);

            // Alpha is set to 0 before the 0.1 s fade so the row appears gradually even if it was
            // already visible.
            topDuobao.GetComponent<CanvasGroup>().alpha = 0f;
            topDuobao.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_over", null);
        }

        /// <summary>
        /// 设置夺宝牌面板信息
        /// </summary>
        /// <param name="duobaoNum"></param>
        /// <param name="cardNum"></param>
        /// <param name="cardColor"></param>
        private void SetDuoBaoCardInfo(int duobaoNum, Image cardNum, Image cardColor)
        {
            string path = "UI/Atlas/table_base/card/";
            string redPath = path + "red_{0}.png";
            string blackPath = path + "black_{0}.png";
            string colorPath = path + "color_{0}.png";

            // The quotient picks the color_ sprite and the red or black digit set, and the
            // remainder picks the digit. Example: 27 gives num 2 and color 1, which loads red_1
            // and color_2.
            int num = duobaoNum / 13;
            int color = duobaoNum % 13;
            string name;
            // Quotients 0 and 2 use the red digit sprites; all other quotients use black.
            if (num == 0 || 2 == num)
            {
                name = string.Format(redPath, color.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(name, typeof(Sprite), obj =>
                {
                    // The sprite arrives after an async load, so the Image is checked first;
                    // Unity's != null is also false for an Image destroyed in the meantime.
                    if (cardNum != null)
                    {
                        cardNum.sprite = obj as Sprite;
                    }
                }, false, false);
            }
            else
            {
                name = string.Format(blackPath, color.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(name, typeof(Sprite), obj =>
                {
                    if (cardNum != null)
                    {
                        cardNum.sprite = obj as Sprite;
                    }
                }, false, false);
            }

            name = string.Format(colorPath, num.ToString());
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(name, typeof(Sprite), obj =>
            {
                if (cardColor != null)
                {
                    cardColor.sprite = obj as Sprite;
                }
            }, false, false);
        }
        #endregion
        
        

        /// <summary>
        /// Disabling the component destroys its whole GameObject, so being disabled amounts to
        /// being removed.
        /// </summary>
        public void OnDisable()
        {
            if (gameObject != null)
            {
                Destroy(gameObject);
            }
        }
    }
}
