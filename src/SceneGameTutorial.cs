/*
 * Runs a scripted, step-by-step tutorial with two tracks, one for the game screen and one for the
 * office, as a table of phases held in a SequenceManager keyed by eTutorialID values. Init
 * registers one nested phase object per ID plus an idle None entry, and collects the children of
 * transformTutorialStep as the highlight overlays that phases show by index. Each frame Update
 * calls seqMng.Run and offers an exit prompt on Escape. A phase's Start puts a string-table text
 * in a talk balloon and may show an overlay. Its Run waits for the text and a short delay, then
 * waits for a tap anywhere or on a collider named NextCheck. It then calls NextAction, or asks the
 * owner to perform a scripted click and move to the ID one higher after a delay. The start methods
 * lock the screen and pick the first ID; the end methods hide everything, go back to None,
 * re-enable touch and save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sequence;

/// <summary>
/// Unity component that owns the tutorial state. The phase classes are nested so that their
/// constructors can pass the protected seqMng of the owner to the SequenceAction base. As a result,
/// the owner's seqMng must already exist when they are built, which Init guarantees by creating it
/// before the first AddAction.
/// </summary>
public class SceneGameTutorial : MonoBehaviour {

	/// <summary>
	/// Null until Init first runs. Every method below except Init reads it without a null check, so
	/// Awake or Reset must have run before any of them is called.
	/// </summary>
	protected SequenceManager seqMng;	// ネタのシーケンスを管理するクラス

    /// <summary>
    /// Overwritten in Reset with the component found on the game controller's left balloon. Only
    /// StartTutorialSeqMessageLeft writes text into it, and CheckBalloonTalkText(false) reads it.
    /// </summary>
    public TalkBalloon BalloonTalk_L;
    /// <summary>
    /// Default balloon for tutorial text and for the touch hand. It is overwritten in Reset from
    /// the game controller's right balloon, so the inspector value only counts until the first
    /// Reset.
    /// </summary>
    public TalkBalloon BalloonTalk_R;

    /// <summary>
    /// Switched on by both start methods and by BlockBack. It is switched off by both end methods
    /// and by ShowTutorialExitMessageBox.
    /// </summary>
    public GameObject ObjectTutorialLock;

    /// <summary>
    /// Parent whose direct children become the step overlays. A child's sibling position is the
    /// index that phases pass to ShowTutorialStep.
    /// </summary>
    public Transform transformTutorialStep;
    /// <summary>
    /// Starts as an empty list, so StepAllHide and ShowTutorialStep's hiding loop run safely before
    /// Init fills it. Entries are appended in Init only, inside the one-time guard.
    /// </summary>
    public List<Transform> GameTutorialStep = new List<Transform>();

    /// <summary>
    /// Returns the shared manager itself rather than a copy of its state. It returns null if called
    /// before Init.
    /// </summary>
    public SequenceManager GetSeqMng()
    {
        return seqMng;
    }
    /// <summary>
    /// Unity runs Awake once, when the object is first active. This makes seqMng exist before the
    /// first Update calls Run on it.
    /// </summary>
    void Awake()
	{
        Init();
    }

	// Use this for initialization
	void Start () 

	{
		
	}

	// Update is called once per frame
	void Update() 
	{
        // Advances the current phase once per frame. Nothing else in this class calls a phase's
        // Run directly.
        seqMng.Run();

        // The prompt opens only while some tutorial phase is current (not None) and only while the
        // controller's message popup is not already shown. Without the popup check, a second
        // Escape would reopen the box over itself.
        if( Input.GetKeyDown(KeyCode.Escape) && seqMng.GetCurrentActionID()!=(int)eTutorialID.eTutorialID_None && !MyGameManager.GetGC().mMessagePopup.gameObject.activeSelf)
        {            
            // The tutorial is not stopped here. The phase stays current behind the message box.
            ShowTutorialExitMessageBox();
        }
	}

    /// <summary>
    /// Public so other code can open the same exit prompt.
    /// </summary>
    public void ShowTutorialExitMessageBox()
    {
        // The lock is switched off while the box is up. BlockBack is the call that turns it back
        // on.
        ObjectTutorialLock.SetActive(false);
        // The three numbers are passed to the game controller as given.
        MyGameManager.GetGC().ShowMessageBox(1004, 55, 90);
    }

    /// <summary>
    /// Builds the phase table and the overlay list once. Awake calls it, and so does Reset, which
    /// may run on an object that has never been active.
    /// </summary>
    void Init()
    {
        // The null test makes later calls do nothing. The table is not rebuilt and the overlay
        // list does not get every child appended a second time.
        if (seqMng == null)
        {
            seqMng = new SequenceManager();

            // The None ID gets a plain SequenceAction so that ChangeAction(None) has a registered
            // target. The idle state and the end methods both use it.
            seqMng.AddAction((int)eTutorialID.eTutorialID_None, new SequenceAction(seqMng));

            // game
            seqMng.AddAction((int)eTutorialID.eTutorialID_03001, new cGamePhase_001(this));
            // The link between a phase class and its ID is made only by these calls. The number in
            // a class name and the number in an ID name need not match, as the next lines show.
            seqMng.AddAction((int)eTutorialID.eTutorialID_03002, new cGamePhase_002(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03003, new cGamePhase_003(this));
            // phase_004 is registered under eTutorialID_03021, not 03004. Its place in the run
            // order therefore comes from that ID's value, not from this line's position.
            seqMng.AddAction((int)eTutorialID.eTutorialID_03021, new cGamePhase_004(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03004, new cGamePhase_005(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03005, new cGamePhase_006(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03006, new cGamePhase_007(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03007, new cGamePhase_008(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03008, new cGamePhase_009(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03009, new cGamePhase_010(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03010, new cGamePhase_011(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03011, new cGamePhase_012(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03012, new cGamePhase_013(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03013, new cGamePhase_014(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03014, new cGamePhase_015(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03015, new cGamePhase_016(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03016, new cGamePhase_017(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03017, new cGamePhase_018(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03018, new cGamePhase_019(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03019, new cGamePhase_020(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03020, new cGamePhase_021(this));
            // Phases 022 to 025 are paired with IDs 03025, 03024, 03023 and 03022 in that order.
            // Swapping either side changes which phase runs at which ID.
            seqMng.AddAction((int)eTutorialID.eTutorialID_03025, new cGamePhase_022(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03024, new cGamePhase_023(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03023, new cGamePhase_024(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_03022, new cGamePhase_025(this));
            // phase_026 ends the game track. It calls TutorialEnd instead of moving to another ID.
            seqMng.AddAction((int)eTutorialID.eTutorialID_03026, new cGamePhase_026(this));
            


            // office
            seqMng.AddAction((int)eTutorialID.eTutorialID_06001, new cOfficePhase_001(this));
            // Office phases follow the same pattern under the 06xxx IDs. TutorialOfficeStart
            // enters the track at eTutorialID_06001.
            seqMng.AddAction((int)eTutorialID.eTutorialID_06002, new cOfficePhase_002(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06003, new cOfficePhase_003(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06004, new cOfficePhase_004(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06005, new cOfficePhase_005(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06006, new cOfficePhase_006(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06007, new cOfficePhase_007(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06008, new cOfficePhase_008(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06009, new cOfficePhase_009(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06010, new cOfficePhase_010(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06011, new cOfficePhase_011(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06012, new cOfficePhase_012(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06013, new cOfficePhase_013(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06014, new cOfficePhase_014(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06015, new cOfficePhase_015(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06016, new cOfficePhase_016(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06017, new cOfficePhase_017(this));
            seqMng.AddAction((int)eTutorialID.eTutorialID_06018, new cOfficePhase_018(this));
            // phase_019 ends the office track by calling TutorialOfficeEnd.
            seqMng.AddAction((int)eTutorialID.eTutorialID_06019, new cOfficePhase_019(this));

            // Only direct children are taken, in sibling order. Overlay index 0 is the first
            // child. The indices used by the phases run up to 44, so the parent needs at least 45
            // children.
            for (int i = 0; i < transformTutorialStep.childCount; i++)
            {
                GameTutorialStep.Add(transformTutorialStep.GetChild(i));
            }

            // Leaves the manager idle. DoingTutorial reports false until a start method picks a
            // real ID.
            seqMng.ChangeAction((int)eTutorialID.eTutorialID_None);
        }
    }

    /// <summary>
    /// Returns the raw int value of the current eTutorialID.
    /// </summary>
    public int GetSequenceID()
    {
        return seqMng.GetCurrentActionID();
    }

    /// <summary>
    /// True for any registered phase of either track. It is false only at the None ID.
    /// </summary>
    public bool DoingTutorial()
    {
        return seqMng.GetCurrentActionID() != (int)eTutorialID.eTutorialID_None;
    }

    public bool DoingOfficeTutorial()
    {
        // Relies on every office step coming after every game step in TUTORIAL_GAME_SEQUENCE,
        // whatever number its eTutorialID name shows. A game step added after them would count as office.
        return seqMng.GetCurrentActionID() >= (int)eTutorialID.eTutorialID_06001;
    }

    /// <summary>
    /// Puts the tutorial back into its idle, hidden state and re-reads the balloons from the game
    /// controller. The steps run in a fixed order.
    /// </summary>
    public void Reset()
    {
        // Needed when the object has never been active. In that case Awake has not run, and seqMng
        // would be null for the ChangeAction below.
        Init();

        // Replaces whatever balloons were assigned in the inspector. Later balloon calls go to the
        // game controller's objects.
        BalloonTalk_R = MyGameManager.GetGC().Talk_balloon_R.GetComponent<TalkBalloon>();
        BalloonTalk_L = MyGameManager.GetGC().Talk_balloon_L.GetComponent<TalkBalloon>();

        // Undoes the TouchDisable from TutorialOfficeStart in case a reset happens mid-tutorial.
        MyGameManager.GetIM().TouchEnable();

        seqMng.ChangeAction((int)eTutorialID.eTutorialID_None);

        // Deactivating the GameObject stops Update and, in Unity, stops coroutines started on it.
        // A pending DelayNextAction will therefore not fire after a reset.
        gameObject.SetActive(false);

        // Runs after deactivation. Overlays are separate objects under transformTutorialStep, so
        // they still need hiding.
        StepAllHide();
    }

    /// <summary>
    /// Hides every collected overlay. It does nothing when the list is empty.
    /// </summary>
    public void StepAllHide()
    {
        for(int i=0; i< GameTutorialStep.Count; i++)
        {
            GameTutorialStep[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Enters the game track at its first phase and records an analytics event.
    /// </summary>
    public void TutorialGameStart()
    {
        // Activation comes first. If the object has never been active, this triggers Awake and so
        // Init, and seqMng exists before ChangeAction is called.
        gameObject.SetActive(true);
        // Turned on at start so it is up before the first phase shows its text.
        ObjectTutorialLock.SetActive(true);
        seqMng.ChangeAction((int)eTutorialID.eTutorialID_03001);
        // One analytics event per call. Calling this method twice logs the event twice.
        MyGameManager.GA_LogEvent("InventionCity_Play", "Main Scene", "Start First Tutorial", 1);
    }

    /// <summary>
    /// Restores the lock, for example after ShowTutorialExitMessageBox has switched it off.
    /// </summary>
    public void BlockBack()
    {
        ObjectTutorialLock.SetActive(true);
    }

    /// <summary>
    /// Enters the office track at eTutorialID_06001, with item slot 0's open state cancelled and
    /// touch input disabled.
    /// </summary>
    public void TutorialOfficeStart()
    {
        // Called before activation and before the phase change, so the first office phase starts
        // with slot 0 not open.
        MyGameManager.GetGI().CancelOpenItemSlot(0);

        // Activating the object before ChangeAction gives Awake the chance to create seqMng, as in
        // TutorialGameStart.
        gameObject.SetActive(true);
        ObjectTutorialLock.SetActive(true);

        // Only the office track disables touch at start. The game track leaves touch as it is.
        // Both end methods enable it again.
        MyGameManager.GetIM().TouchDisable();

        seqMng.ChangeAction((int)eTutorialID.eTutorialID_06001);
        MyGameManager.GA_LogEvent("InventionCity_Play", "Main Scene", "Start Office Tutorial", 1);
    }

    /// <summary>
    /// Finishes the game track. It hides the overlays and balloons, goes back to None, deactivates
    /// the object, re-enables touch, saves and logs.
    /// </summary>
    public void TutorialEnd()
    {
        ShowTouchHand();

        StepAllHide();

        ObjectTutorialLock.SetActive(false);
        // Both balloons get their touch hand switched off and are hidden, so no tutorial UI is
        // left visible after the object is deactivated.
        BalloonTalk_R.ShowTouchHand(false);
        BalloonTalk_R.gameObject.SetActive(false);
        BalloonTalk_L.ShowTouchHand(false);
        BalloonTalk_L.gameObject.SetActive(false);

        // Switching to None makes DoingTutorial false before the save below runs.
        seqMng.ChangeAction((int)eTutorialID.eTutorialID_None);

        // From here on Update no longer runs, so seqMng.Run is not called until a start method
        // activates the object again.
        gameObject.SetActive(false);

        MyGameManager.GetIM().TouchEnable();
        // Saves after the tutorial state has returned to None.
        MyGameManager.GameSave();

        MyGameManager.GA_LogEvent("InventionCity_Play", "Main Scene", "End First Tutorial", 1);
    }

    /// <summary>
    /// Finishes the office track like TutorialEnd. In addition, it records office completion once
    /// through the game info object before saving.
    /// </summary>
    public void TutorialOfficeEnd()
    {
        ShowTouchHand();

        StepAllHide();

        ObjectTutorialLock.SetActive(false);
        BalloonTalk_R.ShowTouchHand(false);
        BalloonTalk_R.gameObject.SetActive(false);
        BalloonTalk_L.ShowTouchHand(false);
        BalloonTalk_L.gameObject.SetActive(false);

        seqMng.ChangeAction((int)eTutorialID.eTutorialID_None);

        gameObject.SetActive(false);

        // The completion call is made only when WasDoneOfficeTutorial returns 0. It comes before
        // GameSave so that the save includes it.
        if (MyGameManager.GetGI().WasDoneOfficeTutorial() == 0)
        {
            MyGameManager.GetGI().DoneTutorialOffice();
        }

        MyGameManager.GetIM().TouchEnable();
        MyGameManager.GameSave();
        MyGameManager.GA_LogEvent("InventionCity_Play", "Main Scene", "End Office Tutorial", 1);
    }

    /// <summary>
    /// Starts a talk on the right balloon. The overlay at iIndex is shown only when bShowStep is
    /// true, and the index is ignored otherwise. Every call in this file leaves bShowBalloonTalk at
    /// its default of true.
    /// </summary>
    public void StartTutorialSeq(int iIndex, bool bShowStep, string strMessage, bool bShowBalloonTalk = true)
    {
        // When bShowStep is false the overlays are left as they are. A previous phase's overlay
        // stays visible unless it was hidden earlier.
        if (bShowStep)
        {
            ShowTutorialStep(iIndex);
        }

        BalloonTalk_L.ShowTouchHand(false);
        // The two balloons are set to opposite states. With the default true the left one is
        // hidden and the right one shown. With false the left one is shown, while the text below
        // still goes to the right one.
        BalloonTalk_L.gameObject.SetActive( !bShowBalloonTalk );
        BalloonTalk_R.ShowTouchHand(false);
        BalloonTalk_R.gameObject.SetActive(bShowBalloonTalk);
        // The text is set before StartTextAnimation so the animation runs on the new string.
        // CheckBalloonTalkText then reports on this animation.
        BalloonTalk_R.SetText(strMessage);
        BalloonTalk_R.StartTextAnimation(true);
        BalloonTalk_R.ShowHelperAnimation();
    }

    /// <summary>
    /// Mirror of StartTutorialSeq with left and right swapped. Text, animation and helper animation
    /// go to the left balloon, and the right one is hidden or shown opposite to it.
    /// </summary>
    public void StartTutorialSeqMessageLeft(int iIndex, bool bShowStep, string strMessage, bool bShowBalloonTalk = true)
    {
        if (bShowStep)
        {
            ShowTutorialStep(iIndex);
        }

        BalloonTalk_R.ShowTouchHand(false);
        BalloonTalk_R.gameObject.SetActive(!bShowBalloonTalk);
        BalloonTalk_L.ShowTouchHand(false);
        BalloonTalk_L.gameObject.SetActive(bShowBalloonTalk);
        BalloonTalk_L.SetText(strMessage);
        BalloonTalk_L.StartTextAnimation(true);
        BalloonTalk_L.ShowHelperAnimation();
    }

    /// <summary>
    /// Used after a talk ends. It reveals the overlay for the click target and, when bHideTouchHand
    /// is true, hides both balloons and their hands. It never changes any balloon text.
    /// </summary>
    public void StartTutorialSeq_Next( int iIndex, bool bShowStep, bool bHideTouchHand = false )
    {
        if (bShowStep)
        {
            ShowTutorialStep(iIndex);
        }
        
        // When false, both balloons keep their current state, so the finished text stays on screen
        // next to the overlay.
        if(bHideTouchHand)
        {
            BalloonTalk_L.ShowTouchHand(false);
            BalloonTalk_L.gameObject.SetActive(false);
            BalloonTalk_R.ShowTouchHand(false);
            BalloonTalk_R.gameObject.SetActive(false);
        }            
    }

    /// <summary>
    /// Performs a scripted action on the game controller chosen by iType. It can then hide the
    /// overlays and schedule a move to the next ID after fDelay seconds.
    /// </summary>
    public void TutorialSeq_Click( bool bStepHide, float fDelay, int iType = 0, int iArg1 = 0, int iArg2 = 0 )
    {
        // Type 0 selects left category iArg1, 1 selects right category iArg1, 2 selects left item
        // iArg1, 3 selects right item with both args, 4 confirms the new-innovator box, 5
        // deselects left category iArg1, 6 shows the result, and 7 confirms the story result. Any
        // other value performs no action but still runs the steps below.
        switch(iType)
        {
            case 0:             
                MyGameManager.GetGC().TutorialSelectLCategory(iArg1);
                break;
            case 1:
                MyGameManager.GetGC().TutorialSelectRCategory(iArg1);
                break;
            case 2:
                MyGameManager.GetGC().TutorialSelectLItem(iArg1);
                break;
            case 3:
                MyGameManager.GetGC().TutorialSelectRItem(iArg1, iArg2);
                break;
            case 4:
                MyGameManager.GetGC().TutorialClickNewInnovatorOk();
                break;
            case 5:
                MyGameManager.GetGC().DeSelectLCategory(iArg1);
                break;
            case 6:
                MyGameManager.GetGC().TutorialShowResult();
                break;
            case 7:
                MyGameManager.GetGC().TutorialClickStoryResultOk();
                break;
        }

        // Every caller in this file passes true, so the overlay that invited the click disappears
        // as soon as the action runs.
        if( bStepHide)
        {
            StepAllHide();
        }

        // A zero or negative delay schedules nothing. The current phase then stays current until
        // another caller changes the action, for example through DelayNextSequence. For example,
        // fDelay 0.25 at eTutorialID_03002 moves on 0.25 s later to the value 03002 + 1.
        if(fDelay>0.0f)
        {
            StartCoroutine(DelayNextAction(fDelay));
        }
    }

    /// <summary>
    /// Hides the overlays, asks the controller to switch to the office scene, and then after fDelay
    /// seconds moves to the next ID. Office phase_003 calls it with 0.5.
    /// </summary>
    public void TutorialOfficeScene(float fDelay)
    {
        StepAllHide();
        // The scene enum is passed as an int, so the controller receives the value of
        // eScene.eScene_Office.
        MyGameManager.GetGC().TutorialSceneChange((int)eScene.eScene_Office);
        if(fDelay>0.0f)
        {
            StartCoroutine(DelayNextAction(fDelay));
        }
    }

    /// <summary>
    /// Same shape as TutorialOfficeScene. It hides the overlays, triggers the controller's slot
    /// unlock, and advances after fDelay when fDelay is positive.
    /// </summary>
    public void TutorialOfficeSlotUnlock(float fDelay)
    {
        StepAllHide();
        MyGameManager.GetGC().TutorialOfficeSlotUnlock();
        if (fDelay > 0.0f)
        {
            StartCoroutine(DelayNextAction(fDelay));
        }
    }

    /// <summary>
    /// Same shape as the other office actions, running the controller's item registration before
    /// the delayed advance.
    /// </summary>
    public void TutorialOfficeRegItem(float fDelay)
    {
        StepAllHide();
        MyGameManager.GetGC().TutorialOfficeRegItem();
        if (fDelay > 0.0f)
        {
            StartCoroutine(DelayNextAction(fDelay));
        }
    }

    /// <summary>
    /// Same shape again, running the controller's item selection before the delayed advance.
    /// </summary>
    public void TutorialOfficeSelectItem(float fDelay)
    {
        StepAllHide();
        MyGameManager.GetGC().TutorialOfficeSelectItem();
        if (fDelay > 0.0f)
        {
            StartCoroutine(DelayNextAction(fDelay));
        }
    }

    /// <summary>
    /// Same shape again, running the controller's coin gain before the delayed advance.
    /// </summary>
    public void TutorialOfficeGainCoin(float fDelay)
    {
        StepAllHide();
        MyGameManager.GetGC().TutorialOfficeGainCoin();
        if (fDelay > 0.0f)
        {
            StartCoroutine(DelayNextAction(fDelay));
        }
    }

    /// <summary>
    /// Passes iIndex straight to the controller. Office phase_002 calls it with 0 right after
    /// NextAction.
    /// </summary>
    public void TutorialOfficeShowMenuEffect(int iIndex)
    {
        MyGameManager.GetGC().TutorialOfficeShowMenu(iIndex);
    }

    /// <summary>
    /// Thin wrapper around the controller's call, with no change to tutorial state.
    /// </summary>
    public void TutorialOfficeHideMenuEffect()
    {
        MyGameManager.GetGC().TutorialOfficeHideMenuEffect();
    }

    /// <summary>
    /// Thin wrapper. Game phases 017 and 023 call it right after NextAction.
    /// </summary>
    public void TutorialEffectBackHide()
    {
        MyGameManager.GetGC().TutorialEffectBackHide();
    }

    /// <summary>
    /// Coroutine behind every delayed advance. It runs on this MonoBehaviour, so it stops if the
    /// GameObject is deactivated first.
    /// </summary>
    IEnumerator DelayNextAction(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        // Advances to the next step by value, not to the next action in AddAction order, nor to
        // the next number in an eTutorialID name: eTutorialID_03003 (phase_game_003) moves on to
        // eTutorialID_03021 (phase_game_004).
        seqMng.ChangeAction(seqMng.GetCurrentActionID() + 1);
    }

    /// <summary>
    /// Public way for other code to schedule the same ID + 1 advance after fDelay seconds, without
    /// any scripted click. A zero delay still yields once through WaitForSeconds before changing.
    /// </summary>
    public void DelayNextSequence(float fDelay)
    {
        StartCoroutine(DelayNextAction(fDelay));
    }

    /// <summary>
    /// Shows exactly one overlay. The loop hides all of them first, so a previously shown overlay
    /// never stays up alongside the new one.
    /// </summary>
    public void ShowTutorialStep( int iIndex )
    {
        for (int i = 0; i < GameTutorialStep.Count; i++)
        {
            GameTutorialStep[i].gameObject.SetActive(false);
        }

        // iIndex must be from 0 to GameTutorialStep.Count - 1. A larger index throws
        // ArgumentOutOfRangeException, but only after every overlay has already been hidden.
        GameTutorialStep[iIndex].gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the ShowAnimationText result of the chosen balloon, the right one by default. Every
    /// phase waits for this to become false before it treats the talk as finished.
    /// </summary>
    public bool CheckBalloonTalkText( bool bRight = true )
    {
        if( bRight )
        {
            return BalloonTalk_R.ShowAnimationText();
        }
        return BalloonTalk_L.ShowAnimationText();
    }

    /// <summary>
    /// Only the right balloon's hand is shown. Left-balloon phases (phase_020) never call this.
    /// </summary>
    public void ShowTouchHand()
    {
        BalloonTalk_R.ShowTouchHand(true);
    }



    #region game
    /// <summary>
    /// First game phase. It shows overlay 0 with the talk. Once the text check is false and
    /// DelayTime() reaches 0.5, it shows the touch hand, and then a press anywhere calls
    /// NextAction.
    /// </summary>
    class cGamePhase_001 : SequenceAction
    {
        SceneGameTutorial   owner;
        /// <summary>
        /// Splits Run into two stages: false while the talk is playing, true once the phase waits
        /// for the tap. Start clears it, so re-entering the phase replays the talk.
        /// </summary>
        bool                bEndTalk;

        public cGamePhase_001(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            // Phases that read DelayTime() reset the inherited fDelay here. Start sets bCheckDown
            // true so that Run is not skipped.
            bCheckDown = true;
            fDelay = 0.0f;

            // Text ids are passed through to StringTable as given. Several phases below reuse the
            // same id.
            string strText = StringTable.GetDataID(105);
                        
            owner.StartTutorialSeq(0, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            // bCheckDown is the inherited gate. While it is false, this Run does nothing at all.
            if( !bCheckDown )
            {
                return;
            }

            if(!bEndTalk)
            {
                // Nothing happens until the balloon check turns false. Only after that does the
                // 0.5 threshold get tested.
                if(!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if( fdelayTime>=0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                // Any press anywhere counts. No collider test is made in this phase.
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();
                }
            }           
        }
    }

    /// <summary>
    /// Talk with id 106, then overlay 1 for the target. A press on a collider named NextCheck
    /// selects left category 4 and advances 0.25 s later.
    /// </summary>
    class cGamePhase_002 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_002(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;

            string strText = StringTable.GetDataID(106);

            // Overlay 1 is not shown during the talk because bShowStep is false. It appears only
            // once StartTutorialSeq_Next runs below.
            owner.StartTutorialSeq(1, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        // Shows overlay 1 and leaves the balloons visible, since the third
                        // argument defaults to false.
                        owner.StartTutorialSeq_Next( 1, true );                        
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // The ray origin's x and y are used as the touched world point. This matches
                    // the touch for an orthographic camera looking along z.
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    // Returns every 2D collider under that point. Only colliders whose GameObject
                    // is named NextCheck count below.
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 0 with iArg1 4 makes TutorialSelectLCategory(4) run. The
                            // overlays are hidden and the advance comes 0.25 s later.
                            owner.TutorialSeq_Click(true, 0.25f, 0, 4);
                            
                            // Returning after the first match means overlapping NextCheck
                            // colliders trigger the action only once.
                            return;
                        }
                    }                    
                }
            }
        }
    }

    /// <summary>
    /// Same flow as phase_002 with text 107 and overlay 2. It waits a full second after the text
    /// before the overlay appears, and the click selects left item 0.
    /// </summary>
    class cGamePhase_003 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_003(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;

            string strText = StringTable.GetDataID(107);

            owner.StartTutorialSeq(2, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }
            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    // The threshold here is 1.0 s, not the 0.5 s used by most phases.
                    if (fdelayTime >= 1.0f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(2, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 2 with iArg1 0 runs TutorialSelectLItem(0), with the advance
                            // 0.25 s later.
                            owner.TutorialSeq_Click(true, 0.25f, 2, 0);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registered under eTutorialID_03021. Talk text 106. After the talk it shows overlay 3, and a
    /// NextCheck click selects right category 4.
    /// </summary>
    class cGamePhase_004 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;
        
        public cGamePhase_004(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;
            
            // fDelay is not reset here because this phase never reads DelayTime(). It moves on as
            // soon as the text check is false.
            bCheckDown = true;
            
            string strText = StringTable.GetDataID(106);
            
            // Index 20 has no effect because bShowStep is false. The overlay actually shown is 3,
            // in Run.
            owner.StartTutorialSeq(20, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {                    
                    // No delay threshold here. The overlay appears on the first frame the text
                    // check is false.
                    bEndTalk = true;
                    owner.StartTutorialSeq_Next(3, true);
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 1 with iArg1 4 runs TutorialSelectRCategory(4), with the
                            // advance 0.25 s later.
                            owner.TutorialSeq_Click(true, 0.25f, 1, 4);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 108. After the text and one second it hides both balloons and shows overlay 4.
    /// A NextCheck click selects right item (0, 1) and advances 1.5 s later.
    /// </summary>
    class cGamePhase_005 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;
        /// <summary>
        /// Private timer used instead of DelayTime(). It sums Time.deltaTime only on frames where
        /// the text check is already false, and it is zeroed in Start and when it fires.
        /// </summary>
        float             fDelayTime;

        public cGamePhase_005(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;

            fDelayTime = 0.0f;
            
            string strText = StringTable.GetDataID(108);
            
            owner.StartTutorialSeq(4, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    // For example, at 60 frames per second it takes about 60 frames after the text
                    // finishes to reach 1.0.
                    fDelayTime += Time.deltaTime;
                    if (fDelayTime >= 1.0f)
                    {
                        fDelayTime = 0.0f;

                        bEndTalk = true;
                        // The third argument true hides both balloons, so only overlay 4 remains
                        // as the cue.
                        owner.StartTutorialSeq_Next(4, true, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 3 passes both args: TutorialSelectRItem(0, 1). The longer 1.5 s
                            // delay gives the controller's selection time to play before the next
                            // ID starts.
                            owner.TutorialSeq_Click(true, 1.5f, 3, 0, 1);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 109, then overlay 5. A NextCheck click confirms the new-innovator box with no
    /// delay.
    /// </summary>
    class cGamePhase_006 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_006(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(109);

            owner.StartTutorialSeq(5, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(5, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Delay 0.0 starts no DelayNextAction. This phase stays current until
                            // another caller changes the action, and a further NextCheck press
                            // before then makes the same call again.
                            owner.TutorialSeq_Click(true, 0.0f, 4, 0);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 110, then overlay 6. A NextCheck click selects left category 7 and advances 1.0
    /// s later.
    /// </summary>
    class cGamePhase_007 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;
       
        public cGamePhase_007(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(110);
            
            owner.StartTutorialSeq(6, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(6, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 0 with iArg1 7 runs TutorialSelectLCategory(7).
                            owner.TutorialSeq_Click(true, 1.0f, 0, 7);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows overlay 7 together with talk 111. After the text and 0.5 s it shows the touch hand,
    /// and then any press calls NextAction.
    /// </summary>
    class cGamePhase_008 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_008(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(111);

            // bShowStep is true here, so the overlay is visible during the talk rather than after
            // it.
            owner.StartTutorialSeq(7, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;                      
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 112, then overlay 8. A NextCheck click deselects left category 7 and advances
    /// 0.5 s later.
    /// </summary>
    class cGamePhase_009 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_009(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(112);

            owner.StartTutorialSeq(8, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(8, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 5 with iArg1 7 runs DeSelectLCategory(7), undoing the selection
                            // made in phase_007.
                            owner.TutorialSeq_Click(true, 0.5f, 5, 7);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase like phase_001, with overlay 9 shown during talk 113.
    /// </summary>
    class cGamePhase_010 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;
       
        public cGamePhase_010(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(113);

            owner.StartTutorialSeq(9, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 106, then overlay 10. A NextCheck click selects left category 3.
    /// </summary>
    class cGamePhase_011 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;
       
        public cGamePhase_011(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(106);

            owner.StartTutorialSeq(10, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(10, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 0 with iArg1 3 runs TutorialSelectLCategory(3), with the
                            // advance 0.25 s later.
                            owner.TutorialSeq_Click(true, 0.25f, 0, 3);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 114, then after a one-second wait overlay 11. A NextCheck click selects left
    /// item 2.
    /// </summary>
    class cGamePhase_012 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_012(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(114);

            owner.StartTutorialSeq(11, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 1.0f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(11, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 2 with iArg1 2 runs TutorialSelectLItem(2).
                            owner.TutorialSeq_Click(true, 0.25f, 2, 2);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 106, then overlay 12. A NextCheck click selects right category 4, as in
    /// phase_004.
    /// </summary>
    class cGamePhase_013 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_013(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(106);

            owner.StartTutorialSeq(12, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(12, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            owner.TutorialSeq_Click(true, 0.25f, 1, 4);
                            
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 115, then both balloons hidden and overlay 13 shown. A NextCheck click selects
    /// right item (2, 1) and advances 1.5 s later.
    /// </summary>
    class cGamePhase_014 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;
        
        public cGamePhase_014(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(115);

            owner.StartTutorialSeq(13, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        // As in phase_005, the true third argument leaves only the overlay visible
                        // for the click.
                        owner.StartTutorialSeq_Next(13, true, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 3 runs TutorialSelectRItem(2, 1).
                            owner.TutorialSeq_Click(true, 1.5f, 3, 2, 1);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 109, then overlay 14. A NextCheck click confirms the new-innovator box, as in
    /// phase_006.
    /// </summary>
    class cGamePhase_015 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_015(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(109);

            owner.StartTutorialSeq(14, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(14, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // As in phase_006, the zero delay schedules no advance from here.
                            owner.TutorialSeq_Click(true, 0.0f, 4, 0);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 15 shown during talk 116.
    /// </summary>
    class cGamePhase_016 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_016(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(116);

            owner.StartTutorialSeq(15, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();                    
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 16 shown during talk 117. After NextAction it also hides the
    /// controller's background effect.
    /// </summary>
    class cGamePhase_017 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_017(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(117);

            owner.StartTutorialSeq(16, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();                 
                    // Runs after NextAction, so the effect is hidden whichever phase NextAction
                    // leaves current.
                    owner.TutorialEffectBackHide();
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 106, then overlay 17. A NextCheck click selects left category 7.
    /// </summary>
    class cGamePhase_018 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_018(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(106);

            owner.StartTutorialSeq(17, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(17, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 0 with iArg1 7 runs TutorialSelectLCategory(7), with the
                            // advance 0.25 s later.
                            owner.TutorialSeq_Click(true, 0.25f, 0, 7);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 118, then after a one-second wait overlay 18. A NextCheck click selects left
    /// item 3.
    /// </summary>
    class cGamePhase_019 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cGamePhase_019(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(118);

            owner.StartTutorialSeq(18, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 1.0f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(18, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 2 with iArg1 3 runs TutorialSelectLItem(3).
                            owner.TutorialSeq_Click(true, 0.25f, 2, 3);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The only phase that talks on the left balloon. It uses text 106, shows overlay 19 as soon as
    /// that text is done, and a NextCheck click selects right category 7.
    /// </summary>
    class cGamePhase_020 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;
        
        public cGamePhase_020(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            
            string strText = StringTable.GetDataID(106);
            
            // Writes to the left balloon and hides the right one. The check in Run must therefore
            // read the left balloon too.
            owner.StartTutorialSeqMessageLeft(19, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                // false selects the left balloon, matching where StartTutorialSeqMessageLeft put
                // the text.
                if (!owner.CheckBalloonTalkText(false))
                {                    
                    bEndTalk = true;
                    owner.StartTutorialSeq_Next(19, true);
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 1 with iArg1 7 runs TutorialSelectRCategory(7).
                            owner.TutorialSeq_Click(true, 0.25f, 1, 7);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Talk with id 119, then overlay 20 with the balloons left up. A NextCheck click selects right
    /// item (3, 3) and advances 1.5 s later.
    /// </summary>
    class cGamePhase_021 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;
        
        public cGamePhase_021(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;

            string strText = StringTable.GetDataID(119);

            // This call shows the right balloon again, replacing the left one that phase_020
            // showed.
            owner.StartTutorialSeq(20, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(20, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 3 runs TutorialSelectRItem(3, 3).
                            owner.TutorialSeq_Click(true, 1.5f, 3, 3, 3);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registered under eTutorialID_03025. Talk 109, then overlay 21. A NextCheck click confirms
    /// the new-innovator box with no delay.
    /// </summary>
    class cGamePhase_022 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cGamePhase_022(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(109);

            owner.StartTutorialSeq(21, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.StartTutorialSeq_Next(21, true);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Zero delay, so no advance is scheduled from here, as in phase_006.
                            owner.TutorialSeq_Click(true, 0.0f, 4, 0);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registered under eTutorialID_03024. Tap-anywhere phase with talk 120 and no overlay. A press
    /// calls NextAction, hides the background effect, and closes this phase's input.
    /// </summary>
    class cGamePhase_023 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cGamePhase_023(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            
            string strText = StringTable.GetDataID(120);

            owner.StartTutorialSeq(22, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();
                    owner.TutorialEffectBackHide();

                    // Clearing bCheckDown makes later Run calls on this instance return at once,
                    // so a second press cannot call NextAction again. Start sets it back to true
                    // on re-entry.
                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Registered under eTutorialID_03023. Overlay 23 is shown during talk 121. A press calls
    /// NextAction and then closes input.
    /// </summary>
    class cGamePhase_024 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cGamePhase_024(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;

            string strText = StringTable.GetDataID(121);
            owner.StartTutorialSeq(23, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Registered under eTutorialID_03022. It sets no text, hides both balloons, and shows overlay
    /// 24. A NextCheck click confirms the story result and closes input.
    /// </summary>
    class cGamePhase_025 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cGamePhase_025(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bCheckDown = true;
            bEndTalk = false;
                       
            // Both balloons are hidden here. The talk check in Run therefore reads the right
            // balloon's state left over from the previous phase.
            owner.StartTutorialSeq_Next(24, true, true);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {                    
                    // No delay and no hand. The phase waits for the click as soon as the check is
                    // false.
                    bEndTalk = true;
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Type 7 runs TutorialClickStoryResultOk with zero delay. No advance
                            // is scheduled here, and the next line blocks further clicks on this
                            // instance.
                            owner.TutorialSeq_Click(true, 0.0f, 7, 0);
                            bCheckDown = false;

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Last game phase. It shows talk 122 and calls TutorialEnd once the text check is false,
    /// without waiting for any input.
    /// </summary>
    class cGamePhase_026 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;
       
        public cGamePhase_026(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            // bCheckDown is neither set nor tested in this phase. Only bEndTalk guards the single
            // TutorialEnd call.
            bEndTalk = false;

            string strText = StringTable.GetDataID(122);

            owner.StartTutorialSeq(25, false, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if(!bEndTalk)
            {
                if( !owner.CheckBalloonTalkText())
                {
                    // Set before TutorialEnd so that this Run cannot call it a second time.
                    bEndTalk = true;                    
                    owner.TutorialEnd();                    
                }
            }
        }
    }
    #endregion

    #region office
    /// <summary>
    /// First office phase. Overlay 26 is shown during talk 123. After the text and 0.5 s the hand
    /// appears, and a press calls NextAction and closes this phase's input.
    /// </summary>
    class cOfficePhase_001 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;
       
        public cOfficePhase_001(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(123);

            owner.StartTutorialSeq(26, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    // As in the late game phases, this keeps a second press on the same instance
                    // from calling NextAction again.
                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 27 during talk 124. After NextAction it asks the controller
    /// to show menu effect 0.
    /// </summary>
    class cOfficePhase_002 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;
        
        public cOfficePhase_002(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(124);

            owner.StartTutorialSeq(27, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();
                    // Runs after NextAction, so the menu effect is requested after the move away
                    // from this phase has begun.
                    owner.TutorialOfficeShowMenuEffect(0);

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Shows overlay 28 with both balloons hidden and no text. A NextCheck click switches to the
    /// office scene and advances 0.5 s later.
    /// </summary>
    class cOfficePhase_003 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cOfficePhase_003(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;

            fDelay = 0.0f;
            // With no StartTutorialSeq call, the balloons stay hidden and Run never tests the
            // text.
            owner.StartTutorialSeq_Next(28, true, true);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            // There is no talk stage. The phase waits for a click from its first Run.
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                Collider2D[] list = Physics2D.OverlapPointAll(position);

                for (int i = 0; i < list.Length; ++i)
                {
                    if (list[i].name == "NextCheck")
                    {
                        // Hides the overlays, requests the scene switch, and advances 0.5 s later
                        // through DelayNextAction. bCheckDown stays true.
                        owner.TutorialOfficeScene(0.5f);

                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 29 during talk 125. A press calls NextAction and closes
    /// input.
    /// </summary>
    class cOfficePhase_004 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cOfficePhase_004(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;

            fDelay = 0.0f;
            string strText = StringTable.GetDataID(125);

            owner.StartTutorialSeq(29, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {                    
                    if (Input.GetMouseButtonDown(0))
                    {
                        NextAction();

                        bCheckDown = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 30 during talk 126.
    /// </summary>
    class cOfficePhase_005 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cOfficePhase_005(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(126);

            owner.StartTutorialSeq(30, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 31 during talk 127.
    /// </summary>
    class cOfficePhase_006 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;
        
        public cOfficePhase_006(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(127);

            owner.StartTutorialSeq(31, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 32 during talk 128.
    /// </summary>
    class cOfficePhase_007 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;
        
        public cOfficePhase_007(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(128);

            owner.StartTutorialSeq(32, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();
                    
                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Like phase_003, a silent click phase with overlay 33 and hidden balloons. A NextCheck click
    /// unlocks the slot and advances 0.5 s later.
    /// </summary>
    class cOfficePhase_008 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cOfficePhase_008(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;

            fDelay = 0.0f;
            owner.StartTutorialSeq_Next(33, true, true);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                Collider2D[] list = Physics2D.OverlapPointAll(position);

                for (int i = 0; i < list.Length; ++i)
                {
                    if (list[i].name == "NextCheck")
                    {
                        // Hides the overlays, has the controller unlock the slot, and schedules
                        // the 0.5 s advance.
                        owner.TutorialOfficeSlotUnlock(0.5f);

                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 34 during talk 129.
    /// </summary>
    class cOfficePhase_009 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cOfficePhase_009(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(129);

            owner.StartTutorialSeq(34, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 35 during talk 130.
    /// </summary>
    class cOfficePhase_010 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cOfficePhase_010(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(130);

            owner.StartTutorialSeq(35, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Overlay 36 is shown during talk 131. After the text and 0.5 s it waits, without a touch
    /// hand, for a NextCheck click that registers an item and advances 0.5 s later.
    /// </summary>
    class cOfficePhase_011 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cOfficePhase_011(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;

            fDelay = 0.0f;
            string strText = StringTable.GetDataID(131);

            owner.StartTutorialSeq(36, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        // No ShowTouchHand here. The overlay stays as the only cue for where to
                        // press.
                        bEndTalk = true;
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Hides the overlays, runs the controller's item registration, and
                            // schedules the 0.5 s advance.
                            owner.TutorialOfficeRegItem(0.5f);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 37 during talk 132.
    /// </summary>
    class cOfficePhase_012 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cOfficePhase_012(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(132);

            owner.StartTutorialSeq(37, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Like phase_011, with overlay 38 during talk 133. A NextCheck click selects an item and
    /// advances 0.5 s later.
    /// </summary>
    class cOfficePhase_013 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cOfficePhase_013(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;

            fDelay = 0.0f;
            string strText = StringTable.GetDataID(133);

            owner.StartTutorialSeq(38, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Hides the overlays, runs the controller's item selection, and
                            // schedules the 0.5 s advance.
                            owner.TutorialOfficeSelectItem(0.5f);

                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 39 during talk 134. It waits 2.0 s after the text before
    /// showing the hand.
    /// </summary>
    class cOfficePhase_014 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cOfficePhase_014(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(134);

            owner.StartTutorialSeq(39, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    // The 2.0 s threshold, shared by phases 015 and 016, is four times the usual
                    // 0.5 s wait.
                    if (fdelayTime >= 2.0f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 40 during talk 135, using the 2.0 s wait.
    /// </summary>
    class cOfficePhase_015 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cOfficePhase_015(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(135);

            owner.StartTutorialSeq(40, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 2.0f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 41 during talk 136, using the 2.0 s wait.
    /// </summary>
    class cOfficePhase_016 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cOfficePhase_016(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(136);

            owner.StartTutorialSeq(41, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 2.0f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Overlay 42 is shown during talk 137. After the text it waits 2.5 s, then a NextCheck click
    /// gains coins and advances 0.5 s later.
    /// </summary>
    class cOfficePhase_017 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cOfficePhase_017(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(137);

            owner.StartTutorialSeq(42, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    // 2.5 s is the longest wait used by any phase.
                    if (fdelayTime >= 2.5f)
                    {
                        bEndTalk = true;
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Vector2 position = new Vector2(ray.origin.x, ray.origin.y);
                    Collider2D[] list = Physics2D.OverlapPointAll(position);

                    for (int i = 0; i < list.Length; ++i)
                    {
                        if (list[i].name == "NextCheck")
                        {
                            // Hides the overlays, runs the controller's coin gain, and schedules
                            // the 0.5 s advance.
                            owner.TutorialOfficeGainCoin(0.5f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tap-anywhere phase with overlay 43 during talk 138.
    /// </summary>
    class cOfficePhase_018 : SequenceAction
    {
        SceneGameTutorial owner;
        bool bEndTalk;

        public cOfficePhase_018(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(138);

            owner.StartTutorialSeq(43, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    NextAction();

                    bCheckDown = false;
                }
            }
        }
    }

    /// <summary>
    /// Last office phase. Overlay 44 is shown during talk 139. A press after the hand appears
    /// closes input and ends the office track.
    /// </summary>
    class cOfficePhase_019 : SequenceAction
    {
        SceneGameTutorial owner;
        bool              bEndTalk;

        public cOfficePhase_019(SceneGameTutorial _owner) : base(_owner.seqMng) { owner = _owner; }

        public override void Start(SequenceAction prev_action)
        {
            bEndTalk = false;

            bCheckDown = true;
            fDelay = 0.0f;
            string strText = StringTable.GetDataID(139);

            owner.StartTutorialSeq(44, true, strText);
        }

        public override bool Exit(SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (!bCheckDown)
            {
                return;
            }

            if (!bEndTalk)
            {
                if (!owner.CheckBalloonTalkText())
                {
                    float fdelayTime = DelayTime();
                    if (fdelayTime >= 0.5f)
                    {
                        bEndTalk = true;
                        owner.ShowTouchHand();
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {                    
                    // Cleared before TutorialOfficeEnd so that no later Run on this instance can
                    // call the end method again.
                    bCheckDown = false;
                    // Ends the track directly instead of calling NextAction. It deactivates the
                    // object and returns the manager to None.
                    owner.TutorialOfficeEnd();

                }
            }
        }
    }
    #endregion
}
