/*
 * Serves track data from a fixed table in code, while purchase state and the active track are kept
 * in PlayerPrefs. A row's position is its track index. Purchases are stored as TRACKn with n equal
 * to index + 1, and the active track is stored as its index under ACTIVETRACK. getAllSpecTrack
 * builds TracksTags rows, which the purchase and active-track methods search by tag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleSQL;

/// <summary>
/// Query tracks.
/// </summary>
public class QueryTracks : MonoBehaviour
{
	public GUIText outputText;
	
	public QueryTracks ()
	{
	}

	/// <summary>
	/// Columns are tag, active flag, a third column this class does not read, unlock price and
	/// display name.
	/// </summary>
	string[,] trackstags = {
		{ "track1", "1" , "1", "0", "Tokyo Streets" },
		{ "track2", "0" , "0", "500", "San Diego Pipes" },
		{ "track3", "0" , "0", "1000", "Memphis Streets" },
		{ "track4", "0"  , "0", "1500", "Arizona Road" },
		{ "track5", "0"  , "0", "2000", "Atlanta Forests" }
	};

	public List<TracksTags> getAllSpecTrack ()
	{
		
		List<TracksTags> trackInfo = new List<TracksTags> ();
		int i;
		for (i = 0; i < trackstags.GetLength(0); i++) {
			TracksTags trackDataInfo = getNodeTrack (i);
			trackInfo.Add (trackDataInfo);
		}

		return trackInfo;
	}

	/// <summary>
	/// Is the track purchased.
	/// </summary>
	/// <returns>
	/// 1 - track is purchased.
	/// 
	/// 0 - track is not purchased.
	/// </returns>
	/// <param name='selectedTrack'>
	/// Selected track.
	/// </param>
	public int isPurchasedTrack (string selectedTrack)
	{
		
		int purchased = 0;

		int i;
		// For an unknown tag, the loop ends with i equal to the row count, and the price lookup
		// below then throws IndexOutOfRangeException.
		for (i = 0; i < trackstags.GetLength(0); i++) {
			if (trackstags[i,0] == selectedTrack)
				break;
		}
		int realTrackPrice = Int32.Parse (trackstags [i,3]);

		string track = "TRACK" + (i + 1).ToString ();
		int i_purchased = PlayerPrefs.GetInt (track, 0);
		// track1 counts as purchased whatever its stored key holds; other tracks need TRACKn set
		// to 1.
		if (i_purchased == 1 || selectedTrack == "track1")
			purchased = 1;
		else
			purchased = 0;

		return purchased;
	}

	public int getMoneyToUnlockTrack (string selectedTrack)
	{
		int i;
		for (i = 0; i < trackstags.GetLength(0); i++) {
			if (trackstags[i,0] == selectedTrack)
				break;
		}
		// An unknown tag throws here in the same way as in isPurchasedTrack.
		return Int32.Parse (trackstags [i,3]);
	}

	/// <summary>
	/// Sets the track active.
	/// </summary>
	/// <param name='selectedTrack'>
	/// Selected track.
	/// </param>
	public void setActiveTrack (string selectedTrack)
	{
		// Stored as the track's row index, which getActiveTrack reads back as an int.
		PlayerPrefs.SetInt ("ACTIVETRACK", getAllSpecTrack ().FindIndex (t => t.tracktag == selectedTrack));
	}

	public int numberOfTracksPurchased ()
	{
		// Counts rows whose purchased flag is 1, so track1 is always included.
		return getAllSpecTrack ().FindAll (t => t.purchased == 1).Count;
	}

	public void purchaseTrack (string selectedTrack)
	{

		// For an unknown tag, FindIndex returns -1 and the key written is TRACK0.
		PlayerPrefs.SetInt ("TRACK" + (getAllSpecTrack ().FindIndex (t => t.tracktag == selectedTrack) + 1), 1);
	}

	public void purchaseAllTracks ()
	{
		for (int i = 0; i < trackstags.GetLength(0); i++) PlayerPrefs.SetInt ("TRACK" + (i + 1), 1);
	}
	
	public string getActiveTrack ()
	{

		// Returns the stored index as a 1-based string; index 2 gives "3", and with no key stored
		// it reads 0 and returns "1".
		string trackIndex = (PlayerPrefs.GetInt ("ACTIVETRACK") + 1).ToString ();

		return trackIndex;
	}

	private TracksTags getNodeTrack (int i)
	{
		
		// Purchase state is read from PlayerPrefs again on each call, so every row reflects the
		// latest purchase.
		return new TracksTags () { 
			idtrack=i, tracktag=trackstags [i,0], 
			active=Int32.Parse (trackstags [i, 1]),
			purchased=isPurchasedTrack ("track" + (i+1).ToString ()),
			name = trackstags[i,4],
			moneyToUnlock = Int32.Parse(trackstags[i, 3])
		};
		
		
	}
}
