using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Snaps a paged ScrollRect (on the same object) to whole pages. hIndex and vIndex are the 0-based
/// pages; every move of the ScrollRect reaches its value-changed handlers, which read them.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollSnapSelector : MonoBehaviour
{
	public int hIndex;
	public int vIndex;
	public int horizontalPages = 1;
	public int verticalPages = 1;
	//ページ送りの速さ(1秒あたりのページ数)
	public float snapSpeed = 4f;

	private ScrollRect scrollRect;
	private bool isMoving;

	private ScrollRect ScrollRect
	{
		get
		{
			if (scrollRect == null)
			{
				scrollRect = GetComponent<ScrollRect>();
			}
			return scrollRect;
		}
	}

	/// <summary>
	/// The page the scroll shows, with its fraction.
	/// </summary>
	public Vector2 GetPageToFloat()
	{
		Vector2 position = ScrollRect.normalizedPosition;
		return new Vector2(position.x * Mathf.Max(horizontalPages - 1, 0), position.y * Mathf.Max(verticalPages - 1, 0));
	}

	public void SmoothSetPosition()
	{
		isMoving = true;
	}

	public void NonSmoothSetPosition()
	{
		isMoving = false;
		ScrollRect.normalizedPosition = GetIndexPosition();
	}

	private Vector2 GetIndexPosition()
	{
		hIndex = Mathf.Clamp(hIndex, 0, Mathf.Max(horizontalPages - 1, 0));
		vIndex = Mathf.Clamp(vIndex, 0, Mathf.Max(verticalPages - 1, 0));
		return new Vector2(horizontalPages > 1 ? (float)hIndex / (horizontalPages - 1) : 0f,
			verticalPages > 1 ? (float)vIndex / (verticalPages - 1) : 0f);
	}

	private void Update()
	{
		Vector2 target = GetIndexPosition();
		Vector2 position = ScrollRect.normalizedPosition;
		if (!isMoving && position != target)
		{
			// Moved by a drag: the nearest page becomes the selected one.
			Vector2 page = GetPageToFloat();
			hIndex = Mathf.RoundToInt(page.x);
			vIndex = Mathf.RoundToInt(page.y);
			target = GetIndexPosition();
			isMoving = true;
		}
		if (isMoving)
		{
			float step = snapSpeed * Time.unscaledDeltaTime;
			float pagesX = Mathf.Max(horizontalPages - 1, 1), pagesY = Mathf.Max(verticalPages - 1, 1);
			Vector2 next = new Vector2(Vector3.MoveTowards(new Vector3(position.x, 0), new Vector3(target.x, 0), step / pagesX).x,
				Vector3.MoveTowards(new Vector3(0, position.y), new Vector3(0, target.y), step / pagesY).y);
			ScrollRect.normalizedPosition = next;
			if (next == target)
			{
				isMoving = false;
			}
		}
	}
}
