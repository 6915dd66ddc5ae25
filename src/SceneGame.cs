/*
 * Runs the crafting scene, which has two scrolling category boxes, one left and one right. Each
 * box opens to show owned items, and picking one item from each side combines them into a new
 * item. The scene works either as a story stage with a quest list or as a free lab mode. Story
 * setup and lab setup both fill StageQuestItem and CategoryList, and every later step reads these
 * to decide which categories and items appear. A combine runs as a chain: ShowCombineEffect starts
 * two tweens whose completions meet in EndEffect, then DelayUnActive shows the new-item message,
 * DoneNewMessage continues to CreateCombineResultItemEffect, and when the result has a stage slot,
 * MoveResultItem, ScaleResult and CheckStageClear follow. A small sequence manager, ticked from
 * Update, runs the story intro steps, and touch input locked during effects is unlocked as each
 * chain ends unless the tutorial is running.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SceneGame : MonoBehaviour
{
    /// <summary>
    /// Right and left category scrollers. Each keeps its own selected category, which decides
    /// whether items may be added to the matching item view.
    /// </summary>
    public ScrollCategory RCategory;
    public ScrollCategory LCategory;

    public ScrollItem RItem;
    public ScrollItem LItem;

    /// <summary>
    /// Item views that hold the item buttons for the open category on each side. They are emptied
    /// and hidden whenever that side's box closes.
    /// </summary>
    public ViewCategoryItem RItemView;
    public ViewCategoryItem LItemView;

    /// <summary>
    /// Parent of the short-lived burst spawned by ScaleResult; ClearObject deletes all of its
    /// children.
    /// </summary>
    public Transform EffectParent;
    /// <summary>
    /// Overlay shown while a combine or the result message is up; bIsShowCombineEffect is kept in
    /// step with its active state.
    /// </summary>
    public Transform StageEffect;
    public Transform CombineEffectItemParent;

    /// <summary>
    /// Start points of the left and right flying icons in a combine. RPos's y is also reused as the
    /// height of the combine burst and of the result icon.
    /// </summary>
    public Transform LPos;
    public Transform RPos;

    /// <summary>
    /// Panel holding both boxes. It is hidden during combine effects and the story intro, and shown
    /// again when the player gets control back.
    /// </summary>
    public GameObject CategoryPannel;
    public GameObject ItemPrefab;
    public GameObject CategoryPrefab;
    public GameObject EffectItemPrefab;
    public GameObject CombineEffectPrefab;
    public GameObject CombineResultItemPrefab;
    public GameObject CombineResultEffectPrefab;
    public GameObject ResourceItemPrefab;
    public SceneStory StoryScene;
    public GameObject LabMode;
    /// <summary>
    /// Layer for the intro icons and the stage fade; ResetSequence deletes its children and hides
    /// it.
    /// </summary>
    public GameObject GameEffect;
    public GameObject StageEvent;

    /// <summary>
    /// Parent of the stage's placed item prefabs and of the result icon while it flies to its slot,
    /// so both share one local space.
    /// </summary>
    public Transform ScreenItemParent;

    /// <summary>
    /// Taken from the game controller's left talk balloon in Awake, or in ResetSequence if that
    /// runs first.
    /// </summary>
    TalkBalloon BalloonTalk;

    /// <summary>
    /// New-item message shown after each combine, and the end-of-stage result message; Start hides
    /// both.
    /// </summary>
    public NewInnovatorMessage NewMessage;
    public StoryResultMessage ResultMessage;

    public UnityEngine.UI.Button SettingBtn;
    public UnityEngine.UI.Button BackBtn;

    /// <summary>
    /// Counts finished MoveTo tweens of the two flying icons. EndEffect acts when the count reaches
    /// 2 and then sets it back to 0.
    /// </summary>
    int EffectCount;

    /// <summary>
    /// Result of the current combine, set by SetCombineItem and read by every step of the effect
    /// chain that follows.
    /// </summary>
    int CombineItemID;
    /// <summary>
    /// True when the player did not own the result before this combine; it is passed to the
    /// new-item message.
    /// </summary>
    bool bNewCombineItem;
    long CurStageGetCoin;

    GameObject LItemEffect;
    GameObject RItemEffect;
    GameObject CombineEffect;
    GameObject CombineResultItem;

    /// <summary>
    /// Recipe of the current result, cached by SetCombineItem for the message and for adding the
    /// item to the lab list.
    /// </summary>
    RecipeData CombineResultItemRecipeData;
    /// <summary>
    /// Quest entry whose stage slot the result flies to. It is non-null only in story mode when the
    /// result is an ITEM_EQUIP quest item, and it decides which branch
    /// CreateCombineResultItemEffect takes.
    /// </summary>
    StageItemInfo CombineResultItemData;

    /// <summary>
    /// Item list for the current session: the stage's quest and starting items in story mode, or
    /// every owned item in lab mode. HasItem marks which entries may appear in the boxes.
    /// </summary>
    [HideInInspector]
    public List<StageItemInfo> StageQuestItem = new List<StageItemInfo>();

    /// <summary>
    /// ScreenItem components of the stage prefabs, in creation order; the intro and sequence steps
    /// switch them all together.
    /// </summary>
    List<ScreenItem> ScreenItemList = new List<ScreenItem>();
    /// <summary>
    /// IDs of items made or owned in this story stage. They are handed to the result message and
    /// added to the saved item list by DoneResultMessage.
    /// </summary>
    protected List<int> ListStageItemID = new List<int>();
    /// <summary>
    /// Distinct categories that hold at least one owned item. Each entry gets one button in both
    /// scrollers.
    /// </summary>
    protected List<int> CategoryList = new List<int>();

    /// <summary>
    /// Recipe icons spawned by the second intro step, kept so StorySeq_002_End can fade them out.
    /// </summary>
    List<EffectItem> ListStageRecipeData = new List<EffectItem>();

    /// <summary>
    /// Set only by AllQuestItemFind and read by CheckStageClear to choose between the result screen
    /// and going back to play.
    /// </summary>
    bool bAllQuestItemFind;
    bool bIsShowCombineEffect;
    bool bStartExplain;

    /// <summary>
    /// Index 0 is the left side and 1 the right. SetBackImage keeps exactly one of CategoryBack and
    /// ItemBack enabled per side.
    /// </summary>
    public UnityEngine.UI.Image[] CategoryBack = new UnityEngine.UI.Image[2];
    public UnityEngine.UI.Image[] ItemBack = new UnityEngine.UI.Image[2];

    /// <summary>
    /// Page controls, shown only when a side's open category holds more than 10 items.
    /// </summary>
    public GameObject[] ItemPage = new GameObject[2];

    public UnityEngine.UI.Image GameBack;
    
    public GameObject HintObject;
    
    /// <summary>
    /// Lab coin display: the scrolling-text effect prefab with its spawn point, the coin icon that
    /// shakes on spending, and the balance label.
    /// </summary>
    public GameObject LabCoinEffect;
    public GameObject LabCoinEffectLocation;
    public GameObject LabCoin;
    public Text LabCointText;

    /// <summary>
    /// Turns the setting and back buttons off while a combine effect plays, and back on when the
    /// chain or the result message ends.
    /// </summary>
    public void EnableBtn(bool bEnable)
    {
        SettingBtn.enabled = bEnable;
        BackBtn.enabled = bEnable;
    }

    /// <summary>
    /// Built by InitSequence, where action 0 is idle and actions 1 and 2 are the two story intro
    /// steps.
    /// </summary>
    Sequence.SequenceManager seqMng;

    /// <summary>
    /// Hint cost shown on the hint button, read from the story scene and widened to ulong.
    /// </summary>
    public ulong GetCurStageHintGem()
    {
        return (ulong)StoryScene.HintValue;
    }

    public bool IsShowCombineEffect()
    {
        return bIsShowCombineEffect;
    }

    bool bIsStoryMode;
    /// <summary>
    /// While true, SelectRCategory and SelectLCategory ignore clicks so the hint's two boxes stay
    /// open. It is cleared when a combine or stage ends.
    /// </summary>
    bool bUseHint;
    public bool IsStoryMode()
    {
        return bIsStoryMode;
    }

    public bool UseHint()
    {
        return bUseHint;
    }

    RecipeData HintRecipe;

    /// <summary>
    /// Set by AllQuestItemFind when any ID in ListStageItemID is already in the saved item list.
    /// </summary>
    bool bReClear;

    /// <summary>
    /// Marks the stage finished so that CheckStageClear shows the result screen, then asks the
    /// result message to request a video. The scan stops at the first saved ID: for IDs [12, 40]
    /// with only 40 saved, it sets bReClear on the second pass.
    /// </summary>
    public void AllQuestItemFind()
    {
        bAllQuestItemFind = true;
        bReClear = false;

        for (int i = 0; i < ListStageItemID.Count; i++)
        {
            if (MyGameManager.GetGI().AlreadyHasItem(ListStageItemID[i]) == true)
            {
                bReClear = true;
                break;
            }
        }

        if (bReClear == true)
        {            
            ResultMessage.RequestVideo();
        }
        else
        {
            ResultMessage.RequestVideo();
        }

    }

    /// <summary>
    /// Builds the sequence only if ResetSequence has not already done so, so a manager that may be
    /// running steps is never replaced.
    /// </summary>
    void Awake()
    {
        if (seqMng == null)
            InitSequence();

        BalloonTalk = MyGameManager.GetGC().Talk_balloon_L.GetComponent<TalkBalloon>();

    }

    /// <summary>
    /// seqMng is assigned before the story steps are built because their base constructor reads the
    /// owner's seqMng. They take this scene as owner so they can call back into it.
    /// </summary>
    void InitSequence()
    {
        seqMng = new Sequence.SequenceManager();
        seqMng.AddAction(0, new Sequence.SequenceAction(seqMng)); // default
        seqMng.AddAction(1, new cStartSeq_001(this));
        seqMng.AddAction(2, new cStartSeq_002(this));
    }

    // Use this for initialization
    void Start()
    {
        // Hides the overlay and both messages, and parks the sequence on idle action 0 until a
        // story stage starts it.
        StageEffect.gameObject.SetActive(false);
        bIsShowCombineEffect = false;
        NewMessage.gameObject.SetActive(false);
        ResultMessage.gameObject.SetActive(false);

        seqMng.ChangeAction(0);
    }

    // Update is called once per frame
    void Update()
    {
        // Ticks the current sequence action every frame. Escape opens the message box only while
        // an intro step is running and no popup is already open.
        seqMng.Run();

        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            if (seqMng.GetCurrentActionID() != 0)
            {
                if (MyGameManager.GetGC().mMessagePopup.gameObject.activeSelf == false)
                {
                    MyGameManager.GetGC().ShowMessageBox(1003, 55, 91);                   
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Empties both item views without hiding them.
    /// </summary>
    public void RemoveAllItem()
    {
        RItemView.RemoveItem();
        LItemView.RemoveItem();
    }

    public void RemoveAllCategory()
    {
        RCategory.RemoveCategory();
        LCategory.RemoveCategory();
    }

    public void ClearObject()
    {
        CommonClass.DeleteAllChildren(EffectParent);
    }

    /// <summary>
    /// Closes both boxes: it restores the category lists, restarts scrolling, empties and hides the
    /// item views, and drops any picked item on each side. FindHintItem runs this before opening
    /// the hint's boxes.
    /// </summary>
    void ResetCategory()
    {
        RCategory.ResetCategory();
        RCategory.StartScroll();                
        RItemView.RemoveItem();
        RItemView.gameObject.SetActive(false);
        MyGameManager.GetIM().DeSelecteRPickingObject();

        LCategory.ResetCategory();
        LCategory.StartScroll();       
        LItemView.RemoveItem();
        LItemView.gameObject.SetActive(false);
        MyGameManager.GetIM().DeSelecteLPickingObject();
    }

    /// <summary>
    /// Tutorial entry points pass bForceSelect so that the selection goes through while touch input
    /// is locked.
    /// </summary>
    public void TutorialSelectLCategory(int iID)
    {
        SelectLCategory(iID, true);
    }

    public void TutorialSelectRCategory(int iID)
    {
        SelectRCategory(iID, true);
    }

    /// <summary>
    /// Picks one item in the left view through the input manager, as a tap would.
    /// </summary>
    public void TutorialSelectLItem(int iID)
    {
        GameItem pLItem = LItemView.FindItem(iID);
        MyGameManager.GetIM().ItemSelect(pLItem);
    }

    /// <summary>
    /// Combines the left and right items found by ID through the same input-manager call a player's
    /// pick makes.
    /// </summary>
    public void TutorialSelectRItem(int iLID, int iRID)
    {
        GameItem pLItem = LItemView.FindItem(iLID);
        GameItem pRItem = RItemView.FindItem(iRID);
        MyGameManager.GetIM().CombineItem(pLItem, pRItem);
    }

    public void TutorialEffectBackHide()
    {
        StageEffect.gameObject.SetActive(false);
        bIsShowCombineEffect = false;
    }

    public void TutorialClickNewInnovatorOk()
    {
        NewMessage.DoneMessageEffect_Start(true);
    }

    public void TutorialClickStoryResultOk()
    {
        ResultMessage.DoneMessageEffect_Start(true);
    }

    /// <summary>
    /// Shows the result message with the IDs collected so far, over the overlay.
    /// </summary>
    public void TutorialResultShow()
    {
        ResultMessage.SetData(ListStageItemID);
        ResultMessage.ShowMessage();
        StageEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Spends iCoin and shows it. A scrolling price text is spawned at LabCoinEffectLocation and
    /// the coin icon shakes for one second. Then the label is refreshed from the saved balance, not
    /// by subtracting locally.
    /// </summary>
    public void  EffectCoinTextScroll(ulong iCoin)
    {
        GameObject Effect = null;
        Effect = Instantiate(LabCoinEffect);
        if (Effect != null)
        {
            Effect.transform.SetParent(LabCoinEffectLocation.transform);
            Effect.transform.localPosition = Vector3.zero;
            Effect.transform.localScale = Vector3.one;

            ScrollText scroll = Effect.GetComponent<ScrollText>();
            if (scroll != null)
            {
                scroll.MoveStart(CommonClass.MyPriceToString(iCoin));
            }
        }

        iTween.ShakePosition(LabCoin, iTween.Hash("amount", new Vector3(5f, 5f, 0), "easeType", "easeOutElastic", "time", 1f));

        MyGameManager.GetGI().SpendCoin(iCoin);
        MyGameManager.GetGC().RefreshData();
        SetCoinData();
    }

    public void RefreshLabItemInfo()
    {
        RItemView.CheckPrice();
        LItemView.CheckPrice();
    }

    /// <summary>
    /// Cached coin balance, refreshed by SetCoinData. The GetCurrentLabCoin setter changes only
    /// this cache, not the saved coins.
    /// </summary>
    public ulong lCurrentCoin;
    void SetCoinData()
    {
        lCurrentCoin = MyGameManager.GetGI().GetCoin();
        LabCointText.text = CommonClass.MyPriceToString(lCurrentCoin);
    }

    public ulong GetCurrentLabCoin
    {
        get { return lCurrentCoin; }
        set { lCurrentCoin = value; }
    }

    /// <summary>
    /// Returns false while touch is locked or when no unfound quest item of the two handled types
    /// is left. Otherwise it opens a hint and returns true, so callers can tell whether a hint was
    /// shown.
    /// </summary>
    public bool FindHintItem()
    {
        if(MyGameManager.GetIM().IsTouchDisable() == true)
        {
            return false;
        }

        // ITEM_USE entries take priority over ITEM_EQUIP: with an unfound USE item at index 4 and
        // an unfound EQUIP item at index 1, the USE item is hinted.
        for (int i = 0; i < StageQuestItem.Count; i++)
        {
            if (StageQuestItem[i].HasItem == true)
                continue;

            if (StageQuestItem[i].ItemType == (int)STAGE_GROUP_TYPE.ITEM_USE)
            {
                ResetCategory();
                RecipeData pData = RecipeTable.GetDataID(StageQuestItem[i].ItemID);
                SelectHintItem(pData);
                return true;
            }
        }

        for (int i = 0; i < StageQuestItem.Count; i++)
        {
            if (StageQuestItem[i].HasItem == true)
                continue;

            if (StageQuestItem[i].ItemType == (int)STAGE_GROUP_TYPE.ITEM_EQUIP)
            {
                ResetCategory();
                RecipeData pData = RecipeTable.GetDataID(StageQuestItem[i].ItemID);
                SelectHintItem(pData);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Opens the left box on the first ingredient's category and the right box on the second's, and
    /// fills each with the owned items of that category. The two ingredients are then flagged with
    /// OnHint. bUseHint is set last and locks both boxes until the combine ends.
    /// </summary>
    void SelectHintItem(RecipeData pData)
    {
        HintRecipe = pData;
        RecipeData StuffItem_L = RecipeTable.GetDataID(pData.StuffID_01);
        RecipeData StuffItem_R = RecipeTable.GetDataID(pData.StuffID_02);

        // The normal category buttons are replaced by one hint category per side, so only the
        // ingredient categories are offered.
        LCategory.RemoveCategory();
        RCategory.RemoveCategory();

        if (CategoryPrefab != null)
        {
            GameObject pObject = Instantiate(CategoryPrefab);
            if (pObject != null)
            {
                LCategory.AddHintCategory(StuffItem_L.Category, pObject);
                SoundManager.Instance.Play_Effect_Sound("BoxOpen");
                LCategory.StopScroll();
                LItemView.gameObject.SetActive(true);
                Transform SelLocation = LCategory.vSelTargetLocation.transform;

                for (int i = 0; i < StageQuestItem.Count; i++)
                {
                    if (StageQuestItem[i].HasItem == true)
                    {
                        if (StageQuestItem[i].CategoryID == StuffItem_L.Category)
                        {
                            AddLItem(StageQuestItem[i].ItemID, SelLocation);
                        }
                    }
                }
                SetBackImage(false, 0);
            }

            GameObject pObject2 = Instantiate(CategoryPrefab);
            if (pObject2 != null)
            {
                RCategory.AddHintCategory(StuffItem_R.Category, pObject2);
                SoundManager.Instance.Play_Effect_Sound("BoxOpen");
                RCategory.StopScroll();
                RItemView.gameObject.SetActive(true);
                Transform SelLocation = RCategory.vSelTargetLocation.transform;

                for (int i = 0; i < StageQuestItem.Count; i++)
                {
                    if (StageQuestItem[i].HasItem == true)
                    {
                        if (StageQuestItem[i].CategoryID == StuffItem_R.Category)
                        {
                            AddRItem(StageQuestItem[i].ItemID, SelLocation);
                        }
                    }
                }
                SetBackImage(false, 1);
            }
        }

        // This runs after both views are filled, since the ingredient items are searched for in
        // those views.
        GameItem L = LItemView.FindItem(StuffItem_L.ID);
        L.OnHint();
        GameItem R = RItemView.FindItem(StuffItem_R.ID);
        R.OnHint();

        bUseHint = true;
    }

    /// <summary>
    /// Common reset for both modes. It clears items, categories and effects, switches the story or
    /// lab panel, logs the entry event, and hides boxes, pages, effects and the hint button.
    /// </summary>
    public void InitGameMode(bool bStroyMode)
    {
        RemoveAllItem();
        RemoveAllCategory();
        ClearObject();

        MyGameManager.GetGC().HideMenu();
        gameObject.SetActive(true);
        ListStageItemID.Clear();
        bIsStoryMode = bStroyMode;

        if (bStroyMode == true)
        {
            StoryScene.gameObject.SetActive(true);
            LabMode.SetActive(false);
            MyGameManager.GA_LogEvent("InventionCity_Play", "Story Scene", "Story In", 1);
        }
        else
        {
            StoryScene.gameObject.SetActive(false);
            LabMode.SetActive(true);
            MyGameManager.GA_LogEvent("InventionCity_Play", "Lab Scene", "Lab In", 1);
        }

        bUseHint = false;
        bIsShowCombineEffect = false;
        StageEffect.gameObject.SetActive(false);
        RCategory.gameObject.SetActive(true);
        LCategory.gameObject.SetActive(true);
        RItem.gameObject.SetActive(false);
        LItem.gameObject.SetActive(false);
        RItemView.gameObject.SetActive(false);
        LItemView.gameObject.SetActive(false);
        if (StageQuestItem.Count > 0)
        {
            // Stage prefabs of ITEM_EQUIP entries are destroyed before the lists that refer to
            // them are cleared.
            for (int i = 0; i < StageQuestItem.Count; i++)
            {
                if (StageQuestItem[i].ItemType == (int)STAGE_GROUP_TYPE.ITEM_EQUIP)
                {
                    DestroyObject(StageQuestItem[i].ScreenItem);
                }
            }
        }
        StageQuestItem.Clear();
        CategoryList.Clear();
        ScreenItemList.Clear();
        ItemPage[0].SetActive(false);
        ItemPage[1].SetActive(false);
        GameEffect.SetActive(false);
        BalloonTalk.gameObject.SetActive(false);
        // The background is set back to the default stage image loaded from Resources.
        GameBack.sprite = Resources.Load<Sprite>("UI/resource_stage/img_stg_bg");
        if (HintObject != null)
        {
            HintObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates one button for the category in each scroller. Each listener captures iID, so a click
    /// opens that category on its own side. Existing listeners are removed first so that listeners
    /// already on the prefab do not fire as well.
    /// </summary>
    public void AddCategory(int iID)
    {
        if (RCategory == null || LCategory == null)
        {
            return;
        }
        if (CategoryPrefab != null)
        {
            // Right
            GameObject pItemObject = Instantiate(CategoryPrefab);
            if (pItemObject != null)
            {
                RCategory.AddCategory(iID, pItemObject);

                Button pCategoryButton = pItemObject.GetComponent<Button>();
                if (pCategoryButton != null)
                {
                    pCategoryButton.onClick.RemoveAllListeners();
                    UnityEngine.Events.UnityAction action = () =>
                    {
                        SelectRCategory(iID);
                    };
                    pCategoryButton.onClick.AddListener(action);
                }
            }

            // Left
            GameObject pItemObject2 = Instantiate(CategoryPrefab);
            if (pItemObject2 != null)
            {
                LCategory.AddCategory(iID, pItemObject2);

                Button pCategoryButton = pItemObject2.GetComponent<Button>();
                if (pCategoryButton != null)
                {
                    pCategoryButton.onClick.RemoveAllListeners();
                    UnityEngine.Events.UnityAction action = () =>
                    {
                        SelectLCategory(iID);
                    };
                    pCategoryButton.onClick.AddListener(action);
                }
            }
        }
    }

    /// <summary>
    /// Opens or closes the right box. Clicks are ignored in four cases: while a hint is active,
    /// while touch is locked (unless forced), while the box is moving, and on a different category
    /// while one is open. So only the open category can be clicked again to close it. A true result
    /// from SelectCategory is treated as opened, false as closed.
    /// </summary>
    public void SelectRCategory(int iID, bool bForceSelect = false)
    {
        if (bUseHint == true)
            return;

        if (bForceSelect == false)
        {
            if (MyGameManager.GetIM().IsTouchDisable() == true)
                return;
        }

        if (RCategory.GetCurrentSelectedCategory() >= 0)
        {
            if (RCategory.GetCurrentSelectedCategory() != iID)
                return;
        }

        if (RCategory.IsMoving())
            return;

        if (RCategory.SelectCategory(iID, false) == true)
        {
            SoundManager.Instance.Play_Effect_Sound("BoxOpen");
            RCategory.StopScroll();
            RItemView.gameObject.SetActive(true);
            Transform SelLocation = RCategory.vSelTargetLocation.transform;
            // Adds every owned item of this category; AddRItem itself drops anything outside the
            // selected category.
            for (int i = 0; i < StageQuestItem.Count; i++)
            {
                if (StageQuestItem[i].HasItem == true)
                {
                    if (StageQuestItem[i].CategoryID == iID)
                    {
                        AddRItem(StageQuestItem[i].ItemID, SelLocation);
                    }
                }
            }
            // Paging is needed above 10 items: 11 items shows the page control and re-inits the
            // view, while 10 or fewer hides the control.
            if (RItemView.GetItemCount() > 10)
            {
                ItemPage[1].SetActive(true);
                RItemView.Init();
            }
            else
            {
                ItemPage[1].SetActive(false);
            }
            SetBackImage(false, 1);
        }
        else
        {
            // Closing restarts the scroll, empties and hides the view, shows the category backdrop
            // and drops the current right pick.
            SoundManager.Instance.Play_Effect_Sound("BoxClose");
            RCategory.StartScroll();
            RItemView.RemoveItem();
            RItemView.gameObject.SetActive(false);
            ItemPage[1].SetActive(false);
            SetBackImage(true, 1);
            MyGameManager.GetIM().DeSelecteRPickingObject();
        }
    }

    /// <summary>
    /// Same flow as SelectRCategory for the left box, using index 0 for the page control and
    /// backdrop. When a category is open, the guard returns for any iID other than that one.
    /// </summary>
    public void SelectLCategory(int iID, bool bForceSelect = false)
    {
        if (bUseHint == true)
            return;

        if (bForceSelect == false)
        {
            if (MyGameManager.GetIM().IsTouchDisable() == true)
                return;
        }

        if (LCategory.GetCurrentSelectedCategory() != iID)
        {
            if (LCategory.GetCurrentSelectedCategory() >= 0)
                return;
        }

        if (LCategory.IsMoving())
            return;

        if (LCategory.SelectCategory(iID, false) == true)
        {
            SoundManager.Instance.Play_Effect_Sound("BoxOpen");
            LCategory.StopScroll();
            Transform SelLocation = LCategory.vSelTargetLocation.transform;
            LItemView.gameObject.SetActive(true);
            for (int i = 0; i < StageQuestItem.Count; i++)
            {
                if (StageQuestItem[i].HasItem == true)
                {
                    if (StageQuestItem[i].CategoryID == iID)
                    {
                        AddLItem(StageQuestItem[i].ItemID, SelLocation);
                    }
                }
            }
            if (LItemView.GetItemCount() > 10)
            {
                ItemPage[0].SetActive(true);
                LItemView.Init();
            }
            else
            {
                ItemPage[0].SetActive(false);
            }
            SetBackImage(false, 0);
        }
        else
        {
            SoundManager.Instance.Play_Effect_Sound("BoxClose");
            LCategory.StartScroll();
            LItemView.RemoveItem();
            LItemView.gameObject.SetActive(false);
            ItemPage[0].SetActive(false);
            SetBackImage(true, 0);
            MyGameManager.GetIM().DeSelecteLPickingObject();
        }
    }

    /// <summary>
    /// Spawns an item button in the right view only when a right category is open and the item's
    /// recipe belongs to it; otherwise nothing is created. The button starts at the selected
    /// category's location at scale 0.8.
    /// </summary>
    public void AddRItem(int iID, Transform pStartLocation)
    {
        if (RItem == null)
        {
            return;
        }

        if (RCategory.GetCurrentSelectedCategory() < 0)
        {
            return;
        }
        RecipeData pData = RecipeTable.GetDataID(iID);
        if (RCategory.GetCurrentSelectedCategory() != pData.Category)
        {
            return;
        }

        if (ItemPrefab != null)
        {
            GameObject pItemObject = Instantiate(ItemPrefab);

            pItemObject.transform.localPosition = pStartLocation.localPosition;
            pItemObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            RItemView.AddItem(iID, pItemObject, false);
        }
    }

    /// <summary>
    /// Left counterpart of AddRItem. The new button's localPosition is taken from the start
    /// location's world position, and the view is told it is the left side.
    /// </summary>
    public void AddLItem(int iID, Transform pStartLocation)
    {
        if (LItem == null)
        {
            return;
        }

        if (LCategory.GetCurrentSelectedCategory() < 0)
        {
            return;
        }
        RecipeData pData = RecipeTable.GetDataID(iID);
        if (LCategory.GetCurrentSelectedCategory() != pData.Category)
        {
            return;
        }

        if (ItemPrefab != null)
        {
            GameObject pItemObject = Instantiate(ItemPrefab);

            pItemObject.transform.localPosition = pStartLocation.position;

            LItemView.AddItem(iID, pItemObject, true);
        }
    }

    /// <summary>
    /// Lab mode asks the saved inventory. Story mode answers from the first StageQuestItem entry
    /// with this ID, and returns false for IDs not in the stage.
    /// </summary>
    public bool AlreadyHasItem(int iID)
    {
        if (bIsStoryMode == false)
        {
            return MyGameManager.GetGI().AlreadyHasItem(iID);
        }
        else
        {
            for (int i = 0; i < StageQuestItem.Count; i++)
            {
                if (StageQuestItem[i].ItemID == iID)
                {
                    if (StageQuestItem[i].HasItem == true)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Re-shows the scene and resets both item scrollers' data.
    /// </summary>
    public void InitCustumMode()
    {
        gameObject.SetActive(true);
        RItem.ReSetData();
        LItem.ReSetData();
    }

    /// <summary>
    /// Rebuilds both scrollers from the owned entries of StageQuestItem. Each owned item's category
    /// is collected once, one button pair is added per category, and both scrollers are reset and
    /// restarted closed.
    /// </summary>
    public void InitCatetory()
    {
        RemoveAllCategory();
        CategoryList.Clear();

        for (int i = 0; i < StageQuestItem.Count; i++)
        {
            if (StageQuestItem[i].HasItem == true)
            {
                RecipeData pData = RecipeTable.GetDataID(StageQuestItem[i].ItemID);
                if (CategoryList.Count <= 0)
                {
                    CategoryList.Add(pData.Category);
                }
                else
                {
                    // bHasCategory ends false only if no entry matched. For list [3, 5] and
                    // category 5, it turns false at 3, then true at 5 and breaks, so nothing is
                    // added; category 7 stays false and is appended.
                    bool bHasCategory = true;
                    for (int j = 0; j < CategoryList.Count; j++)
                    {
                        if (CategoryList[j] == pData.Category)
                        {
                            bHasCategory = true;
                            break;
                        }
                        bHasCategory = false;
                    }
                    if (bHasCategory == false)
                    {
                        CategoryList.Add(pData.Category);
                    }
                }
            }
        }

        for (int j = 0; j < CategoryList.Count; j++)
        {
            AddCategory(CategoryList[j]);
        }

        RCategory.ReSetData(false);
        LCategory.ReSetData(false);
        RCategory.StartScroll();
        LCategory.StartScroll();

        SetBackImage(true, 0);
        SetBackImage(true, 1);

        ItemPage[0].SetActive(false);
        ItemPage[1].SetActive(false);
    }

    /// <summary>
    /// bCategory true shows that side's category backdrop, false its item backdrop. iIndex must be
    /// 0 or 1 because both arrays have two slots.
    /// </summary>
    void SetBackImage(bool bCategory, int iIndex)
    {
        if (bCategory == true)
        {
            CategoryBack[iIndex].enabled = true;
            ItemBack[iIndex].enabled = false;
        }
        else
        {
            CategoryBack[iIndex].enabled = false;
            ItemBack[iIndex].enabled = true;
        }
    }

    /// <summary>
    /// Builds a story stage from its stage group, with one StageItemInfo per valid recipe; only
    /// Type 0 entries are owned at the start. ITEM_EQUIP entries also load a stage prefab under
    /// ScreenItemParent. The category panel stays hidden while StartStoryEffect plays the intro.
    /// </summary>
    public void InitStoryMode(int iAreaID, int iStageID, int iStageGroupID)
    {
        InitGameMode(true);
        List<StageGroupData> StageItemData = new List<StageGroupData>();
        StageItemData.Clear();

        StageGroupTable.GetStageObjectList(iStageGroupID, ref StageItemData);

        // Folder of this stage's prefabs, numbered from one: area 0 and stage 2 give
        // SceneGame/1_3/.
        string resourcesName = "SceneGame/" + (iAreaID + 1).ToString() + "_" + (iStageID + 1).ToString() + "/";

        StoryScene.ChangeStage(iStageID);

        for (int i = 0; i < StageItemData.Count; i++)
        {
            RecipeData pData = RecipeTable.GetDataID(StageItemData[i].ObjectID);
            // Objects with no recipe are skipped and get no quest entry.
            if (pData == null)
                continue;
            StageItemInfo pItemInfo = new StageItemInfo();
            pItemInfo.ItemID = pData.ID;
            pItemInfo.NameID = pData.NameID;
            pItemInfo.CategoryID = pData.Category;
            pItemInfo.ItemType = StageItemData[i].Type;
            pItemInfo.HasItem = (StageItemData[i].Type == 0) ? true : false;
            pItemInfo.strPrefabName = StageItemData[i].PrefabName;
            StageQuestItem.Add(pItemInfo);

            if (pItemInfo.ItemType == (int)STAGE_GROUP_TYPE.ITEM_EQUIP) // 무대위치 
            {
                GameObject pItemObj = Instantiate(Resources.Load(resourcesName+ pItemInfo.strPrefabName)) as GameObject;

                if (pItemObj != null)
                {
                    pItemObj.transform.SetParent(ScreenItemParent, false);
                    pItemInfo.ScreenItem = pItemObj;
                    ScreenItem pItemData = pItemObj.GetComponent<ScreenItem>();
                    if (pItemData != null)
                    {
                        pItemData.ItemName = StringTable.GetDataID(pData.NameID);
                        pItemData.Init();
                        ScreenItemList.Add(pItemData);
                    }
                }
            }
        }

        InitCatetory();
        CategoryPannel.SetActive(false);

        bAllQuestItemFind = false;

        GameEffect.SetActive(true);
        StartCoroutine(StartStoryEffect());
    }

    /// <summary>
    /// Restores a saved stage. The saved entries go into StageQuestItem, stage prefabs are reloaded
    /// and shown as owned or not, and ListStageItemID is rebuilt from owned ITEM_USE and ITEM_EQUIP
    /// entries. No intro runs: play resumes at once, or the result screen opens if the stage is
    /// already clear.
    /// </summary>
    public void ReLoadStroyMode(SaveCurStageInfo pStageInfo)
    {
        InitGameMode(true);

        string resourcesName = "SceneGame/" + (pStageInfo.iCurArea + 1).ToString() + "_" + (pStageInfo.iCurStage + 1).ToString() + "/";

        StoryScene.ChangeStage(pStageInfo.iCurStage);

        for(int i = 0; i < pStageInfo.stageQuestItem.Count; i ++)
        {
            StageItemInfo pItemInfo = new StageItemInfo();
            // The saved entry object itself is stored, so later HasItem changes also write into
            // the SaveCurStageInfo's entries.
            pItemInfo = pStageInfo.stageQuestItem[i];
            StageQuestItem.Add(pItemInfo);

            if (pItemInfo.ItemType == (int)STAGE_GROUP_TYPE.ITEM_EQUIP) // 무대위치 
            {
                _Debug.Log(resourcesName + pItemInfo.strPrefabName);
                GameObject pItemObj = Instantiate(Resources.Load(resourcesName + pItemInfo.strPrefabName)) as GameObject;

                if (pItemObj != null)
                {
                    pItemObj.transform.SetParent(ScreenItemParent, false);
                    pItemInfo.ScreenItem = pItemObj;
                    ScreenItem pItemData = pItemObj.GetComponent<ScreenItem>();
                    if (pItemData != null)
                    {
                        pItemData.ItemName = StringTable.GetDataID(pItemInfo.NameID);
                        pItemData.Init();
                        pItemData.OnActive(pItemInfo.HasItem);
                        ScreenItemList.Add(pItemData);
                    }
                }
            }

            if (pItemInfo.HasItem == true)
            {
                if (pItemInfo.ItemType == (int)STAGE_GROUP_TYPE.ITEM_USE || pItemInfo.ItemType == (int)STAGE_GROUP_TYPE.ITEM_EQUIP)
                {
                    ListStageItemID.Add(pItemInfo.ItemID);
                }
            }
        }

        InitCatetory();

        GameEffect.SetActive(false);
        CategoryPannel.SetActive(true);

        // Reloading a stage with no ITEM_EQUIP entry missing goes straight to the result message.
        if (IsStageclear() == true)
        {
            bAllQuestItemFind = true;
            ResultMessage.SetData(ListStageItemID);
            ResultMessage.ShowMessage();
            StageEffect.gameObject.SetActive(true);
            MyGameManager.GetIM().TouchEnable();
            bUseHint = false;
        }
        else
        {
            bAllQuestItemFind = false;
            ShowHintBtn(true);
            MyGameManager.GetIM().TouchEnable();
        }
    }

    /// <summary>
    /// Shows or hides the hint button; when shown, the Text on its first child gets the current
    /// hint cost.
    /// </summary>
    public void ShowHintBtn(bool bShow = true)
    {
        if(HintObject != null)
        {
            HintObject.SetActive(bShow);

            if(bShow == true)
            {
                Transform pChild = HintObject.transform.GetChild(0);
                Text pText = pChild.GetComponent<Text>();
                if (pText != null)
                {
                    pText.text = CommonClass.MyPriceToString(GetCurStageHintGem());
                }
            }
        }
    }

    /// <summary>
    /// Builds lab mode from every item the player has made. Items whose stage-group type is 0 are
    /// left out; the rest become owned entries, and their categories are collected once each in the
    /// same way as InitCatetory. The coin label is set from the saved balance first.
    /// </summary>
    public void InitLabMode()
    {
        InitGameMode(false);
        StoryScene.ChangeLab();

        SetCoinData();

        List<int> MakeItems = new List<int>();
        MyGameManager.GetGI().GetMakeItemList(ref MakeItems);

        for (int i = 0; i < MakeItems.Count; i++)
        {
            RecipeData pData = RecipeTable.GetDataID(MakeItems[i]);
            if (pData == null)
                continue;
            int iItemType = StageGroupTable.GetItemType(pData.ID);
            if (iItemType == 0)
                continue;
            StageItemInfo pItemInfo = new StageItemInfo();
            pItemInfo.ItemID = pData.ID;
            pItemInfo.NameID = pData.NameID;
            pItemInfo.CategoryID = pData.Category;
            pItemInfo.ItemType = iItemType;
            pItemInfo.HasItem = true;
            StageQuestItem.Add(pItemInfo);
                        
            if (CategoryList.Count <= 0)
            {
                CategoryList.Add(pData.Category);
            }
            else
            {
                bool bHasCategory = true;
                for (int j = 0; j < CategoryList.Count; j++)
                {
                    if (CategoryList[j] == pData.Category)
                    {
                        bHasCategory = true;
                        break;
                    }
                    bHasCategory = false;
                }
                if (bHasCategory == false)
                {
                    CategoryList.Add(pData.Category);
                }
            }
        }
        

        for (int j = 0; j < CategoryList.Count; j++)
        {
            AddCategory(CategoryList[j]);
        }

        bAllQuestItemFind = false;

        RCategory.ReSetData(false);
        LCategory.ReSetData(false);
        RCategory.StartScroll();
        LCategory.StartScroll();

        SetBackImage(true, 0);
        SetBackImage(true, 1);

        CategoryPannel.SetActive(true);
    }

    /// <summary>
    /// Adds the new result's category to CategoryList if missing, and rebuilds both scrollers
    /// closed. The recipe comes from CombineItemID as set by SetCombineItem, so that must run
    /// before it.
    /// </summary>
    void CheckCategoryLabMode(int iCombineItemID)
    {
        RecipeData pData = RecipeTable.GetDataID(CombineItemID);

        RemoveAllCategory();

        bool bHasCategory = true;
        for (int i = 0; i < CategoryList.Count; i++)
        {
            if (CategoryList[i] == pData.Category)
            {
                bHasCategory = true;
                break;
            }
            bHasCategory = false;
        }
        if (bHasCategory == false)
        {
            CategoryList.Add(pData.Category);
        }

        for (int i = 0; i < CategoryList.Count; i++)
        {
            AddCategory(CategoryList[i]);
        }

        RCategory.ReSetData(false);
        LCategory.ReSetData(false);
        RCategory.StartScroll();
        LCategory.StartScroll();

        SetBackImage(true, 0);
        SetBackImage(true, 1);

        ItemPage[0].SetActive(false);
        ItemPage[1].SetActive(false);
    }

    /// <summary>
    /// The stage is clear when no ITEM_EQUIP entry is still missing. Other types do not count, and
    /// an empty list counts as clear.
    /// </summary>
    public bool IsStageclear()
    {
        for (int i = 0; i < StageQuestItem.Count; i++)
        {
            if (StageQuestItem[i].ItemType == (int)STAGE_GROUP_TYPE.ITEM_EQUIP)
            {
                if (StageQuestItem[i].HasItem == false)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Marks only the first entry with this ID as owned; an unknown ID changes nothing.
    /// </summary>
    public void QuestItemFind(int iID)
    {
        for (int i = 0; i < StageQuestItem.Count; i++)
        {
            if (StageQuestItem[i].ItemID == iID)
            {
                StageQuestItem[i].HasItem = true;
                return;
            }
        }
    }

    /// <summary>
    /// Returns the ITEM_EQUIP entry with this ID, whose ScreenItem is the slot the result flies to.
    /// Entries with the same ID but another type are passed over, and null means no slot.
    /// </summary>
    public StageItemInfo CheckScreenItem(int iID)
    {
        for (int i = 0; i < StageQuestItem.Count; i++)
        {
            if (StageQuestItem[i].ItemID == iID)
            {
                if (StageQuestItem[i].ItemType == (int)STAGE_GROUP_TYPE.ITEM_EQUIP)
                {
                    return StageQuestItem[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Lab mode accepts every item; story mode accepts only IDs listed in the stage.
    /// </summary>
    public bool CheckGroupItem(int iID)
    {
        if (bIsStoryMode == false)
            return true;

        for (int i = 0; i < StageQuestItem.Count; i++)
        {
            if (StageQuestItem[i].ItemID == iID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts the combine animation. It shows the overlay, hides the panel and hint, and locks
    /// touch and buttons. Then it flies icons of both ingredients from LPos and RPos to the middle
    /// with a spin. Each MoveTo calls EndEffect on this object when done, so EndEffect runs twice
    /// per combine.
    /// </summary>
    public void ShowCombineEffect(int iLID, int iRID)
    {
        bIsShowCombineEffect = true;
        StageEffect.gameObject.SetActive(true);
        CategoryPannel.SetActive(false);

        if (bIsStoryMode == true)
        {
            ShowHintBtn(false);
        }

        MyGameManager.GetIM().TouchDisable();
        EnableBtn(false);

        if (EffectItemPrefab == null)
        {
            return;
        }

        RCategory.gameObject.SetActive(false);
        LCategory.gameObject.SetActive(false);

        // Reset before the two tweens start so that their completions count from zero.
        EffectCount = 0;

        LItemEffect = null;
        LItemEffect = Instantiate(EffectItemPrefab);
        if (LItemEffect != null)
        {
            LItemEffect.transform.SetParent(CombineEffectItemParent, false);
            LItemEffect.transform.localPosition = LPos.localPosition;

            EffectItem pItemData = LItemEffect.GetComponent<EffectItem>();
            if (pItemData != null)
            {
                pItemData.ItemID = iLID;
                RecipeData pData = RecipeTable.GetDataID(iLID);
                pItemData.IconImage.sprite = Resources.Load<Sprite>("UI/ItemIcon/" + pData.Prefab);
                pItemData.IconGrade.sprite = MyGameManager.GetSD().GetCircleItemGradeSprite(pData.Grade);
                pItemData.IconName.text = StringTable.GetDataID(pData.NameID);
            }

            // x 0 in local space brings the icon to the middle after a 0.15 s delay, with a 1 s
            // easeOutCirc move.
            iTween.MoveTo(LItemEffect, iTween.Hash("islocal", true, "x", 0, "easeType", "easeOutCirc", "time", 1f, "delay", 0.15f, "oncomplete", "EndEffect", "oncompletetarget", gameObject));
            iTween.RotateTo(LItemEffect, iTween.Hash("z", 360f, "easeType", "spring", "time", 1f, "delay", 0.15f));
        }

        RItemEffect = Instantiate(EffectItemPrefab);
        if (RItemEffect != null)
        {
            RItemEffect.transform.SetParent(CombineEffectItemParent, false);
            RItemEffect.transform.localPosition = RPos.localPosition;

            EffectItem pItemData = RItemEffect.GetComponent<EffectItem>();
            if (pItemData != null)
            {
                pItemData.ItemID = iRID;
                RecipeData pData = RecipeTable.GetDataID(iRID);
                pItemData.IconImage.sprite = Resources.Load<Sprite>("UI/ItemIcon/" + pData.Prefab);
                pItemData.IconGrade.sprite = MyGameManager.GetSD().GetCircleItemGradeSprite(pData.Grade);
                pItemData.IconName.text = StringTable.GetDataID(pData.NameID);
            }

            iTween.MoveTo(RItemEffect, iTween.Hash("islocal", true, "x", 0, "easeType", "easeOutCirc", "time", 1f, "delay", 0.15f, "oncomplete", "EndEffect", "oncompletetarget", gameObject));
            iTween.RotateTo(RItemEffect, iTween.Hash("z", 360f, "easeType", "spring", "time", 1f, "delay", 0.15f));
        }
    }

    /// <summary>
    /// Records the result of a combine and checks ownership before the lab saves it. Story mode
    /// adds the ID to ListStageItemID and looks up its stage slot. Lab mode has no slot, adds the
    /// ID to the saved item list and writes the save file.
    /// </summary>
    public void SetCombineItem(int iCombineItemID)
    {
        CombineItemID = iCombineItemID;
        bNewCombineItem = !MyGameManager.GetGI().AlreadyHasItem(iCombineItemID);
        CombineResultItemRecipeData = RecipeTable.GetDataID(CombineItemID);
        if (bIsStoryMode == true)
        {
            ListStageItemID.Add(iCombineItemID);
            CombineResultItemData = CheckScreenItem(iCombineItemID);
        }
        else {
            CombineResultItemData = null;
            MyGameManager.GetGI().AddMakeItem(iCombineItemID);
            MyGameManager.GetGI().GameInfoFileSave();
        }
    }

    /// <summary>
    /// Runs once per finished icon tween and acts only on the second. For example, the left icon
    /// lands and EffectCount becomes 1, so it returns. Then the right lands and the count becomes
    /// 2: the burst and the result icon are spawned at RPos's height, both flying icons are
    /// destroyed, the categories are updated and the boxes emptied before DelayUnActive runs.
    /// </summary>
    public void EndEffect()
    {
        if (++EffectCount >= 2)
        {
            // Sound setting 1 plays the combine sound.
            if (MyGameManager.GetGI().GetSound() == 1)
                new OTSound("Combine");
            EffectCount = 0;
            if (CombineEffectPrefab != null)
            {
                CombineEffect = null;
                CombineEffect = Instantiate(CombineEffectPrefab);
                CombineEffect.transform.SetParent(StageEffect, false);
                Vector3 vTemp = CombineEffect.transform.localPosition;
                vTemp.y = RPos.localPosition.y;
                CombineEffect.transform.localPosition = vTemp;
            }
            DestroyObject(LItemEffect);
            DestroyObject(RItemEffect);
            if (CombineResultItemPrefab != null)
            {
                CombineResultItem = null;
                CombineResultItem = Instantiate(CombineResultItemPrefab);
                CombineResultItem.transform.SetParent(ScreenItemParent, false);
                Vector3 vTemp = CombineResultItem.transform.localPosition;
                vTemp.y = RPos.localPosition.y;
                CombineResultItem.transform.localPosition = vTemp;
                ResultItem pResultItem = CombineResultItem.GetComponent<ResultItem>();
                if (pResultItem != null)
                {
                    pResultItem.ItemID = CombineItemID;
                    RecipeData pData = RecipeTable.GetDataID(CombineItemID);
                    pResultItem.IconImage.sprite = Resources.Load<Sprite>("UI/ItemIcon/" + pData.Prefab);
                    pResultItem.IconName.text = StringTable.GetDataID(pData.NameID);
                    pResultItem.IconGrade.sprite = MyGameManager.GetSD().GetCircleItemGradeSprite(pData.Grade);
                }
            }

            // Story mode marks the result owned and rebuilds the categories so it can be picked
            // next; lab mode adds only its category.
            if (bIsStoryMode == true)
            {
                CheckCategory(CombineItemID);
                InitCatetory();
            }
            else
            {
                CheckCategoryLabMode(CombineItemID);
            }

            RemoveAllItem();

            StartCoroutine(DelayUnActive(1f));
        }
    }

    /// <summary>
    /// Marks the first quest entry with this ID as owned, as QuestItemFind does.
    /// </summary>
    void CheckCategory(int iID)
    {
        for (int i = 0; i < StageQuestItem.Count; i++)
        {
            if (StageQuestItem[i].ItemID == iID)
            {
                StageQuestItem[i].HasItem = true;
                return;
            }
        }
    }

    /// <summary>
    /// bNewCombineItem is taken in SetCombineItem, before the lab adds the result to the saved
    /// item list.
    /// </summary>
    IEnumerator DelayUnActive(float fDelay)
    {
        // Removes the burst, waits 0.1 s, then shows the new-item message. A result with no stage
        // slot has its icon destroyed; one with a slot is only hidden so
        // CreateCombineResultItemEffect can reuse it.
        DestroyObject(CombineEffect);
        yield return new WaitForSeconds(0.1f);
        NewMessage.SetData(CombineResultItemRecipeData, bNewCombineItem);
        NewMessage.ShowMessage();
        if (CombineResultItemData == null)
        {
            DestroyObject(CombineResultItem);
        }
        else
        {
            CombineResultItem.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Continues the chain once the new-item message is done; the 0.5 s delay applies only to the
    /// branch without a slot.
    /// </summary>
    public void DoneNewMessage()
    {
        StartCoroutine(CreateCombineResultItemEffect(0.5f));
    }

    /// <summary>
    /// When the result has a slot, the hidden result icon is shown and tweened to that slot, and
    /// the chain continues in MoveResultItem. Without a slot it waits fDelay, closes the overlay
    /// and hands back control.
    /// </summary>
    IEnumerator CreateCombineResultItemEffect(float fDelay)
    {
        if(CombineResultItemData != null)
        {
            CombineResultItem.gameObject.SetActive(true);
            // The result icon and the slot prefabs are both children of ScreenItemParent, so the
            // slot's localPosition is a valid target for the tween.
            Vector3 vScreenLocation = CombineResultItemData.ScreenItem.transform.localPosition;
            iTween.MoveTo(CombineResultItem, iTween.Hash("islocal", true, "x", vScreenLocation.x, "y", vScreenLocation.y, "easeType", "easeOutCirc", "time", 0.5f, "oncomplete", "MoveResultItem", "oncompletetarget", gameObject));
        }
        else
        {
            yield return new WaitForSeconds(fDelay);
            StageEffect.gameObject.SetActive(false);
            bIsShowCombineEffect = false;

            if (bIsStoryMode == false)
            {
                // In lab mode the result becomes an owned ITEM_EQUIP entry, so later box openings
                // list it.
                MyGameManager.GetGI().AddMakeItem(CombineResultItemRecipeData.ID);
                StageItemInfo pItemInfo = new StageItemInfo();
                pItemInfo.ItemID = CombineResultItemRecipeData.ID;
                pItemInfo.NameID = CombineResultItemRecipeData.NameID;
                pItemInfo.CategoryID = CombineResultItemRecipeData.Category;
                pItemInfo.ItemType = (int)STAGE_GROUP_TYPE.ITEM_EQUIP;
                pItemInfo.HasItem = true;
                StageQuestItem.Add(pItemInfo);
            }
            // During the tutorial (WasDoneTutorial returns 0) the tutorial sequence continues and
            // touch stays locked; otherwise touch and the hint button return.
            if (MyGameManager.GetGI().WasDoneTutorial() == 0)
            {
                MyGameManager.GetGC().NextTutorialSequence();
            }
            else
            {
                if (bIsStoryMode == true)
                {
                    ShowHintBtn(true);
                }
                MyGameManager.GetIM().TouchEnable();
                bUseHint = false;
            }
            CategoryPannel.SetActive(true);
            EnableBtn(true);
        }

    }

    /// <summary>
    /// Called when the result icon reaches its slot. It shrinks the icon to 0.3 over 0.7 s and
    /// continues in ScaleResult.
    /// </summary>
    public void MoveResultItem()
    {
        iTween.ScaleTo(CombineResultItem, iTween.Hash("islocal", true, "x", 0.3f, "y", 0.3f, "z", 0.3f, "easeType", "easeOutCirc", "time", 0.7f, "delay", 0.01f, "oncomplete", "ScaleResult", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Reached only when CombineResultItemData has a slot. It lights the slot's ScreenItem, plays a
    /// one-second burst at the result icon's position, destroys the icon, then starts the clear
    /// check.
    /// </summary>
    public void ScaleResult()
    {
        ScreenItem pScreenItem = CombineResultItemData.ScreenItem.GetComponent<ScreenItem>();
        if (pScreenItem != null)
        {
            pScreenItem.ItemActive();
        }
        if (CombineResultEffectPrefab != null)
        {
            GameObject Effect = null;
            Effect = Instantiate(CombineResultEffectPrefab);
            Effect.transform.SetParent(EffectParent, false);

            Vector3 vTemp = Effect.transform.localPosition;
            vTemp.x = CombineResultItem.transform.localPosition.x;
            vTemp.y = CombineResultItem.transform.localPosition.y;
            Effect.transform.localPosition = vTemp;

            DestroyObject(Effect, 1f);

            if (MyGameManager.GetGI().GetSound() == 1)
            {
                SoundManager.Instance.Play_Effect_Sound("Get");
            }
        }
        DestroyObject(CombineResultItem);

        StartCoroutine(CheckStageClear());
    }

    /// <summary>
    /// After 1 s, shows the result screen if AllQuestItemFind was called. Otherwise it restores
    /// play as the no-slot branch of CreateCombineResultItemEffect does, marking the result owned
    /// and rebuilding the categories. The tutorial step check runs on both paths.
    /// </summary>
    IEnumerator CheckStageClear()
    {
        float fWaitSecond = 1f;
        yield return new WaitForSeconds(fWaitSecond);
        if (bAllQuestItemFind == true)
        {
            ResultMessage.SetData(ListStageItemID);
            ResultMessage.ShowMessage();
            StageEffect.gameObject.SetActive(true);
        }
        else
        {
            CategoryPannel.SetActive(true);
            StageEffect.gameObject.SetActive(false);
            bIsShowCombineEffect = false;
            CheckCategory(CombineItemID);
            InitCatetory();
            RemoveAllItem();
            EnableBtn(true);

            if (MyGameManager.GetGI().WasDoneTutorial() > 0) // 튜토리얼 실행중이지 않을때만 터치 활성화
            {
                if (bIsStoryMode == true)
                {
                    ShowHintBtn(true);
                }
                MyGameManager.GetIM().TouchEnable();
                bUseHint = false;
            }
        }
        if (MyGameManager.GetGI().WasDoneTutorial() == 0)
        {
            MyGameManager.GetGC().NextTutorialSequence();
        }
    }

    /// <summary>
    /// Closes the result screen. It unlocks input, saves every ID in ListStageItemID as made, marks
    /// the tutorial done on a first run, and asks the game controller for the next stage.
    /// </summary>
    public void DoneResultMessage()
    {
        MyGameManager.GetIM().TouchEnable();
        bIsShowCombineEffect = false;
        bUseHint = false;
        EnableBtn(true);
        HideResultScecen();
        for (int i = 0; i < ListStageItemID.Count; i++)
        {
            MyGameManager.GetGI().AddMakeItem(ListStageItemID[i]);
        }

        if (MyGameManager.GetGI().WasDoneTutorial() == 0)
        {
            MyGameManager.GetGI().DoneTutorial();
        }

        _Debug.Log("DoneResultMessage::NextStage();");
        MyGameManager.GetGC().NextStage();
    }

    public void WatchedVideo()
    {
        ResultMessage.WatchedVideo();
    }

    public void HideResultScecen()
    {
        StageEffect.gameObject.SetActive(false);
    }

    public bool CheckBalloonTalkText()
    {
        return BalloonTalk.ShowAnimationText();
    }

    public void ShowTouchHand()
    {
        BalloonTalk.ShowTouchHand(true);
    }

    public void HideMessage()
    {
        ResultMessage.HideMessage();
        NewMessage.HideMessage();
    }

    /// <summary>
    /// Returns the sequence to idle action 0 and clears intro leftovers: icons, stage events,
    /// effects and the talk balloon. It creates the sequence and finds the balloon itself if Awake
    /// has not run yet.
    /// </summary>
    public void ResetSequence()
    {
        if (seqMng == null)
            InitSequence();

        seqMng.ChangeAction(0);
        MyGameManager.GetIM().TouchEnable();

        if (BalloonTalk == null)
        {
            BalloonTalk = MyGameManager.GetGC().Talk_balloon_L.GetComponent<TalkBalloon>();
        }
        BalloonTalk.ShowTouchHand(false);
        BalloonTalk.gameObject.SetActive(false);
        ListStageRecipeData.Clear();
        CommonClass.DeleteAllChildren(StageEvent.transform);
        CommonClass.DeleteAllChildren(GameEffect.transform);
        GameEffect.SetActive(false);
    }

    /// <summary>
    /// First intro step: locks touch and animates text 101 in the balloon.
    /// </summary>
    public void StartStorySeq_001()
    {
        MyGameManager.GetIM().TouchDisable();
        BalloonTalk.ShowTouchHand(false);
        BalloonTalk.gameObject.SetActive(true);
        BalloonTalk.SetText(StringTable.GetDataID(101));
        BalloonTalk.StartTextAnimation(true);
    }

    /// <summary>
    /// Second intro step: spawns an icon for each starting item (Type 0) on a grid of five per row,
    /// and animates text 103.
    /// </summary>
    public void StartStorySeq_002()
    {
        BalloonTalk.ShowTouchHand(false);
        
        int iFinderItemCount = 0;
        for(int i = 0; i < StageQuestItem.Count; i++)
        {
            if(StageQuestItem[i].ItemType == 0)
            {
                iFinderItemCount++;
            }
        }

        bool bSlift = false;
        float fWidth = 140f;
        if(iFinderItemCount != 0 && iFinderItemCount%2 == 0)
        {
            bSlift = true;
        }
        float fLine = 0;
        string text = StringTable.GetDataID(103);
        for (int i = 0; i < StageQuestItem.Count; i++)
        {
            if (StageQuestItem[i].ItemType == 0)
            {
                // The slot comes from the entry's index in StageQuestItem, five per row and 140
                // apart. Index 7 gives row 1, so y = 180 - 140 = 40, and column 2, so x = (2 - 2)
                // * 140 = 0.
                fLine = (i / 5) * 140;

                Vector3 vScreenLocation = new Vector3(0, 180 - fLine, 0);
                if (bSlift == true)
                {
                    vScreenLocation.x = ((i % 5) - 2) * fWidth;
                }
                else
                {
                    vScreenLocation.x =  ((i % 5) - 2) * fWidth;
                }

                StartCoroutine(CreateRecipeDataIcon(0.25f, vScreenLocation, i));
            }
        }

        BalloonTalk.SetText(text);
        BalloonTalk.StartTextAnimation(true);
    }

    /// <summary>
    /// After fDelay, spawns the icon at 3x scale and shrinks it to 1x over 0.5 s, with EffectOff
    /// called on the icon itself. The icon is kept in ListStageRecipeData for StorySeq_002_End.
    /// </summary>
    IEnumerator CreateRecipeDataIcon(float fDelay, Vector3 vLocation, int iItemIndex)
    {
        yield return new WaitForSeconds(fDelay);
        GameObject pRecipeItem = null;
        pRecipeItem = Instantiate(EffectItemPrefab);
        pRecipeItem.transform.SetParent(GameEffect.transform, false);
        pRecipeItem.transform.localPosition = vLocation;
        pRecipeItem.transform.localScale = new Vector3(3f, 3f, 3f);
        iTween.ScaleTo(pRecipeItem, iTween.Hash("islocal", true, "x", 1f, "y", 1f, "z", 1f, "easeType", "easeOutCirc", "time", 0.5f, "oncomplete", "EffectOff", "oncompletetarget", pRecipeItem));

        EffectItem pData = pRecipeItem.GetComponent<EffectItem>();
        if (pData != null)
        {
            RecipeData pItem = RecipeTable.GetDataID(StageQuestItem[iItemIndex].ItemID);
            if(pItem != null)
            {
                pData.IconName.text = StringTable.GetDataID(pItem.NameID);
                pData.IconImage.sprite = Resources.Load<Sprite>("UI/ItemIcon/" + pItem.Prefab);
                pData.IconGrade.sprite = MyGameManager.GetSD().GetCircleItemGradeSprite(pItem.Grade);
            }

            ListStageRecipeData.Add(pData);
        }
    }

    /// <summary>
    /// Called once by cStartSeq_002 on the press after the text. It hides the balloon, brings both
    /// scrollers back and fades the icons out over 0.15 s.
    /// </summary>
    public void StorySeq_002_End()
    {
        BalloonTalk.gameObject.SetActive(false);
        BalloonTalk.ShowTouchHand(false);
        RCategory.gameObject.SetActive(true);
        LCategory.gameObject.SetActive(true);

        for(int i = 0; i < ListStageRecipeData.Count; i ++)
        {
            ListStageRecipeData[i].FadeOut(0.15f);
        }
        ListStageRecipeData.Clear();

        StartCoroutine(DelaySeq_002_End(0.5f));
    }

    /// <summary>
    /// After 0.5 s it shows the panel, hides the effect layer and sets every stage slot inactive,
    /// then waits another 0.5 s.
    /// </summary>
    IEnumerator DelaySeq_002_End(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        CategoryPannel.SetActive(true);
        GameEffect.SetActive(false);
        for (int i = 0; i < ScreenItemList.Count; i++)
        {
            ScreenItemList[i].ItemUnActive();
        }

        StartCoroutine(DelaySeq_End(0.5f));
    }
    /// <summary>
    /// Ends the intro by returning the sequence to idle before choosing between the tutorial and
    /// normal play.
    /// </summary>
    IEnumerator DelaySeq_End(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        seqMng.ChangeAction(0);

        if (MyGameManager.GetGI().WasDoneTutorial() <= 0) // 튜토리얼 실행하지 않았을때. (최초실행시에만 튜토리얼 진행하기)
        {
            MyGameManager.GetGC().StartTutorialGame();
            if (HintObject != null)
            {
                HintObject.SetActive(false);
            }
        }
        else
        {
            // In normal play both boxes start scrolling and the player gets control.
            RCategory.StartScroll();
            LCategory.StartScroll();

            MyGameManager.GetIM().TouchEnable();
            if (bIsStoryMode == true)
            {
                ShowHintBtn(true);
            }
        }
    }

    /// <summary>
    /// Shows the hint button one second later, and only in story mode.
    /// </summary>
    IEnumerator ReLoadStartStoryEffect()
    {
        yield return new WaitForSeconds(1f);
        if (bIsStoryMode == true)
        {
            if (HintObject != null)
            {
                HintObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Stage intro: fades the effect layer and hides the stage slots for one second. It then shows
    /// and activates them with their start effect, and one second later starts intro step 1 with
    /// touch locked.
    /// </summary>
    IEnumerator StartStoryEffect()
    {
        StageEffect pEffect = GameEffect.GetComponent<StageEffect>();
        if (pEffect != null)
        {
            pEffect.ShowFadeOut();
        }

        for (int i = 0; i < ScreenItemList.Count; i++)
        {
            ScreenItemList[i].gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(1f);
        
        for (int i = 0; i < ScreenItemList.Count; i++)
        {
            ScreenItemList[i].gameObject.SetActive(true);

            ScreenItemList[i].ItemActive();
            ScreenItemList[i].StartEffect();
        }

        yield return new WaitForSeconds(1f);
        seqMng.ChangeAction(1);
        MyGameManager.GetIM().TouchDisable();
    }

    /// <summary>
    /// Plays a fixed-text intro with the scrollers hidden and shows the slots after one second. It
    /// then polls every second until the balloon text stops animating, and finally hides the
    /// balloon and sets the slots inactive.
    /// </summary>
    IEnumerator StartNewStoryEffect()
    {
        RCategory.gameObject.SetActive(false);
        LCategory.gameObject.SetActive(false);
        BalloonTalk.gameObject.SetActive(true);
        BalloonTalk.SetText("Test Test Test Test Test \nTest Test Test Test Test");
        BalloonTalk.StartTextAnimation(true);

        GameEffect.SetActive(true);
        StageEffect pEffect = GameEffect.GetComponent<StageEffect>();
        if (pEffect != null)
        {
            pEffect.ShowFadeOut();
        }

        for (int i = 0; i < ScreenItemList.Count; i++)
        {
            ScreenItemList[i].gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < ScreenItemList.Count; i++)
        {
            ScreenItemList[i].gameObject.SetActive(true);

            ScreenItemList[i].ItemActive();
            ScreenItemList[i].StartEffect();
        }

        while (BalloonTalk.ShowAnimationText())
        {
            yield return new WaitForSeconds(1f);
        }

        GameEffect.SetActive(false);
        BalloonTalk.gameObject.SetActive(false);
        for (int i = 0; i < ScreenItemList.Count; i++)
        {
            ScreenItemList[i].ItemUnActive();
        }
        RCategory.gameObject.SetActive(true);
        LCategory.gameObject.SetActive(true);
    }

    /// <summary>
    /// Intro step 1: waits for the balloon text to finish and shows the touch hand, then leaves
    /// through NextAction on the next mouse press. Nothing advances while the option screen is
    /// open.
    /// </summary>
    class cStartSeq_001 : Sequence.SequenceAction
    {
        SceneGame owner;
        /// <summary>
        /// False while the balloon text is still animating.
        /// </summary>
        bool bEndTalk;

        public cStartSeq_001(SceneGame _owner)
            : base(_owner.seqMng)
        {
            owner = _owner;
        }

        /// <summary>
        /// The flag is reset so that a rerun of this step starts again from the talk phase.
        /// </summary>
        public override void Start(Sequence.SequenceAction prev_action)
        {
            owner.StartStorySeq_001();
            bEndTalk = false;
        }

        public override bool Exit(Sequence.SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if(MyGameManager.GetGC().IsOptionOn() == true)
            {
                return;
            }

            if (bEndTalk == false)
            {
                if (owner.CheckBalloonTalkText() == false)
                {
                    bEndTalk = true;
                    owner.ShowTouchHand();
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0) == true)
                {
                    NextAction();
                }
            }
        }
    }

    /// <summary>
    /// Intro step 2: the same wait as step 1, but the press calls StorySeq_002_End instead of
    /// NextAction. The sequence returns to idle later, from DelaySeq_End.
    /// </summary>
    class cStartSeq_002 : Sequence.SequenceAction
    {
        SceneGame owner;
        bool bEndTalk;
        /// <summary>
        /// Stops later presses from starting StorySeq_002_End again while its delays run.
        /// </summary>
        bool bCheckOnce;

        public cStartSeq_002(SceneGame _owner)
            : base(_owner.seqMng)
        {
            owner = _owner;
        }

        public override void Start(Sequence.SequenceAction prev_action)
        {
            // Both flags are reset before the owner call so that a rerun starts from the talk
            // phase.
            bEndTalk = false;
            bCheckOnce = false;
            owner.StartStorySeq_002();
        }

        public override bool Exit(Sequence.SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (MyGameManager.GetGC().IsOptionOn() == true)
            {
                return;
            }

            if (bEndTalk == false)
            {
                if (owner.CheckBalloonTalkText() == false)
                {
                    bEndTalk = true;
                    owner.ShowTouchHand();
                }
            }
            else
            {
                if (bCheckOnce == false)
                {
                    if (Input.GetMouseButtonDown(0) == true)
                    {
                        bCheckOnce = true;
                        owner.StorySeq_002_End();
                    }
                }
            }
        }
    }
}
