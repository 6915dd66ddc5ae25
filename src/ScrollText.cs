/*
 * Floating label that MoveStart fills with text, shows, and tweens along local y by
 * vMoveDirection.y times fMoveLength over 1.5 seconds with easeOutCirc. When the tween completes,
 * iTween calls DownEnd, which destroys the object, so each label is used once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollText : MonoBehaviour {
	
	public float fMoveLength = 0.0f;
	/// <summary>
	/// Only the y component is read, as a sign or scale on fMoveLength.
	/// </summary>
	public Vector3 vMoveDirection = Vector3.zero;
	public Vector3 vStartLocation = Vector3.zero;

	// Use this for initialization
	void Start () {
		vStartLocation = this.transform.localPosition;
	}

	/// <summary>
	/// The target is computed from vStartLocation at the moment of the call, so it uses whatever
	/// value that field holds then.
	/// </summary>
	public void MoveStart(string strCoin) 
	{
		Text pLabel = this.GetComponent<Text>();
		if(pLabel != null) 
		{
			pLabel.text = strCoin;
		}

		gameObject.SetActive(true);
		iTween.MoveTo(gameObject, iTween.Hash(
			"islocal",  true,                                                             // 绝对或相对坐标
			"y", vStartLocation.y + vMoveDirection.y*fMoveLength,
			"easeType", "easeOutCirc",                                                          // 移动规则
			"time", 1.5f,                                                          // 动画时间
			"oncomplete", "DownEnd",                                                            // 移动完成激发
			"oncompletetarget", this.gameObject                                                 // 绑定回调函数的对象
			));
	}

	/// <summary>
	/// Invoked by name through the oncomplete key, so renaming it breaks the callback.
	/// </summary>
	public void DownEnd() {
		DestroyObject (this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	}
}
