/*
 * Runs a language picker panel. Start shows the title image for Global.lang, preselects the
 * matching tag in TagGroup, and seeds the static chooseLang from the saved "lang" preference,
 * falling back to Global.lang when none is saved. Each tag change rewrites chooseLang to CN, TW or
 * EN, and the confirm button passes that code to Utils.SetLang.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class SelectLanguage : MonoBehaviour
    {
        [SerializeField] private Image[] Img_title;
        [SerializeField] private UITagGroup TagGroup;
        [SerializeField] private TextMeshProUGUI Tmp_tip;
        [SerializeField] private Button Btn_ok;

        /// <summary>
        /// Maps language codes to tag indices in the order 0 CN, 1 TW, 2 EN, which matches the
        /// Img_title slots and OnTagValueChanged.
        /// </summary>
        private readonly Dictionary<string, int> langDic = new Dictionary<string, int>
        {
            {"CN", 0},
            {"TW", 1},
            {"EN", 2}
        };
        
        private string curLang = "";
        /// <summary>
        /// Being static, this value is shared by all instances and can be read without one.
        /// </summary>
        public static string chooseLang = "";
        
        private void Start()
        {
            string lang = Global.lang.ToUpper();
            switch (lang)
            {
                case "CN":
                    Img_title[0].gameObject.SetActive(true);
                    break;
                case "TW":
                    Img_title[1].gameObject.SetActive(true);
                    break;
                case "EN":
                    Img_title[2].gameObject.SetActive(true);
                    break;
                // Any other code, for example "JP", shows the English title.
                default:
                    Img_title[2].gameObject.SetActive(true);
                    break;
            }
            
            TagGroup.OnTagChange = OnTagValueChanged;
            // Indexed with the uppercased code; unknown codes fall back to EN,
            // like the switch above.
            TagGroup.SetStartToggle(langDic.ContainsKey(lang) ? langDic[lang] : 2);

            // The saved preference wins over Global.lang here, so chooseLang can differ from the
            // preselected tag until the user picks one.
            curLang = PlayerPrefs.GetString("lang", Global.lang);
            chooseLang = curLang;
        }

        private void TranslateUI()
        {
            Tmp_tip.text = Config.Str("string_choose_language_tip1");
        }

        private void OnTagValueChanged(int index)
        {
            // An index outside 0 to 2 leaves chooseLang unchanged.
            if (index == 0)
            {
                chooseLang = "CN";
            }
            else if (index == 1)
            {
                chooseLang = "TW";
            }
            else if (index == 2)
            {
                chooseLang = "EN";
            }
        }

        /// <summary>
        /// This confirms whatever chooseLang holds; if no tag was changed, that is the value set in
        /// Start.
        /// </summary>
        public void OnBtnChoose()
        {
            Debug.Log("首次确认选择语言为:" + chooseLang);
            Utils.SetLang(chooseLang);
        }

        public void OnBtnClose()
        {
            gameObject.SetActive(false);
        }
    }
}
