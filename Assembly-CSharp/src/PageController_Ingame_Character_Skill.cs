/*
 * Plays a character skill cut-in for a crew card, on either the local or the other side.
 * SetPageData(int) must come first: it looks the card up in the crew card table and puts its
 * portrait and skill name on both sides. It also tints four background sprites by grade and moves
 * each portrait under a card-specific dummy anchor. PlaySkillCharacter_Me or
 * PlaySkillCharacter_Other then sets the level text, starts that side's animation and plays a
 * grade sound. The animation event OnCompleteAnimPage closes the page.
 */
using DLL_DataTables.UserAssets;
using UnityEngine;

public class PageController_Ingame_Character_Skill : PageController
{
    Animator anim;
    UITexture txChar;
    UILabel lbLevel;
    UILabel lbSkillName;

    UITexture txChar_Other;
    UILabel lbLevel_Other;
    UILabel lbSkillName_Other;

    Transform trDummyMe;
    Transform trDummyOther;

    UISprite spBG1Me;
    UISprite spBG2Me;

    UISprite spBG1Other;
    UISprite spBG2Other;

    /// <summary>
    /// Card index and grade are kept from SetPageData(int) for the play methods and the completion
    /// event.
    /// </summary>
    int cidx;
    int grade;

    protected override void Awake()
    {
        base.Awake();

        anim = GetComponentInChildren<Animator>();

        txChar = Util.FindChildRecursive(this.gameObject, "UITexture_me").GetComponent<UITexture>();
        lbLevel = Util.FindChildRecursive(this.gameObject, "Label_Skill_Lv_me").GetComponent<UILabel>();
        lbSkillName = Util.FindChildRecursive(this.gameObject, "Label_SkillName_me").GetComponent<UILabel>();

        txChar_Other = Util.FindChildRecursive(this.gameObject, "UITexture_other").GetComponent<UITexture>();
        lbLevel_Other = Util.FindChildRecursive(this.gameObject, "Label_Skill_Lv_other").GetComponent<UILabel>();
        lbSkillName_Other = Util.FindChildRecursive(this.gameObject, "Label_SkillName_other").GetComponent<UILabel>();

        trDummyMe = Util.FindChildRecursive(this.gameObject, "Character_Skill_Dummy_me").transform;
        trDummyOther = Util.FindChildRecursive(this.gameObject, "Character_Skill_Dummy_other").transform;

        spBG1Me = Util.FindChildRecursive(Util.FindChildRecursive(this.gameObject, "Ingame_Character_Skill_me"), "Sprite_Character").GetComponent<UISprite>();
        spBG2Me = Util.FindChildRecursive(Util.FindChildRecursive(this.gameObject, "Ingame_Character_Skill_me"), "Sprite_Character (1)").GetComponent<UISprite>();

        spBG1Other = Util.FindChildRecursive(Util.FindChildRecursive(this.gameObject, "Ingame_Character_Skill_other"), "Texture_Character").GetComponent<UISprite>();
        spBG2Other = Util.FindChildRecursive(Util.FindChildRecursive(this.gameObject, "Ingame_Character_Skill_other"), "Texture_Character (1)").GetComponent<UISprite>();
    }

    protected override void Open(int _pageCount)
    {
        PageCount = _pageCount;

        // Each open resets the animator to idle before a play method starts one side's animation.
        anim.Play("ingame_skill_idle", 0, 0f);
    }

    public override void Close()
    {
        base.Close();
    }

    void SetPageData(string _result)
    {
    }

