/*
 * Turns a horizontal drag into a rack offset. The pointer must move 280 units left of where the
 * drag began before anything happens. The distance beyond that is clamped to 0–100 and sent to the
 * sales view, which is also told when the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>セールラック操作用コントローラー</summary>
public class SalesRackDragController : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    private const float dragDistanceX = 280f;
    private const float maxDragDistanceX = 100f;
    private Vector2 beginDragPosition = new Vector2();

    // ドラッグ開始処理
    public void OnBeginDrag(PointerEventData pointerEventData)
    {
        beginDragPosition = pointerEventData.position;
    }

    // ドラッグ中処理
    public void OnDrag(PointerEventData pointerEventData)
    {
        // マウスを左方向に移動させるとプラスの値が取れる
        var dragDistanceX = beginDragPosition.x - pointerEventData.position.x;

        // 指定のドラッグ領域を超えた際に変動させる
        if (dragDistanceX >= SalesRackDragController.dragDistanceX)
        {
            // 上限を超えた箇所から値を更新される
            var calcDistanceX = dragDistanceX - SalesRackDragController.dragDistanceX;

            // ラックが動く最大値に制限する
            calcDistanceX = Mathf.Clamp(calcDistanceX, 0, maxDragDistanceX);
            // For example, a 330-unit leftward drag sends 50, and a 450-unit drag is clamped from
            // 170 to 100.
            SalesContentsView.Instance.DragRack(calcDistanceX);
        }
    }

    // ドラッグ終了処理
    public void OnEndDrag(PointerEventData pointerEventData)
    {
        SalesContentsView.Instance.EndDragRack();
    }
}
