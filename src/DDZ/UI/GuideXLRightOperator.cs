/*
 * Drives one seat in a guided game by flying cards into its hand and laying out its won cards.
 * StartFly and InsertOneCard both reuse the shared flyObj, first resetting it to sendCardPosition
 * and then tweening its move and a 90 degree turn over the same time. InsertOneCard takes an
 * inactive component out of handCardComponents and puts it back at the index derived from the
 * server position. After one frame it flies flyObj onto that component with the grid disabled, and
 * its completion callback re-enables the grid and clears xlTable.isInsertOneCard.
 * ChangeWinCardFilter picks the won-card grid's spacing and column count from a card count.
 */
using System.Collections;
using DG.Tweening;
using QFramework;
using UnityEngine;

namespace DDZ.UI
{
    public class GuideXLRightOperator : GuideXLBaseOperator
    {
	    private void Awake()
	    {
		    Init(1);
	    }

	    public override int GetMySex()
	    {
		    return MonoSingleton<GuideXLManager>.Instance.rightGender;
	    }
		    
	    protected override void StartFly(GuideXLBaseCardComponent cardCompnent, int currentTime)
	    {
		    // flyObj is reset before the null check, so it returns to the send point even when
		    // there is no target card.
		    var flyTrans   = flyObj.transform;
		    flyTrans.position   = sendCardPosition;
		    flyTrans.localRotation = Quaternion.identity;
		    flyTrans.localScale      = Vector3.one;

		    if (cardCompnent == null)
		    {
			    return;
		    }
		    var trans = cardCompnent.transform;
		    var targetPos        = trans.position;
		    //移动位置
		    flyTrans.DOMove(targetPos, flyTime).OnComplete(() =>
		    {
			    // The card or flyObj may be destroyed during flyTime; the card is revealed only if
			    // both still exist.
			    if (cardCompnent != null && flyTrans != null)
			    {
				    cardCompnent.gameObject.SetActiveEx(true);
				    cardCompnent.SetPanelActive(true);
				    flyTrans.DOKill();
			    }
		    });
		    var flyRect = flyTrans.GetComponent<RectTransform>();
		    flyRect.SetSizeDeltaWidth(45f);
		    flyRect.SetSizeDeltaHeight(61f);

		    // The rotation runs in parallel with the move and lasts just as long, so the card
		    // lands turned sideways.
		    flyRect.DORotate(new Vector3(0, 0, 90), flyTime);
	    }
	    
	    public override IEnumerator InsertOneCard(int serverNum)
	    {
		    // With a missing or empty hand, the coroutine ends here and inserts nothing.
		    if (handCardComponents == null || handCardComponents.Count <= 0)
		    {
			    GameCommon.ColorDebug("right handCardComponents data error");
			    yield break;
		    }
		    //在服务器牌文件中获取牌的位置（区分存储类型）
		    var serverPosition = GetCardPosition(serverNum);
		    
//在客户端牌组件中找到无牌的牌作为插入牌
		    var unActiveIndex = GetOneUnActiveCard();
		    GuideXLMyCardComponent myCardComponent;
		    if (IsDeleteIndexValid(unActiveIndex))
		    {
			    myCardComponent = handCardComponents[unActiveIndex];
		    }
		    else
		    {
			    myCardComponent = null;
		    }
		    
		    //把空牌组件移除
		    if (IsDeleteIndexValid(unActiveIndex))
		    {
			    handCardComponents.RemoveAt(unActiveIndex);
		    }
		    else
		    {
			    QDebug.LogError(
				    $"right:delete index error,the index is {unActiveIndex},the count is {handCardComponents.Count}");
		    }

		    // When no inactive card was found, the coroutine ends here, after logging the index
		    // error above.
		    if (myCardComponent == null)
		    {
			    //如果是空的，有问题，不做操作
			    yield break;
		    }
		    
		    //根据服务器牌的位置换算插入组件中真实的位置
		    var realPosition = GetRealIndex(serverPosition);
		    if (IsInsertIndexValid(realPosition))
		    {
			    //组件插入到realpostion位置，设置数据和隐藏花色层及打出等弹出层，设置层级index
			    handCardComponents.Insert(realPosition, myCardComponent);
		    }
		    else
		    {
			    QDebug.LogError(
				    $"right:insert index error,the index is {realPosition},the count is {handCardComponents.Count}");
		    }

		    myCardComponent.SetNumber(serverNum);
		    myCardComponent.ShowBack(false);
		    myCardComponent.SetPanelActive(false);
		    myCardComponent.transform.SetSiblingIndex(realPosition);
		    myCardComponent.SetSelect(false, false);
		    myCardComponent.gameObject.SetActiveEx(true);
		    
		    // The flight starts on the next frame, after the component has been activated.
		    yield return null;
		    //暂时关闭grid，为动效切换做好准备
		    handCardsgrid.enabled = false;
		    flyObj.TryAddComponent<GuideXLBaseCardComponent>().SetNumber(serverNum);
		    var flyTrans = flyObj.transform;
		    flyTrans.position= sendCardPosition;
		    flyTrans.localRotation= Quaternion.identity;
		    flyTrans.localScale= Vector3.one;
		    
		    // worldPositionStays is true, so flyObj keeps the send position while becoming a
		    // sibling at realPosition.
		    flyTrans.SetParent(_handCardsTrans, true);
		    flyTrans.SetSiblingIndex(realPosition);
		    var targetPos = myCardComponent != null ? myCardComponent.transform.position : Vector3.zero;
		    flyTrans.localScale = flyCardScale;
		    flyTrans.DOMove(targetPos, flyInsertTime).OnComplete(() =>
		    {
			    flyTrans.SetParent(sendCardTrans, false);
			    if (myCardComponent)
			    {
				    myCardComponent.SetPanelActive(true);
			    }
			    flyTrans.DOKill();
			    // The card is parked far off-screen and only then is the grid turned back on.
			    flyTrans.position = new Vector3(10000, 10000, 0);
			    handCardsgrid.enabled = true;
			    xlTable.isInsertOneCard = false;
		    });
		    var flyRect = flyTrans.GetComponent<RectTransform>();
		    flyRect.localScale = Vector3.one;
		    flyRect.SetSizeDeltaWidth(45f);
		    flyRect.SetSizeDeltaHeight(61f);
		    flyRect.DORotate(new Vector3(0, 0, 90), flyInsertTime);
	    }

	    public override void ChangeWinCardFilter(int count = -1)
	    {
		    if (_winCardsTrans == null)
		    {
			    return;
		    }

		    // The default of -1 means the current number of child cards is used.
		    if (count == -1)
		    {
			    count = _winCardsTrans.childCount;
		    }

		    // With 64 cards the grid uses 8 columns with spacing (-12.1, -19). With 65 it switches
		    // to 9 columns with tighter spacing (-15, -21).
		    if (count <= 64)
		    {
			    winCardsgrid.spacing = new Vector2(-12.1f, -19f);
			    winCardsgrid.constraintCount = 8;
		    }
		    else
		    {
			    winCardsgrid.spacing = new Vector2(-15f, -21f);
			    winCardsgrid.constraintCount = 9;
		    }
	    }
    }
}
