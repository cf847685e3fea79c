/*
 * Caches the integer IDs that Shader.PropertyToID returns for a fixed set of shader property
 * names. Material and MaterialPropertyBlock calls can then pass an int instead of hashing a string
 * on every use. Each property looks up its name on its first read and keeps the result in its own
 * static field. PropertyToID returns the same ID for the same name for the whole run, so the
 * cached values never need refreshing. Each getter checks its field against -1 to tell whether the
 * lookup has happened yet.
 */
using UnityEngine;

namespace DDZ
{
    public class ShaderProperty
    {
        static int _colorType = -1;
        public static int ColorID
        {
            get
            {
                // On the first read the field still holds -1, so the name is looked up once and
                // every later read returns the stored ID.
                if (_colorType == -1)
                {
                    _colorType = Shader.PropertyToID("_Color"); ;
                }
                return _colorType;
            }
        }

        static int _ms = -1;
        public static int MSID
        {
            get
            {
                if (_ms == -1)
                {
                    _ms = Shader.PropertyToID("_MS"); ;
                }
                return _ms;
            }
        }

        static int _vector0 = -1;
        public static int Vector0ID
        {
            get
            {
                if (_vector0 == -1)
                {
                    _vector0 = Shader.PropertyToID("_Vector0"); ;
                }
                return _vector0;
            }
        }

        static int _vector1 = -1;
        public static int Vector1ID
        {
            get
            {
                if (_vector1 == -1)
                {
                    _vector1 = Shader.PropertyToID("_Vector1"); ;
                }
                return _vector1;
            }
        }

        static int _vector2 = -1;
        public static int Vector2ID
        {
            get
            {
                if (_vector2 == -1)
                {
                    _vector2 = Shader.PropertyToID("_Vector2"); ;
                }
                return _vector2;
            }
        }

        static int _intensity0or1 = -1;
        public static int Intensity0or1ID
        {
            get
            {
                if (_intensity0or1 == -1)
                {
                    _intensity0or1 = Shader.PropertyToID("_Intensity0or1"); ;
                }
                return _intensity0or1;
            }
        }

        static int _msIndex = -1;
        public static int MsIndex
        {
            get
            {
                if (_msIndex == -1)
                {
                    _msIndex = Shader.PropertyToID("_MSIndex");
                }
                return _msIndex;
            }
        }
    }
}
