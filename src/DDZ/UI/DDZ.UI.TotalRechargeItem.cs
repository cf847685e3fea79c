/*
 * Renders one tier of a cumulative-recharge activity in a scrolling list: goal text, progress
 * clamped to the goal, a fill bar, up to three reward icons, and a claim button whose state comes
 * from the tier's state string. Tapping a reward icon spawns a tip from the tipNode template. For
 * the reward with id "item:18016", the tip plays an effect prefab instead of showing a picture;
 * the prefab is loaded once per id into bbEffectDict and looped by a coroutine. The tip, its
 * effect parent and the effect pool are shared across taps, and the UI_TOTALRECHARGE_HIDEMASK
 * event destroys the tip and drops the pool.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
	public class TotalRechargeItem : EnhancedScrollerCellView
	{
		private Image fill;
		private Text desc;
		private Text progress;
		private UISoundButton receiveBtn;
		private Text disFinishText;
		private Image disFinishBtn;

		private Transform rewards;
	
		private GameObject tipNode;
		private GameObject tipNodeGo;
		private Transform effectParent;
		/// <summary>
		/// Effect pool keyed by item kind. Its objects are created under the tip's effectShowNode,
		/// so they go away with the tip, and OnDestroyed therefore sets the dictionary to null.
		/// </summary>
		private Dictionary<int, GameObject> bbEffectDict;
	
		private string effectPath;
		public RenderTexture renderTexture;

		private Coroutine _coroutine;
	
	

		private Dictionary<int, Texture> fontTextureDict;
		public string[] fontImgs = new string[]
		{
			"EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_2.png",
			"EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_3.png",
			"EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi257.png",
		};
	
	
		private Material fontSharedMaterial;
		System.Random rd = new System.Random();
		int rdIndex = 1;
		
		private void Awake()
		{
			fill = transform.Find("fill").GetComponent<Image>();
			desc = transform.Find("desc").GetComponent<Text>();
			progress = transform.Find("progress").GetComponent<Text>();
			receiveBtn = transform.Find("receiveBtn").GetComponent<UISoundButton>();
			disFinishBtn = transform.Find("disFinishBtn").GetComponent<Image>();
			disFinishText = disFinishBtn.transform.Find("text").GetComponent<Text>();
			rewards = transform.Find("rewards");
			tipNode = transform.Find("prefabs/tipNode").gameObject;

			// Paired with the Unregister in OnDestroy. Another part of the UI can clear this
			// cell's tip by sending UI_TOTALRECHARGE_HIDEMASK.
			EventCenter.Instance.Register(UIEventType.UI_TOTALRECHARGE_HIDEMASK,OnDestroyed);
		}
	
	
	
		public void SetData(int index,TotalRechargeInfo item)
		{
			desc.text = string.Format("活动期间累计充值<color=#FFFA68>{0}</color>元", item.goal);
			int currMoney = Singleton<TotalRechargeMgr>.Instance.totalRechargeInfo.currentMoney;

			// With currentMoney 500 and goal 300, the text reads 300/300 and fill gets 1.67, which
			// Image.fillAmount clamps to 1. With 150 of 300, the text reads 150/300 and the bar is
			// half full.
			progress.text = string.Format("{0}/{1}",Math.Min(currMoney,item.goal),item.goal);
			fill.fillAmount = (float)currMoney / item.goal;
			
			for (int i = 0;i < 3 ; i++)
			{
				Transform itemBox = rewards.Find("Item"+i);
				URLRawImage icon = itemBox.Find("icon").GetComponent<URLRawImage>();
				Text num = itemBox.Find("num").GetComponent<Text>();
				// Every pass re-looks up all three buttons and replaces their listeners, so each
				// button ends up with the handler from the last pass that had a reward.
				Button item0Btn = rewards.Find("Item0/bgBtn").GetComponent<Button>();
				Button item1Btn = rewards.Find("Item1/bgBtn").GetComponent<Button>();
				Button item2Btn = rewards.Find("Item2/bgBtn").GetComponent<Button>();

				List<TotalRechargeReward> awards = item.rewards;
				// A slot is shown only when the tier has a reward at that index; slots past the
				// end of the list are hidden.
				if (awards.Count > i)
				{
					itemBox.gameObject.SetActive(true);
					icon.ImgUrl = awards[i].pic;
					num.text = "x" + GameCommon.ConvertLongNum2DisplayStr(awards[i].count) + awards[i].unit;
					item0Btn.onClick.RemoveAllListeners();
					item0Btn.onClick.AddListener(delegate()
					{
						// The tip is created under Item2 so its local position is measured from
						// Item2, then reparented to rewards while keeping its world position. The
						// x offsets -218, -111 and 0 give the three buttons their own tip
						// positions, 120 units up.
						tipNodeGo = GameObject.Instantiate(tipNode,rewards.Find("Item2"));
						tipNodeGo.transform.localPosition = new Vector3(-218, 120, 0);
						tipNodeGo.transform.SetParent(rewards, true);
						effectParent = tipNodeGo.transform.Find("effectShowNode");
						// For this item the looped effect is shown with the background hidden. Any
						// other reward shows its picture over the background.
						if (awards[0].itemId == "item:18016")
						{
							SetEffectShow(18016);
							tipNodeGo.transform.Find("bg").gameObject.SetActive(false);
						}
						else
						{
							tipNodeGo.transform.Find("bg").gameObject.SetActive(true);
						
							tipNodeGo.transform.Find("tipPic").GetComponent<URLRawImage>().ImgUrl = awards[0].pic;
						}
						tipNodeGo.transform.Find("tipName").GetComponent<Text>().text = awards[0].name  + "x" + GameCommon.ConvertLongNum2DisplayStr(awards[0].count) + awards[0].unit;
						// The matching hide event is what destroys this tip, through OnDestroyed.
						EventCenter.Instance.SendEvent(UIEventType.UI_TOTALRECHARGE_SHOWMASK);
					});
					item1Btn.onClick.RemoveAllListeners();
					item1Btn.onClick.AddListener(delegate ()
					{
						tipNodeGo = GameObject.Instantiate(tipNode,rewards.Find("Item2"));
						tipNodeGo.transform.localPosition = new Vector3(-111, 120, 0);
						tipNodeGo.transform.SetParent(rewards, true);
						effectParent = tipNodeGo.transform.Find("effectShowNode");
						if (awards[1].itemId == "item:18016")
						{
							SetEffectShow(18016);
							tipNodeGo.transform.Find("bg").gameObject.SetActive(false);
						}
						else
						{
							tipNodeGo.transform.Find("bg").gameObject.SetActive(true);
						
							tipNodeGo.transform.Find("tipPic").GetComponent<URLRawImage>().ImgUrl = awards[1].pic;
						}
						tipNodeGo.transform.Find("tipName").GetComponent<Text>().text = awards[1].name  + "x" + GameCommon.ConvertLongNum2DisplayStr(awards[1].count) + awards[1].unit;
						EventCenter.Instance.SendEvent(UIEventType.UI_TOTALRECHARGE_SHOWMASK);
					});
					item2Btn.onClick.RemoveAllListeners();
					item2Btn.onClick.AddListener(delegate ()
					{
						tipNodeGo = GameObject.Instantiate(tipNode,rewards.Find("Item2"));
						tipNodeGo.transform.localPosition = new Vector3(0, 120, 0);
						tipNodeGo.transform.SetParent(rewards, true);
						effectParent = tipNodeGo.transform.Find("effectShowNode");
						if (awards[2].itemId == "item:18016")
						{	
							tipNodeGo.transform.Find("bg").gameObject.SetActive(false);
							SetEffectShow(18016);
						}
						else
						{
							tipNodeGo.transform.Find("bg").gameObject.SetActive(true);
						
							tipNodeGo.transform.Find("tipPic").GetComponent<URLRawImage>().ImgUrl = awards[2].pic;
						}
						tipNodeGo.transform.Find("tipName").GetComponent<Text>().text = awards[2].name + "x" + GameCommon.ConvertLongNum2DisplayStr(awards[2].count) + awards[2].unit;
						EventCenter.Instance.SendEvent(UIEventType.UI_TOTALRECHARGE_SHOWMASK);
					});
				}
				else
				{
					itemBox.gameObject.SetActive(false);
				}
			}

			// State "0" means unfinished, "1" claimable and "2" already claimed. Any other value
			// leaves both buttons as an earlier SetData left them.
			if (item.state == "0")
			{
				receiveBtn.gameObject.SetActive(false);
				disFinishBtn.gameObject.SetActive(true);
				disFinishText.text = "未完成";
			}
			else if (item.state == "1")
			{
				receiveBtn.gameObject.SetActive(true);
				disFinishBtn.gameObject.SetActive(false);
			}
			else if (item.state == "2")
			{
				receiveBtn.gameObject.SetActive(false);
				disFinishBtn.gameObject.SetActive(true);
				disFinishText.text = "已领取";
			}

			// Clearing first keeps a rebound cell from sending a claim for an earlier index.
			// receiveIndex is stored before the request is sent.
			receiveBtn.RemoveAllListeners();
			receiveBtn.AddListener(delegate()
			{
				Singleton<TotalRechargeMgr>.Instance.receiveIndex = index;
				Singleton<TotalRechargeMgr>.Instance.SendReceive(index);
			}, true, true);
		}

		private void OnDestroyed()
		{
			if (tipNodeGo != null)
			{
				Destroy(tipNodeGo);
				tipNodeGo = null;
				bbEffectDict = null;
			}
		}

		private void OnDestroy()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_TOTALRECHARGE_HIDEMASK,OnDestroyed);
		}





		/// <summary>
		/// StopAllCoroutines ends any running effect loop before every pooled effect is hidden and
		/// the requested one is loaded or restarted. A null pool, as left by OnDestroyed, is
		/// recreated here.
		/// </summary>
		public void SetEffectShow(int kindId)
		{
			StopAllCoroutines();
			if(bbEffectDict == null)
			{
				bbEffectDict = new Dictionary<int, GameObject>();
			}
			foreach (KeyValuePair<int, GameObject> effect in bbEffectDict)
			{
				effect.Value.SetActiveEx(false);
			}
			LoadEffectFromPool(kindId);
		}

		
		/// <summary>
		/// 特效处理
		/// </summary>
		public void LoadEffectFromPool(int id)
		{
			// Relies on SetEffectShow having made bbEffectDict non-null. A cached effect is simply
			// restarted. Otherwise the prefab path is read from the "item" config table under the
			// key "item:{id}", and nothing plays if that lookup fails.
			if (bbEffectDict.ContainsKey(id))
			{
				_coroutine = StartCoroutine(LoopPlayEffect(bbEffectDict[id]));
			}
			else
			{
				string mapKey = string.Format("item:{0}", id);
				if(Singleton<ConfigFormMgr>.Instance.TryGetString("item",out var str, mapKey, "prefabPath"))
				{
					MonoSingleton<ResourceMgr>.Instance.LoadItem<GameObject>(str, delegate(GameObject go)
					{
						// The load finishes later, and by then the tip may be destroyed; a
						// destroyed effectParent compares equal to null, so no effect is
						// instantiated.
						if (go != null && effectParent != null)
						{
							GameObject obj = GameObject.Instantiate(go, effectParent);
							if (obj != null)
							{
								Transform[] childTransform = obj.GetComponentsInChildren<Transform>(true);
								if (childTransform != null)
								{
									for (int i = 0; i < childTransform.Length; i++)
									{
										childTransform[i].gameObject.layer = LayerMask.NameToLayer("UI");
									}
								}
								obj.transform.localScale = Vector3.one * 0.5f;
								obj.transform.localPosition = new Vector3(21f, -44f, 0f);
								obj.layer = LayerMask.NameToLayer("UI");
								// Skips the add if a load for the same id already stored an
								// object, or if the pool was dropped during the load.
								if (bbEffectDict != null && !bbEffectDict.ContainsKey(id))
								{
									bbEffectDict.Add(id, obj);
								}
							
								_coroutine = StartCoroutine(LoopPlayEffect(obj));
							}
						}
					}, false, false);
				}
			}
		}
		
		/// <summary>
		/// Loops without end: update the font texture, show the effect for two seconds, hide it,
		/// then start a new copy of itself. It stops only through StopAllCoroutines, or when the
		/// effect has been destroyed by the time of the check.
		/// </summary>
		private IEnumerator LoopPlayEffect(GameObject effect)
		{
			yield return StartCoroutine(UpdateFontTexture(effect));
			effect.SetActiveEx(true);
			yield return new WaitForSeconds(2f);
			if (effect != null)
			{
				effect.SetActiveEx(false);
				_coroutine = StartCoroutine(LoopPlayEffect(effect));
			}
		}
		
		public IEnumerator UpdateFontTexture(GameObject effect)
		{
			// Random.Next with bounds 1 and 3 returns 1 or 2, so only the second and third paths
			// in fontImgs are ever chosen.
			rdIndex = rd.Next(1, 3);
			if (effect.transform.name.Contains("2023_newyear"))
			{
				// The material is taken from the first effect seen and then reused. It is a shared
				// material, so setting its texture changes every renderer that uses it.
				if (fontSharedMaterial == null)
				{
					fontSharedMaterial = effect.transform.Find("juanzhou_Ani/juanzhou_zi/zi").GetComponent<MeshRenderer>().sharedMaterial;
				}
				if (fontTextureDict == null)
				{
					fontTextureDict = new Dictionary<int, Texture>();
				}
				int propertyID = Shader.PropertyToID("_MainTex");
			
				if (fontTextureDict.ContainsKey(rdIndex))
				{
					fontSharedMaterial.SetTexture(propertyID, fontTextureDict[rdIndex]);
				}
				else
				{
					MonoSingleton<ResourceMgr>.Instance.LoadAsync(fontImgs[rdIndex],typeof(Texture), delegate(UnityEngine.Object loadImage)
					{
						if (loadImage != null)
						{
						
							fontSharedMaterial.SetTexture(propertyID, loadImage as Texture);
						}
					}, true, false);
				}
			}

			// Yields one frame whether or not the asynchronous texture load has finished.
			yield return null;
		}
	}
}
