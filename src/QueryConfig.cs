using UnityEngine;
using System.Data;
using System;
using SimpleSQL;

/// <summary>
/// Query config.
/// </summary>
public class QueryConfig : MonoBehaviour
{
	public GUIText outputText;
	
	/// <summary>
	/// Config values are kept in PlayerPrefs, not in a table.
	/// </summary>
	public QueryConfig ()
	{
	}

	/// <summary>
	/// Updates the config value.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void updateConfigValue (string key, string value)
	{
	
		// Same as insertConfigValue: PlayerPrefs overwrites any value already held under the key.
		PlayerPrefs.SetString (key, value);
	}

	public string getConfigValue (string key)
	{
		// A key that was never set reads back as an empty string.
		return PlayerPrefs.GetString (key,String.Empty);
	}

	/// <summary>
	/// Insert the config value.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void insertConfigValue (string key, string value){
		PlayerPrefs.SetString (key, value);
	}
}
