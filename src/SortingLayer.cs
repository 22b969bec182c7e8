/*
 * Applies a chosen sorting layer name and order to the Renderers on this object, in edit mode as
 * well. Awake and OnValidate push the serialized values through the property setters, which store
 * each value and then write it out.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class SortingLayer : MonoBehaviour
{

	#region Attribute
	[SerializeField, SortingLayer]
	private string layerName = "Default";
	[SerializeField] private int orderInLayer;
	#endregion
	#region Cache
	private Renderer _renderer;
	#endregion
	#region Unity Method
	void Awake()
	{

		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}

	void OnValidate()
	{

		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}
	#endregion
	#region Property
	public string LayerName
	{
		get{ return layerName; }

		set
		{
			layerName = value;
			// Every Renderer component on this GameObject is updated, not only the one that
			// RequireComponent guarantees.
			foreach (Renderer renderer in GetComponents<Renderer>())

				renderer.sortingLayerName = layerName;
		}

	}

	public int OrderInLayer
	{
		get{ return orderInLayer; }

		set
		{
			orderInLayer = value;
			// Renderers are looked up again on each set rather than read from a cache.
			foreach (Renderer renderer in GetComponents<Renderer>())

				renderer.sortingOrder = orderInLayer;
		}
	}
	#endregion
}
// インスペクタ上でSortingLayer名を選択できるようにする
internal class SortingLayerAttribute : PropertyAttribute { }
