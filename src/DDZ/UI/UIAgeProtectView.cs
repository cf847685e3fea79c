/*
 * Age-protection notice window. initView finds the close button and text by fixed hierarchy paths,
 * clears PushWindowMgr's push list, and wires the close button to CloseView, which plays a close
 * sound and then closes this window.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIAgeProtectView : UIBaseView
    {
        private Button closeButton;
        private Text ageTip;
        
        public override void initView()
        {
            closeButton = transform.Find("UIWindowBigBg/bg/btn_close").GetComponent<Button>();
            ageTip = transform.Find("UIWindowBigBg/bg/ScrollView/Viewport/Content/Text").GetComponent<Text>();
            // The null-conditional skips the clear when the singleton instance is null.
            Singleton<PushWindowMgr>.Instance?.ClearPushList();
            closeButton.onClick.AddListener(CloseView);
        }

        private void RefreshText()
        {
            // Fixed multi-paragraph notice; each "\n\n" leaves a blank line between numbered
            // paragraphs.
            ageTip.text = "1、本游戏是一款棋牌类游戏，适用于年满16周岁及以上的用户，建议未成年人在家长监护下使用游戏产品。 \n\n2、本游戏基于中国民间扑克牌玩法（以“斗地主”为主）设计，剧情简单，没有基于真实历史和现实事件的改编内容。主要操作方法即操控虚拟牌手进行扑克牌比赛，根据规则完成牌局目标。游戏中没有基于文字和语音的陌生人社交系统。\n\n3、游戏中有用户实名认证系统，被系统认证为未成年人的用户，可在周五、周六、周日及法定节假日的20:00-21:00进行游戏。\n\n4、本游戏以扑克游戏“斗地主”为主题，以控制虚拟牌手进行扑克比赛为主要玩法，需要玩家进行适量思考，有助于提升玩家的逻辑思维能力；能够带绐玩家积极愉悦的情绪体验，增强玩家的自信心。";
        }
        private void CloseView()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIAgeProtectView>();
        }
    }
}
