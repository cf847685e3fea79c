/*
 * Loading overlay with a spinner image, a text label and an animator; it survives scene loads and
 * lets callers change its text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Core
{
    public class CommonLoading : MonoBehaviour
    {
        public Image img_circle;
        public Text lbl_text;
        public Animator anim_circle;
        private void Awake()
        {
            DontDestroyOnLoad(this);
        }

        public void OnMaskClick()
        {

        }

        public void SetText(string text)
        {
            lbl_text.text = text;
        } 
    }
}
