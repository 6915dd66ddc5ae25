/*
 * Wraps Unity's Debug logging so that every message is dropped while bDebug is false.
 */
using UnityEngine;

static class _Debug {
	public static bool bDebug = true;

	public static void Log( string strMsg )
	{
		if(!bDebug) return;

		Debug.Log(strMsg);
	}

	public static void LogError( string strMsg )
	{
		if(!bDebug) return;

		Debug.LogError(strMsg);
	}

	public static void LogWarning( string strMsg )
	{
		if(!bDebug) return;

		Debug.LogWarning(strMsg);
	}
}
