/*
 * Shadow variant that gives subclasses the mesh as a flat vertex list. ModifyMesh pulls out the
 * triangle stream, calls ModifyVertices, then rebuilds the mesh from the changed list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ModifiedShadow : Shadow
{
	/// <summary>
	/// Appends an unchanged copy of the range from start up to end, then turns the originals in
	/// place into the offset, tinted shadow, so earlier ranges draw behind later ones.
	/// </summary>
	protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
	{
		UIVertex vt;

		var neededCapacity = verts.Count + end - start;
		if (verts.Capacity < neededCapacity)
			verts.Capacity = neededCapacity;

		for (int i = start; i < end; ++i)
		{
			vt = verts[i];
			verts.Add(vt);

			Vector3 v = vt.position;
			v.x += x;
			v.y += y;
			vt.position = v;
			var newColor = color;
			// Alpha is scaled by the source alpha, e.g. 128 * 128 / 255 = 64.
			if (useGraphicAlpha)
				newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
			vt.color = newColor;
			verts[i] = vt;
		}
	}
	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
			return;

		var verts = new List<UIVertex>();
		vh.GetUIVertexStream(verts);
		ModifyVertices(verts);

		vh.Clear();
		vh.AddUIVertexTriangleStream(verts);
	}

	public virtual void ModifyVertices(List<UIVertex> verts) { }
}
