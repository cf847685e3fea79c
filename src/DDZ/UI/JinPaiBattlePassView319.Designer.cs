namespace DDZ.UI
{
	using UnityEngine;
	using UnityEngine.UI;
   using UnityEngine.Events;
	using DG.Tweening;

	public partial class JinPaiBattlePassView319
 	{
	#pragma warning disable 0649
          public Text m_txtDate_Text;
          
          public GameObject m_DualDanNewYearChallenge_GameObject;
          
          public Text m_txtCoin_Text;
          
          public Text m_txtDiamond_Text;
          
          public Text m_txtPeach_Text;
          
          public CanvasGroup m_ContentRoot_CanvasGroup;
          
          public CanvasGroup m_BgRoot_CanvasGroup;
          
          public GameObject m_tab1RedPoint_GameObject;
          
          public GameObject m_tab2RedPoint_GameObject;
          
          public GameObject m_tab1_txt_GameObject;
          
          public GameObject m_tab1_txt_unSelect_GameObject;
          
          public GameObject m_tab2_txt_GameObject;
          
          public GameObject m_tab2_txt_unSelect_GameObject;
          
          public GameObject m_getAllBtnReward_GameObject;
          
          public GameObject m_buyCommonBtn_GameObject;
          
          public Slider m_expSlider_Slider;
          
          public RectTransform m_expSlider_RectTransform;
          
          public GameObject m_ItemRewardBig_GameObject;
          
          public GameObject m_rewardBtnRedPoint_GameObject;
          
          public ItemRewardFirePass m_ItemRewardBig_ItemRewardFirePass;
          
          public Image m_vipImg_Image;
          
          public Text m_vipTxt_Text;
          
          public GameObject m_BubbleTips_GameObject;
          
          public Image m_tips_img_reward_Image;
          
          public Text m_bubbleTips_text_name_Text;
          
          public Text m_bubbleTips_text_des_Text;
          
          public GameObject m_ItemRewardFirePass_GameObject;
          
          public MScrollView m_MScrollView;
          
          public RectTransform m_Content_RectTransform;
          
          public RectTransform m_MScrollView_RectTransform;
          
          public GameObject m_UIFireBattlePassView_GameObject;
          
          public Image m_icon_fireWork_Image;
          
          public Image m_peach_Image;
          
          public GameObject m_selected_GameObject1;
          
          public GameObject m_selected_GameObject2;
        #pragma warning restore 0649
 	}
}
