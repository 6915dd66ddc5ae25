using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Holds a row's slots and labels, assigned in the inspector.
/// </summary>
public class LabItemLine : MonoBehaviour {
	public List<LabItem> listItem = new List<LabItem>();
	public List<Text> listText = new List<Text>();
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {		
	}
}
