/*
 * Shared loading overlay with four styles: a delayed circle of pulsing dots, a spinning icon with
 * logo and tip text, a top tip bar, and a per-second countdown message. UIGameObject must be
 * assigned first; its setter finds the child parts and hides the root. Every Show call resets all
 * parts, stops running coroutines and starts one coroutine. That coroutine waits out an optional
 * delay, reveals its part, darkens the background and closes the overlay once waitingTime has
 * passed. CloseLoading leaves a visible countdown alone, while CloseAllLoading always hides
 * everything.
 */
using UnityEngine.UI;
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace DDZ.UI
{
	//大厅加载画面控制类
	public class UILoadingView : MonoSingleton<UILoadingView>
	{
		private const string trans_loadingwintips_path = "ContentRoot/loadingwintips";

		private const string img_loadingtips_path = "ContentRoot/loadingtips";
			
		private const string img_bgimg_path = "BgRoot/Mask/MaskBtn";
			
		private const string img_logoimg_path = "ContentRoot/bg";
		
		private const string txt_logoimg_path = "ContentRoot/bg/Text";

		private const string go_count_down_tips = "ContentRoot/countdowntips";
			
		private const string txt_count_down_tips = "ContentRoot/countdowntips/Text";

		private const string go_top_tips = "ContentRoot/loadingtoptips";
		
		private GameObject go;
			
		private Transform loadingwintips;

		public Transform loadingImg;//加载界面
		
		private Image bgImg;
			
		private GameObject logoImg;
			
		private GameObject countdownGo;

		private Text countdownGoTxt;

		private GameObject topTipGo;

		private Text loadingTips;
		
		/// <summary>
		/// waitingTime, delyTime and bgColor are overwritten by each Show call. bgColor is an alpha
		/// on a 0-255 scale, so 175 becomes 175/255, about 0.69.
		/// </summary>
		private float waitingTime = 20;//等待时间默认20秒

		private float delyTime = 2;//延迟时间默认2秒

		private float bgColor = 175;//遮罩颜色透明度
		
		private bool IsOpen;

		/// <summary>
		/// Tells the countdown loop to stop and skip its callback. It is reset by
		/// ShowCountDownLoading and set by both close methods.
		/// </summary>
		private bool willCloseCountdown = false;

		private Coroutine openTopCoroutine;
		private Coroutine openWinIeCoroutine;
		private Coroutine openIeCoroutine;
		private Coroutine OpenCountDownCoroutine;

		public GameObject UIGameObject//初始化函数在ui外部调用
		{  
			get { return go; }
			set{  
			// Reassigning the same object does nothing, while a new one is looked up again. Null
			// is stored, but InitGo returns early and the old child references stay in place.
			if(value !=go)  {  
			    go=value;  
				InitGo(go);
			   } 
			}
		}  

		private void InitGo(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			loadingwintips = go.transform.Find(trans_loadingwintips_path);
			// Every path must exist: a missing child makes Find return null, and the chained call
			// then throws.
			bgImg = go.transform.Find(img_bgimg_path).GetComponent<Image>();
			logoImg = go.transform.Find(img_logoimg_path).gameObject;
			loadingImg = go.transform.Find(img_loadingtips_path);
			countdownGo = go.transform.Find(go_count_down_tips).gameObject;
			countdownGoTxt = go.transform.Find(txt_count_down_tips).GetComponent<Text>();
			loadingTips = go.transform.Find(txt_logoimg_path).GetComponent<Text>();
			topTipGo = go.transform.Find(go_top_tips).gameObject;
			// The root stays hidden until one of the Show methods turns it on.
			go.SetActive (false);
		}
		public void ShowWinLoading(float mwaitingtime = 20,float mdelyTime = 2,float mbgcolor = 175,string tips = "正在加载中...",bool showCircle = true)
		{
			// Does nothing when not initialised, when the login window is open, or while a
			// LoadingMgr instance exists.
			if(loadingwintips == null ||MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILoginView>() ||LoadingMgr.Instance!=null)
            {
				return;
			}
			IsOpen = true;
			delyTime = mdelyTime;
			waitingTime = mwaitingtime;
			bgColor = mbgcolor;
			go.SetActive (true);
			// The root turns on at once with a nearly clear background (alpha 10/255), so the
			// overlay is up during the delay but almost invisible.
			bgImg.color = new Color(0,0,0,10 / 255f);
			loadingImg.DOKill (false);
			loadingImg.gameObject.SetActive(false);
			logoImg.SetActive(false);
			countdownGo.SetActive(false);
			topTipGo.SetActive(false);
			loadingwintips.gameObject.SetActive(false);
			// Stops whichever Show coroutine ran before, so only the latest request controls
			// timing and closing.
			StopAllCoroutines ();
			if(showCircle)
				openWinIeCoroutine = StartCoroutine (OpemWinIE ());
			else
				openWinIeCoroutine = StartCoroutine (WithoutCircleShow());
			loadingTips.text = tips;
		}

		public IEnumerator OpemWinIE()
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(delyTime);
			// Checked after the delay, so nothing is revealed once the root has been hidden.
			if(go.activeSelf)
			{
				loadingwintips.gameObject.SetActive(true);
				bgImg.color = new Color(0,0,0,bgColor / 255f);
				yield return 0;
				for (int i = 0; i < loadingwintips.childCount; i++) 
				{
					// Child i starts at scale 1-(i+1)*0.1, so child 0 starts at 0.9 and child 3 at
					// 0.6.
					loadingwintips.GetChild(i).transform.localScale = new Vector3(1- (i + 1) * 0.1f,1- (i + 1) * 0.1f,1- (i + 1) * 0.1f);
					// Old tweens on each dot are killed first, so repeated shows do not stack a
					// second endless loop.
					loadingwintips.GetChild(i).DOKill (false);
					loadingwintips.GetChild(i).GetComponent<Image> ().DOKill (false);
				    CircleAni(loadingwintips.GetChild(i),i);
				}
				yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitingTime);
				CloseLoading ();
			}
		}
		public IEnumerator WithoutCircleShow()
		{
			// Waits waitingTime with a plain WaitForSeconds and no delay. Only the root and its
			// faint background are visible before CloseLoading.
			yield return new WaitForSeconds (waitingTime);
			CloseLoading ();
		}

		private void CircleAni(Transform trans,int i)
		{
			// The first grow and fade-in takes i*0.06s, so child 0 is instant and child 5 takes
			// 0.3s, which staggers the dots. After that each dot pulses between scale 0.55 and 1
			// and alpha 0.3 and 1, in 0.42s steps.
			trans.DOScale (Vector3.one, i * 0.06f).onComplete += () => 
			{
				trans.DOScale (new Vector3 (0.55f, 0.55f, 0.55f), 0.42f).onComplete += () => 
				{
					AgainScale (trans);
				};
			};
			trans.GetComponent<Image> ().DOColor (new Color (1, 1, 1, 1), i * 0.06f).onComplete += () => 
			{
				trans.GetComponent<Image> ().DOColor (new Color (1, 1, 1, 0.3f), 0.42f).onComplete += () => 
				{
					AgainColor (trans);
				};
			};
		}

		/// <summary>
		/// Calls itself from its own completion callback, so the pulse runs until the tweens on
		/// trans are killed.
		/// </summary>
		private void AgainScale(Transform trans)
		{
			trans.DOScale (Vector3.one, 0.42f).onComplete += () => 
			{
				trans.DOScale (new Vector3 (0.55f, 0.55f, 0.55f), 0.42f).onComplete += () => 
				{
					AgainScale (trans);
				};
			};
		}

		/// <summary>
		/// Colour counterpart of AgainScale, looping between alpha 1 and 0.3 until killed.
		/// </summary>
		private void AgainColor(Transform trans)
		{
			trans.GetComponent<Image> ().DOColor (new Color (1, 1, 1, 1), 0.42f).onComplete += () => 
			{
				trans.GetComponent<Image> ().DOColor (new Color (1, 1, 1, 0.3f), 0.42f).onComplete += () => 
				{
					AgainColor (trans);
				};
			};
		}

		public void ShowLoading (float mwaitingtime = 20,float mdelyTime = 2,float mbgcolor = 175,string tips = "正在加载中...")
		{
			// Same guards as the other Show methods, except the login window blocks it only when
			// GameCommon.isOnlyLoginYiDun() is false.
			if (loadingImg == null || 
				(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILoginView>()&&!GameCommon.isOnlyLoginYiDun()||LoadingMgr.Instance!=null))
			{
				return;
			}
			IsOpen = true;
			delyTime = mdelyTime;
			waitingTime = mwaitingtime;
			bgColor = mbgcolor;
			go.SetActive(true);
			bgImg.color = new Color(0, 0, 0, 10 / 255f);
			loadingImg.DOKill (false);
			loadingImg.gameObject.SetActive(false);
			logoImg.SetActive(false);
			countdownGo.SetActive(false);
			topTipGo.SetActive(false);
			loadingwintips.gameObject.SetActive(false);
			StopAllCoroutines ();
			openIeCoroutine = StartCoroutine (OpemIE());
			loadingTips.text = tips;
		}

		public IEnumerator OpemIE()
		{
			// A delay of zero or less skips the wait and reveals the spinner at once.
			if(delyTime>0)
			{
				yield return WaitForTimeMgr.Instance.GetWaitForSeconds(delyTime);
			}
			if(go.activeSelf)
			{
				loadingImg.gameObject.SetActive(true);
				logoImg.SetActive(true);
				bgImg.color = new Color(0, 0, 0, bgColor / 255f);
				yield return 0;
				// Endless rotation by -360 degrees every 2s; only the DOKill calls in the Show and
				// close methods stop it.
				loadingImg.DORotate (new Vector3 (0, 0, -360), 2, RotateMode.FastBeyond360).SetLoops (-1);
				yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitingTime);
				CloseLoading ();
			}
		}

		public void ShowTopLoading(float mwaitingtime = 20,float mdelyTime = 2,float mbgcolor = 175, System.Action callBack = null)
		{
			if(loadingImg == null || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILoginView>()||LoadingMgr.Instance!=null)
            {
				return;
			}
			IsOpen = true;
			delyTime = mdelyTime;
			waitingTime = mwaitingtime;
			bgColor = mbgcolor;
			go.SetActive (true);
			bgImg.color = new Color(0, 0, 0, 10 / 255f);
			loadingImg.DOKill (false);
			loadingImg.gameObject.SetActive(false);
			logoImg.SetActive(false);
			countdownGo.SetActive(false);
			topTipGo.SetActive(false);
			loadingwintips.gameObject.SetActive(false);
			StopAllCoroutines ();
			openTopCoroutine = StartCoroutine (OpemTopIE(callBack));
		}

		public IEnumerator OpemTopIE(System.Action callBack = null)
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(delyTime);
			if(go.activeSelf)
			{
				topTipGo.SetActive(true);
				bgImg.color = new Color(0, 0, 0, bgColor / 255f);
				yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitingTime);
				// The callback runs only when the full wait elapses. A close or another Show
				// beforehand stops this coroutine, so the callback never runs in that case.
				if (callBack != null)
				{
					callBack();
				}
				CloseLoading ();
			}
		}

		public void ShowCountDownLoading(float mwaitingtime = 20,float mdelyTime = 2,float mbgcolor = 175, System.Action callBack = null)
		{
			if(loadingImg == null || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILoginView>()||LoadingMgr.Instance!=null)
            {
				return;
			}
			IsOpen = true;
			delyTime = mdelyTime;
			waitingTime = mwaitingtime;
			bgColor = mbgcolor;
			go.SetActive (true);
			bgImg.color = new Color(0, 0, 0, 10 / 255f);
			loadingImg.DOKill (false);
			loadingImg.gameObject.SetActive(false);
			logoImg.SetActive(false);
			countdownGo.SetActive(false);
			topTipGo.SetActive(false);
			willCloseCountdown = false;
			loadingwintips.gameObject.SetActive(false);
			StopAllCoroutines ();
			OpenCountDownCoroutine = StartCoroutine(OpenCountDown(callBack));
		}

		public IEnumerator OpenCountDown(System.Action callBack = null)
		{
			// delyTime is ignored here; the countdown starts after one frame.
			if(go.activeSelf)
			{
                bgImg.color = new Color(0, 0, 0, bgColor / 255f);
                yield return 0;
                countdownGo.SetActive (true);
				while (waitingTime > 0 && !willCloseCountdown) 
				{
					// Decremented before display, so 20 shows 19s first and 0s last, one second
					// apart, while 2.5 shows 1s and then 0s.
					waitingTime--;
					int chatime = (int)waitingTime;
					countdownGoTxt.text = "网络不稳定，正在努力加载中（" + chatime + "s）...";
					yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1);
				}
				// A close during the loop suppresses the callback. When time runs out the callback
				// runs, then CloseAllLoading hides the countdown that CloseLoading would refuse to
				// hide.
				if(callBack != null && !willCloseCountdown)
				{
					callBack();
				}
				CloseAllLoading ();
			}
		}

		public void CloseLoading()
		{
			if(loadingImg == null)
            {
				return;
			}
			// While the countdown is visible this returns without change, so only CloseAllLoading
			// or the countdown's own end can remove it.
			if(go.activeSelf&&countdownGo.activeSelf)
			{
				return;
			}
			StopAllCoroutines ();
			willCloseCountdown = true;
			IsOpen = false;
			// logoImg and loadingwintips are left as they are, and the next Show hides them before
			// use.
			go.SetActive(false);
			loadingImg.DOKill (false);
			loadingImg.gameObject.SetActive(false);
			countdownGo.SetActive(false);
			topTipGo.SetActive(false);
		}

		public void CloseAllLoading()
		{
			if(loadingImg == null)
			{
				return;
			}
			// Same teardown as CloseLoading, without the countdown check.
			StopAllCoroutines ();
			willCloseCountdown = true;
			IsOpen = false;
			go.SetActive(false);
			loadingImg.DOKill (false);
			loadingImg.gameObject.SetActive(false);
			countdownGo.SetActive(false);
			topTipGo.SetActive(false);
		}

		public bool IsLoadingOpen()
		{
			// IsOpen is set by every Show and cleared by either close method.
			return IsOpen;
		}
	}
}
