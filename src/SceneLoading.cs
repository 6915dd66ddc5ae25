/*
 * Runs the title loading screen: every frame it animates a talking sprite and a dotted label, then
 * moves through startup. It first waits for BundleVersionChecker to report the server version. A
 * matching bundle starts authentication after a short delay, and a mismatch opens the version
 * popup and halts. After that it watches MyServiceManager, opening the guest-data popup when that
 * check is pending. It loads the main lobby two seconds after cloud data is ready. While
 * bDontPlayGame is set, this sequence stays frozen until UseGuestDataPopUpResult clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SceneLoading : MonoBehaviour {

    public Image ImageLoading;
	public Text 	TextLoading;

    public MessageVersionPopup  mVersionPopup;
    private bool bEnterLoading;

    private float fTime;
    private float fDelay = 0.25F;
    private int iCurIndex = 1;
    private int iMaxIndex = 4;

    private string strLoading = "Loading ";

    private int iSpotCount;

    private bool bCheckServerVersion;
    public BundleVersionChecker pBundleChecker;

    public MessageUseGuestDataPopup mUseGuestDataPopup;

    public GameObject NextScene;

    bool bDontPlayGame; 

    // Use this for initialization
    void Start () {
        iCurIndex = 1;
        iMaxIndex = 4;
        bEnterLoading = false;
        strLoading = "Loading ";

        MyGameManager.Init();
        strDebug = "SceneLoading : Start() ...";

        MyGameManager.GA_LogEvent("InventionCity_Play", "Tilte Scene", "Start Initialize", 1);


        mVersionPopup.gameObject.SetActive(false);

        // Only sends the request; Update polls GetVersion until the reply arrives.
        pBundleChecker.GetServerVersion();
    }

    IEnumerator DelayAuthenticate(float fDelay){
		strDebug = "MyGameManager.GetGS().InitAuthenticate() Start Delay";
		_Debug.Log(strDebug);

		yield return new WaitForSeconds(fDelay);

		strDebug = "MyGameManager.GetGS().InitAuthenticate()";
		_Debug.Log(strDebug);
        Singleton<MyServiceManager>.Instance.InitAuthenticate();

		strDebug = "DelayAuthenticate Done...";
		_Debug.Log(strDebug);
	}

	IEnumerator DelayLoading(float fDelay){
		yield return new WaitForSeconds(fDelay);

        Singleton<EnterLoadingPage>.Instance.StartSceneLoad("scene_main_lobby_last");
    }

	private void PlayLoadingAnimation() {
		fTime -= Time.deltaTime;

        // fTime starts at zero, so the first frame advances the animation at once; after that it
        // advances every fDelay seconds.
        if (fTime <= 0F) {
			fTime = fDelay;

            // The index is pre-incremented and wraps from 4 to 1, so sprites cycle 2, 3, 4, 1 and
            // use three-digit names such as girl_talk002.
            if (++iCurIndex > iMaxIndex) {
                iCurIndex = 1;
			}
            ImageLoading.sprite = Resources.Load<Sprite>("UI/Helper/girl_talk" + iCurIndex.ToString("000"));

            // Nine ticks each add one dot, and the tenth tick resets the label to "Loading " with
            // no dots.
            if (++iSpotCount >= 10)
            {
                iSpotCount = 0;
                strLoading = "Loading ";
            }
            else
            {
                strLoading += ".";
            }
            TextLoading.text = strLoading;
        }
	}

    private string strDebug = "";

    void OnGUI()
    {
    }

    // Update is called once per frame
    void Update () {
        
        PlayLoadingAnimation();

        // The animation above keeps playing even while a popup has stopped the startup steps.
        if(bDontPlayGame == true)
        {
            return;
        }

        if (bCheckServerVersion == false)
        {
            if (pBundleChecker.GetVersion() == true)
            {
                bCheckServerVersion = true;

                MyGameManager.GA_LogEvent("InventionCity_Play", "Tilte Scene", "Version : " + CurrentBundleVersion.version, 1);

                if (pBundleChecker.CheckBundleVersion() == true)
                {
                    StartCoroutine(DelayAuthenticate(0.25F));
                }
                else
                {
                    mVersionPopup.Init();

                    bDontPlayGame = true;
                }
            }
        }
        else 
        {
            // The two checks below need opposite LoadCloudData values, so at most one acts per
            // frame; once the popup sets bDontPlayGame, Update returns before reaching this again.
            if (Singleton<MyServiceManager>.Instance.bCheckUseGuestData == true &&
                Singleton<MyServiceManager>.Instance.LoadCloudData == false)
            {
                mUseGuestDataPopup.Init();

                bDontPlayGame = true;
            }

            if (bEnterLoading == false &&
                Singleton<MyServiceManager>.Instance.LoadCloudData == true)
            {
                // Set before the coroutine starts, so the lobby load is scheduled only once while
                // LoadCloudData stays true.
                bEnterLoading = true;

                StartCoroutine(DelayLoading(2F));
            }
        }


    }

    /// <summary>
    /// Called when the guest-data popup is answered: clears both pause flags and asks the service
    /// manager to load cloud data, which Update then waits for before loading the lobby.
    /// </summary>
    public void UseGuestDataPopUpResult()
    {
        bDontPlayGame = false;
        Singleton<MyServiceManager>.Instance.bCheckUseGuestData = false;

        Singleton<MyServiceManager>.Instance.LoadCloudDataOn();
    }
}
