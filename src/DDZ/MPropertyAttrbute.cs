/*
 * Defines two PropertyAttribute types that only carry data for property drawers: a title with an
 * HTML colour string that defaults to white, and a display name.
 */
using UnityEngine;

namespace DDZ
{
    public class TitleAttribute : PropertyAttribute
    {
        public string title;
        public string htmlColor;
        public TitleAttribute(string title, string htmlColor = "#FFFFFF")
        {
            this.title = title;
            this.htmlColor = htmlColor;
        }
    }


    public class EnumNameAttribute : PropertyAttribute
    {
        public string name;
        public EnumNameAttribute(string name)
        {
            this.name = name;
        }
    }
}
