/*
 * A MonoBehaviour exposing inspector-editable test values: player id, card number and type, bomb
 * and hint lists, win, boom and burst flags, message and action strings, an effect number and an
 * image. Its Update body is empty.
 */
using UnityEngine.UI;

namespace DDZ.UI
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XLTest : MonoBehaviour
    {
        public int playerId;
        public int serverNum = 1;
        public int type = 1;
        public List<int> bombList;
        public bool canWin;
        public bool canBoom;
        public bool canBurst;
        public int testnumber = 1;
        public List<int> hintList1;
        public List<int> hintList2;
        public string msg;
        public string Name;
        public string ActionName;
        private UITableXL uITableXL;
        public int effectNum;
        public Image image;

        void Update()
        {
        }
    }
}