    void SetPageData(int _cidx)
    {
        cidx = _cidx;

        // Find returns null for an index that is not in card_list, and the next line reads from
        // the result, so the index must exist in the table.
        CrewCardDesc _ccd = ConfigData.theCrewCardDataTable.card_list.Find((p) => (p.cidx == _cidx));
        string _skillName = Util.GetCaption(_ccd.c_skill_name); //전용스킬이름
        Texture _portrait = ObjectLoader.Instance.Load(_ccd.bundle, _ccd.portrait) as Texture; //캐릭터포트레잇
        txChar.mainTexture = _portrait;
        lbSkillName.text = _skillName;
        txChar_Other.mainTexture = _portrait;
        lbSkillName_Other.text = _skillName;

        grade = _ccd.grade;

        Color _c;
        // Grades 1 to 4 each have a fixed tint; any other grade, such as 0 or 5, leaves the
        // sprites white.
        switch (grade)
        {
            case 1:
                _c = new Color(1, 0.9254902f, 0.7764706f, 1);
                break;
            case 2:
                _c = new Color(0, 0.9882353f, 1, 1);
                break;
            case 3:
                _c = new Color(1, 0, 0.9647059f, 1);
                break;
            case 4:
                _c = new Color(1, 0.91764706f, 0, 1);
                break;
            default:
                _c = Color.white;
                break;
        }
        spBG1Me.color = _c;
        spBG2Me.color = _c;
        spBG1Other.color = _c;
        spBG2Other.color = _c;

        Transform _tr;
        // A child named "me_" plus the index (for example me_1001 for index 1001) gives a per-card
        // portrait position; without one, the portrait sits on the dummy root.
        _tr = Util.FindChildRecursive(trDummyMe, string.Format("me_{0}", _cidx));
        if (_tr == null)
        {
            _tr = trDummyMe;
        }

        Util.AttachTransform(txChar.gameObject, _tr);

        // The other side follows the same rule with the "other_" prefix and its own dummy root.
        _tr = Util.FindChildRecursive(trDummyOther, string.Format("other_{0}", _cidx));
        if (_tr == null)
        {
            _tr = trDummyOther;
        }

        Util.AttachTransform(txChar_Other.gameObject, _tr);
    }
    
    private void PlaySkillCharacter_Me(int _level)
    {
        lbLevel.text = "Lv." + _level.ToString();
        anim.Play("ingame_skill_me", 0, 0f);
        // Grades 1 to 4 play EF_111 to EF_114 in order; any other grade reuses EF_111, the grade 1
        // sound.
        switch (grade)
        {
            case 1:
                SoundManager.Instance.PlayEffect_ID("EF_111");
                break;
            case 2:
                SoundManager.Instance.PlayEffect_ID("EF_112");
                break;
            case 3:
                SoundManager.Instance.PlayEffect_ID("EF_113");
                break;
            case 4:
                SoundManager.Instance.PlayEffect_ID("EF_114");
                break;
            default:
                SoundManager.Instance.PlayEffect_ID("EF_111");
                break;
        }
    }

    private void PlaySkillCharacter_Other(int _level)
    {
        lbLevel_Other.text = "Lv." + _level.ToString();
        // Same as the local side, but it fills the other side's level label and plays
        // ingame_skill_other.
        anim.Play("ingame_skill_other", 0, 0f);
        switch (grade)
        {
            case 1:
                SoundManager.Instance.PlayEffect_ID("EF_111");
                break;
            case 2:
                SoundManager.Instance.PlayEffect_ID("EF_112");
                break;
            case 3:
                SoundManager.Instance.PlayEffect_ID("EF_113");
                break;
            case 4:
                SoundManager.Instance.PlayEffect_ID("EF_114");
                break;
            default:
                SoundManager.Instance.PlayEffect_ID("EF_111");
                break;
        }
    }

    public override void PageRefresh(string _name)
    {
    }

    //애니매이션 이벤트 호출
    void OnCompleteAnimPage(string _name)
    {
        // Called by an animation event with the finished clip's name; any name other than the two
        // below leaves the page open.
        if (_name.Equals("ingame_skill_me"))
        {
            PageManager.Instance.ClosePage(this.gameObject.name);

        }
        if (_name.Equals("ingame_skill_other"))
        {
            // Card index 2042 skips RemoveCrewDeck; every other card asks GameGUIManager to remove
            // its crew deck before the page closes.
            if (cidx != 2042)
            {
                GameGUIManager.Instance.RemoveCrewDeck();
            }

            PageManager.Instance.ClosePage(this.gameObject.name);
        }
    }
}
