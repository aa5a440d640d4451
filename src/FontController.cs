/*
 * Holds UIFont slots set in the Inspector: bitmap and dynamic variants of two weights, plus one
 * reference slot for each weight.
 */
using UnityEngine;

public class FontController : MonoBehaviour {
	public UIFont BitmapSemiBold;
	public UIFont BitmapMediumRegular;

	public UIFont DynamicSemiBold;
	public UIFont DynamicMediumRegular;

	public UIFont SemiBoldReference;
	public UIFont MediumRegularReference;
}
