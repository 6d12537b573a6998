// Replacement for PlayerPrefsX: longs and int arrays kept as text through PlayerPrefs.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX {
	public static void SetLong(string key, long value){
		PlayerPrefs.SetString (key, value.ToString ());
	}

	public static long GetLong(string key, long defaultValue){
		return long.Parse (PlayerPrefs.GetString (key, defaultValue.ToString ()));
	}

	public static void SetIntArray(string key, int[] intArray){
		PlayerPrefs.SetString (key, string.Join (",", intArray));
	}

	//a missing key gives defaultSize values of defaultValue
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize){
		if (!PlayerPrefs.HasKey (key)) {
			return Enumerable.Repeat (defaultValue, defaultSize).ToArray ();
		}
		string str = PlayerPrefs.GetString (key);
		return str == string.Empty ? new int[0] : str.Split (',').Select (int.Parse).ToArray ();
	}
}
