/*
 * Drives the main map screen. InitMainArea builds an object for each area whose saved status has
 * reached Start, turns on and wires the cleared sub-stage buttons, and passes each area object to
 * the rotation and snap scroll panels. Update spawns drifting clouds and, while the next area is
 * time-locked, refreshes the countdown and readies the area once it runs out. SetAreaInfo switches
 * the next and previous arrows between locked, ready-to-open and open looks. Unlocking or opening
 * an area rebuilds the map; opening also runs StageCreateEffect, which blocks touch and scrolling
 * until the new stage marker has dropped into place.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class SceneStage : MonoBehaviour
{
    const int iStageTopIndex = 4;
    /// <summary>
    /// Parent for the list that InitSubStage builds; it is emptied at the start of every rebuild.
    /// </summary>
    [HideInInspector]
    public Transform SubStageScrollView;

    /// <summary>
    /// Holds the area objects in creation order, and the code treats that order as an index.
    /// AreaScrollView.GetChild(areaId) is used to look an area up, so child n must be area n.
    /// </summary>
    public Transform AreaScrollView;
    public GameObject AreaPrefab;

    GameObject SubStagePrefabT;
    GameObject SubStagePrefabM;
    GameObject SubStagePrefabB;
    GameObject SubStageCreateEffect;
    public GameObject SubStageEmptyPrefab;
    /// <summary>
    /// Next-area arrow. SetAreaInfo expects at least four children: 0 the construction image with
    /// its button, 1 the pay-to-unlock button, 2 a second text, and 3 the gem price.
    /// </summary>
    public GameObject NextArea;
    public GameObject BeforeArea;
    [HideInInspector]
    public GameObject SubStagePrefab;

    public UIAreaInfo AreaInfoUI;
    public ScrollRectSnap_CS ScrollControlPanel;
    public ScrollRectRotation RotateControlPanel;

    /// <summary>
    /// Sub-stage button objects in the order InitSubStage adds them, which is last stage first.
    /// </summary>
    protected List<GameObject> StageDataList = new List<GameObject>();
    /// <summary>
    /// Stage rows for the chosen area, filled by StageTable.FindArea. GetSubStageCount reports the
    /// length of this list.
    /// </summary>
    protected List<StageData> listSubStage = new List<StageData>();

    /// <summary>
    /// Cloud layers behind and in front of the map, looked up in Awake; Update counts their
    /// children to cap the number of clouds.
    /// </summary>
    Transform ObjectArea_Back;
    Transform ObjectArea_Front;
    public GameObject CloudObject;
    /// <summary>
    /// Seconds left until the next cloud spawn check.
    /// </summary>
    float fCloudEffectTime = 1.0f;

    int iAreaCount;

    public GameObject ExplanStage;

    public GameObject ExplanLockStage;
    public Text txtUnLockTime;
    public Text UnLockGem;

    bool bCheckNextAreaLock = false;

    public int GetSubStageCount()
    {
        return listSubStage.Count;
    }

    void Awake()
    {
        // Children named Area_Back and Area_Front must exist, because Update reads childCount on
        // both every time the cloud timer expires.
        ObjectArea_Back = transform.FindChild("Area_Back");
        ObjectArea_Front = transform.FindChild("Area_Front");

        bClickedUI = false;
    }

    void Update()
    {
        fCloudEffectTime -= Time.deltaTime;
        if (fCloudEffectTime <= 0.0f)
        {
            // The next interval is 1 second plus a random whole number from Well512.Next(5).
            fCloudEffectTime = 1.0f + Well512.Next(5);

            // At most a few clouds exist at once. The timer is already reset, and this return also
            // skips the next-area countdown for the rest of this frame.
            int iCloud = ObjectArea_Back.childCount + ObjectArea_Front.childCount;
            if (iCloud > 5)
                return;

            GameObject pCloudObject = GameObject.Instantiate(CloudObject);
            // Well512.Next(2) picks the layer: a result of 1 or more goes behind the map, anything
            // else goes in front.
            if (Well512.Next(2) >= 1)
            {
                pCloudObject.transform.SetParent(ObjectArea_Back);
            }
            else
            {
                pCloudObject.transform.SetParent(ObjectArea_Front);
            }
        }

        // While the next area is time-locked, the remaining time is shown every frame. Once it
        // reaches zero, the area is readied and the current area is passed through AreaEndDrag
        // again.
        if (MyGameManager.GetGI().CheckNextAreaLock())
        {
            long lCheckValue = MyGameManager.GetGI().CheckNextArea();

            txtUnLockTime.text = CommonClass.ToTimeString(lCheckValue);

            if (lCheckValue <= 0)
            {
                int iNextArea = MyGameManager.GetGI().GetNextAreaID();
                MyGameManager.GetGI().ReadyNextArea(iNextArea);
                MyGameManager.GetGC().AreaEndDrag(MyGameManager.GetGI().GetCurrentAreaID());
            }
        }
    }

    void OnGUI()
    {
    }

    public void ResetAll()
    {
    }

    /// <summary>
    /// Public entry point; bNewStageEffect chooses the drop-in animation path of InitMainArea.
    /// </summary>
    public void InitMainStage(bool bNewStageEffect)
    {
        InitMainArea(bNewStageEffect);
    }

    /// <summary>
    /// Rebuilds the whole map from AreaTable and the saved stage info. It resets both panels,
    /// creates and registers the area objects, and initialises the panels on the current area. It
    /// then either plays the new-stage effect or marks the last played sub-stage with a "new"
    /// marker.
    /// </summary>
    void InitMainArea(bool bNewEffect = false)
    {
        // Removes the previous area objects so a rebuild does not stack duplicates. The panels are
        // reset next so their item lists start empty as well.
        CommonClass.DeleteAllChildren(AreaScrollView);

        iAreaCount = AreaTable.GetTableCount();
        
        if (RotateControlPanel != null)
        {
            RotateControlPanel.Reset();
        }

        if (ScrollControlPanel != null)
        {
            ScrollControlPanel.Reset();
        }
        

        bool bFirst = true;
        bClickedUI = false;
        for (int i = 0; i < iAreaCount; i++)
        {
            AreaData area = AreaTable.GetDataID(i);
            SaveStageInfo pSaveStage = MyGameManager.GetGI().GetStageInfo(i);
            GameObject pAreaObject = null;

            // Areas below Start get no object. The child index matches the area id only while the
            // opened areas run without gaps from 0.
            if (pSaveStage.StageStatus() >= (int)Constants.Stage.Start)
            {
                // The prefab name uses the 1-based index padded to three digits: area index 0
                // loads Area_001, and index 11 loads Area_012.
                string strAreaPrefab = "Prefabs/SceneMain/Area/Area_" + (i + 1).ToString("000");
                GameObject pAreaTemplate = Resources.Load<GameObject>(strAreaPrefab);
                pAreaObject = GameObject.Instantiate(pAreaTemplate);
                pAreaObject.transform.SetParent(AreaScrollView, false);

                // Areas are laid out 750 units apart on x, so index 2 sits at x = 1500.
                Vector3 vLocation = new Vector3(i * 750.0F, 0.0f, 0.0f);
                pAreaObject.transform.localPosition = vLocation;
                pAreaObject.name = "Area_" + (i + 1).ToString("000");

                AreaController pCtl = pAreaObject.GetComponent<AreaController>();
                
                if (pCtl != null)
                {
                    // Every stage starts inactive; only the cleared ones are switched back on
                    // below.
                    pCtl.AllDeActive();
                    int iCount = StageTable.GetStageCount(i);
                    for (int j = 0; j < iCount; j++)
                    {
                        GameObject pObj = pCtl.GetStage(j);
                        if (pObj != null)
                        {
                            pCtl.StageActive(j, false);
                            SubStageButton pSubStage = pObj.GetComponent<SubStageButton>();
                            if (pSubStage != null)
                            {
                                pSubStage.IsSelected(false);
                                // StageIndex is stored on the button because the click handler
                                // reads it when clicked, not when the handler is created.
                                pSubStage.StageIndex = j;
                            }
                            // SubStageClearInfo is indexed up to StageTable.GetStageCount(i) - 1,
                            // so the saved array must be at least that long.
                            if (pSaveStage.SubStageClearInfo[j] >= (int)Constants.Stage.Clear)
                            {
                                pCtl.StageActive(j, true);

                                Button pButton = pObj.GetComponent<Button>();
                                if (pButton != null)
                                {
                                    // Clears runtime listeners first so each button ends up with
                                    // exactly one handler from this code.
                                    pButton.onClick.RemoveAllListeners();
                                    UnityEngine.Events.UnityAction action = () =>
                                    {
                                        SelectSubStage(pSubStage.StageIndex);
                                    };
                                    pButton.onClick.AddListener(action);
                                }
                            }
                        }
                    }
                }
            }

            // The same area object is registered with both panels, keeping their item indices in
            // step.
            if (pAreaObject != null)
            {
                if (RotateControlPanel != null)
                {
                    RotateControlPanel.AddItem(pAreaObject);
                }

                if (ScrollControlPanel != null)
                {
                    ScrollControlPanel.AddItem(pAreaObject);
                }
            }

            if (!bFirst)
                break;
        }

        // Panels are initialised only after every area has been added, so the current area id can
        // index their item lists.
        if (RotateControlPanel != null)
        {
            RotateControlPanel.Init(MyGameManager.GetGI().GetCurrentAreaID());
        }

        if (ScrollControlPanel != null)
        {
            ScrollControlPanel.Init(MyGameManager.GetGI().GetCurrentAreaID());
        }

        MyGameManager.GetGC().AreaEndDrag(MyGameManager.GetGI().GetCurrentAreaID());
        // With the effect, both panels stay hidden until StageCreateEffect finishes.
        if (bNewEffect)
        {
            if (RotateControlPanel != null)
            {
                RotateControlPanel.gameObject.SetActive(false);
            }

            if (ScrollControlPanel != null)
            {
                ScrollControlPanel.gameObject.SetActive(false);
            }

            // Panels stay hidden until StageCreateEffect ends, where UsingScroll(true) shows
            // their GameObjects again.
            StartCoroutine(StageCreateEffect(0.5f));
        }
        else
        {
            int iArea = MyGameManager.GetGI().GetLastAreaID();
            SaveStageInfo pSaveStage = MyGameManager.GetGI().GetStageInfo(iArea);
            // When the last played area is still in progress, its last sub-stage button is
            // replaced by a "new" marker at the same position.
            if (pSaveStage.StageClearInfo == (int)Constants.Stage.Start)
            {
                int iSubStage = MyGameManager.GetGI().GetLastStageID();
                // Uses the child order of AreaScrollView as the area lookup.
                GameObject pTarget = AreaScrollView.GetChild(iArea).gameObject;
                GameObject pObj = null;
                AreaController pCtl = pTarget.GetComponent<AreaController>();
                if (pCtl != null)
                {
                    pObj = pCtl.GetStage(iSubStage);
                    SubStageButton pSub = pObj.GetComponent<SubStageButton>();
                    if (pSub != null)
                    {
                        pSub.IsSelected(true);
                    }
                    // The marker's TweenPosition is turned off so it stays on the original
                    // button's spot. The original is then hidden, which leaves the marker as the
                    // only clickable copy.
                    string strSubStagePrefab = "Prefabs/SceneMain/Area/btn_lob_stg_new";
                    GameObject pEffectStage = GameObject.Instantiate(Resources.Load<GameObject>(strSubStagePrefab));
                    pEffectStage.transform.SetParent(pTarget.transform);
                    pEffectStage.transform.localPosition = pObj.transform.localPosition;
                    pEffectStage.GetComponent<TweenPosition>().enabled = false;
                    Button pBtn = pEffectStage.GetComponent<Button>();
                    if (pBtn != null)
                    {
                        pBtn.onClick.RemoveAllListeners();
                        UnityEngine.Events.UnityAction action = () =>
                        {
                            SelectSubStage(pSub.StageIndex);
                        };
                        pBtn.onClick.AddListener(action);
                    }
                    pObj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Sets a flag so that the next SelectSubStage call, the release that ends a drag, is ignored
    /// instead of treated as a click. The event is also forwarded to the snap panel by message.
    /// </summary>
    void BeginDrag()
    {
        bBeginDrag = true;
        ScrollControlPanel.SendMessage("BeginDrag");
    }

    /// <summary>
    /// Calls FadeIn on both arrows' tweens, the opposite of the FadeOut calls in SetAreaInfo.
    /// </summary>
    public void HideAreaInfo()
    {
        UI_TweenAlpha pAlpha = NextArea.GetComponent<UI_TweenAlpha>();
        if (pAlpha != null)
            pAlpha.FadeIn();

        pAlpha = BeforeArea.GetComponent<UI_TweenAlpha>();
        if (pAlpha != null)
            pAlpha.FadeIn();
    }

    /// <summary>
    /// Sets up the arrows around iSelectedArea and moves the snap panel to that area.
    /// </summary>
    public void SetAreaInfo(int iSelectedArea)
    {
        int iItemCount = 0;

        if (RotateControlPanel != null)
        {
            iItemCount = RotateControlPanel.GetItemCount();
        }

        if (ScrollControlPanel != null)
        {
            iItemCount = ScrollControlPanel.GetItemCount();
        }

        // On the last area the next arrow is hidden: with 5 areas, index 4 gives 5 >= 5.
        if (iSelectedArea + 1 >= AreaTable.GetTableCount())
        {
            NextArea.SetActive(false);
        }
        else
        {
            int iNextArea = iSelectedArea + 1;
            SaveStageInfo pSaveStage = MyGameManager.GetGI().GetStageInfo(iSelectedArea);
            // The next arrow appears only when the selected area is fully cleared. Its look then
            // depends on the next area's status: locked, ready to open, or open.
            if (pSaveStage.StageClearInfo == (int)Constants.Stage.Clear)
            {
                SaveStageInfo pNextSaveStage = MyGameManager.GetGI().GetStageInfo(iNextArea);
                UI_TweenAlpha pAlpha = NextArea.GetComponent<UI_TweenAlpha>();
                if (pAlpha != null)
                    pAlpha.FadeOut();

                // Locked: the construction image is shown but its button is disabled. The
                // pay-to-unlock button is enabled, and the countdown and gem price are filled in.
                if (pNextSaveStage.StageStatus() == (int)eAreaState.eAS_Lock)
                {
                    NextArea.SetActive(true);
                    Image pImage = NextArea.GetComponent<Image>();
                    if (pImage != null)
                    {
                        pImage.enabled = false;
                    }
                    NextArea.transform.GetChild(0).gameObject.SetActive(true);  //Texture
                    NextArea.transform.GetChild(1).gameObject.SetActive(true);  //텍스트1
                    NextArea.transform.GetChild(2).gameObject.SetActive(false); //텍스트2
                    NextArea.transform.GetChild(3).gameObject.SetActive(true);  //Gem
                    UnderConstructionObject under = NextArea.transform.GetChild(0).GetComponent<UnderConstructionObject>();
                    if (under != null)
                    {
                        under.Show(true);
                        Button bt = NextArea.transform.GetChild(0).GetComponent<Button>();
                        if (bt != null)
                        {
                            bt.interactable = false;
                        }
                    }

                    Button btnOpenArea = NextArea.transform.GetChild(1).GetComponent<Button>();
                    if (btnOpenArea != null)
                    {
                        btnOpenArea.interactable = true;
                    }

                    long lCheckValue = MyGameManager.GetGI().CheckNextArea();
                    txtUnLockTime.text = CommonClass.ToTimeString(lCheckValue);

                    if (UnLockGem != null)
                    {
                        AreaData pData = AreaTable.GetDataID(iNextArea);
                        if (pData != null)
                            UnLockGem.text = CommonClass.MyPriceToString(pData.UnLockCoin);
                    }
                }
                else if (pNextSaveStage.StageStatus() == (int)eAreaState.eAS_OpenReady)
                {
                    NextArea.SetActive(true);
                    Image pImage = NextArea.GetComponent<Image>();
                    if (pImage != null)
                    {
                        pImage.enabled = false;
                    }
                    NextArea.transform.GetChild(0).gameObject.SetActive(true);  //Texture
                    NextArea.transform.GetChild(1).gameObject.SetActive(false); //텍스트1
                    NextArea.transform.GetChild(2).gameObject.SetActive(true);  //텍스트2
                    NextArea.transform.GetChild(3).gameObject.SetActive(false);  //Gem
                    UnderConstructionObject under = NextArea.transform.GetChild(0).GetComponent<UnderConstructionObject>();
                    if (under != null)
                    {
                        under.Show(false);
                        Button bt = NextArea.transform.GetChild(0).GetComponent<Button>();
                        if (bt != null)
                        {
                            bt.interactable = true;
                        }
                    }
                }
                else
                {
                    // Any other status shows the next area's small thumbnail on the arrow itself,
                    // with all four children hidden.
                    NextArea.SetActive(true);
                    Image pImage = NextArea.GetComponent<Image>();
                    if (pImage != null)
                    {
                        pImage.enabled = true;
                        pImage.sprite = Singleton<StaticData>.Instance.GetAreaSmallTexture(iSelectedArea + 1);
                    }
                    NextArea.transform.GetChild(0).gameObject.SetActive(false);  //Texture
                    NextArea.transform.GetChild(1).gameObject.SetActive(false);  //텍스트1
                    NextArea.transform.GetChild(2).gameObject.SetActive(false);  //텍스트2
                    NextArea.transform.GetChild(3).gameObject.SetActive(false);  //Gem
                }
            }
            else
            {
                NextArea.SetActive(false);
            }
        }

        // Area 0 has no previous area. Otherwise the arrow shows the thumbnail for iSelectedArea -
        // 1.
        if (iSelectedArea <= 0)
        {
            BeforeArea.SetActive(false);
        }
        else
        {
            BeforeArea.SetActive(true);
            UI_TweenAlpha pAlpha = BeforeArea.GetComponent<UI_TweenAlpha>();
            if (pAlpha != null)
                pAlpha.FadeOut();
            Image pImage = BeforeArea.GetComponent<Image>();
            if (pImage != null)
            {
                pImage.sprite = Singleton<StaticData>.Instance.GetAreaSmallTexture(iSelectedArea - 1);
            }
        }

        AreaData pCurrArea = AreaTable.GetDataID(iSelectedArea);
        if (pCurrArea != null)
        {
            SaveStageInfo pCurSaveStage = MyGameManager.GetGI().GetStageInfo(iSelectedArea);
            if (pCurSaveStage.StageClearInfo >= (int)Constants.Stage.Start)
            {
            }
        }

        // ScrollControlPanel must be assigned whenever SetAreaInfo runs, because it is used here
        // without a null check.
        ScrollControlPanel.SetLocation(iSelectedArea);
    }

    /// <summary>
    /// Pays the next area's UnLockCoin to skip the wait. It is ignored while touch is disabled. On
    /// a successful SpendCoin, the area is readied, the map is rebuilt without the drop effect,
    /// data is refreshed and the game is saved. Otherwise a message box about too few coins is
    /// shown.
    /// </summary>
    public void UnLockNextArea()
    {
        if (MyGameManager.GetIM().IsTouchDisable())
            return;

        int iAreaIndex = MyGameManager.GetGI().GetNextAreaID();
        AreaData aData = AreaTable.GetDataID(iAreaIndex);
        if (aData != null)
        {
            if (MyGameManager.GetGI().SpendCoin(aData.UnLockCoin))
            {
                MyGameManager.GetGI().ReadyNextArea(iAreaIndex);
                InitMainArea();
                MyGameManager.GetGC().RefreshData();
                MyGameManager.GameSave();
            }
            else
            {
                MyGameManager.GetGC().ShowMessageBox(1011, SystemTableIndex.desc_cash_coin_short, MsgBoxType.MBT_OK);
            }
        }
    }

    /// <summary>
    /// Opens the next area and rebuilds the map with the drop-in effect; it is ignored while touch
    /// is disabled.
    /// </summary>
    public void OpenNextArea()
    {
        if (MyGameManager.GetIM().IsTouchDisable())
            return;

        int iAreaIndex = MyGameManager.GetGI().GetNextAreaID();
        MyGameManager.GetGI().OpenArea(iAreaIndex);
        InitMainArea(true);
    }

    /// <summary>
    /// Rebuilds the vertical sub-stage list for one area. iSubStageIndex is not read.
    /// </summary>
    void InitSubStage(int iMainStage, int iSubStageIndex)
    {
        {
            bClickedUI = false;
            gameObject.SetActive(true);

            StageDataList.Clear();
            CommonClass.DeleteAllChildren(SubStageScrollView);

            listSubStage.Clear();
            StageTable.FindArea(iMainStage, ref listSubStage);
            // The list is padded to seven slots: 4 stages add 3 empty entries. The empties are
            // parented first, so they sit above the stage buttons.
            if (listSubStage.Count < 7)
            {
                for (int i = 0; i < 7 - listSubStage.Count; i++)
                {
                    GameObject pEmptyObject = GameObject.Instantiate(SubStageEmptyPrefab);
                    pEmptyObject.transform.SetParent(SubStageScrollView);
                    pEmptyObject.transform.localScale = Vector3.one;
                }
            }

            bool bLock = false;
            int isNew = -1;

            // Buttons are created from the last stage to the first, so the last stage is placed
            // right after the padding.
            for (int i = listSubStage.Count - 1; i >= 0; i--)
            {
                StageData pData = listSubStage[i];
                GameObject pSubStageObject = GameObject.Instantiate(SubStagePrefab);
                SubStageButton pButton = pSubStageObject.GetComponent<SubStageButton>();
                StageDataList.Add(pSubStageObject);

                if (pButton != null)
                {
                    pButton.StageIndex = i;
                    // LockSubStage takes a 1-based stage number. A negative result means locked, 1
                    // means new, and any other non-negative value means a plain unlocked stage.
                    isNew = MyGameManager.GetGI().LockSubStage(iMainStage, pButton.StageIndex + 1);
                    bLock = (isNew < 0) ? true : false;
                    pButton.Locked(bLock);
                    if (isNew == 1)
                    {
                        pButton.IsNew(true);
                    }
                    else
                    {
                        pButton.IsNew(false);
                    }
                    pButton.SetEpisode("Episode " + (pButton.StageIndex + 1).ToString());
                    pButton.SetTitle(StringTable.GetDataID(pData.NameID));
                    // The area and stage are padded to three digits: area 2, stage index 0 loads
                    // "UI/UI_Story/story002_001".
                    pButton.SetBackImage("UI/UI_Story/story" + (iMainStage.ToString("000") + "_" + (pButton.StageIndex + 1).ToString("000")));
                    pButton.transform.SetParent(SubStageScrollView);
                    pButton.transform.localScale = Vector3.one;
                    Button pBtn = pButton.GetComponent<Button>();
                    if (pBtn != null)
                    {
                        pButton.button = pBtn;
                        pBtn.onClick.RemoveAllListeners();
                        // Locked rows route to SelectSubStageUnLock, which only logs the index.
                        if (bLock)
                        {
                            UnityEngine.Events.UnityAction action = () =>
                            {
                                SelectSubStageUnLock(pButton.StageIndex);
                            };
                            pBtn.onClick.AddListener(action);
                        }
                        else
                        {
                            UnityEngine.Events.UnityAction action = () =>
                            {
                                SelectSubStage(pButton.StageIndex);
                            };
                            pBtn.onClick.AddListener(action);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts a sub-stage only after passing several guards: touch enabled, tutorial done, no
    /// earlier selection, not dragging, and no pending drag release.
    /// </summary>
    public void SelectSubStage(int iSubStageIndex)
    {
        if (MyGameManager.GetIM().IsTouchDisable())
            return;

        if (MyGameManager.GetGI().WasDoneTutorial() <= 0)
            return;

        if (bClickedUI)
            return;

        if (ScrollControlPanel.IsDragging())
            return;

        // Swallows the one click that follows BeginDrag and clears the flag for the next one.
        if (bBeginDrag)
        {
            bBeginDrag = false;
            return;
        }

        // The area comes from the saved CurrentAreaID, not from the button; only the sub-stage
        // index comes from the click.
        StageData pData = StageTable.GetStageData(MyGameManager.GetGI().GetGameData.CurrentAreaID, iSubStageIndex);
        // ReLoadStage result 1 stores the pending choice, asks a yes/no question, disables touch
        // and stops here. Result 2 starts the stage as a first play, and any other result starts
        // it normally.
        int iStageCheckResult = MyGameManager.ReLoadStage(pData.AreaID, iSubStageIndex);

        bool bFirstStage = false;
        if (iStageCheckResult == 1)
        {
            MyGameManager.GetGC().SaveTempStageInfo(pData.StageObjectID, pData.AreaID, iSubStageIndex);
            MyGameManager.GetGC().ShowMessageBox(1009, SystemTableIndex.desc_load_chk_str, MsgBoxType.MBT_YESNO);
            MyGameManager.GetIM().TouchDisable();
            return;
        }
        else if (iStageCheckResult == 2)
        {
            bFirstStage = true;
        }

        // Blocks further selections until InitMainArea, InitSubStage or Awake clears the flag.
        bClickedUI = true;
        SoundManager.Instance.Play_Effect_Sound("ButtonClick");
        _Debug.Log("Click SelectSubStage : " + iSubStageIndex.ToString());
        gameObject.SetActive(false);

        MyGameManager.GetGC().InitStoryMode(pData.StageObjectID, pData.AreaID, iSubStageIndex, bFirstStage);
    }

    /// <summary>
    /// Starts the tutorial on area 0, stage 0, skipping every guard that SelectSubStage applies.
    /// </summary>
    public void TutorialSubStage()
    {
        gameObject.SetActive(false);
        MyGameManager.GetGI().GetGameData.CurrentStageID = 0;
        StageData pData = StageTable.GetStageData(0, 0);
        MyGameManager.GetGC().InitTutorialStoryMode(pData.StageObjectID);
        MyGameManager.GetGC().ShowHintBtn(false);
    }


    /// <summary>
    /// Moves to the next area only when its status is at least Start, then saves.
    /// </summary>
    public void ClickNextArea()
    {
        int iNextArea = MyGameManager.GetGI().GetCurrentAreaID() + 1;
        if (MyGameManager.GetGI().GetStageInfo(iNextArea).StageStatus() >= (int)Constants.Stage.Start)
        {
            MyGameManager.GetGC().AreaEndDrag(iNextArea);
            MyGameManager.GameSave();
        }
    }

    /// <summary>
    /// Moves back whenever the previous index is not negative; this path does not save.
    /// </summary>
    public void ClickBeforeArea()
    {
        int iBeforeArea = MyGameManager.GetGI().GetCurrentAreaID() - 1;
        if (iBeforeArea >= 0)
        {
            MyGameManager.GetGC().AreaEndDrag(iBeforeArea);
        }
    }

    /// <summary>
    /// True only while StageCreateEffect is running.
    /// </summary>
    bool bShowSubStageEffect = false;
    bool bClickedUI = false;
    bool bBeginDrag = false;

    /// <summary>
    /// Click target for locked sub-stages; it only logs.
    /// </summary>
    public void SelectSubStageUnLock(int iSubStageIndex)
    {
        _Debug.Log("Click SelectSubStageUnLock : " + iSubStageIndex.ToString());
    }

    /// <summary>
    /// Animates a new stage marker onto the current area. The original button is hidden and a
    /// "down" marker drops from y = 1150 to the button's height. A smoke effect is spawned near
    /// landing, and the marker becomes the clickable button. Touch and both panels' scrolling stay
    /// off for the whole run. fDelay is not read.
    /// </summary>
    IEnumerator StageCreateEffect(float fDelay)
    {
        bShowSubStageEffect = true;
        MyGameManager.GetIM().TouchDisable();

        if (RotateControlPanel != null)
        {
            RotateControlPanel.UsingScroll(false);
        }

        if (ScrollControlPanel != null)
        {
            ScrollControlPanel.UsingScroll(false);
        }

        int iCurArea = MyGameManager.GetGI().GetCurrentAreaID();
        int iCurStage = MyGameManager.GetGI().GetCurrentStageID();
        // Looks up the current area through the child order of AreaScrollView.
        GameObject pArea = AreaScrollView.GetChild(iCurArea).gameObject;
        GameObject pStage = null;
        AreaController pAreaCtl = pArea.GetComponent<AreaController>();
        if (pAreaCtl != null)
        {
            pStage = pAreaCtl.GetStage(iCurStage);
        }

        RectTransform pRectTrans = pStage.GetComponent<RectTransform>();
        // The original button's anchored y is the landing height for the dropped marker.
        float fDestination = pRectTrans.anchoredPosition.y;
        pStage.SetActive(false);

        yield return new WaitForSeconds(0.75f);

        string strSubStagePrefab = "Prefabs/SceneMain/Area/btn_lob_stg_down";
        GameObject pEffectStage = GameObject.Instantiate(Resources.Load<GameObject>(strSubStagePrefab));
        pEffectStage.transform.SetParent(pArea.transform, false);

        Vector3 vStageLocation = pEffectStage.transform.localPosition;
        vStageLocation.z = 5.0f;
        // The marker starts at y = 1150, with z = 5 placing it behind the smoke spawned later at z
        // = -100.
        vStageLocation.y = 1150;
        pEffectStage.transform.localPosition = vStageLocation;

        float fDuration = 0.5f;
        float fStartDelay = 0.0f;
        TweenPosition tweenpos = pEffectStage.GetComponent<TweenPosition>();
        // When the prefab has a TweenPosition, it is retargeted to the landing height and its own
        // duration and delay set the wait. Otherwise iTween moves the marker over 0.5 seconds with
        // elastic easing and calls StageMoveResult when done.
        if (tweenpos != null)
        {
            Vector3 vFrom = pEffectStage.transform.localPosition;
            tweenpos.from = vFrom;
            vFrom.y = fDestination;
            tweenpos.to = vFrom;
            fDuration = tweenpos.duration;
            fStartDelay = tweenpos.delay;
        }
        else
        {
            iTween.MoveTo(pEffectStage, iTween.Hash(
                "islocal", true,
                "y", fDestination,
                "easeType", "easeOutElastic",
                "time", fDuration,
                "oncomplete", "StageMoveResult",
                "oncompletetarget", gameObject));
        }

        // The smoke appears 0.1 seconds before the move ends: a 0.5 duration with no delay waits
        // 0.4 seconds.
        float fWaitValue = fDuration + fStartDelay - 0.1f;
        yield return new WaitForSeconds(fWaitValue);

        string strSubStageCreateEffectPrefab = "Prefabs/SceneMain/Toon_Smoke";
        GameObject pCreateEffect = GameObject.Instantiate(Resources.Load<GameObject>(strSubStageCreateEffectPrefab));
        pCreateEffect.transform.SetParent(pArea.transform, false);

        Vector3 vNewLoc = pEffectStage.transform.localPosition;
        vNewLoc.z = -100f;
        pCreateEffect.transform.localPosition = vNewLoc;

        SoundManager.Instance.Play_Effect_Sound("HouseDown");
        // Together with the next wait, this pauses 0.35 seconds after the landing sound.
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.25f);

        SubStageButton pSub = pStage.GetComponent<SubStageButton>();
        if (pSub != null)
        {
            pSub.IsSelected(true);
        }

        // The dropped marker stays as the clickable replacement for the hidden original button.
        Button pBtn = pEffectStage.GetComponent<Button>();
        if (pBtn != null)
        {
            pBtn.onClick.RemoveAllListeners();
            UnityEngine.Events.UnityAction action = () =>
            {
                SelectSubStage(pSub.StageIndex);
            };
            pBtn.onClick.AddListener(action);
        }

        // The flag and touch are restored before scrolling, mirroring the order used at the start.
        bShowSubStageEffect = false;
        MyGameManager.GetIM().TouchEnable();

        if (RotateControlPanel != null)
        {
            RotateControlPanel.UsingScroll(true);
        }

        if (ScrollControlPanel != null)
        {
            ScrollControlPanel.UsingScroll(true);
        }
    }

    /// <summary>
    /// Completion callback named in the iTween call above; it only logs.
    /// </summary>
    public void StageMoveResult()
    {
        _Debug.Log("Move End");
    }
}
