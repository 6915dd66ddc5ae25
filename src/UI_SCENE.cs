using UnityEngine;

// UI 씬 타입.
public enum UI_SCENE
{
	/// <summary>
	/// Values run 0 to 5; inserting a screen renumbers later ones.
	/// </summary>
	MAIN = 0,
	GAME_START,
	GAME,
	NEXT_LEVEL,
	GAME_END,
	PAUSE,
};
