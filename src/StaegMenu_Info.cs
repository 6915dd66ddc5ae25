/*
 * Writes chapter, name and gem figures into optional Text fields, skipping any that are
 * unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaegMenu_Info : MonoBehaviour {

	public Text Chapter;
	public Text Name;
	public Text NeedGem;
	public Text HaveGem;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetChapter(string strChapter)
	{
		if(Chapter != null)
		{
			Chapter.text = strChapter;
		}
	}

	public void SetName(string strName)
	{
		if(Name != null)
		{
			Name.text = strName;
		}
	}

	/// <summary>
	/// The "##,#" format groups thousands, so 12345 shows as "12,345". Zero shows as an empty
	/// string, because every digit placeholder is optional.
	/// </summary>
	public void SetGemNeed(int iGem)
	{
		if(NeedGem != null)
		{
			NeedGem.text = iGem.ToString("##,#");
		}
	}

	public void SetHaveGem(ulong iGem)
	{
		if(HaveGem != null)
		{
			HaveGem.text = iGem.ToString("##,#");
		}
	}
}
