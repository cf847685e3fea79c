/*
 * Renders one hint row with up to four card slots, a multiple label and a remaining-count label.
 * SetData caches the two texts, hides unused slots and passes each tile to SetCardInfoByServerNum.
 * That method splits a server card number into number and suit sprites, or shows a joker object.
 * The multiple is capped by the room's multiple limit, which is scaled up in hundred-flowers mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	/// <summary>
	/// 提示牌组件
	/// </summary>
	public class GuideXLHintCardComponent : MonoBehaviour
	{
		//普通牌
		const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
		/// <summary>
		/// Sprite path templates, each filled with a card number or a suit index.
		/// </summary>
		const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
		const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
		const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";

		private Transform SelfTrans;
		private Text _text1;
		private Text _text2;

		Transform hintback;

		public void SetData(XLHintCardTypeData cards)
		{
			SelfTrans = transform;
			if (_text1 == null)
			{
				_text1 = SelfTrans.Find("text1").GetComponent<Text>();
			}
			if (_text2 == null)
			{
				_text2 = SelfTrans.Find("text2").GetComponent<Text>();
			}
			
			//把多余不用的牌库存都隐藏
			for (int i = cards.tiles.Count; i < 4 && i > 0; i++)
			{
				SelfTrans.Find(string.Format("cardParent/card{0}", i + 1)).gameObject.SetActiveEx(false);
			}
			
			for (int i = 0; i < cards.tiles.Count; i++)
			{
				var cardGrid = SelfTrans.Find(string.Format("cardParent/card{0}", i + 1));
				cardGrid.gameObject.SetActiveEx(true);
				SetCardInfoByServerNum(cardGrid, cards.tiles[i]);
			}

			// The cap is multiplelimit times this factor. For example, a limit of 64 with factor 1
			// turns a multiple of 128 into 64.
			long realLimitSocre = 1;
			if (MonoSingleton<XLManager>.Instance.myMirrorHistory[1] != null &&
			    MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
			{
				realLimitSocre = MonoSingleton<XLManager>.Instance.GetBreakMultiple(
					MonoSingleton<XLManager>.Instance.myMirrorHistory[1].Length);
			}

			long showMultiple = cards.multiple;
			if (cards.multiple > MonoSingleton<RoomMgr>.Instance.curRoomInfo.multiplelimit * realLimitSocre)
			{
				showMultiple = MonoSingleton<RoomMgr>.Instance.curRoomInfo.multiplelimit * realLimitSocre;
			}
			
			_text1.text = GameCommon.ConvertLongNum2DisplayStrNew(showMultiple) + "<color=#CC8345>倍</color>";
			_text2.text = string.Format("{0}张", cards.remaining);
		}

		public void SetBackActive(bool isActive)
		{
			if (hintback == null)
			{
				hintback = transform.Find("hintback");
			}

			// Scaling to zero hides the back while keeping it active.
			hintback.localScale = isActive ? Vector3.one : Vector3.zero;
		}
		
		public void LoadJoker(int num, Image bigJoker, Image smallJoker)
		{
			Image jokerImg;
			string resPath = "";
			
			// 52 selects the small joker image, and any other number selects the big one.
			if (num == 52) //小王
			{
				jokerImg = smallJoker;
			}
			else
			{
				jokerImg = bigJoker;
			}

			// A joker path is built only in hundred-flowers mode. Otherwise the method returns
			// without loading, and the image keeps its current sprite.
			if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
			{
				resPath = string.Format("UI/Atlas/table_base/card/joker_{0}_flower.png", num);
			}

			if (string.IsNullOrEmpty(resPath))
			{
				return;
			}
			GameCommon.LoadImage(jokerImg, resPath);
		}

		public void SetCardInfoByServerNum(Transform parent, int serverNum)
		{
			Transform _numGo = parent.Find("num");
			Transform _colorGo = parent.Find("type");
			GameObject _bigJokerGo = parent.Find("bigJoker").gameObject;
			GameObject _smallJokerGo = parent.Find("smallJoker").gameObject;

			Image _imgNormalColor = _colorGo.GetComponent<Image>();
			Image _imgNormalNum = _numGo.GetComponent<Image>();

			var isJoker = GameCommon.IsJoker(serverNum);
			
			// Jokers hide the number and suit images and show one of the two joker objects
			// instead.
			UnityExtension.SetTransActive(_numGo, !isJoker);
			UnityExtension.SetTransActive(_colorGo, !isJoker);
			//大小王处理
			if (isJoker)
			{
				LoadJoker(serverNum, _bigJokerGo.GetComponent<Image>(), _smallJokerGo.GetComponent<Image>());
				if (serverNum == 52)	//小王
				{
					_bigJokerGo.SetActiveEx(false);
					 _smallJokerGo.SetActiveEx(true);
				}
				else if(serverNum == 53)	//大王
				{
					_bigJokerGo.SetActiveEx(true);
					_smallJokerGo.SetActiveEx(false);
				}
				
			}
			else
			{
				_bigJokerGo.SetActiveEx(false);
				_smallJokerGo.SetActiveEx(false);
				//牌值
				var clientKind = serverNum / 13;
				var clientNum = serverNum % 13; //牌的数值
				if (clientKind == 0 || clientKind == 2)
				{
					string url = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, clientNum.ToString());
					// Sprites load asynchronously, and each callback checks that its image still
					// exists before assigning.
					MonoSingleton<ResourceMgr>.Instance.LoadAsync(url, typeof(Sprite), delegate (UnityEngine.Object obj)
					{
						if (_imgNormalNum != null)
						{
							_imgNormalNum.sprite = (obj as Sprite);
						}
					});
				}
				else
				{
					string url = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, clientNum.ToString());
					MonoSingleton<ResourceMgr>.Instance.LoadAsync(url, typeof(Sprite), delegate (UnityEngine.Object obj)
					{
						if (_imgNormalNum != null)
						{
							_imgNormalNum.sprite = (obj as Sprite);
						}
					});
				}
				string urlColor = string.Format(PATH_NORMAL_CARD_RES_COLOR, clientKind.ToString());
				MonoSingleton<ResourceMgr>.Instance.LoadAsync(urlColor, typeof(Sprite), delegate (UnityEngine.Object obj)
				{
					if (_imgNormalColor != null)
					{
						_imgNormalColor.sprite = (obj as Sprite);
					}
				});
			}
		}
	}
}
