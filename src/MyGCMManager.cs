/*
 * Component that keeps an array of sender IDs and runs its private Init from Start.
 */
using UnityEngine;

public class MyGCMManager : MonoBehaviour
{
    private string[] SENDER_IDS = new string[] {
		"YOUR_GCM_SENDER_ID"  
	}; // Project ID for GCM
    string _text = "(null)";


    void Start()
    {
		Init();
    }

    void OnDestroy()
    {

    }
 	
	private void Init()
	{			
	}
}
