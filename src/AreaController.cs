using UnityEngine;

/// <summary>
/// On each area of the stage map: the area's stage buttons, one per stage of the area.
/// </summary>
public class AreaController : MonoBehaviour
{
	public GameObject[] StageObject = new GameObject[5];

	public void AllDeActive()
	{
		for (int i = 0; i < StageObject.Length; i++)
		{
			StageObject[i].SetActive(false);
		}
	}

	/// <summary>
	/// Null for an index the area has no stage for.
	/// </summary>
	public GameObject GetStage(int iIndex)
	{
		if (iIndex < 0 || iIndex >= StageObject.Length)
			return null;

		return StageObject[iIndex];
	}

	public void StageActive(int iIndex, bool bActive)
	{
		StageObject[iIndex].SetActive(bActive);
	}
}
