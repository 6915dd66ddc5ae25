/*
 * Holds serializable data for one entry: title, sprite, new flag and click event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Item {
	public string strTitle;
	public Sprite	Back;
	public bool bIsNew;
	/// <summary>
	/// A UnityEvent, so click handlers can be assigned in the Inspector.
	/// </summary>
	public Button.ButtonClickedEvent thingToDo;
}
