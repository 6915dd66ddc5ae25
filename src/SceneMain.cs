/*
 * Drives the main menu bar of five image buttons, indexed in eInvencityMenu order. Init labels
 * each button from the string table and takes each button's "select_light" child as its highlight.
 * It then sets the placeholder texts on the Lab and Office overlays and unlocks or locks those two
 * buttons according to the game manager. SelectMenu clears every highlight, lights the chosen one,
 * and swaps sprites so that only the current button shows its selected art. CurrentSelectedMenu is
 * the state that ChangeMenu reads and updates between calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneMain : MonoBehaviour 
{
	public Text		MoneyText;
	public Text		CashText;

	public GameObject	AreaInfo;

	/// <summary>
	/// Both arrays are indexed by eInvencityMenu. Where the child exists, Init fills
	/// MenuSelectEffect from it, replacing whatever was assigned in the inspector.
	/// </summary>
	public Image[]		Menu = new Image[5];
	public GameObject[]	MenuSelectEffect = new GameObject[5];
	private int			CurrentSelectedMenu;

	// Use this for initialization
	void Start () {
		CurrentSelectedMenu = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	enum eInvencityMenu
	{
		eIM_Story = 0,
		eIM_Lab,
		eIM_Shop,
		eIM_Book,
		eIM_Office,
	}

	public void ResetSelectionEffect()
	{
		for( int i=0; i<5; i++ )
		{
			if( MenuSelectEffect[i] != null )
			{
				MenuSelectEffect[i].SetActive( false );
			}
		}
	}
	
	public void Init()
	{
		// Menu names use consecutive string IDs, so button 0 takes ID 20 and button 4 takes ID 24.
		int iStartValue = 20;
		for( int i=0; i<5; i++ )
		{
			Menu[i].SetNativeSize();
			Transform t = Menu[i].transform.FindChild("name");
			if( t != null )
			{
				Text t_text = t.GetComponent<Text>();
				if( t_text != null )
				{
					t_text.text = StringTable.GetDataID(iStartValue+i);
				}
			}
			
			t = Menu[i].transform.FindChild("select_light");
			if( t != null )
			{
				MenuSelectEffect[i] = t.gameObject;

				MenuSelectEffect[i].SetActive( false );
			}
		}

		// The first child of the Lab button is an overlay, and that overlay's own first child
		// carries the label text; Checklab shows or hides the overlay.
		Transform UnderConstruction = Menu[(int)eInvencityMenu.eIM_Lab].transform.GetChild(0);
		if( UnderConstruction != null )
		{
			Text text = UnderConstruction.GetChild(0).GetComponent<Text>();
			if( text != null )
			{
				text.text = StringTable.GetDataID(70);
			}
		}

		UnderConstruction = Menu[(int)eInvencityMenu.eIM_Office].transform.GetChild(0);
		if( UnderConstruction != null )
		{
			Text text = UnderConstruction.GetChild(0).GetComponent<Text>();
			if( text != null )
			{
				text.text = StringTable.GetDataID(69);
			}
		}

		CheckOffice();
		Checklab();
	}

	public void SelectMenu(int iIndex)
	{
		ResetSelectionEffect();

		// Lab gets no highlight, but ChangeMenu still swaps its sprite.
		if(iIndex != (int)eInvencityMenu.eIM_Lab)
			MenuSelectEffect[iIndex].SetActive(true);

		ChangeMenu(iIndex);
	}

	public void Checklab()
	{
		Button lab = Menu[(int)eInvencityMenu.eIM_Lab].gameObject.GetComponent<Button>();
		if(lab != null)
		{
			Transform pDisable = lab.transform.FindChild("disable");

			// When the lab is open, the button image shows, the overlay and the "disable" child
			// are hidden, and the button is clickable; the closed branch does the reverse.
			if(MyGameManager.GetGI().IsOpenLab())
			{
				Image img = Menu[(int)eInvencityMenu.eIM_Lab].gameObject.GetComponent<Image>();
				if(img != null) img.enabled = true;
			
				Transform weldCard = Menu[(int)eInvencityMenu.eIM_Lab].transform.GetChild(0);
				if(weldCard != null) weldCard.gameObject.SetActive(false);

				lab.interactable = true;
				if(pDisable != null) pDisable.gameObject.SetActive(false);
			}
			else
			{
				Image img = Menu[(int)eInvencityMenu.eIM_Lab].gameObject.GetComponent<Image>();
				if(img != null) img.enabled = false;
			
				Transform weldCard = Menu[(int)eInvencityMenu.eIM_Lab].transform.GetChild(0);
				if(weldCard != null) weldCard.gameObject.SetActive(true);

				lab.interactable = false;
				if(pDisable != null) pDisable.gameObject.SetActive(true);
			}
		}
	}

	public void CheckOffice()
	{
		Button office = Menu[(int)eInvencityMenu.eIM_Office].gameObject.GetComponent<Button>();

		if(office != null)
		{
			Transform pDisable = office.transform.FindChild("disable");

			if(MyGameManager.GetGI().IsOpenOffice())
			{
				Image img = Menu[(int)eInvencityMenu.eIM_Office].gameObject.GetComponent<Image>();
				if(img != null) img.enabled = true;
			
				Transform weldCard = Menu[(int)eInvencityMenu.eIM_Office].transform.GetChild(0);
				if(weldCard != null) weldCard.gameObject.SetActive(false);

				office.interactable = true;
				if(pDisable != null) pDisable.gameObject.SetActive(false);
			}
			else
			{
				Image img = Menu[(int)eInvencityMenu.eIM_Office].gameObject.GetComponent<Image>();
				if(img != null) img.enabled = false;
			
				Transform weldCard = Menu[(int)eInvencityMenu.eIM_Office].transform.GetChild(0);
				if(weldCard != null) weldCard.gameObject.SetActive(true);

				office.interactable = false;
				if(pDisable != null) pDisable.gameObject.SetActive(true);
			}
		}
	}

	private void ChangeMenu(int iMenuIndex)
	{
		// Sprites 0-4 are normal art and 5-9 are selected art. For example, moving from Shop (2)
		// to Book (3) sets Menu[2] to sprite 2 and Menu[3] to sprite 8. The old button is restored
		// before CurrentSelectedMenu is overwritten.
		Menu[CurrentSelectedMenu].sprite = MyGameManager.GetSD().GetMenuSprite(CurrentSelectedMenu);
		Menu[CurrentSelectedMenu].SetNativeSize();

		CurrentSelectedMenu = iMenuIndex;

		Menu[iMenuIndex].sprite = MyGameManager.GetSD().GetMenuSprite(iMenuIndex + 5);
		Menu[iMenuIndex].SetNativeSize();
	}
}
