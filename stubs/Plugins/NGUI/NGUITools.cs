// Stand-in for the NGUI widget kit's helpers: adding a prefab's copy under a widget and finding the
// camera that draws a layer.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, with the prefab's name and the parent's layer, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>The camera on the first object in the scene that carries a UICamera.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		UICamera uiCamera = (UICamera)Object.FindObjectOfType(typeof(UICamera));
		return uiCamera == null ? null : uiCamera.GetComponent<Camera>();
	}
}
