/*
 * Fills the story panel for one stage of the current area, showing the title, a 1-based episode
 * label, the hint gem cost and a background sprite; ChangeLab shows a fixed string entry and
 * clears the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneStory : MonoBehaviour
{
    public Image imageStageBack;
    public Text textTitle;
    public Text textEpisode;
    public Text textHint;

    public int HintValue;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ChangeStage(int iStage)
    {
        int iAreaID = MyGameManager.GetGI().GetCurrentAreaID();
        StageData pData = StageTable.GetStageData(iAreaID, iStage);
        // Converted to 1-based only after the table lookup: area 0, stage 2 shows "Episode : 1 -
        // 3" and loads story_001_003.
        iAreaID += 1;
        iStage += 1;
        textTitle.text = StringTable.GetDataID(pData.NameID);
        textEpisode.text = "Episode : " + iAreaID.ToString() + " - " + iStage.ToString();
        HintValue = pData.HintGem;
        textHint.text = HintValue.ToString();

        string strPath = "UI/UI_Story/story_" + iAreaID.ToString("000") + "_" + iStage.ToString("000");
        Sprite spBack = Resources.Load<Sprite>(strPath);
        imageStageBack.sprite = spBack;
    }

    public void ChangeLab()
    {
        textEpisode.text = StringTable.GetDataID(21);
        textTitle.text = string.Empty;
    }
}
