using UnityEngine;
using System.Globalization;

public class GeneralFunctions {
	/// <summary>
	/// Capitalises the first letter of each word: "street sprint" gives "Street Sprint".
	/// </summary>
	public static string ToTitleCase(string text) {
		return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text);
	}

	public static string GetAssetBundlePackageURL() {
		return BagConstants.AssetBundleServerUS + BagConstants.GamePath + BagConstants.AssetBundlePath + BagConstants.AssetBundleFile;
	}
}
