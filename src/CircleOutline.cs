using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Circle outline effect attached to a UI text.
/// </summary>
public class CircleOutline : ModifiedShadow
{
	// White magic number from testing.
	[SerializeField]
	private int m_circleCount = 2; // The default number of sample circles to use.
	[SerializeField]
	private int m_firstSample = 4; // The default number of samples in the innermost circles.
	[SerializeField]
	private int m_sampleIncrement = 2; // The amount by which to increase the sample count for each circle.

	/// <summary>
	/// How many circles to compute for calculating the shadow. Minimum value is 1.
	/// </summary>
	public int circleCount
	{
		get
		{
			return m_circleCount;
		}

		set
		{
			// Each setter clamps to its minimum and marks the vertices dirty so the mesh rebuilds.
			m_circleCount = Mathf.Max(value, 1);

			if (graphic != null)
				graphic.SetVerticesDirty();
		}
	}

	/// <summary>
	/// How many samples to compute in the innermost circle. Minimum value is 2.
	/// </summary>
	public int firstSample
	{
		get
		{
			return m_firstSample;
		}

		set
		{
			m_firstSample = Mathf.Max(value, 2);

			if (graphic != null)
				graphic.SetVerticesDirty();
		}
	}

	/// <summary>
	/// How many additional samples to compute for each successive outer circle. Minimum value is 1
	/// </summary>
	public int sampleIncrement
	{
		get
		{
			return m_sampleIncrement;
		}

		set
		{
			m_sampleIncrement = Mathf.Max(value, 1);

			if (graphic != null)
				graphic.SetVerticesDirty();
		}
	}

	public override void ModifyVertices(List<UIVertex> verts)
	{
		if (!IsActive())
			return;

		// <Explain>
		// 2 samples in the first circle for the first vertex, then increasing by a constant.
		// This loop iterates through circles, each adding a different number of outlines based on its radius.
		// </Explain>
		int totalOutlines = ((firstSample * 2 + sampleIncrement * (circleCount - 1)) * circleCount) / 2;

		// Holds the original vertices plus one copy per outline. Defaults: count times 11.
		verts.Capacity = verts.Count * (totalOutlines + 1);
		int count = verts.Count;

		int start = 0;
		int sampleCount = firstSample;

		// Circles are evenly spaced out to effectDistance. For example, a distance of (2,2) with 2
		// circles gives radii 1 and 2.
		float delta_x = effectDistance.x / circleCount;
		float delta_y = effectDistance.y / circleCount;

		for (int iter = 1; iter <= m_circleCount; iter++)
		{
			float x = (delta_x * iter);
			float y = (delta_y * iter);

			float theta = 2.0f * Mathf.PI / sampleCount;
			// Odd circles are turned by half a step so their samples fall between those of the
			// neighbouring circles.
			float offset = (iter % 2) * (theta / 2);

			for (int i = 0; i < sampleCount; i++)
			{
				int end = start + count;
				// Using separate x and y radii makes the circle an ellipse when the distance
				// differs per axis.
				ApplyShadow(verts, effectColor, start, end, x * Mathf.Cos(offset), y * Mathf.Sin(offset));

				start = end;
				offset += theta;
			}

			sampleCount += m_sampleIncrement;
		}
	}
}
