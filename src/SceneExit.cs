/*
 * Saves the game through MyGameManager as soon as this scene starts, then quits the application
 * after a half-second delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneExit : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}

	void Start () {

		MyGameManager.GameSave ();

		StartCoroutine (DelayExit (0.5F));
	}

	IEnumerator DelayExit(float fDelay){
		yield return new WaitForSeconds(fDelay);

		Application.Quit ();
	}

}
