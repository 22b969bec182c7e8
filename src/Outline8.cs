/*
 * Draws eight shadow copies, one at each offset of -1, 0 or +1 times effectDistance on each axis,
 * skipping the centre.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Outline8 : ModifiedShadow
{
    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive())
            return;

		// Eight shadows plus the original means the list ends at nine times its starting count.
		verts.Capacity = verts.Count * 9;
        int count = verts.Count;

        int start = 0;

        for(int i = -1; i <= 1; ++i)
        {
            for(int j = -1;  j <= 1; ++j)
            {
                if(i == 0 && j == 0)
                    continue;

              	// Each pass shades the current block and appends a fresh copy, so the next pass
              	// works on that copy.
              	int end = start + count;
				ApplyShadow(verts, effectColor, start, end, effectDistance.x * i, effectDistance.y * j);
                start = end;
            }
        }
    }
}
