/*
 * Shows one sub-stage entry: episode and title text, a lock state that swaps the lock cover for
 * the title object, a "new" badge, and a selection glow.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SubStageButton : MonoBehaviour {

	public Button button;
	public int StageIndex;


	public Text testTitle;

	public Text Episode;

	public GameObject Lock;

	public GameObject ObjectTitle;

    public Image NewImage;

	public GameObject SelectEffectObject;
	public TweenPosition SelectEffectTw;

	void Awake()
	{
		// The glow is the child named "light". It starts hidden with its TweenPosition disabled,
		// and IsSelected always switches both together, so the tween runs only while the glow
		// shows.
		SelectEffectObject = transform.FindChild("light").gameObject;
		if(SelectEffectObject != null)
		{
			SelectEffectTw = SelectEffectObject.GetComponent<TweenPosition>();
			SelectEffectObject.SetActive(false);
			SelectEffectTw.enabled = false;
		}
	}

	// Use this for initialization
	void Start () {		
	}

	public void IsSelected(bool bSelected)
	{
		if(bSelected)
		{
			SelectEffectObject.SetActive(true);   
			SelectEffectTw.enabled = true;         
		}
		else
		{
			SelectEffectObject.SetActive(false);
			SelectEffectTw.enabled = false;
		}
	}

	public void Locked(bool bLock)
	{
		// An unassigned Lock or ObjectTitle is skipped, so a button may carry either one alone.
		if(Lock)
			Lock.SetActive(bLock);
		
		if(ObjectTitle)
			ObjectTitle.SetActive(!bLock);
	}

	public void SetEpisode(string strEpsoide)
	{
		Episode.text = strEpsoide;
	}

	public void SetTitle(string strTitle)
	{
		testTitle.text = strTitle;
	}

	public void SetBackImage(string strBackName)
	{
	}

    public void IsNew(bool bNew) //Not Cleared yet. Then, New Sign.
    {
        if (NewImage)
            NewImage.gameObject.SetActive(bNew);
    }
}
