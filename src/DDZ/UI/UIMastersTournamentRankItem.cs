/*
 * Fills one row of a rank list with rank badge, avatar, avatar frame, name, score and reward from
 * a RankInfo. Awake caches child widgets by fixed paths and wires the reward button. SetData
 * stores the row index and data, then runs the five setters. OnDisable hides the rank, avatar and
 * frame, so a disabled cell shows none of them until SetData runs again. Frame art is resolved
 * through several fallbacks, and tapping the reward button clones a tip panel and passes it to
 * EventCenter listeners.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
  public class UIMastersTournamentRankItem : EnhancedScrollerCellView
  {

    private Image img_rank;
    private Text txt_rank;

    private URLRawImage userPic;

    private GameObject rewardKuang;
    private RawImage userPicKuang;
    private Image userPicKuangImg;

    private Text txt_name;
    private Text txt_score;

    private Button btn_reward;
    private URLRawImage img_rewardIcon;
    private Text txt_rewardName;

    private Transform tips;
    private Text tipsDesc;

    /// <summary>
    /// Zero-based row position that determines the displayed rank; _rankInfo holds the data last
    /// passed to SetData and is read again by ShowRewardTips at click time.
    /// </summary>
    private int _dataIndex;
    private RankInfo _rankInfo;

    /// <summary>
    /// Every path below must exist under the cell or Find returns null; the reward button is bound
    /// once here and its handler reads _rankInfo when clicked.
    /// </summary>
    private void Awake()
    {
      //排名
      img_rank = transform.Find("img_rank").GetComponent<Image>();
      txt_rank = transform.Find("txt_rank").GetComponent<Text>();

      //头像
      userPic = transform.Find("userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();

      //边框
      rewardKuang = transform.Find("userAvatar/reward_kuang").gameObject;
      userPicKuang = transform.Find("userAvatar/reward_kuang/pic").GetComponent<RawImage>();
      userPicKuangImg = transform.Find("userAvatar/reward_kuang/local_reward_pic").GetComponent<Image>();


      //名字
      txt_name = transform.Find("txt_name").GetComponent<Text>();

      //分数
      txt_score = transform.Find("score/txt_score").GetComponent<Text>();

      //奖励
      btn_reward = transform.Find("reward/btn_reward").GetComponent<Button>();
      //添加按钮事件
      GameCommon.RegisterButtonClickEvent(btn_reward, ShowRewardTips);
      img_rewardIcon = transform.Find("reward/icon").GetComponent<URLRawImage>();
      txt_rewardName = transform.Find("reward/txt_name").GetComponent<Text>();



      //奖励提示
      tips = transform.Find("tips");
      tipsDesc = transform.Find("tips/bg/desc").GetComponent<Text>();
    }

    private void OnDisable()
    {
      //隐藏排名
      img_rank.gameObject.SetActive(false);
      txt_rank.gameObject.SetActive(false);

      //隐藏头像
      userPic.gameObject.SetActive(false);

      //隐藏头像框
      rewardKuang.SetActive(false);
    }

  #region 设置数据
    //排名
    private void SetRank()
    {
      // Rows 0 to 2 show a loaded medal sprite, so index 0 loads rank_1.png; from index 3 on the
      // rank is written as text, so index 3 shows "4".
      int rank = _dataIndex;
      if(rank < 3)
      {
        txt_rank.gameObject.SetActive(false);
        string path = $"UI/Atlas/comment/other/rank_{rank + 1}.png";
        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (UnityEngine.Object resObj) =>
        {
          // The sprite arrives asynchronously; this check skips it if the image was destroyed
          // meanwhile, and the badge appears only once its sprite is set.
          if (img_rank)
          {
            img_rank.sprite = (Sprite)resObj;
            img_rank.gameObject.SetActive(true);
          }
        }, true, false);
      }
      else
      {
        img_rank.gameObject.SetActive(false);
        txt_rank.text = (rank+1).ToString();
        txt_rank.gameObject.SetActive(true);
      }
    }

    //头像
    private void SetHead()
    {
      // Null and empty purl both hide the avatar; otherwise it loads with an item key, so
      // headKindId 12 gives "item:12".
      if(_rankInfo.purl != null && _rankInfo.purl !="")
      {
        string headImageName = string.Format("item:{0}", _rankInfo.headKindId);

        GameCommon.SetHeadAvatar(userPic, _rankInfo.purl, headImageName, 1f, true);

        userPic.gameObject.SetActive(true);
      }
      else
      {
        userPic.gameObject.SetActive(false);
      }

      // Only the first frame entry is used; an empty list hides the frame container.
      if (_rankInfo.avatarFrame.Count > 0)
      {
        var rewardData = new DecorationRewardData();
        rewardData.kindId = _rankInfo.avatarFrame[0].kindId.ToString();
        rewardData.picUrl = _rankInfo.avatarFrame[0].pic_yuan;
        rewardData.pic_dynamic_v2 = _rankInfo.avatarFrame[0].pic_dynamic_v2;
        LoadItemPicFromLocalOrWebForLobby(rewardData);
      }
      else
      {
        rewardKuang.SetActive(false);
      }
    }

    /// <summary>
    /// Tries frame sources in order, stopping at the first that applies: an item config prefabPath
    /// plays a frame effect, an imagePath loads a static image, a local path from
    /// PlayerConfigDataMgr loads a sprite, and the web picUrl is the last resort, also used when
    /// the local sprite fails to load.
    /// </summary>
    public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
    {
      Transform frameTransform = userPicKuangImg.transform;
      // A previous effect and the transparency it needed are cleared first, so a reused cell
      // switching from an effect frame to an image frame does not keep the old effect.
      MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(frameTransform);
      userPicKuangImg.GetComponent<Graphic>().color = Color.white;
      
      string baseConfigKey = "item:" + rewardData.kindId;
      if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, baseConfigKey, "prefabPath"))
      {
        GameObjectEx.SetActiveEx(userPicKuangImg.gameObject, true);
        GameObjectEx.SetActiveEx(userPicKuang.gameObject, false);
        rewardKuang.SetActive(true);
        // The image is made fully transparent so only the effect shows; the effect is sorted
        // against the enclosing UICanvasLayer's canvas order, and kindId must be numeric text for
        // Convert.ToInt32.
        userPicKuangImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);

        //头像框特效参数
        Canvas canvas = base.gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>();
        int NowOrder = canvas.sortingOrder;
        MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(NowOrder, frameTransform, System.Convert.ToInt32(rewardData.kindId), prefabPath);
        return;
      }

      if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, baseConfigKey, "imagePath"))
      {
        GameCommon.LoadImage(userPicKuangImg.GetComponent<Image>(), imagePath, ImageSizeType.NativeSize);
        rewardKuang.SetActive(true);
        userPicKuangImg.gameObject.SetActive(true);
        userPicKuang.gameObject.SetActive(false);
        return;
      }

      // 先尝试从本地资源（头像框 -> 装扮配置）
      string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1L);
      // An empty local path skips straight to the web picture.
      if (localPicPath != "")
      {
        MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPicPath, typeof(Sprite), (UnityEngine.Object imgSp) =>
        {
          // rewardKuang compares equal to null once the cell is destroyed, so a load finishing
          // after that touches nothing.
          if (rewardKuang != null)
          {
            if (imgSp != null)
            {
              userPicKuangImg.GetComponent<Image>().sprite = (Sprite)imgSp;
              userPicKuangImg.gameObject.SetActive(true);
              userPicKuang.gameObject.SetActive(false);
            }
            else
            {
              Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + localPicPath);
              userPicKuangImg.gameObject.SetActive(false);
              userPicKuang.gameObject.SetActive(true);
              userPicKuang.GetComponent<URLRawImage>().ClearImgUrl();
              userPicKuang.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
              userPicKuang.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            }
            rewardKuang.SetActive(true);
          }
        }, true, false);
      }
      else
      {
        Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + localPicPath);
        userPicKuangImg.gameObject.SetActive(false);
        userPicKuang.gameObject.SetActive(true);
        userPicKuang.GetComponent<URLRawImage>().ClearImgUrl();
        userPicKuang.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
        userPicKuang.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
        rewardKuang.SetActive(true);
      }
    }

    //名字
    private void SetName()
    {
      txt_name.text = _rankInfo.name;
    }

    //分数
    private void SetScore()
    {
      txt_score.text = _rankInfo.score.ToString();
    }

    //奖励
    private void SetReward()
    {
      img_rewardIcon.ImgUrl = _rankInfo.img;
      txt_rewardName.text = _rankInfo.rewardName;
    }
  #endregion

  #region 设置用户数据
    public void SetData(int dataIndex, RankInfo rankInfo)
    {
      _dataIndex = dataIndex;
      _rankInfo = rankInfo;

      SetRank();
      SetHead();
      SetName();
      SetScore();
      SetReward();
    }
  #endregion

  #region UI操作
    //奖励图标点击回调
    private void ShowRewardTips(Button btn)
    {
      ShowRankRewardTips tipsMode = new ShowRankRewardTips();
      // The description is written to the template before cloning so the copy carries it; the copy
      // is parented to this cell at the template's local position and handed to listeners in a
      // ShowRankRewardTips.
      tipsDesc.text = _rankInfo.desc;
      Transform tipsObj = GameObject.Instantiate(tips, transform);
      tipsObj.localPosition = tips.localPosition;
      tipsMode.tips = tipsObj;

      EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_ACTIVITY_SHOW_RANK_REWARD_TIPS, tipsMode);
    }
    #endregion
  }
}
