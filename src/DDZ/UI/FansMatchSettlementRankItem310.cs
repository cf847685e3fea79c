/*
 * Shows one row of the settlement ranking list. On its first use the row finds its child widgets
 * by path. It then shows either a loaded medal sprite or the rank number, followed by the name,
 * formatted score and record. The overload that takes FansMatchTopPlayerInfo310 unpacks it into
 * the overload with plain values.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class FansMatchSettlementRankItem310 : EnhancedScrollerCellView
    {
        private const string imgRankPath = "UI/Atlas/comment/other/rank_0{0}.png";

        private Image rankIcon;
        private GameObject objNum;
        private Text rankNum;
        private Text nickname;
        private Text coin;
        private Text record;

        /// <summary>
        /// Delays the widget lookup until the first SetData call and makes sure it runs only once
        /// for each cell view.
        /// </summary>
        private bool isInit = false;

        public void Init()
        {
            rankIcon = transform.Find("rank/icon").GetComponent<Image>();
            objNum = transform.Find("rank/num").gameObject;
            rankNum = transform.Find("rank/num/txt").GetComponent<Text>();
            nickname = transform.Find("name").GetComponent<Text>();
            coin = transform.Find("coin").GetComponent<Text>();
            record = transform.Find("record").GetComponent<Text>();
        }

        void OnEnable()
        {
            
        }

        void OnDisable()
        {
            
        }
        
        private void RegisterButtonsEvent()
        {
            
        }
        
        private void UnRegisterButtonsEvent()
        {
            
        }

        public void SetData(FansMatchTopPlayerInfo310 data)
        {
            SetData(data.rank, data.nickname, data.score, data.wt, data.pt);
        }
        
        public void SetData(int rank, string name, long score, int wt, int pt)
        {
            if (!isInit)
            {
                Init();
                isInit = true;
            }
            
            // A negative rank is set to 0, and 0 then takes the icon branch: a rank of -2 loads
            // "rank_00.png". This row has no separate no-rank label.
            if (rank < 0)
            {
                rank = 0;
            }

            if (rank <= 3)
            {
                rankIcon.gameObject.SetActiveEx(true);
                objNum.SetActiveEx(false);
                // The icon is transparent until its sprite loads; the callback assigns the sprite
                // only if the loaded object and the Image are still alive.
                rankIcon.color = Color.clear;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format(imgRankPath, rank), typeof(Sprite), obj =>
                {
                    if (obj && rankIcon)
                    {
                        rankIcon.sprite = obj as Sprite;
                        rankIcon.color = Color.white;
                    }
                });
            }
            else
            {
                rankIcon.gameObject.SetActiveEx(false);
                objNum.SetActiveEx(true);
                // Ranks above 3 are shown as plain text, so 12 shows as "12".
                rankNum.text = rank.ToString();
            }

            nickname.text = name;
            coin.text = GameCommon.ConvertLongNum2DisplayStr(score);
            // wt and pt are shown as "wt/pt", so 4 and 9 give "4/9".
            record.text = $"{wt}/{pt}";
        }

        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }
    }
}
