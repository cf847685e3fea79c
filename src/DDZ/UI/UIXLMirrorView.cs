/*
 * A short-lived popup showing a mirror swap. On init it fills the top row from mirrorInfo.from and
 * the bottom row from mirrorInfo.to, then plays the intro clip and sound. It switches to the end
 * clip at 3 s and closes itself at 4 s, sending MirrorAnimEnd just before the window closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UIXLMirrorView : UIBaseView
    {
        private Transform upNode;
        private Transform downNode;
        private Animator _animator;


        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";

        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";



        public override void initView()
        {
            upNode = transform.Find("ContentRoot/upNode");
            downNode = transform.Find("ContentRoot/downNode");
            _animator = this.transform.GetComponent<Animator>();

            InitCardsData(1);
            InitCardsData(2);

            _animator.Play("UITableMirrorNode_01");
            SoundMgr.Instance.PlayVoice("table_voice_burst_mirror_first");
            // DOTween starts the sequence automatically. The end clip at 3 s and the close at 4 s
            // leave the end animation one second.
            Sequence mySequence = DOTween.Sequence();//创建序列
            mySequence.AppendInterval(3f); //等待动画开始
            mySequence.AppendCallback(() =>
            {
                _animator.Play("UITableMirrorNode_end");
            });
            Invoke("closeView", 4f);
            
        }

        /// <summary>
        /// Type 1 fills upNode from from, and any other value fills downNode from to. The list is
        /// indexed by child index, so it needs at least as many entries as the node has children. A
        /// null list leaves the row untouched.
        /// </summary>
        private void InitCardsData(int type)
        {
            Transform father = type == 1 ? upNode : downNode;
            List<int> cardinfos = type == 1 ? MonoSingleton<XLManager>.Instance.mirrorInfo.from : MonoSingleton<XLManager>.Instance.mirrorInfo.to;
            for (int i = 0; i < father.childCount; i++)
            {
                if (cardinfos != null)
                {
                    int cardnum = cardinfos[i];

                    Image numObj = father.GetChild(i).Find("ImageNum").GetComponent<Image>();
                    if(numObj != null)
                    {
                        MonoSingleton<XLManager>.Instance.InitCardsNum(cardnum, numObj);
                    }
                    Image img = father.GetChild(i).Find("back").GetComponent<Image>();
                    MonoSingleton<TableManager>.Instance.ChangeCardBg(img, true);
                }
            }
        }

        /// <summary>
        /// Called through Invoke by name, so renaming this method silently stops the auto-close.
        /// </summary>
        private void closeView()
        {
            EventCenter.Instance.SendEvent(EventIDETP.MirrorAnimEnd);
            DDZUIMgr.Instance.CloseWindow<UIXLMirrorView>();
        }
    }
}
