using UnityEngine;

using UnityEngine.UI;

public class UI_TweenColor : MonoBehaviour {

	public Image TargetImage;

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		Color color = TargetImage.color;

		TargetImage.color = color;
	}


}
