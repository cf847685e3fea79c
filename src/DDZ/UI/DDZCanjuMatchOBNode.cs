/*
 * A selectable user-name row. Init caches the name text and select marker and routes button clicks
 * to OnClickBtn. OnClickBtn passes the stored user id and this node to the callback, but only if
 * RefreshUI allowed clicks and the row is not already selected. The node never selects itself; the
 * callback's owner calls SetSelect or CancelSelect, which switch the marker and name color.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchOBNode : MonoBehaviour
    {
        private Text      _nameText;
        private Button    _btn;
        private bool      _canClick;
        private int       _userId;

        private System.Action<int, DDZCanjuMatchOBNode> _clickCall;

        private GameObject _selectObj;

        private bool      _isSelect = false;
        
        /// <summary>
        /// Name color used while selected; white is restored on cancel.
        /// </summary>
        static Color _selectColor = new Color(0.6392157f, 0.2627451f, 0.20784314f);
        static Color _unSelectColor = Color.white;

        public void Init(System.Action<int, DDZCanjuMatchOBNode> clickCall = null)
        {
            Transform tran = this.transform;
            this._nameText = tran.Find("name").GetComponent<Text>();
            this._selectObj = tran.Find("select").gameObject;

            _btn = this.GetComponent<Button>();
            _btn.onClick.AddListener(OnClickBtn);
            _clickCall = clickCall;
        }

        public void RefreshUI(string nameStr, int userId = 0, bool canClick = false)
        {
            _nameText.text = nameStr;
            _canClick = canClick;
            _userId = userId;
        }

        public void OnClickBtn()
        {
            // Blocks repeat clicks on the selected row and on rows refreshed with canClick false.
            if(_canClick && !_isSelect)
            {
                _clickCall?.Invoke(_userId, this);
            } 
        }

        public void SetSelect()
        {
            _isSelect = true;
            _selectObj.SetActive(true);
            _nameText.color = _selectColor;
        }
        
        public void CancelSelect()
        {
            _isSelect = false;
            _selectObj.SetActive(false);
            _nameText.color = _unSelectColor;
        }
    }
}
