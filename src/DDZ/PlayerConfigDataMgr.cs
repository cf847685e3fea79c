/*
 * Loads two JSON config files as text assets, turns them into lists and builds an id-to-atlas-path
 * lookup for pictures. StartLoadConfig is a coroutine that loads the decoration list and then the
 * local picture config. Both loads are yielded in turn, so each finishes before the next starts.
 * GetLocalPicPath first maps currency-like ids to a tier chosen by amount, then looks up the
 * resulting id. It returns an empty string when the id has no entry, which is always the case
 * until the local picture config has loaded.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace DDZ
{
public class PlayerConfigDataMgr : MonoSingleton<PlayerConfigDataMgr>
{
    public List<DDZ.DecorationPicListVo> decorationPiclist;
    public List<PlayerLocalPicConfigVo> playersLocalPicConfigList;
    
    public IEnumerator StartLoadConfig()
    {
        yield return ResourceMgr.Instance.CoLoadAsync("Config/decorationpiclist.txt", typeof(TextAsset), (txt) =>
        {
            // Fills decorationPiclist before the second load begins.
            decorationPiclist = JsonMapper.ToObject<List<DDZ.DecorationPicListVo>>((txt as TextAsset).text);
        });
        yield return ResourceMgr.Instance.CoLoadAsync("Config/localPicConfig.txt", typeof(TextAsset), (txt) =>
        {
            playersLocalPicConfigList = JsonMapper.ToObject<List<PlayerLocalPicConfigVo>>((txt as TextAsset).text);
            for (int i = 0; i < playersLocalPicConfigList.Count; i++)
            {
                // Keeps the first path for a repeated id; later duplicates are skipped instead of
                // making Add throw.
                if (!localPicConfigDict.ContainsKey(playersLocalPicConfigList[i].id))
                {
                    localPicConfigDict.Add(playersLocalPicConfigList[i].id, playersLocalPicConfigList[i].picLocalPath);
                }
            }
        });
    }
    
    //本地图片配置信息
    public Dictionary<string, string> localPicConfigDict = new Dictionary<string, string>();
    
    /// <summary>
    /// count defaults to 1, which selects the lowest tier for chips, diamonds and coupons. Example:
    /// GetLocalPicPath("chip", 250000) looks up "user:chip:level3". If that key maps to path p, the
    /// result is "UI/Atlas/" + p, trimmed. An unknown id returns "".
    /// </summary>
    public string GetLocalPicPath(string id, long count = 1)
    {
        id = TransformIdForChipDiamondFuka(id, count);
        localPicConfigDict.TryGetValue(id, out string retStr);
        if (retStr != null)
        {
            retStr = "UI/Atlas/"  + retStr;
        }
        else
        {
            retStr = "";
        }
        return retStr.Trim();
    }

    /// <summary>
    /// 转换成多阶段 
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    private string TransformIdForChipDiamondFuka(string id, long count)
    {
        // Each of the three groups of alias ids collapses into one tiered key. Every bound is
        // inclusive, and anything above the last bound gets the top tier. Example: diamond with
        // count 2000 gives "item:1311:level2", and 2001 gives level3. A count of 0 or below gives
        // level1. Ids outside these cases come back unchanged apart from Trim.
        var retVal = id;
        switch(id) 
        {
            case "user:chip":
            case "chip":
            case "CHIP":
                if (count <= 100000)
                {
                    retVal = "user:chip:level1";
                }
                else if (count <= 200000)
                {
                    retVal = "user:chip:level2";
                }
                else if (count <= 500000)
                {
                    retVal = "user:chip:level3";
                }
                else if (count <= 1000000)
                {
                    retVal = "user:chip:level4";
                }
                else if (count <= 1500000)
                {
                    retVal = "user:chip:level5";
                }
                else if (count <= 3000000)
                {
                    retVal = "user:chip:level6";
                }
                else if (count <= 5000000)
                {
                    retVal = "user:chip:level7";
                }
                else
                {
                    retVal = "user:chip:level8";
                }
                break;
            case "item:1311":
            case "diamond":
            case "DIAMOND":
                if (count <= 1000)
                {
                    retVal = "item:1311:level1";
                }
                else if (count <= 2000)
                {
                    retVal = "item:1311:level2";
                }
                else if (count <= 5000)
                {
                    retVal = "item:1311:level3";
                }
                else if (count <= 10000)
                {
                    retVal = "item:1311:level4";
                }
                else if (count <= 15000)
                {
                    retVal = "item:1311:level5";
                }
                else if (count <= 30000)
                {
                    retVal = "item:1311:level6";
                }
                else if (count <= 50000)
                {
                    retVal = "item:1311:level7";
                }
                else
                {
                    retVal = "item:1311:level8";
                }
                break;
            case "user:coupon":
            case "fuka":
            case "FUKA":
                if (count <= 500)
                {
                    retVal = "user:coupon:level1";
                }
                else if (count <= 1000)
                {
                    retVal = "user:coupon:level2";
                }
                else if (count <= 5000)
                {
                    retVal = "user:coupon:level3";
                }
                else
                {
                    retVal = "user:coupon:level4";
                }
                break;
        }

        return retVal.Trim();
    }
}
}
