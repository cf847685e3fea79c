/*
 * Hands out one lazily created MaterialPropertyBlock shared by every caller, so values one caller
 * sets stay in the block for the next unless they are cleared or overwritten.
 */
using UnityEngine;

namespace DDZ
{
    public class MaterialUtil
    {
        static MaterialPropertyBlock _propertyBlock;
        public static MaterialPropertyBlock PropertyBlock
        {
            get
            {
                if (_propertyBlock == null)
                {
                    _propertyBlock = new MaterialPropertyBlock();
                }
                return _propertyBlock;
            }
        }
    }
}
