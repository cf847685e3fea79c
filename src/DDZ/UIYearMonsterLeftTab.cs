/*
 * A two-state tab button. Init looks up the selected and unselected image and text objects and the
 * button; SetSelectState swaps which pair is active; SetOnClickCallback wires a click that plays a
 * sound and then calls the given action. Init must run before the other methods, because the
 * object fields start null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIYearMonsterLeftTab : MonoBehaviour
    {

        private GameObject _unSelectImage;
        private GameObject _unSelectText;
        private GameObject _selectImage;
        private GameObject _selectText;
        private Button _clickBtn;
        private bool _isSelect;

        public void Init()
        {
            _unSelectImage = transform.Find("unselectImage").gameObject;
            _unSelectText = transform.Find("unselectText").gameObject;
            _selectImage = transform.Find("selectImage").gameObject;
            _selectText = transform.Find("selectText").gameObject;
            _clickBtn = transform.Find("Button").GetComponent<Button>();
        }

        public void SetSelectState(bool isSelect)
        {
            // _isSelect starts false, so SetSelectState(false) on a fresh tab returns early and
            // leaves whatever the prefab had active.
            if (_isSelect == isSelect)
                return;
            _isSelect = isSelect;
            _unSelectImage.SetActiveEx(!isSelect);
            _unSelectText.SetActiveEx(!isSelect);
            _selectImage.SetActiveEx(isSelect);
            _selectText.SetActiveEx(isSelect);
        }

        public void SetOnClickCallback(UnityEngine.Events.UnityAction cal)
        {
            // Clearing first keeps only the latest callback, so calling this again replaces the
            // handler instead of adding a second one.
            _clickBtn.onClick.RemoveAllListeners();
            _clickBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                cal();
            });
        }

        public void SetVisible(bool isVisibile)
        {
            gameObject.SetActiveEx(isVisibile);
        }

        public Vector3 GetLocalPos()
        {
            return transform.localPosition;
        }

        public void SetLocalPos(Vector3 pos)
        {
            transform.localPosition = pos;
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
    }
}
