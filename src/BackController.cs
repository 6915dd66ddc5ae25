using UnityEngine;
using System.Collections.Generic;

public class BackController : MonoBehaviour {

	/// <summary>
	/// 배경 레이어들의 관리
	/// </summary>

	public GameObject CarObject;	

	public int maxLayerCount = 10;
	public List<GameObject> listBackSequence = new List<GameObject>();
	
	void Awake()
	{
        //배경 순서 리스트를 저장, 레이어 순서대로
        for( int i = 0; i < maxLayerCount; i++ )
        {
            // Needs at least maxLayerCount children, or GetChild throws. Child order is the layer
            // order.
            listBackSequence.Add(transform.GetChild(i).gameObject);
        }
	}

	// Use this for initialization
	void Start () 
	{
		// Index 0 hides every layer at start.
		SetBackSequence(0);

		CarObject.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// iIndex should be 0 to maxLayerCount. Layers below iIndex are shown and the rest hidden. For
	/// example, 3 shows layers 0 to 2 and hides 3 to 9.
	/// </summary>
	public void SetBackSequence( int iIndex )
	{
        //1.   
        //iIndex값보다 앞쪽 배경 리스트들을 켜준다        
        int iLoopCount = 0;
        for (iLoopCount = 0; iLoopCount < iIndex; iLoopCount++)
        {
            listBackSequence[iLoopCount].SetActive(true);
        }

        //2.   
        //나머지 배경 리스트들을 꺼준다        
        for (; iLoopCount < maxLayerCount; iLoopCount++)
        {
            listBackSequence[iLoopCount].SetActive(false);
        }
	}
}
