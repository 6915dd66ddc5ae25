/*
 * Holds a current page and page count set through SetPage; UpdateScrollPosition only logs this
 * object's world x position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollController : MonoBehaviour {

    public int _MaxPageSize, _CurrentPage;

    public float fWidth, fHeight;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void SetPage(int iCurPage, int iMaxPageSize)
    {
        _CurrentPage = iCurPage;
        _MaxPageSize = iMaxPageSize;
    }

    public void UpdateScrollPosition(){
        string strValue = "Update Scroll Position : ";

        Vector3 vPos = gameObject.transform.position;
        _Debug.Log(strValue + vPos.x.ToString());
        
    }
}
