/*
 * Holds the shader values for one card renderer and applies them through a property block rather
 * than a separate material. Each setter records its value in a public field and packs it into half
 * of one of three Vector4s: the first two setters fill _v0, SetJokerNum and SetJokerFlower fill
 * _v1, SetJokerWin and SetBao fill _v2. Nothing reaches the renderer until SetPropertyBlock copies
 * the packed vectors, two integer flags and the colour into a shared block and assigns it.
 */
using UnityEngine;
namespace DDZ
{
    public class RenderPropertyBlock : DDZMonoBehaviour
    {
        public Renderer _renderer;
        [Title("牌面", "#FFFFFF")]
        public Vector2 _Vector0;
        [Title("牌背", "#FFFFFF")]
        public Vector2 _Vector1;
        [Title("牌号", "#FFFFFF")]
        public Vector2 _Vector2;
        [Title("牌花", "#FFFFFF")]
        public Vector2 _Vector3;
        [Title("和牌", "#FFFFFF")]
        public Vector2 _Vector4;
        [Title("宝牌", "#FFFFFF")]
        public Vector2 _Vector5;
        [Title("是否选中")]
        public bool intensityOrNot;
        [Title("是否普通牌金属度")]
        public bool _IsNormal = true;
        [Title("颜色")]
        public Color _CardColor = Color.white;

        /// <summary>
        /// 牌面和牌背
        /// </summary>
        Vector4 _v0 = Vector4.zero;
        /// <summary>
        /// 牌号和牌花
        /// </summary>
        Vector4 _v1 = Vector4.zero;
        /// <summary>
        /// 和牌和宝牌
        /// </summary>
        Vector4 _v2 = Vector4.zero;
        /// <summary>
        /// Starts at 1 to match _IsNormal's default of true; SetUseNormalOrGold keeps the two in
        /// step.
        /// </summary>
        int _mxIndex = 1;
        private int _intensity0or1;
        public void SetJokerFace(Vector2 vsource)
        {
            _Vector0 = vsource;
            // Example: SetJokerFace((0.25, 0.5)) then SetV1((0.75, 0)) leaves _v0 at (0.25, 0.5,
            // 0.75, 0); each setter keeps the other half.
            _v0.Set(vsource.x, vsource.y, _v0.z, _v0.w);
        }
        public void SetV1(Vector2 vsource)
        {
            _Vector1 = vsource;
            _v0.Set(_v0.x, _v0.y, vsource.x, vsource.y);
        }

        public void SetJokerNum(Vector2 vsource)
        {
            _Vector2 = vsource;
            _v1.Set(vsource.x, vsource.y, _v1.z, _v1.w);
        }

        public void SetJokerFlower(Vector2 vsource)
        {
            _Vector3 = vsource;
            _v1.Set(_v1.x, _v1.y, vsource.x, vsource.y);
        }

        public void SetJokerWin(Vector2 vsource)
        {
            _Vector4 = vsource;
            _v2.Set(vsource.x, vsource.y, _v2.z, _v2.w);
        }
        public void SetBao(Vector2 vsource)
        {
            _Vector5 = vsource;
            _v2.Set(_v2.x, _v2.y, vsource.x, vsource.y);
        }
        public void Set_Intensity0or1(bool b)
        {
            intensityOrNot = b;
            _intensity0or1 = b ? 1 : 0;
        }

        public void SetUseNormalOrGold(bool b)
        {
            _IsNormal = b;
            _mxIndex = b ? 1 : 0;
        }
        public void SetColor(Color col)
        {
            _CardColor = col;
        }

        /// <summary>
        /// Only the packed vectors, the two integer flags and _CardColor are read here, so edits to
        /// the public Vector2 and bool fields take effect only through their setters.
        /// </summary>
        public void SetPropertyBlock()
        {
            if (_renderer == null)
            {
                _renderer = gameObject.GetComponent<Renderer>();
            }

            MaterialPropertyBlock _propertyBlock = MaterialUtil.PropertyBlock;
            // Reading the renderer's block first overwrites the shared block with this renderer's
            // values, so state from another renderer does not carry over.
            _renderer.GetPropertyBlock(_propertyBlock);

            _propertyBlock.SetVector(ShaderProperty.Vector1ID, _v1);

            _propertyBlock.SetVector(ShaderProperty.Vector0ID, _v0);
            _propertyBlock.SetVector(ShaderProperty.Vector2ID, _v2);
            _propertyBlock.SetInt(ShaderProperty.Intensity0or1ID, _intensity0or1);
            _propertyBlock.SetInt(ShaderProperty.MsIndex, _mxIndex);
            _propertyBlock.SetColor("_CardColor", _CardColor);

            _renderer.SetPropertyBlock(_propertyBlock);
        }
    }
}
