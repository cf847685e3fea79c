// The gift packs' windows behind the lobby's icons: the prefabs with the parts their readers find by position (the
// infinite-coin packs' reward slots, the monthly cards' reward cells, the accumulated-pay event's pages); the surprise
// bundle's claim button is a plain button, in no button group; the references each hands its readers come from the readers (PrefabWiring.cs).
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterGiftPacks()
        {
            // The infinite-coin offer: each of its three packs has its reward slot.
            Engine.Prefabs["UIWXJBGift"] = root =>
            {
                foreach (string pack in new[] { "leftview", "centerView", "rightview" })
                    root.transform.Find("ContentRoot/root/" + pack + "/rewarditemList/item0");
            };
            // The monthly cards: each card's upper row holds its daily rewards' cells and its immediate reward's third.
            Engine.Prefabs["UIYueKaView"] = root =>
            {
                foreach (string row in new[] { "m_rewardUpGObjLeft_RectTransform", "m_rewardUpGObjRight_RectTransform" })
                    for (int i = 0; i < 3; i++)
                        root.transform.Find(row).Find("cell" + i);
            };
            // The surprise bundle: its first reward's claim button, pressed once a reward, is in no group that would take a
            // second press for a press of the one chosen.
            Engine.Prefabs["UIUnLimitedGiftView"] = root =>
                root.transform.Find("m_item1_UIUnLimitedGiftItem/Button").gameObject.AddComponent<DDZ.UI.MButton>().mButtonGroup = null;
            // The comeback event's sign-in: its claim-all button, likewise.
            Engine.Prefabs["UIUserBackSignIn"] = root => root.transform.Find("get_rewardBtn").gameObject.AddComponent<DDZ.UI.MButton>().mButtonGroup = null;
            // The cumulative recharge: its free reward's button (box), likewise.
            Engine.Prefabs["UICumulativeRechargeView"] = root => root.transform.Find("box").gameObject.AddComponent<DDZ.UI.MButton>().mButtonGroup = null;
            // The role-piece draw: its draw buttons (one, ten and fifty draws, and the free draw), read by position.
            Engine.Prefabs["JiJiaChouJiangMain"] = root =>
            {
                Transform draws = root.transform.Find("m_btn_chou_RectTransform");
                for (int i = 0; i < 4; i++)
                    draws.Find("draw" + i);
            };
            // The accumulated-pay event: a page a tier, UI objects it slides between.
            Engine.Prefabs["ActivityLeiChong"] = root =>
            {
                Transform pages = root.transform.Find("pageContent");
                for (int i = 0; i < 3; i++)
                    pages.Find("page" + i).gameObject.AddComponent<RectTransform>();
            };
        }

        /// <summary>The gift packs' windows and their parts.</summary>
        static partial void RegisterGiftPacks();
    }
}
