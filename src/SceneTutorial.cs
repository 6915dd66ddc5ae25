/*
 * Runs a two-step tutorial on a sequence manager whose action IDs come from
 * cTutorialStepSequence.eSEQ. Init registers an idle INIT action and two nested phase actions that
 * call back into this component. Phase one shows the right speech balloon over the stage-select
 * image while touch input and the image's collider are off. Phase two turns the collider on and
 * waits for a click on the object named "FirstStart". Update ticks the manager each frame, and
 * SelectPhase_002_End hides the tutorial and calls TutorialModeStart.
 */
using UnityEngine;

public class SceneTutorial : MonoBehaviour {

    protected Sequence.SequenceManager seqMng;

    public GameObject Stage_01_Select_Image;
    public GameObject Stage_select_hand;

    TalkBalloon BalloonTalk_L; //말풍선
    TalkBalloon BalloonTalk_R; //말풍선




    public Sequence.SequenceManager GetSeqMng()
    {
        return seqMng;
    }
    void Awake()
    {
        Init();
    }

    void Start () {
	}

    /// <summary>
    /// The null check builds the manager and registers its actions only once, but the balloon
    /// lookups run on every call. The nested actions read seqMng in their constructors, so it must
    /// be assigned before they are created.
    /// </summary>
    public void Init()
    {
        if (seqMng == null)
        {
            seqMng = new Sequence.SequenceManager();
            seqMng.AddAction((int)cTutorialStepSequence.eSEQ.INIT, new Sequence.SequenceAction(this.seqMng));
            seqMng.AddAction((int)cTutorialStepSequence.eSEQ.SELECT_001, new cSelectPhase_001(this));
            seqMng.AddAction((int)cTutorialStepSequence.eSEQ.SELECT_002, new cSelectPhase_002(this));
            seqMng.ChangeAction((int)cTutorialStepSequence.eSEQ.INIT);
        }


        BalloonTalk_R = MyGameManager.GetGC().Talk_balloon_R.GetComponent<TalkBalloon>();
        BalloonTalk_L = MyGameManager.GetGC().Talk_balloon_L.GetComponent<TalkBalloon>();
    }

    void Update()
    {
        seqMng.Run();
    }

    /// <summary>
    /// Turns touch input back on after SelectPhase_001 disabled it. It builds the manager if Awake
    /// has not run yet, then parks the sequence at INIT before hiding the image and this object.
    /// </summary>
    public void Reset()
    {
        MyGameManager.GetIM().TouchEnable();

        if(seqMng == null)
        {
            Init();
        }

        seqMng.ChangeAction((int)cTutorialStepSequence.eSEQ.INIT);
            

        Stage_01_Select_Image.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void TutorialStart()
    {
        seqMng.ChangeAction((int)cTutorialStepSequence.eSEQ.SELECT_001);
    }

    /// <summary>
    /// Moves to the action registered under the current ID plus one, so from SELECT_001 it reaches
    /// SELECT_002 only if those eSEQ values are consecutive.
    /// </summary>
    public void NextPhase()
    {
       seqMng.ChangeAction(seqMng.GetCurrentActionID() + 1);
    }


    public void SelectPhase_001()
    {
        MyGameManager.GetIM().TouchDisable();
        this.gameObject.SetActive(true);
        //텍스트 표시
        
        BalloonTalk_R.gameObject.SetActive(true);
        BalloonTalk_R.ShowTouchHand(false);
        BalloonTalk_R.SetText(StringTable.GetDataID(100));
        BalloonTalk_R.StartTextAnimation(true);



        Stage_01_Select_Image.SetActive(true);
        // The image's collider is kept off here and is only turned on when phase two starts.
        BoxCollider2D bc = Stage_01_Select_Image.GetComponent<BoxCollider2D>();
        if (bc != null)
            bc.enabled = false;
        
        Stage_select_hand.SetActive(false);
    }
    
    public void SelectPhase_002()
    {
        BoxCollider2D bc = Stage_01_Select_Image.GetComponent<BoxCollider2D>();
        if (bc != null)
            bc.enabled = true;
    }

    public void SelectPhase_002_End()
    {
        //텍스트 종료
        BalloonTalk_R.gameObject.SetActive(false);

        Stage_select_hand.SetActive(false);
        Stage_01_Select_Image.SetActive(false);

        //튜토리얼 끝
        this.gameObject.SetActive(false);

        // Runs after this object is deactivated, so the tutorial UI is already hidden when
        // tutorial mode begins.
        MyGameManager.GetGC().TutorialModeStart();
    }

    public bool CheckBalloonTalk_Text_R()
    {
        
        return BalloonTalk_R.ShowAnimationText();
    }

    public bool CheckBalloonTalk_Text_L()
    {

        return BalloonTalk_L.ShowAnimationText();
    }


    class cSelectPhase_001 : Sequence.SequenceAction
    {
        SceneTutorial owner;
        public cSelectPhase_001(SceneTutorial _owner)
            : base(_owner.seqMng)
        {
            owner = _owner;
        }

        public override void Start(Sequence.SequenceAction prev_action)
        {
            owner.SelectPhase_001();
        }
        public override bool Exit(Sequence.SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        /// <summary>
        /// Polls the right balloon each frame and moves to phase two as soon as
        /// CheckBalloonTalk_Text_R returns false.
        /// </summary>
        public override void Run()
        {
            if(owner.CheckBalloonTalk_Text_R() == false)
            {
                owner.NextPhase();
            }
        }
    }

    class cSelectPhase_002 : Sequence.SequenceAction
    {
        SceneTutorial owner;
        public cSelectPhase_002(SceneTutorial _owner)
            : base(_owner.seqMng)
        {
            owner = _owner;
        }

        public override void Start(Sequence.SequenceAction prev_action)
        {
            owner.SelectPhase_002();
        }
        public override bool Exit(Sequence.SequenceAction next_action)
        {
            return base.Exit(next_action);
        }

        public override void Run()
        {
            if (Input.GetMouseButtonDown(0)) 
            {
                // The ray origin's x and y give the world point under the cursor, and
                // OverlapPointAll returns every 2D collider at that point. Matching is by
                // GameObject name, and the return stops the loop after the first "FirstStart" hit.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                Vector2 mousePos2D = new Vector2(ray.origin.x, ray.origin.y);
                Collider2D[] hitColliders = Physics2D.OverlapPointAll(mousePos2D);
                for (int i = 0; i < hitColliders.Length; i++)
                {
                    if (hitColliders[i].name == "FirstStart")
                    {
                        owner.SelectPhase_002_End();
                        return;
                    }
                }
            }
        }
    }

}
