/*
 * Initializes Unity Ads at startup, plays rewarded videos on request, and sends the result back to
 * the game controller. Start always uses the Android game ID. It initializes only when that ID is
 * non-empty, the platform is supported and ads are not yet initialized. PlayUnityAdsMovie records
 * which screen asked for the video, so a finished video credits the shop or the stage; a skipped
 * or failed video only re-enables touch input.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAdsScript : MonoBehaviour
{
    [SerializeField]
    private bool enableTestMode;
    [SerializeField]
    private string iosGameId = "YOUR_IOS_GAME_ID";
    [SerializeField]
    private string androidGameId = "YOUR_ANDROID_GAME_ID";

	public 	int	    	rewardQty  = 250;
	private static string outputMessage = string.Empty;
	float 			deltaTime = 0.0f;

	public int		iMovieType;

	private ShowOptions _Showoptions = new ShowOptions();

	public static string OutputMessage
	{
		set { outputMessage = value; }
	}

	void OnApplicationQuit()
	{
		_Debug.Log("OnApplicationQuit ... UnityAdsScript");
	}

	// Use this for initialization
	void Start()
	{
		// The callback must be attached before any Show call, because every video is shown with
		// these options.
		_Showoptions.resultCallback = this.OnAdsShowResultCallBack;
		string _gameId = null;

		_gameId = androidGameId;

		if (string.IsNullOrEmpty(_gameId))
		{
			_Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
		}
		else if (!Advertisement.isSupported)
		{
			_Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
		}
		else if (!Advertisement.isInitialized)
		{
			_Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", _gameId, enableTestMode ? "enabled" : "disabled"));
			Advertisement.Initialize(_gameId, enableTestMode);
		}
		else
		{
			_Debug.Log("Unity Ads is already initialized.");
		}
	}

	private void OnAdsShowResultCallBack(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			_Debug.Log("Video completed. User rewarded " + rewardQty + " credits.");
			if (iMovieType == 0) // shop
			{
				MyGameManager.GetGC().WatchedVideoInSceneShop();
			}
			else
			{
				MyGameManager.GetGC().WatchedVideoInSceneStage();
			}
			break;
		case ShowResult.Skipped:
			_Debug.LogWarning("Video was skipped.");
			MyGameManager.GetIM().TouchEnable();
			break;
		case ShowResult.Failed:
			_Debug.LogError("Video failed to show.");
			MyGameManager.GetIM().TouchEnable();
			break;
		default:
			break;
		}
	}

	public bool IsReadyMovie()
	{
		if (!Advertisement.isInitialized || !Advertisement.IsReady())
		{
			return false;
		}
		return true;
	}

    public void PlayUnityAdsMovie(int iType)
    {
		// This is stored before Show because the result callback reads it to choose where the
		// reward goes: 0 means the shop, and any other value means the stage.
		iMovieType = iType;

		Advertisement.Show(null, _Showoptions);
    }

	void OnGUI()
	{
	}
}
