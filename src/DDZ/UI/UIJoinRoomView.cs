/*
 * Collects a six-digit room number from an on-screen keypad and asks FriendTableManager to enter
 * that friend room. initView finds the ten digit keys, the reset and delete keys, and the digit
 * slots num0, num1 and so on under the number panel, then binds the listeners. count tracks how
 * many slots are filled. A digit key fills the next slot, delete empties the last one and reset
 * empties all of them. Filling the sixth slot triggers createRoomId, which joins the slot texts
 * and sends them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIJoinRoomView : UIBaseView
    {
        List<Text> roomnumber = new List<Text>();
        /// <summary>
        /// Number of filled slots, from 0 to 6, which is also the index of the next slot to write.
        /// </summary>
        private int count = 0; //房间号位数

        const string keyboard_path = "ContentRoot/View/keyboard";
        const string roomnumber_path = "ContentRoot/View/number/roomnumber";
        const string Btn_x_path = "ContentRoot/buttons/btn_x";

        Transform keyboard;
        Button btn_0, btn_1, btn_2, btn_3, btn_4, btn_5, btn_6, btn_7, btn_8, btn_9;
        Button btn_repeat, btn_delete;
        Transform roomnumberPanel;
        Button btn_x;

        public override void initView()
        {
            base.initView();
            keyboard = transform.Find(keyboard_path);
            btn_0 = keyboard.Find("btn_0").GetComponent<Button>();
            btn_1 = keyboard.Find("btn_1").GetComponent<Button>();
            btn_2 = keyboard.Find("btn_2").GetComponent<Button>();
            btn_3 = keyboard.Find("btn_3").GetComponent<Button>();
            btn_4 = keyboard.Find("btn_4").GetComponent<Button>();
            btn_5 = keyboard.Find("btn_5").GetComponent<Button>();
            btn_6 = keyboard.Find("btn_6").GetComponent<Button>();
            btn_7 = keyboard.Find("btn_7").GetComponent<Button>();
            btn_8 = keyboard.Find("btn_8").GetComponent<Button>();
            btn_9 = keyboard.Find("btn_9").GetComponent<Button>();
            btn_repeat = keyboard.Find("btn_repeat").GetComponent<Button>();
            btn_delete = keyboard.Find("btn_delete").GetComponent<Button>();
            roomnumberPanel = transform.Find(roomnumber_path);
            // Adds one Text per child, looked up by the names num0, num1 and so on. NumBtnOnClick
            // writes up to six of them, so the panel needs at least six children named this way.
            for (int i = 0; i < roomnumberPanel.childCount; i++)
            {
                roomnumber.Add(roomnumberPanel.Find("num" + i).GetComponent<Text>());
            }
            btn_x = transform.Find(Btn_x_path).GetComponent<Button>();
            BtnClickListener();
        }

        private void BtnClickListener()
        {
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJoinRoomView>();
            });
            btn_0.onClick.RemoveAllListeners();
            btn_0.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("0");
            });
            btn_1.onClick.RemoveAllListeners();
            btn_1.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("1");
            });
            btn_2.onClick.RemoveAllListeners();
            btn_2.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("2");
            });
            btn_3.onClick.RemoveAllListeners();
            btn_3.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("3");
            });
            btn_4.onClick.RemoveAllListeners();
            btn_4.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("4");
            });
            btn_5.onClick.RemoveAllListeners();
            btn_5.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("5");
            });
            btn_6.onClick.RemoveAllListeners();
            btn_6.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("6");
            });
            btn_7.onClick.RemoveAllListeners();
            btn_7.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("7");
            });
            btn_8.onClick.RemoveAllListeners();
            btn_8.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("8");
            });
            btn_9.onClick.RemoveAllListeners();
            btn_9.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                NumBtnOnClick("9");
            });
            btn_repeat.onClick.RemoveAllListeners();
            btn_repeat.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Resets every slot and the counter, so the next digit goes into num0 again.
                foreach (Text t in roomnumber)
                {
                    t.text = null;
                }
                count = 0;
            });
            btn_delete.onClick.RemoveAllListeners();
            btn_delete.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The guard keeps count from going negative. The pre-decrement clears the last
                // filled slot: with count 3, num2 is cleared and count becomes 2.
                if (count >= 1)
                {
                    roomnumber[--count].text = null;
                }
            });
        }

        //输入虚拟键盘上输入房间号
        private void NumBtnOnClick(string n)
        {
            // A digit is accepted only while fewer than six slots are filled. For example, with
            // count 5 the digit "7" goes into num5, count becomes 6 and the request is sent. Later
            // digits are ignored until delete or reset, and one delete followed by a new digit
            // sends again.
            if (count <= 5)
            {
                roomnumber[count++].text = n;
                if (count == 6)
                {
                    createRoomId();
                }
            }

        }

        private void createRoomId()
        {
            // a starts as null, and C# string concatenation treats null as empty, so slots holding
            // 1, 2, 3, 4, 5 and 6 produce "123456". Every Text in roomnumber is appended in order.
            string a = null;
            foreach (Text t in roomnumber)
            {
                a = a + t.text;
            }
            Singleton<FriendTableManager>.Instance.SendMsg_EnterFriendRoom(a);
        }
    }
}
