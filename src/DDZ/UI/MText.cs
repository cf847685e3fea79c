/*
 * Extends the UI Text component by reworking the mesh the base class builds in OnPopulateMesh. In
 * vertical mode, the glyph vertices are turned so the text runs top to bottom. Glyphs listed in
 * ableCharacters stay turned, while the rest are set upright again, and no underline is drawn.
 * Otherwise, when underlining is on, the text generator's line and character data yield one quad
 * per non-empty line, textured from the '*' glyph. These quads are appended after the glyph
 * vertices before the mesh is rebuilt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class MText : Text
    {
        private enum State
        {
            NORMAL = 0,
            PARSING_TAG = 1
        }

        [Header("是否垂直显示")]
        public bool isVertical;
        [Header("下划线宽度")]
        [Range(0, 100)]
        public float lineHeight = 2;
        [Header("下划线颜色")]
        public Color32 lineColor = Color.white;
        [Header("不需要旋转的字符组")]
        public List<char> ableCharacters;
        [Header("是否显示下划线")]
        public bool useUnderline;
        [Header("下划线位置")]
        public float lineOffset;

        private List<UIVertex> stream = new List<UIVertex>();
        /// <summary>
        /// This buffer is reused to hold the two triangles of one underline quad.
        /// </summary>
        private UIVertex[] underlineUIVertexs = new UIVertex[6];
        
        /// <summary>
        /// These are snapshots of cachedTextGenerator taken in OnPopulateMesh and read by the
        /// underline helpers.
        /// </summary>
        private UICharInfo[] characters;
        private UILineInfo[] lines;
        private int characterCountVisible;
        private State _state;
        private List<int> ableCharactersIndex = new List<int>();


        public override string text
        {
            get => base.text;
            set => base.text = value;
        }
        
        public bool UseUnderline
        {
            get => useUnderline;
            set
            {
                if (useUnderline == value)
                    return;
                useUnderline = value;
                this.SetVerticesDirty();
            }
        }

        // 获取下划线的UV
        private Vector2 GetUnderlineCharUV()
        {
            // Averages the four UV corners of the '*' glyph to get one point inside it, so every
            // underline vertex samples that glyph's area. It returns zero if the glyph is not in
            // the font texture, which is why OnPopulateMesh requests it first.
            if (font.GetCharacterInfo('*', out CharacterInfo ci, fontSize, fontStyle))
                return (ci.uvBottomLeft + ci.uvBottomRight + ci.uvTopLeft + ci.uvTopRight) * .25f;
            return Vector2.zero;
        }
        
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // The base call fills vh with the glyph quads and refreshes cachedTextGenerator, which
            // both branches below read.
            base.OnPopulateMesh(vh);

            if (isVertical)
            {
                stream.Clear();
                vh.GetUIVertexStream(stream);
                ModifyVertices(stream);
                vh.Clear();
                vh.AddUIVertexTriangleStream(stream);
                return;
            }
            
            if (useUnderline)
            {
                // A zero-size rect returns before vh is cleared, so the plain text mesh from the
                // base call is kept, without underlines.
                if (rectTransform.rect.size.x <= 0 || rectTransform.rect.size.y <= 0)
                    return;
                // 先申请字符，然后生成文字网格
                this.font.RequestCharactersInTexture("*", this.fontSize, this.fontStyle); //"*"这个是下划线字符，具体根据实际游戏修改
                
                characters = cachedTextGenerator.GetCharactersArray();
                lines = cachedTextGenerator.GetLinesArray();
                characterCountVisible = cachedTextGenerator.characterCountVisible;

                stream.Clear();
                vh.GetUIVertexStream(stream);

                vh.Clear();
                // Underline quads are added to stream after the glyph vertices, so they are drawn
                // after the text once the stream is re-added.
                DrawAllLinesLine(vh);
                vh.AddUIVertexTriangleStream(stream);
            }
        }

        // 获取某行文字底部位置
        private float GetLineBottomY(int lineIndex)
        {
            UILineInfo line = lines[lineIndex];
            // Converts generator pixels to local units. For example, topY 40, height 20,
            // lineOffset 2 and pixelsPerUnit 1 give 18, so a larger lineOffset moves the line
            // lower.
            return (line.topY - line.height - lineOffset * pixelsPerUnit) / pixelsPerUnit;
        }

        // 获取某个字符的位置
        private Vector2 GetCharCursorPos(int charIdx, float firstCharOff)
        {
            UICharInfo charInfo = characters[charIdx];
            return charInfo.cursorPos / pixelsPerUnit;
        }

        // 获取所有行的下划线
        private void DrawAllLinesLine(VertexHelper vh)
        {
            // 获取下划线的UV
            Vector2 uv0 = GetUnderlineCharUV();
            for (int i = 0; i < lines.Length; i++)
            {
                // 获取行所有字符信息，然后可以计算下划线坐标了
                UILineInfo lineInfo = lines[i];

                // 计算下划线结束字符
                int endCharIdx = 0;
                if (i + 1 < lines.Length)
                {
                    // 有下一行，末尾下划线字符就是下一行第一个字符的坐标 - 1
                    int nextStartCharIdx = lines[i + 1].startCharIdx;
                    // 但是如果下一行第一个字符的坐标和现在这行一样时说明没有字符，即空行
                    // 空行的话则不需要显示下划线
                    if (nextStartCharIdx == lines[i].startCharIdx)
                        continue;
                    // For example, a line starting at 0 whose next line starts at 5 is underlined
                    // across characters 0 to 4.
                    endCharIdx = nextStartCharIdx - 1;
                }
                else
                {
                    // 没有下一行，末尾下划线字符就是可见的最后一个字符
                    if (characterCountVisible == 0)
                        continue;
                    // The last line stops at the last visible character, so characters that are
                    // not visible are never underlined.
                    endCharIdx = characterCountVisible - 1;
                }

                // 获取下划线的Y坐标
                float bottomY = GetLineBottomY(i);
                // 第一个字符的坐标,注: startCharIdx
                float firstCharOff = lineInfo.startCharIdx;
                AddUnderlineVertTriangle(vh, lineInfo.startCharIdx, endCharIdx, firstCharOff, bottomY, uv0);
            }
        }

        // 添加下划线网格信息
        private void AddUnderlineVertTriangle(VertexHelper vh, int startIndex, int endIndex, float firstCharOff,
            float bottomY, Vector2 uv0)
        {
            if (endIndex < startIndex)
                return;

            // The quad's top edge sits at bottomY and reaches lineHeight further down, in local
            // units not scaled by pixelsPerUnit. It spans from the first character's cursor to the
            // last character's cursor plus that character's width.
            Vector3 pos0 = new Vector3(GetCharCursorPos(startIndex, firstCharOff).x, bottomY, 0); //左上角坐标
            Vector3 pos1 = new Vector3(pos0.x, pos0.y - lineHeight, 0); //左下角坐标
            Vector3 pos2 = new Vector3(GetCharCursorPos(endIndex, firstCharOff).x + characters[endIndex].charWidth / pixelsPerUnit, pos1.y, 0); //右下角坐标
            Vector3 pos3 = new Vector3(pos2.x, pos0.y, 0); //右上角坐标

            UIVertex vert = UIVertex.simpleVert;
            vert.color = lineColor;
            vert.uv0 = uv0;

            //--------------------------------调试后选择uv0为系统给的"*"字符的UV更合适，否则无法实现描边相连的下滑线效果-------------------
            vert.position = pos0;
            // The six slots form the triangles pos0-pos3-pos2 and pos0-pos2-pos1. Because UIVertex
            // is a struct, AddRange copies the values, so the array can be refilled for the next
            // line.
            underlineUIVertexs[0] = vert;
            underlineUIVertexs[3] = vert;

            vert.position = pos1;
            underlineUIVertexs[5] = vert;

            vert.position = pos2;
            underlineUIVertexs[2] = vert;
            underlineUIVertexs[4] = vert;

            vert.position = pos3;
            underlineUIVertexs[1] = vert;

            stream.AddRange(underlineUIVertexs);
        }

        private void ModifyVertices(List<UIVertex> vertexList)
        {
            if (vertexList.Count <= 0)
                return;
            //遍历每个字符
            for (int i = 0; i < vertexList.Count; i = i + 6)
            {
                //将每个字符（字符含有六个点组成的两个三角形）//交换x，y
                for (int j = i; j < i + 6; j++)
                {
                    UIVertex vertex = vertexList[j];
                    Vector3 pos = vertex.position;
                    // Mapping (x, y) to (y, -x) turns the whole layout a quarter turn clockwise,
                    // so a horizontal row of glyphs becomes a top-to-bottom column.
                    pos = new Vector3(pos.y, -pos.x, pos.z);
                    vertex.position = pos;
                    vertexList[j] = vertex;
                }
            }

            ableCharactersIndex.Clear();
            // ProcessText collects the stream offset of each ableCharacters glyph. Those glyphs
            // keep the turned orientation, while every other glyph is rotated back below.
            ProcessText(ref ableCharactersIndex, text);
            
            int count = vertexList.Count;
            //遍历每个字符
            for (int i = 0; i < count; i += 6)
            {
                // Matches this quad's first-vertex offset against the offsets from ProcessText.
                // This holds only while each counted character produces exactly one six-vertex
                // quad.
                var index = ableCharactersIndex.FindIndex(x =>  x == i);
                if (index < 0)
                {
                    //锚点位置（字符中点位置）
                    var anchorPos = Vector2.Lerp(vertexList[i].position, vertexList[i + 3].position, 0.5f); 
 
                    //将每个字符（字符含有六个点组成的两个三角形）
                    for (int j = 0; j < 6; j++)
                    {
                        UIVertex vertex = vertexList[i + j];
                        // Each vertex is rotated about the midpoint of the first and fourth of the
                        // six vertices, mapping an offset (x, y) to about (-y, x).
                        Vector3 pp = vertex.position - (Vector3)anchorPos;
 
                        //将所有顶点以锚点为中心逆时针旋转90°
                        Vector2 newPos = new Vector2(
                            (pp.x * Mathf.Cos(Mathf.PI / 2)) - (pp.y * Mathf.Sin(Mathf.PI / 2)),
                            (pp.x * Mathf.Sin(Mathf.PI / 2)) + (pp.y * Mathf.Cos(Mathf.PI / 2))
                        );
 
                        vertex.position = (Vector3)newPos + (Vector3)anchorPos;
                        vertexList[i + j] = vertex;
                    }
                } 
            }
        }

        /// <summary>
        /// Walks the raw string and advances the offset by 6 for each counted character. Characters
        /// inside &lt; &gt; tags, spaces, tabs and newlines are skipped without advancing, so "a b"
        /// gives a at 0 and b at 6. It returns whether any ableCharacters match was found.
        /// </summary>
        bool ProcessText(ref List<int> indexList, string tex)
        {
            int vertexOffset = 0;
            _state = State.NORMAL;
            indexList.Clear();
            for (int i = 0; i < tex.Length; i++)
            {
                char ch = tex[i];
                if (ch == '<')
                {
                    _state = State.PARSING_TAG;
                }
                else if (ch == '>')
                {
                    _state = State.NORMAL;
                }
                else if (_state == State.NORMAL && ch != ' ' && ch != '\t' && ch != '\n' && ch != '\r')
                {
                    if (IsAbleCharactor(ch))
                    {
                        indexList.Add(vertexOffset);
                    }
                    vertexOffset += 6;
                }
            }

            return indexList.Count > 0;
        }

        bool IsAbleCharactor(char character)
        {
            var index = ableCharacters.FindIndex(x =>  x == character);
            return index >= 0;
        }
    }
}
