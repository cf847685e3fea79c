/*
 * Keeps a name-to-GameObject map of effects. For each ';'-separated name passed to the PlayEffect1
 * to PlayEffect5 entry points, it activates the matching effect while this object is active.
 * ClearEffect hides every entry, and OnDisable destroys them and empties the map.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelEffect : MonoBehaviour
{
    private Dictionary<string, GameObject> effectDic;

    private void Awake() {
        effectDic = new Dictionary<string, GameObject>();
    }

    public void PlayEffect2(string s) {
        PlayEffect(s);
    }
    public void PlayEffect3(string s) {
        PlayEffect(s);
    }
    public void PlayEffect4(string s) {
        PlayEffect(s);
    }
    public void PlayEffect5(string s) {
        PlayEffect(s);
    }
    public void PlayEffect1(string s) {
        PlayEffect(s);
    }

    private void PlayEffect(string path) {
        if (string.IsNullOrEmpty(path)) {
            return;
        }
        var arr = path.Split(';');
        foreach (var v in arr) {
            // An unknown name leaves effectObj null, which the check below skips, so missing
            // entries are ignored.
            effectDic.TryGetValue(v, out var effectObj);
            if (effectObj && gameObject && gameObject.activeSelf) {
                effectObj.SetActive(true);
            }
        }
    }

    public void OnDisable() {
        foreach (var key in effectDic)
        {
            var effectObj = key.Value;
            if (effectObj)
            {
                // Unity defers Destroy to the end of the frame, while Clear below empties the map
                // immediately.
                Destroy(effectObj);
            }
        }
        effectDic.Clear();
    }

    public void ClearEffect()
    {
        foreach (var key in effectDic)
        {
            var effectObj = key.Value;
            if (effectObj)
            {
                effectObj.SetActive(false);
            }
        }
    }
}
