using UnityEngine;

#if UNITY_5_3_2
using UnityEngine.Advertisements;
#endif

enum eUnityAdsType
{
	eFreeGem,										// (영웅 선택 화면) 무료 보석획득 활성화.
	eGemM,											// 보석 M을 가지고 있지 않습니다. 부족한 양만큼 보석 M으로 구매.

	eCoinM											// 코인 M을 가지고 있지 않습니다. 부족한 양만큼 보석 M으로 구매.
}
