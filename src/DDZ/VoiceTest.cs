using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Debug helper that draws a test button and logs a clip name.
    /// </summary>
    public class VoiceTest : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        private void OnGUI()
        {
            // The value 1 is passed as outCardType, so the three cards are treated as a single.
            int bombType = 1;
            if (GUI.Button(new Rect(0, 0, 100, 100), "test"))
            {
                int sex = 0;
                List<int> list = new List<int>();
                // Codes 2, 15 and 28 all rank as 3, since 2, 15 % 13 and 28 % 13 each give 2, plus
                // 1. The log should read table_voice_male_card_3.
                list.Add(2);
                list.Add(15);
                list.Add(28);
                Debug.Log(TableVoiceHelper.ChuPai(sex, list, bombType));
            }
        }
    }
}
