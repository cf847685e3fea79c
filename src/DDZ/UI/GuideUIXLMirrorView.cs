/*
 * Shows a mirror swap panel. On init it fills the up row from GuideXLManager's mirrorInfo.from and
 * the down row from mirrorInfo.to, loading a number sprite into each card slot. mirrorInfo must
 * therefore be set before the view initializes. PlayAni starts the opening animation and voice and
 * requests the end animation. One second later it calls closeView, which raises the close and
 * room-update events and closes the window.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class GuideUIXLMirrorView : UIBaseView
    {
        Transform upNode;
        Transform downNode;
        Animator _animator;
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";  //图标
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";  //图标
        /// <summary>
        /// The nodes are looked up before InitCardsData runs because it reads upNode and downNode.
        /// </summary>
        public override void initView()
        {
            upNode = transform.Find("ContentRoot/upNode");
            downNode = transform.Find("ContentRoot/downNode");
            _animator = transform.GetComponent<Animator>();
            InitCardsData(1);
            InitCardsData(2);
        }
        /// <summary>
        /// 播动画
        /// </summary>
        public void PlayAni()
        {
            _animator.Play("UITableMirrorNode_01");
            SoundMgr.Instance.PlayVoice("table_voice_burst_mirror_first");
            var sequence = DOTween.Sequence();
            sequence.AppendCallback(() => {
                _animator.Play("UITableMirrorNode_end");
            });
            // Invoke finds closeView by its string name, so renaming the method stops the call
            // without any compile error.
            Invoke("closeView", 1f);
        }
        /// <summary>
        /// 初始化 纸牌数据
        /// </summary>
        /// <param name="type">牌类别 1上 2下</param>
        private void InitCardsData(int type)
        {
            // type 1 pairs upNode with mirrorInfo.from. Any other value pairs downNode with
            // mirrorInfo.to.
            Transform child =type==1? upNode: downNode;
            List<int> arrs = type == 1? MonoSingleton<GuideXLManager>.Instance.mirrorInfo.from: MonoSingleton<GuideXLManager>.Instance.mirrorInfo.to;
            // Reads arrs[i] for each child, so the list needs at least one entry per child slot. A
            // null list leaves every slot unchanged.
            for (int i = 0; i < child.childCount; i++)
            {
                if (arrs != null) {
                    int SerNum = arrs[i];
                    Image _imgNormalNum = child.GetChild(i).Find("ImageNum").GetComponent<Image>();
                    if (_imgNormalNum != null) {
                        InitCardsNum(SerNum, _imgNormalNum, type);
                    }
                }
            }
        }
        /// <summary>
        /// 初始化 纸牌数字
        /// </summary>
        private void InitCardsNum(int serverNum, Image _imgNormalNum, int type)
        {
            // Negative numbers leave the slot's existing sprite in place.
            if (_imgNormalNum == null || serverNum < 0)
            {
                return;
            }
            // Only the rank matters here. For example, serverNum 20 gives rank 7 and loads
            // black_7.png.
            int rank = serverNum % 13;
            string path;
            path = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), obj =>
            {
                _imgNormalNum.sprite = obj as Sprite;
            });
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        void closeView()
        {
            // The close event is sent before the window closes, and the room update is sent after
            // it.
            EventCenter.Instance.SendEvent(EventID.EVT_XIANNAN_MIRROR_CLOSE);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIXLMirrorView>();
            EventCenter.Instance.SendEvent(EventID.EVT_UPDATE_ROOM);
        }

        void TESTDATA()
        {
            var XLMirrorTransInfo = new XLMirrorTransInfo { from = new List<int>() { 0, 1, 2, 3, 4, 5 }, to = new List<int>() { 7, 8, 9, 10, 11, 12 } };
            MonoSingleton<GuideXLManager>.Instance.mirrorInfo = XLMirrorTransInfo;

        }
    }
}
