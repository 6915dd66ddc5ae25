/*
 * Loads UI sprites from Unity Resources and hands them out by index. InitMenuTexture runs from
 * Awake and fills the grade, menu, category and helper lists in a fixed order, so each index
 * getter is only meaningful for the order set there. Grade, menu and option sprites are picked by
 * name out of sliced sheets, while category and helper sprites are loaded one path at a time.
 * Small area sprites are stored only as paths and loaded on each request.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaticData : Singleton<StaticData>
{
    /// <summary>
    /// Filled with itemgrade_square_0 through _4 in that order, so the list index equals the grade
    /// number.
    /// </summary>
    private List<Sprite> SquareItemIconGradeTexutreList = new List<Sprite>();
    private List<Sprite> CircleItemIconGradeTexutreList = new List<Sprite>();
    private List<Sprite> CategoryIconList = new List<Sprite>();
    private List<Sprite> CategoryOpenIconList = new List<Sprite>();
    /// <summary>
    /// Ten entries: indices 0 to 4 are the off buttons for story, lab, shop, book and office, and 5
    /// to 9 are the on buttons in the same order. The on sprite of button k therefore sits at k +
    /// 5, so shop is 2 when off and 7 when on.
    /// </summary>
    private List<Sprite> MenuTextureList = new List<Sprite>();
    private List<Sprite> AreaOnIconList = new List<Sprite>();
    private List<Sprite> AreaOffIconList = new List<Sprite>();
    /// <summary>
    /// Holds the four frames girl_talk001 to girl_talk004, which TalkBalloon cycles through using
    /// GetHelperAnimationCount.
    /// </summary>
    private List<Sprite> HelperAnimationList = new List<Sprite>();

    /// <summary>
    /// Assigned from the common sheet in InitMenuTexture and null until that has run.
    /// </summary>
    public Sprite Option_On;
    public Sprite Option_Off;

    public StaticData() { }


    /// <summary>
    /// Loading happens here, so a getter called before this Awake has run indexes an empty list and
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public void Awake()
    {
        InitMenuTexture();
    }
    public void Init()
    {
    }

    /// <summary>
    /// Indexes the list directly with no range check, so valid grades are 0 to 4 and grade 5 or a
    /// negative grade throws.
    /// </summary>
    public Sprite GetSquareItemGradeSprite(int iGrade)
    {
        return SquareItemIconGradeTexutreList[iGrade];
    }

    public Sprite GetCircleItemGradeSprite(int iGrade)
    {
        return CircleItemIconGradeTexutreList[iGrade];
    }

    /// <summary>
    /// iID is zero-based: 0 returns Cat_001 and 19 returns Cat_020, and 20 or above throws.
    /// </summary>
    public Sprite GetCategorySprite(int iID)
    {
        return CategoryIconList[iID];
    }

    public Sprite GetCategoryOpenSprite(int iID)
    {
        return CategoryOpenIconList[iID];
    }

    public Sprite GetHelperAnimationSprite(int iIndex)
    {
        return HelperAnimationList[iIndex];
    }
    public int GetHelperAnimationCount()
    {
        return HelperAnimationList.Count;
    }
    public Sprite GetMenuSprite(int iIndex)
    {
        return MenuTextureList[iIndex];
    }

    public Sprite GetAreaIcon(int iIndex)
    {
        return AreaOnIconList[iIndex];
    }
    public Sprite GetAreaOffIcon(int iIndex)
    {
        return AreaOffIconList[iIndex];
    }


    /// <summary>
    /// Each call appends to the lists rather than replacing them, so a second call leaves the first
    /// load's sprites at the original indices and adds copies after them.
    /// </summary>
    public void InitMenuTexture()
    {
        // LoadAll returns every sub-sprite of the sliced sheet. Their names are copied into a
        // parallel array so Array.IndexOf can find each slice by name. A missing name gives -1,
        // and indexing the array with -1 throws.
        Sprite[] sprites1 = Resources.LoadAll<Sprite>("UI/resource_common/itemgrade_circle_sprite");
        string[] spriteNames1 = new string[sprites1.Length];
        for (int i = 0; i < sprites1.Length; ++i)
        {
            spriteNames1[i] = sprites1[i].name;
        }
        // Added in grade order, so list index n holds the sprite whose name ends in n.
        CircleItemIconGradeTexutreList.Add(sprites1[System.Array.IndexOf(spriteNames1, "itemgrade_circle_0")]);
        CircleItemIconGradeTexutreList.Add(sprites1[System.Array.IndexOf(spriteNames1, "itemgrade_circle_1")]);
        CircleItemIconGradeTexutreList.Add(sprites1[System.Array.IndexOf(spriteNames1, "itemgrade_circle_2")]);
        CircleItemIconGradeTexutreList.Add(sprites1[System.Array.IndexOf(spriteNames1, "itemgrade_circle_3")]);
        CircleItemIconGradeTexutreList.Add(sprites1[System.Array.IndexOf(spriteNames1, "itemgrade_circle_4")]);

        Sprite[] sprites2 = Resources.LoadAll<Sprite>("UI/resource_common/itemgrade_square_sprite");
        string[] spriteNames2 = new string[sprites2.Length];
        for (int i = 0; i < sprites2.Length; ++i)
        {
            spriteNames2[i] = sprites2[i].name;
        }
        SquareItemIconGradeTexutreList.Add(sprites2[System.Array.IndexOf(spriteNames2, "itemgrade_square_0")]);
        SquareItemIconGradeTexutreList.Add(sprites2[System.Array.IndexOf(spriteNames2, "itemgrade_square_1")]);
        SquareItemIconGradeTexutreList.Add(sprites2[System.Array.IndexOf(spriteNames2, "itemgrade_square_2")]);
        SquareItemIconGradeTexutreList.Add(sprites2[System.Array.IndexOf(spriteNames2, "itemgrade_square_3")]);
        SquareItemIconGradeTexutreList.Add(sprites2[System.Array.IndexOf(spriteNames2, "itemgrade_square_4")]);

        Sprite[] sprites = Resources.LoadAll<Sprite>("UI/resource_common/resource_common_sprite");
        string[] spriteNames = new string[sprites.Length];
        for (int i = 0; i < sprites.Length; ++i)
        {
            spriteNames[i] = sprites[i].name;
        }
        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_story_off")]);
        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_lab_off")]);
        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_shop_off")]);
        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_book_off")]);
        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_office_off")]);

        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_story_on")]);
        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_lab_on")]);
        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_shop_on")]);
        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_book_on")]);
        MenuTextureList.Add(sprites[System.Array.IndexOf(spriteNames, "resource_common_btn_office_on")]);

        // The option sprites use the same common sheet and the same name lookup as the menu
        // buttons.
        Option_On = sprites[System.Array.IndexOf(spriteNames, "resource_common_botton_on")];
        Option_Off = sprites[System.Array.IndexOf(spriteNames, "resource_common_botton_off")];


        string strPath = string.Empty;
        // Paths get three-digit numbers, so i = 0 gives Cat_001 and Cat_open_001. Resources.Load
        // returns null for a missing path, so a gap stores null at that index instead of shifting
        // the later icons.
        for (int i = 0; i < 20; ++i)
        {
            strPath = "UI/CategoryIcon/Cat_" + (i + 1).ToString("000");
            CategoryIconList.Add(Resources.Load<Sprite>(strPath));
            strPath = "UI/CategoryIcon/Cat_open_" + (i + 1).ToString("000");
            CategoryOpenIconList.Add(Resources.Load<Sprite>(strPath));
        }

        HelperAnimationList.Add(Resources.Load<Sprite>("UI/Helper/girl_talk001"));
        HelperAnimationList.Add(Resources.Load<Sprite>("UI/Helper/girl_talk002"));
        HelperAnimationList.Add(Resources.Load<Sprite>("UI/Helper/girl_talk003"));
        HelperAnimationList.Add(Resources.Load<Sprite>("UI/Helper/girl_talk004"));

        // 맵 작은 텍스쳐
        for (int i = 1; i <= 10; ++i)
        {
            // Only paths are kept: index 0 holds area_small_001 and index 9 holds area_small_010.
            AreaTextureList.Add("UI/resource_lobby/area_small/area_small_" + i.ToString("000"));
        }
        AreaSmallLockTextureName = "UI/resource_lobby/area_small/area_small_lock";
    }

    List<string> AreaTextureList = new List<string>();
    string AreaSmallLockTextureName = string.Empty;

    /// <summary>
    /// Returns null for an index of 10 or more, while a negative index still throws. Every call
    /// runs Resources.Load again on the stored path.
    /// </summary>
    public Sprite GetAreaSmallTexture(int iIndex)
    {
        if (iIndex >= AreaTextureList.Count)
            return null;

        return Resources.Load<Sprite>(AreaTextureList[iIndex]);
    }
    public Sprite GetAreaSmallLockTexture()
    {
        return Resources.Load<Sprite>(AreaSmallLockTextureName);
    }
}
