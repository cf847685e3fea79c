/*
 * Drives the individual steps of an on-table tutorial: each public method clears the previous step
 * through CloseAllGuide and then builds the next one. A step finds its target under tableRoot by
 * hierarchy path and asks guideEvent to cut a clickable highlight there. It then places overlay
 * pieces such as the finger, highlight frames, arrow, tip panel or speech bubble around the
 * returned position. Card-picking steps append the target cards to the shared selectCards list,
 * set selectCardCount to match, and broadcast UI_TABLEXL_GUIDE_SELECTCARD with that list.
 * Message-only steps instead wire guideEventBtn so that a click re-locks the screen and sends
 * UI_TABLEXL_GUIDE_MSGCONTINUE.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace DDZ.UI
{
    public partial class GuideUIComment : MonoBehaviour
    {
#region 斗地主重连0
/// <summary>
/// Highlights the hand card at child index 1 and preselects it, so the table must already hold at
/// least two hand cards. The hole's half-extents are half the card face minus 5 on each axis: a 170
/// by 240 face gives 80 by 115.
/// </summary>
public void GDYAction_9(){
    CloseAllGuide();
    //出手出牌，点击K
    var btn = tableRoot.Find("MyHandCard").GetChild(1).Find("Panel/Front");
    var rect = btn.GetComponent<RectTransform>().rect;
    float width = rect.width / 2 - 5;
    float height = rect.height / 2 - 5;
    // The returned pos is the hole's centre in guide-layer coordinates, and the finger and the
    // re-set mask below are placed from it.
    var pos = guideEvent.SetRectMaskAndClick(btn, width, height);
    
    //重设提示点击区域
    guideEvent.ReSetRectMask(new Vector2(pos.x+3,pos.y+3),width ,height);

    guideEvent.SetMaskShow(true);
    selectCardCount = 1;
    // Appends rather than replaces, so the list sent in the event holds whatever selectCards
    // already contained plus this card.
    selectCards.Add(tableRoot.Find("MyHandCard").GetChild(1).gameObject);
    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);
    // Puts the finger 50 units above the card's centre.
    fingerNode.localPosition = new Vector3(pos.x , pos.y + 50 , 0);
    ShowFingerNoe(true);

    // Clears earlier listeners without adding a new one, so a click on the overlay button does
    // nothing on this step.
    guideEventBtn.onClick.RemoveAllListeners();
    ShowBubbleTip(true);
    SetBubbleTip( new Vector3(-284,0,0) ,"<color=#f0521b>2最大，可管所有牌，</color>K更小，出K！","点击“K”继续");
}

/// <summary>
/// Targets the play button of the "cannot pass" operation panel and puts the rectUI2 frame on it,
/// with the mask hidden.
/// </summary>
public void GDYAction_10(){
    CloseAllGuide();
    var btn = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanNotPassOp/BtnPlayCard");
    Vector2 pos = guideEvent.SetRectMaskAndClick(btn, 3000, 3000);
    guideEvent.SetMaskShow(false);
    rectUI2.localPosition = pos;
    ShowRectUI2Node(true);
}


/// <summary>
/// Same flow as GDYAction_9 but targets the first hand card, at child index 0, and leaves
/// guideEventBtn listeners untouched.
/// </summary>
public void GDYAction_11(){
    CloseAllGuide();
    // 绝杀
    var btn = tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front");
    var rect = btn.GetComponent<RectTransform>().rect;
    float width = rect.width / 2 - 5;
    float height = rect.height / 2 - 5;
    var pos = guideEvent.SetRectMaskAndClick(btn, width, height);
    guideEvent.ReSetRectMask(new Vector2(pos.x+3,pos.y+3),width ,height);
    guideEvent.SetMaskShow(true);
    selectCardCount = 1;
    selectCards.Add(tableRoot.Find("MyHandCard").GetChild(0).gameObject);
    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);
    fingerNode.localPosition = new Vector3(pos.x , pos.y + 50 , 0);
    ShowFingerNoe(true);
    ShowBubbleTip(true);
    SetBubbleTip( new Vector3(-284,0,0) ,"2可管所有牌，压他！结束战斗","点击“2”继续");
}

/// <summary>
/// Uses the "can pass" play button, unlike GDYAction_10, which uses the "cannot pass" panel.
/// </summary>
public void GDYAction_12(){
    CloseAllGuide();
    
     var btn = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
    Vector2 pos = guideEvent.SetRectMaskAndClick(btn, 3000, 3000);
    guideEvent.SetMaskShow(false);
    rectUI2.localPosition = pos;
    ShowRectUI2Node(true);
}

/// <summary>
/// Shows a message with no highlight and waits for a click on guideEventBtn before continuing.
/// </summary>
public void GDYAction_13(){
    CloseAllGuide();
    ShowBubbleTip(true);
    SetBubbleTip( new Vector3(-296 , -135, 0) ,"恭喜你！<color=#f0521b>“绝杀”</color>获得胜利，收割全场","点击任意位置继续");
    
    // Unlocks input while the message is shown, and the click handler locks it again before the
    // continue event goes out.
    ShowLockNoe(false);
    // Listeners are removed first so that running this step again does not leave two handlers each
    // sending the continue event.
    guideEventBtn.onClick.RemoveAllListeners();
    guideEventBtn.onClick.AddListener(()=>{
        ShowLockNoe(true);
        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
    });
}

/// <summary>
/// Locks input at once and closes every guide element half a second later, with the timer handle
/// kept in _timeEvent.
/// </summary>
public void GDYAction_14(){
    ShowLockNoe(true);
    _timeEvent = Timer.DelayCallBack(0.5f,(obj) =>
    {
       CloseAllGuide();
    });
}
#endregion

#region 无王炸引导1
    /// <summary>
    /// Points at the base-card button and outlines the Guide/kandipai area, then draws a wider
    /// region spanning the whole hand. The hole around the button takes its half-extents from
    /// kandipai's sizeDelta minus 10, so a 300 by 120 size gives 140 by 50.
    /// </summary>
    public void WuWangZhaAction_0()
    {
        CloseAllGuide();
        var btn = tableRoot.Find("TopParent/TopCenter/ShowBaseCardView/item/btn/buy");
        var kandipaiTrans = tableRoot.Find("Guide/kandipai");
        var size = kandipaiTrans.GetComponent<RectTransform>().sizeDelta;
        float width = size.x / 2 - 10;
        float height = size.y / 2 - 10;
        var pos = guideEvent.SetRectMaskAndClick(btn ,width ,height );
        // Offsets the finger 20 right and 40 up from the button centre.
        fingerNode.localPosition = new Vector3(pos.x + 20, pos.y + 40, 0);
        ShowFingerNoe(true);

        //看底牌
        pos = guideEvent.ReSetRectMask(kandipaiTrans ,width ,height );
        guideEvent.SetMaskShow(true);
        // rectUI gets kandipai's full size so that the frame matches the outlined area.
        rectUI.sizeDelta = size;
        rectUI.localPosition = new Vector3(pos.x, pos.y, 0);
        ShowRectUINode(true);

        //手牌提示
        var handCardTransRoot = tableRoot.Find("MyHandCard");
        var pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front"));
        // childCount-1 picks the rightmost hand card, so the hand must have at least one child.
        var pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(handCardTransRoot.childCount-1).Find("Panel/Front"));
        // Centre x is the midpoint of the first and last card plus 4, and y is the first card's y
        // plus 3. With pos1.x = -400 and pos2.x = 400 this gives (4, pos1.y+3).
        var pos3 = new Vector2(pos1.x + (pos2.x - pos1.x)/2 +4,pos1.y + 3);
        // Half-width covers the gap between the outer card centres plus 166, halved, minus 6: with
        // the same numbers (800+166)/2-6 = 477.
        float w = (pos2.x - pos1.x + 166)/2 - 6;
        float h = 110;
        guideEvent.SetRectMask_Expand(new Vector2(pos3.x, pos3.y), w, h);

        tipContentUI.sizeDelta = new Vector2(600,80);
        tipText.alignment = TextAnchor.MiddleCenter;
        tipText.text = "手牌还不错，看看底牌怎么样？(本次免费)";

        var startPos = new Vector3(32,-200,0);
        var endPos = new Vector3(32,0,0);
        tipNode.localPosition = startPos;
        ShowTipNoe(true);
        // Slides the tip panel up from y = -200 to y = 0 over 0.5 seconds, and tipTween keeps the
        // tween.
        tipTween = tipNode.DOLocalMove(endPos, 0.5f)
        .SetEase(Ease.OutQuint).OnComplete( ()=>{
        });
    }

    /// <summary>
    /// Frames the call-landlord button and pops a tip 100 units above it.
    /// </summary>
    public void WuWangZhaAction_1(){
        CloseAllGuide();


        var btn = tableRoot.Find("Operatings/MyPlayer/OpParent/CallDizhuOp/BtnCallDizhu");
        var pos = guideEvent.SetRectMaskAndClick(btn, 3000, 3000);
        guideEvent.SetMaskShow(false);
        rectUI2.localPosition = pos;
        ShowRectUI2Node(true);


        tipContentUI.sizeDelta = new Vector2(500,80);
        tipText.alignment = TextAnchor.MiddleCenter;
        tipText.text = "底牌很好，胜算很大，我要当地主";

        tipNode.localPosition = new Vector3(pos.x,pos.y+100,0);
        ShowTipNoe(true);
        // Scale starts at zero so that the tween below grows the tip from nothing.
        tipNode.localScale = Vector3.zero;
        // Two-stage pop: the tip grows to 1.33 in 0.2 s, then the completion callback shrinks it
        // back to 1 in 0.2 s. tipTween is reassigned to the second tween, so it always holds the
        // stage now running.
        tipTween = tipNode.DOScale(Vector3.one*1.33f ,0.2f)
        .SetEase(Ease.OutCubic).OnComplete( ()=>{
            tipTween = tipNode.DOScale(Vector3.one ,0.2f).OnComplete( ()=>{
            });
        });
    }


    /// <summary>
    /// Same layout and pop as WuWangZhaAction_1, but for the super-double button of the multiply
    /// panel, with a wider 650-unit tip.
    /// </summary>
    public void WuWangZhaAction_2(){

        CloseAllGuide();
        var btn = tableRoot.Find("Operatings/MyPlayer/OpParent/MultiplyOp/BtnSuperJiaBei");
        var pos = guideEvent.SetRectMaskAndClick(btn, 3000, 3000);
        guideEvent.SetMaskShow(false);
        rectUI2.localPosition = pos;
        ShowRectUI2Node(true);


        tipContentUI.sizeDelta = new Vector2(650,80);
        tipText.alignment = TextAnchor.MiddleCenter;
        tipText.text = "太棒了！三张大王形成 三王炸，点击 超级加倍！";

        tipNode.localPosition = new Vector3(pos.x,pos.y+100,0);
        ShowTipNoe(true);
        tipNode.localScale = Vector3.zero;
        tipTween = tipNode.DOScale(Vector3.one*1.33f ,0.2f)
        .SetEase(Ease.OutCubic).OnComplete( ()=>{
            tipTween = tipNode.DOScale(Vector3.one ,0.2f).OnComplete( ()=>{
            });
        });
    }

    /// <summary>
    /// Preselects hand cards 15 through 20, six in total, so the hand needs at least 21 children.
    /// It then shows a looping swipe from card 15 to card 20.
    /// </summary>
    public void WuWangZhaAction_3(){
        CloseAllGuide();
        var list = new List<Transform>();
        var selfHandCard = tableRoot.Find("MyHandCard");
        selectCardCount = 6;
        for (int i = 15; i < 21; i++)
        {
            selectCards.Add(selfHandCard.GetChild(i).gameObject);
            // 选择区域
            list.Add(selfHandCard.GetChild(i).Find("Panel/Front"));
        }
        // The list overload receives the front face of every selected card.
        guideEvent.SetRectMaskAndClick(list, 3000, 3000);

        //选中动画
        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

        // 划牌引导
        // 提示区域
        var pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(15).Find("Panel/Front"));
        var pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(20).Find("Panel/Front"));
        // Same span formula as WuWangZhaAction_0, but the centre is lifted 11 instead of 3 and the
        // half-height is 120 instead of 110.
        var pos3 = new Vector2(pos1.x + (pos2.x - pos1.x)/2 +4,pos1.y + 11);
        float w = (pos2.x - pos1.x + 166)/2 - 6;
        float h = 120;
        guideEvent.ReSetRectMask(new Vector2(pos3.x, pos3.y), w, h);
        guideEvent.SetMaskShow(true);

        //显示引导动画
        isLoopFingerAni = true;
        // The finger loops between the first and last selected card centres.
        ShowFingerLoopAni(pos1,pos2);

        ShowFingerNoe(true);
        // The arrow starts 100 units left of the first card and is 80 units wider than the
        // centre-to-centre span. A span of 500 gives a width of 580 and a height of 86.
        arrowUI.localPosition = new Vector3( pos1.x - 100,pos1.y,0);
        arrowUI.sizeDelta = new Vector2(pos2.x - pos1.x + 80 ,86);
        ShowArrowUINode(true);


        tipContentUI.sizeDelta = new Vector2(350,80);
        tipText.alignment = TextAnchor.MiddleCenter;
        tipText.text = "请滑动选择 四带二";

        var startPos = new Vector3(0 , -200,0);
        var endPos = new Vector3( 0 , 100 , 0);
        tipNode.localPosition = startPos;
        ShowTipNoe(true);
        tipTween = tipNode.DOLocalMove(endPos, 0.5f)
        .SetEase(Ease.OutQuint).OnComplete( ()=>{
        });
    }

    /// <summary>
    /// Frames the play button of the "cannot pass" panel after the swipe step, with a small
    /// 250-wide tip.
    /// </summary>
    public void WuWangZhaAction_4(){
        CloseAllGuide();


        var btn = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanNotPassOp/BtnPlayCard");
        var pos = guideEvent.SetRectMaskAndClick(btn, 3000, 3000);
        guideEvent.SetMaskShow(false);
        rectUI2.localPosition = pos;
        ShowRectUI2Node(true);


        tipContentUI.sizeDelta = new Vector2(250,80);
        tipText.alignment = TextAnchor.MiddleCenter;
        tipText.text = "请点击出牌";

        tipNode.localPosition = new Vector3(pos.x,pos.y+100,0);
        ShowTipNoe(true);
        tipNode.localScale = Vector3.zero;
        tipTween = tipNode.DOScale(Vector3.one*1.33f ,0.2f)
        .SetEase(Ease.OutCubic).OnComplete( ()=>{
            tipTween = tipNode.DOScale(Vector3.one ,0.2f).OnComplete( ()=>{
            });
        });
    }

    /// <summary>
    /// Preselects the three leftmost cards, indices 0 to 2. Unlike the other swipe steps, the mask
    /// width here is fixed.
    /// </summary>
    public void WuWangZhaAction_5(){
        CloseAllGuide();
        var list = new List<Transform>();
        var selfHandCard = tableRoot.Find("MyHandCard");
        selectCardCount = 3;
        for (int i = 0; i < 3; i++)
        {
            selectCards.Add(selfHandCard.GetChild(i).gameObject);
            // 选择区域
            list.Add(selfHandCard.GetChild(i).Find("Panel/Front"));
        }
        guideEvent.SetRectMaskAndClick(list, 3000, 3000);

        //选中动画
        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

        // 划牌引导
        // 提示区域
        var pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(0).Find("Panel/Front"));
        var pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(2).Find("Panel/Front"));
        // The centre is shifted 42 left of the midpoint, not 4 right, and the half-width is a
        // constant 97.5 rather than derived from the span.
        var pos3 = new Vector2(pos1.x + (pos2.x - pos1.x)/2 -42,pos1.y + 11);
        float w = 97.5f;
        float h = 120;
        guideEvent.ReSetRectMask(new Vector2(pos3.x, pos3.y), w, h);
        guideEvent.SetMaskShow(true);

        //显示引导动画
        isLoopFingerAni = true;
        ShowFingerLoopAni(pos1,pos2);

        ShowFingerNoe(true);
        arrowUI.localPosition = new Vector3( pos1.x - 100,pos1.y,0);
        arrowUI.sizeDelta = new Vector2(pos2.x - pos1.x + 80 ,86);
        ShowArrowUINode(true);


        tipContentUI.sizeDelta = new Vector2(500,80);
        tipText.alignment = TextAnchor.MiddleCenter;
        tipText.text = "三王炸 大于 二连炸，滑动选择！";

        var startPos = new Vector3(0 , -200,0);
        var endPos = new Vector3( 0 , 100 , 0);
        tipNode.localPosition = startPos;
        ShowTipNoe(true);
        tipTween = tipNode.DOLocalMove(endPos, 0.5f)
        .SetEase(Ease.OutQuint).OnComplete( ()=>{
        });
    }

    /// <summary>
    /// Same as WuWangZhaAction_4, except that it uses the "can pass" play button.
    /// </summary>
    public void WuWangZhaAction_6(){
        CloseAllGuide();


        var btn = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
        var pos = guideEvent.SetRectMaskAndClick(btn, 3000, 3000);
        guideEvent.SetMaskShow(false);
        rectUI2.localPosition = pos;
        ShowRectUI2Node(true);


        tipContentUI.sizeDelta = new Vector2(250,80);
        tipText.alignment = TextAnchor.MiddleCenter;
        tipText.text = "请点击出牌";

        tipNode.localPosition = new Vector3(pos.x,pos.y+100,0);
        ShowTipNoe(true);
        tipNode.localScale = Vector3.zero;
        tipTween = tipNode.DOScale(Vector3.one*1.33f ,0.2f)
        .SetEase(Ease.OutCubic).OnComplete( ()=>{
            tipTween = tipNode.DOScale(Vector3.one ,0.2f).OnComplete( ()=>{
            });
        });
    }


    /// <summary>
    /// Preselects the twelve cards at indices 3 through 14, which lie between the ranges used by
    /// WuWangZhaAction_5 and WuWangZhaAction_3.
    /// </summary>
    public void WuWangZhaAction_7(){
        CloseAllGuide();
        var list = new List<Transform>();
        var selfHandCard = tableRoot.Find("MyHandCard");
        selectCardCount = 12;
        for (int i = 3; i < 15; i++)
        {
            selectCards.Add(selfHandCard.GetChild(i).gameObject);
            // 选择区域
            list.Add(selfHandCard.GetChild(i).Find("Panel/Front"));
        }
        guideEvent.SetRectMaskAndClick(list, 3000, 3000);

        //选中动画
        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

        // 划牌引导
        // 提示区域
        var pos1 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(3).Find("Panel/Front"));
        var pos2 = guideEvent.GetRectTransPos(tableRoot.Find("MyHandCard").GetChild(14).Find("Panel/Front"));
        var pos3 = new Vector2(pos1.x + (pos2.x - pos1.x)/2 +4,pos1.y + 11);
        // With card 3 at x = -300 and card 14 at x = 300, the half-width is (600+166)/2-6 = 377.
        float w = (pos2.x - pos1.x +166)/2 - 6;
        float h = 120;
        guideEvent.ReSetRectMask(new Vector2(pos3.x, pos3.y), w, h);
        guideEvent.SetMaskShow(true);

        //显示引导动画
        isLoopFingerAni = true;
        ShowFingerLoopAni(pos1,pos2);

        ShowFingerNoe(true);
        arrowUI.localPosition = new Vector3( pos1.x - 100,pos1.y,0);
        arrowUI.sizeDelta = new Vector2(pos2.x - pos1.x + 80 ,86);
        ShowArrowUINode(true);


        tipContentUI.sizeDelta = new Vector2(600,80);
        tipText.alignment = TextAnchor.MiddleCenter;
        tipText.text = "三连炸大于三王炸，用更大的三连炸管住它！";

        var startPos = new Vector3(0 , -200,0);
        var endPos = new Vector3( 0 , 100 , 0);
        tipNode.localPosition = startPos;
        ShowTipNoe(true);
        tipTween = tipNode.DOLocalMove(endPos, 0.5f)
        .SetEase(Ease.OutQuint).OnComplete( ()=>{
        });
    }


    /// <summary>
    /// Repeats WuWangZhaAction_6 for the play step that follows the twelve-card selection.
    /// </summary>
    public void WuWangZhaAction_8(){
        CloseAllGuide();


        var btn = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
        var pos = guideEvent.SetRectMaskAndClick(btn, 3000, 3000);
        guideEvent.SetMaskShow(false);
        rectUI2.localPosition = pos;
        ShowRectUI2Node(true);


        tipContentUI.sizeDelta = new Vector2(250,80);
        tipText.alignment = TextAnchor.MiddleCenter;
        tipText.text = "请点击出牌";

        tipNode.localPosition = new Vector3(pos.x,pos.y+100,0);
        ShowTipNoe(true);
        tipNode.localScale = Vector3.zero;
        tipTween = tipNode.DOScale(Vector3.one*1.33f ,0.2f)
        .SetEase(Ease.OutCubic).OnComplete( ()=>{
            tipTween = tipNode.DOScale(Vector3.one ,0.2f).OnComplete( ()=>{
            });
        });
    }





#endregion


#region  超级掼蛋引导

/// <summary>
/// Builds the whole step one second after the call, through the timer stored in _timeEvent. Until
/// then only CloseAllGuide has run.
/// </summary>
public void SuperGuanEggAction_0(){
    CloseAllGuide();

    _timeEvent = Timer.DelayCallBack(1,(obj) =>
    {
        var btn = tableRoot.Find("BottomParent/bottomRight/auto");
        // Half-extents come from the auto button's rect: width/2 - 5 and height/2 - 3.
        var rect = btn.GetComponent<RectTransform>().rect;
        float width = rect.width / 2 - 5;
        float height = rect.height / 2 - 3;
        var pos = guideEvent.SetRectMaskAndClick(btn, width, height);
        // Assigning a Vector3 to the Vector2 pos drops z. The result moves 54 left and 22 down: a
        // button at (100, 50) gives (46, 28).
        pos = new Vector3(pos.x-54,pos.y-22);
        // The visible mask is raised 24 from the shifted point, which puts it 2 above the original
        // y, at (46, 52) in the example.
        guideEvent.ReSetRectMask(new Vector2(pos.x,pos.y+24),width ,height);
        guideEvent.SetMaskShow(true);
        rectUI3.localPosition = pos;
        ShowRectUI3Node(true);

        ShowBubbleTip(true);
        SetBubbleTip( new Vector3(-38 ,-243 ,0) ,"点击理牌按钮可以快速组出同花顺，来试一下吧~","点击“理牌”继续");
    });
    
}

/// <summary>
/// Message-only step with the same click-to-continue wiring as GDYAction_13, placed at a different
/// bubble position.
/// </summary>
public void SuperGuanEggAction_1(){
    CloseAllGuide();
    ShowBubbleTip(true);
    SetBubbleTip( new Vector3(-304 ,163 ,0) ,"在掼蛋玩法中，同花顺也是炸弹，顺子越大炸弹越大。同花顺比五星炸大，比六星炸及以上的炸弹小。","点击任意位置继续");

    ShowLockNoe(false);
    guideEventBtn.onClick.RemoveAllListeners();
    guideEventBtn.onClick.AddListener(()=>{
        ShowLockNoe(true);
        EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
    });
}

/// <summary>
/// Works on one card group of the vertical hand layout and preselects its first four children. It
/// then shows a vertical swipe instead of the horizontal one used above.
/// </summary>
public void SuperGuanEggAction_2(){
    CloseAllGuide();
    var list = new List<Transform>();
    var selfHandCard = tableRoot.Find("MyHandCardVertical/4/SuperGuanEggCardGroup(Clone)");
    selectCardCount = 4;
    for (int i = 0; i < 4; i++)
    {
        selectCards.Add(selfHandCard.GetChild(i).gameObject);
        // 选择区域
        list.Add(selfHandCard.GetChild(i).Find("Panel/Front"));
    }
    guideEvent.SetRectMaskAndClick(list, 3000, 3000);

    //选中动画
    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

    // 划牌引导
    // 提示区域
    var pos1 = guideEvent.GetRectTransPos(selfHandCard);
    // The mask is sized from the group's sizeDelta. For 160 by 400 the half-extents are 74 by 132,
    // centred 2 right of and 60 below the group.
    float width = selfHandCard.GetComponent<RectTransform>().sizeDelta.x / 2 - 6;
    float height = selfHandCard.GetComponent<RectTransform>().sizeDelta.y / 2 - 68;
    guideEvent.ReSetRectMask(new Vector2(pos1.x+2,pos1.y - 60),width ,height);
    guideEvent.SetMaskShow(true);

    //显示引导动画
    isLoopFingerAni = true;
    // The loop runs straight up from 100 below to 100 above the group, 30 units to the right of
    // its centre.
    var p1 = new Vector2(pos1.x+30 ,pos1.y - 100);
    var p2 = new Vector2(pos1.x+30 ,pos1.y + 100);
    ShowFingerLoopAni(p1,p2);

    ShowFingerNoe(true);

    
    guideEventBtn.onClick.RemoveAllListeners();
    ShowBubbleTip(true);
    SetBubbleTip( new Vector3(-30 ,40 ,0) ,"上家和下家是对手，对家是队友。我们先打出9炸管上上家。竖向滑动来选择4个9","选中“4个9”继续");
}

/// <summary>
/// Tries the vertical operation panel first and falls back to the regular one. Transform.Find
/// returns null when the path is missing, which triggers the fallback.
/// </summary>
public void SuperGuanEggAction_3(){
    CloseAllGuide();
    var btn = tableRoot.Find("Operatings_vertical/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
    if (btn == null)
    {
        btn = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
    }
    var pos = guideEvent.SetRectMaskAndClick(btn, 3000, 3000);
    guideEvent.SetMaskShow(false);
    rectUI2.localPosition = pos;
    ShowRectUI2Node(true);
}


/// <summary>
/// Selects the first five cards of the group under 10001, and shows the finger at the group centre
/// without a loop.
/// </summary>
public void SuperGuanEggAction_4(){
    CloseAllGuide();
    var list = new List<Transform>();
    var selfHandCard = tableRoot.Find("MyHandCardVertical/10001/SuperGuanEggCardGroup(Clone)");
    selectCardCount = 5;
    for (int i = 0; i < 5; i++)
    {
        selectCards.Add(selfHandCard.GetChild(i).gameObject);
        // 选择区域
        list.Add(selfHandCard.GetChild(i).Find("Panel/Front"));
    }
    guideEvent.SetRectMaskAndClick(list, 3000, 3000);

    //选中动画
    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

    // 划牌引导
    // 提示区域
    var pos1 = guideEvent.GetRectTransPos(selfHandCard);
    float width = selfHandCard.GetComponent<RectTransform>().sizeDelta.x / 2 - 6;
    // Uses an inset of 44 and a downward shift of 40, smaller than the 68 and 60 used in
    // SuperGuanEggAction_2.
    float height = selfHandCard.GetComponent<RectTransform>().sizeDelta.y / 2 - 44;
    guideEvent.ReSetRectMask(new Vector2(pos1.x+3,pos1.y - 40),width ,height);
    guideEvent.SetMaskShow(true);
    fingerNode.localPosition = pos1;
    ShowFingerNoe(true);

    
    ShowBubbleTip(true);
    SetBubbleTip( new Vector3(-453 ,79 ,0) ,"理牌锁住的炸弹可以直接点击打出，点击同花顺选中同花顺炸弹压住下家的5星炸","选中“同花顺”继续");
}

/// <summary>
/// Identical to SuperGuanEggAction_3 for the play step after the five-card selection.
/// </summary>
public void SuperGuanEggAction_5(){
    CloseAllGuide();
    var btn = tableRoot.Find("Operatings_vertical/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
    if (btn == null)
    {
        btn = tableRoot.Find("Operatings/MyPlayer/OpParent/PlayCardCanPassOp/BtnPlayCard");
    }
    var pos = guideEvent.SetRectMaskAndClick(btn, 3000, 3000);
    guideEvent.SetMaskShow(false);
    rectUI2.localPosition = pos;
    ShowRectUI2Node(true);
}


/// <summary>
/// Takes two cards from each of two neighbouring vertical groups, 0 and 1, and highlights them as
/// one area.
/// </summary>
public void SuperGuanEggAction_6(){
    CloseAllGuide();
    var list = new List<Transform>();
    var selfHandCard = tableRoot.Find("MyHandCardVertical/0/SuperGuanEggCardGroup(Clone)");
    var selfHandCard2 = tableRoot.Find("MyHandCardVertical/1/SuperGuanEggCardGroup(Clone)");
    selectCardCount = 4;
    // Two passes add four cards in the order group0[0], group1[0], group0[1], group1[1], which
    // matches selectCardCount = 4.
    for (int i = 0; i < 2; i++)
    {
        selectCards.Add(selfHandCard.GetChild(i).gameObject);
        // 选择区域
        list.Add(selfHandCard.GetChild(i).Find("Panel/Front"));

        // 选择第二个
        selectCards.Add(selfHandCard2.GetChild(i).gameObject);
        // 选择区域
        list.Add(selfHandCard2.GetChild(i).Find("Panel/Front"));
    }
    guideEvent.SetRectMaskAndClick(list, 3000, 3000);

    //选中动画
    EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD, selectCards);

    // 划牌引导
    // 提示区域
    var pos1 = guideEvent.GetRectTransPos(selfHandCard);
    // The half-width is half the first group's width plus 58, and the centre moves 65 right, so
    // the hole reaches across into the second group.
    float width = selfHandCard.GetComponent<RectTransform>().sizeDelta.x / 2 + 58;
    float height = selfHandCard.GetComponent<RectTransform>().sizeDelta.y / 2 - 114;
    guideEvent.ReSetRectMask(new Vector2(pos1.x+65,pos1.y - 106),width ,height);
    guideEvent.SetMaskShow(true);
    // The finger sits at the first group's centre, lowered by 60.
    fingerNode.localPosition = new Vector3(pos1.x ,pos1.y - 60 ,0);
    ShowFingerNoe(true);

    
    ShowBubbleTip(true);
    SetBubbleTip( new Vector3(-395 ,30 ,0) ,"天王炸是掼蛋中最大的炸弹，让我们打出天王炸管住上家的六星炸","选中“4个王”继续");
}


#endregion
    }
}
