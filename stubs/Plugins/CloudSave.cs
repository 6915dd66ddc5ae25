// Stand-in for the cloud-save service (the signed-in account's saved game): keeps each user's blob in a file cloud_<user>.dat under Application.persistentDataPath, so it outlives the Player.
using System.IO;
using UnityEngine;

public static class CloudSave
{
	static string PathOf(string strUserID)
	{
		return Path.Combine(Application.persistentDataPath, "cloud_" + strUserID + ".dat");
	}

	public static void Save(string strUserID, string strData)
	{
		File.WriteAllText(PathOf(strUserID), strData);
		Debug.Log("CloudSave : saved for " + strUserID + " (" + strData.Length + " chars)");
	}

	// The user's blob, or null when nothing was saved for that user.
	public static string Load(string strUserID)
	{
		string strPath = PathOf(strUserID);
		if (File.Exists(strPath) == false)
		{
			return null;
		}
		return File.ReadAllText(strPath);
	}
}
