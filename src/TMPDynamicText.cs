/*
 * Makes TextMeshPro characters wave vertically every frame. A sine offset based on each vertex's x
 * is added to the four vertices of each visible character, and the vertices are then pushed back
 * to the meshes. With dynamicEffect the sine includes Time.time, so the wave moves; otherwise it
 * stays fixed.
 */
using TMPro;
using UnityEngine;

public class TMPDynamicText : MonoBehaviour
{
	public float periodicScale = 2f;
	public float phase = 100f;
	public float offsetScale = 20.85f;
	public float amplitude = 4f;
	public TMP_Text tmp;
	public bool monolithicChar = true;
	public bool dynamicEffect;


	// Update is called once per frame
	private void Update()
	{
		// Rebuilding the mesh first resets the vertices, so the offsets added below do not pile up
		// from frame to frame.
		tmp.ForceMeshUpdate();
		var textInfo = tmp.textInfo;
		var charInfo = textInfo.characterInfo[0];
		var meshInfo = textInfo.meshInfo[charInfo.materialReferenceIndex];
		for (var i = 0; i < textInfo.characterCount; i++)
		{
			charInfo = textInfo.characterInfo[i];
			if (!charInfo.isVisible)
				continue;

			// 获取每个字符的Vertices坐标
			var verts = textInfo.meshInfo[charInfo.materialReferenceIndex].vertices;

			// 重新赋值四个顶点的坐标
			// 左下角下标：charInfo.vertexIndex + 0
			// 左上角下标：charInfo.vertexIndex + 1
			// 右上角下标：charInfo.vertexIndex + 2
			// 右下角下标：charInfo.vertexIndex + 3
			for (var j = 0; j < 4; j++)
			{
				var currentIndex = j;
				// Right-hand vertices take the x of the left-hand ones, so all four get the same
				// offset and the glyph moves without distortion.
				if (monolithicChar)
				{
					if (j == 3)
						currentIndex = 0;
					else if (j == 2)
						currentIndex = 1;
				}

				if (dynamicEffect)
				{
					var orig = verts[charInfo.vertexIndex + currentIndex];
					verts[charInfo.vertexIndex + j] +=
						new Vector3(
							0,
							Mathf.Sin((Time.time * phase + orig.x * offsetScale) / periodicScale) * amplitude,
							0);
				}
				else
				{
					var orig = verts[charInfo.vertexIndex + currentIndex];
					verts[charInfo.vertexIndex + j] += new Vector3(0,
						Mathf.Sin((phase + orig.x * offsetScale) / periodicScale) * amplitude, 0);
				}
			}
		}

		// 更新字符模型顶点
		for (var i = 0; i < textInfo.meshInfo.Length; i++)
		{
			meshInfo = textInfo.meshInfo[i];
			meshInfo.mesh.vertices = meshInfo.vertices;
			tmp.UpdateGeometry(meshInfo.mesh, i);
		}
	}
}
