/*
 * Makes the ScrollRect on this object follow another ScrollRect by copying its normalized position
 * whenever that one changes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectLinker : MonoBehaviour {
	[SerializeField]
	private ScrollRect controllingScrollRect;

	private ScrollRect scrollRect;

	public bool clamp = true;

	void Awake () {
		scrollRect = GetComponent<ScrollRect>();
		// The listener is added only in Awake, so the controlling rect must be assigned before
		// Awake runs.
		if(controllingScrollRect != null) {
			controllingScrollRect.onValueChanged.AddListener(MirrorPos);
		}
	}

	void MirrorPos(Vector2 scrollPos){
		// Clamping keeps both axes within 0 to 1, dropping the out-of-range values the source
		// reports while it overscrolls elastically.
		if(clamp) {
			scrollRect.normalizedPosition = new Vector2(Mathf.Clamp01(scrollPos.x), Mathf.Clamp01(scrollPos.y));
		} else {
			scrollRect.normalizedPosition = scrollPos;
		}
	}
}
