/*
 * One privilege line in the detail list: Init finds its children, and RefreshUI sets the text and
 * tag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIPrivilegeMainItem : MonoBehaviour
    {
        private GameObject _newlyTipObj;
        private GameObject _promoteTipObj;
        private Text _desText;

        public void Init()
        {
            _newlyTipObj = transform.Find("new").gameObject;
            _promoteTipObj = transform.Find("promote").gameObject;
            _desText = transform.Find("des").GetComponent<Text>();
        }

        /// <summary>
        /// showType 1 shows the new tag, 2 shows the promote tag, and any other value shows
        /// neither.
        /// </summary>
        public void RefreshUI(PrivilegeData itemData)
        {
            _desText.text = itemData.desc;
            _newlyTipObj.SetActive(itemData.showType == 1);
            _promoteTipObj.SetActive(itemData.showType == 2);
        }
    }
}
