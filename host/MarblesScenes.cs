// The prefabs of the marbles board's windows, with the parts their code walks: the turntable's eight prize sectors, each
// with its mark, picture and text, read by position.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterMarbles()
        {
            Engine.Prefabs["MajiangBalinkoTurnTable"] = root =>
            {
                Transform gifts = root.transform.Find("ui_turntable/turntable/table/gift");
                for (int i = 0; i < 8; i++)
                    foreach (string part in new[] { "select", "Image", "Text" }) gifts.Find("gift" + i).Find(part);
            };
        }

        /// <summary>The marbles board's windows (MarblesScenes.cs).</summary>
        static partial void RegisterMarbles();
    }
}
