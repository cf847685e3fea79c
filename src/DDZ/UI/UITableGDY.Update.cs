/*
 * Each frame, calls HandleMessage only once isinitfinsh is set, and reports whether a named
 * bbEffectDict entry is active.
 */
using UnityEngine;

namespace DDZ.UI
{
    public partial class UITableGDY : UITableBaseView
    {
        public bool CheckEffectPlaying(string name)
        {
            // Unknown names report false instead of throwing.
            if (!bbEffectDict.ContainsKey(name))
                return false;
            return bbEffectDict[name].activeSelf;
        }

        private void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }
    }
}
