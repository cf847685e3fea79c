/*
 * Builds and caches a frame list for each sprite. It loads all sprites in Resources stored under
 * the sprite's texture name and keeps those whose names start with the part before the sprite's
 * last underscore. This lets a prefab without an ImageSqueceCache still play frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    ///<summary>缓存序列帧 给那些并不 挂载组件ImageSqueceCache 的预制也可以播放序列帧</summary>
    public static partial class ImageSequceExtension
    {
        static Dictionary<Sprite, List<Sprite>> SpriteSequeces = new Dictionary<Sprite, List<Sprite>>();


        public static List<Sprite> GetTextureSquence(this Sprite spx)
        {
            if (SpriteSequeces.ContainsKey(spx)) return SpriteSequeces[spx];
            // Example: a sprite named fx_03 gives the prefix fx, so fx_00, fx_01 and later frames
            // are kept in the order LoadAll returns them.
            int subNameindex = spx.name.LastIndexOf("_");
            string pre = spx.name.Substring(0, subNameindex);
            Sprite[] lis = Resources.LoadAll<Sprite>(spx.texture.name);
            List<Sprite> result = new List<Sprite>(100);

            for (int i = 0; i < lis.Length; i++)
            {
                if (lis[i].name.StartsWith(pre))
                {
                    result.Add(lis[i]);
                }
            }
            SpriteSequeces[spx] = new List<Sprite>(result);//这个List是保存在外界的，给ImageSqueceCache 通过spx获取，不要添加移除元素
            return SpriteSequeces[spx];
        }


    }
}
