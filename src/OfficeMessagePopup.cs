/*
 * A Unity popup for one laboratory slot that is still producing an item: it shows the item's icon,
 * grade, remaining time, a progress bar and two gem prices. Init works out the remaining seconds
 * from the slot's saved start time and the recipe's duration, then turns on the countdown that
 * Update runs each frame. UnEquip charges a flat gem price to clear the slot. GetCoin charges a
 * price that depends on the time left and collects the item at once. Both save the game and close
 * the popup only if the gems were spent.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using LitJson;

public class OfficeMessagePopup : MonoBehaviour
{
    public Text MessageTitleText;

    int ItemID = -1;
    public Image ImageIcon;
    public Image ImageIconGrade;
    public Image GainProgress;
    public Text ItemGainTime;
    public Text textUnEquip;
    public Text textUnEquipPrice;
    public Text textGetCoin;
    public Text textGetCoinPrice;
    public GameObject CancelObject;
    public Text CancelText;
    /// <summary>
    /// True only while a countdown is running; Init sets it last, and Update clears it when the
    /// time reaches zero.
    /// </summary>
    bool bCheckGain = false;
    /// <summary>
    /// Counts down to the next once-per-second refresh of the text, so the labels are not rebuilt
    /// every frame.
    /// </summary>
    float fTime = 0;
    long lGainTime = 0;
    long lStartGainTime = 0;
    float fRemainTime = 0;
    LabItem pCurItem;

    void Update()
    {
        // Escape is ignored while the shared message box is open, so it does not close this popup
        // underneath that box.
        if (Input.GetKeyDown(KeyCode.Escape) && !MyGameManager.GetGC().mMessagePopup.gameObject.activeSelf)
        {
            Cancel();
        }
        if (!bCheckGain)
            return;
        fRemainTime -= Time.deltaTime;
        fTime -= Time.deltaTime;
        if (fTime <= 0)
        {
            fTime = 1.0f;
            ItemGainTime.text = CommonClass.ToTimeString(fRemainTime);

            textGetCoinPrice.text = CheckRemainTime().ToString();

            if (fRemainTime <= 0)
            {
                fRemainTime = 0;
                bCheckGain = false;
            }
        }
    }

    public void Init(int iItemID, int iSlotID, LabItem pItem)
    {
        pCurItem = pItem;
        if (MessageTitleText != null)
        {
            MessageTitleText.text = StringTable.GetDataID(50);
        }

        if(CancelText != null)
        {
            CancelText.text = StringTable.GetDataID(48);
        }

        SaveLaboratoryInfo cLabInfo = MyGameManager.GetGI().GetLabItemData(iSlotID);
        lGainTime = 0;
        fRemainTime = 0;
        lStartGainTime = cLabInfo.BinaryStartTime;
        RecipeData pData = RecipeTable.GetDataID(iItemID);
        if (pData != null)
        {
            lGainTime = (long)pData.Time;
        }

        // Elapsed time is the current local time minus the start time, which the slot stores in
        // DateTime binary form.
        TimeSpan rTime = DateTime.Now - DateTime.FromBinary(lStartGainTime);
        // For example, a 3600 s recipe started 900 s ago leaves 2700 s, so the fill amount below
        // is 0.75.
        fRemainTime = lGainTime - (long)rTime.TotalSeconds;

        if (fRemainTime <= 0)
        {
            fRemainTime = 0;
        }

        if (GainProgress != null)
        {
            GainProgress.fillAmount = fRemainTime / lGainTime;
        }
        ItemGainTime.text = CommonClass.ToTimeString(fRemainTime);
        ImageIcon.sprite = Resources.Load<Sprite>("UI/ItemIcon/" + pData.Prefab);
        ImageIconGrade.sprite = MyGameManager.GetSD().GetSquareItemGradeSprite(pData.Grade);

        // This shown price matches the fixed charge in UnEquip; change both together.
        int GainPrice = 100;
        textUnEquip.text = StringTable.GetDataID(61);
        textUnEquipPrice.text = GainPrice.ToString();

        textGetCoin.text = StringTable.GetDataID(62);
        textGetCoinPrice.text = CheckRemainTime().ToString();

        gameObject.SetActive(true);
        // Set after the popup is shown so that Update starts the countdown from the value just
        // computed.
        bCheckGain = true;
    }

    /// <summary>
    /// Gem price by hours left: under 1 hour costs 10, each further hour adds 20, and 9 hours or
    /// more costs 190. For example, 7200 s is not under 7200, so it costs 50.
    /// </summary>
    private int CheckRemainTime()
    {
        int iGem = 1;

        if (fRemainTime < 3600)
        {
            iGem = 10;
        }
        else if (fRemainTime < 3600 * 2)
        {
            iGem = 30;
        }
        else if (fRemainTime < 3600 * 3)
        {
            iGem = 50;
        }
        else if (fRemainTime < 3600 * 4)
        {
            iGem = 70;
        }
        else if (fRemainTime < 3600 * 5)
        {
            iGem = 90;
        }
        else if (fRemainTime < 3600 * 6)
        {
            iGem = 110;
        }
        else if (fRemainTime < 3600 * 7)
        {
            iGem = 130;
        }
        else if (fRemainTime < 3600 * 8)
        {
            iGem = 150;
        }
        else if (fRemainTime < 3600 * 9)
        {
            iGem = 170;
        }
        else
        {
            iGem = 190;
        }

        return iGem;
    }

    // 장착해제
    public void UnEquip()
    {
        SoundManager.Instance.Play_Effect_Sound("ButtonClick");
        int iGem = 100;

        if (MyGameManager.GetGI().SpendGem((ulong)iGem))
        {
            // Unequips the item, resets it, recalculates lab points, refreshes the UI and only
            // then saves, so the save holds the new state.
            MyGameManager.GetGI().UnEquipLabItem(pCurItem.iItemIndex);
            pCurItem.ReSetData();
            MyGameManager.GetGC().OfficeScene.CalculateLabPoint();
            MyGameManager.GetGC().RefreshData();
            MyGameManager.GameSave();

            gameObject.SetActive(false);
        }
        else
        {
            MyGameManager.GetGC().ShowMessageBox(1010, 55, 53);
        }
    }

    // 즉시획득
    public void GetCoin()
    {
        SoundManager.Instance.Play_Effect_Sound("ButtonClick");
        // Priced again at the moment of the click, so it matches the label that Update refreshes
        // once per second.
        int iGem = CheckRemainTime();

        if (MyGameManager.GetGI().SpendGem((ulong)iGem))
        {
            pCurItem.GainLabItem(false);
            MyGameManager.GetGC().RefreshData();
            MyGameManager.GameSave();
            gameObject.SetActive(false);
        }
        else
        {
            MyGameManager.GetGC().ShowMessageBox(1010, 55, 53);
        }
    }

    public void Cancel()
    {
        // Does nothing while the message box is open; this guards both the button and the Escape
        // key.
        if (!MyGameManager.GetGC().mMessagePopup.gameObject.activeSelf)
        {
            SoundManager.Instance.Play_Effect_Sound("ButtonClick");
            gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Plain pair of an index and a time value with no behaviour of its own.
/// </summary>
public class SaveList
{
    public int iIndex;
    public float fTime;
}
