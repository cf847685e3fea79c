/*
 * Toast that animates each entry of TotalRechargeMgr.progressResultList in turn whenever the
 * window is enabled. It closes itself after the last entry, or at once when the list is empty.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class UITotalRechargeTipsView : UIBaseView
	{
		Transform root;
		Image fill;
		Text progress;
		public override void initView()
		{
			root = transform.Find("root");
			fill = root.Find("fill").GetComponent<Image>();
			progress = root.Find("progress").GetComponent<Text>();
		}
    
		protected override void OnEnable()
		{
			base.OnEnable();
			Init();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
		}
    

		/// <summary>
		/// Show reads root, fill and progress, so initView must have cached them before OnEnable
		/// calls this.
		/// </summary>
		public void Init()
		{
			Show(0);
		}

		/// <summary>
		/// For each entry: slide root to y 300 in 0.6 s, grow the fill from moneyBefore/goal to
		/// currentMoney/goal in 1 s, wait 1 s, slide to y 430 in 0.6 s, then show the next index.
		/// With moneyBefore 100, currentMoney 250 and goal 500, the text reads 250/500 and the bar
		/// grows from 0.2 to 0.5.
		/// </summary>
		private void Show(int idx)
		{
			if (idx >= Singleton<TotalRechargeMgr>.Instance.progressResultList.Count)
			{
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITotalRechargeTipsView>();
				return;
			}
			
			TotalRechargeProgressResult item = Singleton<TotalRechargeMgr>.Instance.progressResultList[idx];

			progress.text = string.Format("{0}/{1}",item.currentMoney ,item.goal );
			fill.fillAmount = (float) item.moneyBefore / item.goal;
			Sequence quence = DOTween.Sequence();
			quence.Append(root.DOLocalMoveY(300, 0.6f).SetEase(Ease.Linear));
			quence.Append(fill.DOFillAmount((float) item.currentMoney / item.goal,1).SetEase(Ease.InQuart));
			quence.AppendInterval(1);
			quence.Append(root.DOLocalMoveY(430, 0.6f).SetEase(Ease.Linear));
			quence.AppendCallback(delegate()
			{
				quence.Kill();
				if (idx == Singleton<TotalRechargeMgr>.Instance.progressResultList.Count - 1)
				{
					MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITotalRechargeTipsView>();
					return;
				}
				else
				{
					Show(idx + 1);
				}
			});
		
		}
	}
}
