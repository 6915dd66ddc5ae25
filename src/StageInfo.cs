/*
 * Unity component exposing an icon Image and price Text, assignable in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageInfo : MonoBehaviour {
	
	public Image IconImage;
	public Text Price;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
