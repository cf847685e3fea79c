/*
 * A single cell in a magic-expression picker. SetShow fills the cell from a kind id: it sets the
 * icon, the label and the lock, ten and diamond markers. A click goes through OnClickBtn to
 * MagicOnClickEvent. That path either sends the expression at once through PersonalInfoMgr or
 * opens DDZMagicSmilesTipView to confirm a paid purchase, and then closes the send window and the
 * in-game personal info window. SetShow calls Init first, so the cell works whenever SetShow runs
 * first.
 */
using QFramework;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZMagicSmilesCell : MonoBehaviour
    {
        public int MagicKindId { get; set; }

        public string MagicName { get; set; }

        public bool IsLock { get; set; }

        public MagicSmilesType MagicType { get; set; }

        public bool IsTen { get; set; }

        public string DisplayName { get; set; }

        private Image _image;
        private GameObject _diamondObj;
        private Text _text;
        private GameObject _lockObj;
        private GameObject _tenObj;
        private RectTransform _textLayout;
        private Button _button;
        private string _desText;

        private bool _isInit = false;
        /// <summary>
        /// The _isInit guard makes component lookup and listener registration happen once, so
        /// repeated SetShow calls do not stack click handlers.
        /// </summary>
        private void Init()
        {
            if (_isInit)
            {
                return;
            }

            _isInit = true;
            _image = transform.Find("image").GetComponent<Image>();
            _diamondObj = transform.Find("layout/diamond").gameObject;
            _text = transform.Find("layout/text").GetComponent<Text>();
            _lockObj = transform.Find("lock").gameObject;
            _textLayout=transform.Find("layout").GetComponent<RectTransform>();
            _button=GetComponent<Button>();
            _tenObj=transform.Find("ten").gameObject;

            
            _button.onClick.AddListener(OnClickBtn);
        }



        public void SetShow(int magicKindId, string text,bool isLock,MagicSmilesType magicType, bool isTen,string disPlayName)
        {
            Init();
            DisplayName = disPlayName;
            MagicKindId = magicKindId;
            IsLock = isLock;
            _desText = text;
            // When the kind id has no entry, magicName stays null, the icon block below is
            // skipped, and MagicName keeps its earlier value.
            PersonalInfoMgr.Instance.kindIdToMagicExpression.TryGetValue(magicKindId, out string magicName);
            MagicType = magicType;
            IsTen = isTen;
            // The icon is reloaded only when the name changes, so re-showing a cell with the same
            // kind skips the load.
            if (!string.IsNullOrEmpty(magicName) && !magicName.Equals(MagicName))
            {
                MagicName = magicName;
                this.name = MagicName;
                // A local picture path is tried first; an empty result falls back to a lookup in
                // the item table by kind id.
                string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(magicKindId.ToString(), 1);
                if (string.IsNullOrEmpty(path))
                { //"item:2"
                    GameCommon.LoadImageByItemId(_image, "item", $"item:{magicKindId}", "imagePath");
                }
                else
                {
                    ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), imgSp => {
                        // The load can finish after the cell is destroyed, so the Image is checked
                        // before the sprite is assigned.
                        if (imgSp != null && _image != null)
                        {
                            _image.sprite = imgSp as Sprite;
                        }
                    });
                }

            }
            _lockObj.SetActive(isLock);
            _text.text = text;
            _tenObj.SetActive(isTen);
            _diamondObj.SetActive(MagicType==MagicSmilesType.Diamond);
            // The layout is rebuilt now so that the text and the diamond marker are placed
            // correctly in this frame after their content or visibility changed.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_textLayout);
        }

        /// <summary>
        /// Locked cells only show a tip built from the stored description and send nothing. Ten
        /// variants send the name with "_ten" appended.
        /// </summary>
        private void OnClickBtn()
        {
            QDebug.Log($"send magic smiles : {MagicName} , type : {MagicType.ToString()} , is Locked : {IsLock}");
            if (IsLock)
            {
                GameCommon.ShowTips(_desText+"解锁");
                return;
            }
            if (IsTen)
            {
                MagicOnClickEvent(MagicName + "_ten");
                return;
            }
            MagicOnClickEvent(MagicName);
        }


        private void MagicOnClickEvent(string magicName)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (magicName == "")
            {
                GameCommon.ShowTips("敬请期待");
            }
            else
            {

                // tenCost stays 0 when the kind has no product entry, and that skips both the
                // funds check and the confirmation window.
                int tenCost = 0;
                if (DecorationMgr.Instance.magicExpressionProducts.ContainsKey(MagicKindId))
                {
                    tenCost = DecorationMgr.Instance.magicExpressionProducts[MagicKindId];
                }
                // Kinds found in magicExpressionForUser skip the funds check and the confirmation.
                // The funds check compares against UserData.glory.
                bool isDressed = DecorationMgr.Instance.magicExpressionForUser.ContainsKey(MagicKindId);
                if (tenCost > UserData.Instance.glory && !isDressed)
                {
                    QDebug.Log($"[magic smiles] diamond not enough, self count : " + UserData.Instance.diamond.ToString());
                    GameCommon.ShowTips($"星豆不足 {tenCost} 个");
                    return;
                }
                // Confirmation appears only for a priced, unowned kind while the user still wants
                // the tip window. The times argument is 10 for ten variants and 0 otherwise.
                if (tenCost > 0 && MagicSmilesMgr.Instance.ShowTipWindow&& !isDressed)
                {
                    QDebug.Log($"[magic smiles] show tip window");
                    DDZUIMgr.Instance.OpenWindow<DDZMagicSmilesTipView>((view) =>
                    {
                        if (view is DDZMagicSmilesTipView tmp)
                        {
                            tmp.SetShow(magicName, tenCost, IsTen ? 10 : 0,DisplayName);
                        }
                }, null);
                }
                else
                {
                    QDebug.Log($"[magic smiles] send magic directly");
                    PersonalInfoMgr.Instance.SendSmilies(magicName, tenCost, IsTen ? 10 : 0);
                }
                // Both windows close on either path, including when the tip view has just opened.
                QDebug.Log($"[magic smiles] close window");
                if (DDZUIMgr.Instance.GetWindowActive<DDZSendMagicView>())
                {
                    DDZUIMgr.Instance.CloseWindow<DDZSendMagicView>();
                }
                if (DDZUIMgr.Instance.GetWindowActive<UIPersonalInfoInGameView>())
                {
                    DDZUIMgr.Instance.CloseWindow<UIPersonalInfoInGameView>();
                }
            }
        }
    }
}
