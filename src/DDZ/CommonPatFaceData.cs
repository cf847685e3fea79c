/*
 * Holds what one popup window shows: picture paths, an id, a button layout and a list of buttons,
 * each pairing a label, picture and color string with a callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using DDZ.UI;

namespace DDZ
{
    public class CommonPatFaceData : DDZ.UI.UIBaseViewData
    {
        public string pic;              //保留
        public string picLocal;         //保留
        public string slapFaceId;
        public List<ButtonAction> buttonAction;
        public PatfaceButtonStyle buttonPos;
        
        /// <summary>
        /// Resets only the three strings; buttonAction and buttonPos keep their values.
        /// </summary>
        public override void ClearData()
        {
            pic = "";
            picLocal = "";
            slapFaceId = "";
        }
    }
    
    public class ButtonAction
    {
        public string name;
        public System.Action action;
        public string buttonPicPath;
        public string buttonFontColor;
    }
}
