/*
 * Offers a rewarded ad. SetPageData fills the title and one reward panel from the view-ad table
 * entry for the given ad type, and SetPageDele registers a callback. The yellow button reports
 * true, the close and disabled buttons report false, and each then closes the page. Open
 * re-enables the yellow button and hides the disabled one, and SetButtonAD can swap them later.
 */
using UnityEngine;

public class PageController_Lobby_Popup_Show_AD : PageController
{

	// 팝업 닫을 리턴 딜리게이트
    private DeleGenericOneParam<bool> deleAD;
    //  보상 리스트 한번만 가져오기
    private GameObject goBonusList;

    /// <summary>
    /// Cached in Awake so that SetPageData does not search the hierarchy for them each time.
    /// </summary>
    private UILabel lbCount;
    private UILabel lbTitle;
    private UILabel lbTitleSub;

    #region monobehaviour
    protected override void Awake()
    {
        base.Awake();
        EventDelegate del = new EventDelegate(this, "OnClickAD_OK");
        Util.FindChildRecursive(this.gameObject, "Button_Yellow").GetComponent<UIButton>().onClick.Add(del);

        del = new EventDelegate(this, "OnClickAD_NO");
        Util.FindChildRecursive(this.gameObject, "Button_close").GetComponent<UIButton>().onClick.Add(del);
        Util.FindChildRecursive(this.gameObject, "Button_Disable").GetComponent<UIButton>().onClick.Add(del);
          
        lbTitle = Util.FindChildRecursive(this.gameObject, "Label_Title").GetComponent<UILabel>();
        lbTitleSub = Util.FindChildRecursive(this.gameObject, "Label_Title01").GetComponent<UILabel>();
        goBonusList = Util.FindChildRecursive(this.gameObject, "Bonus_List");
        lbCount = Util.FindChildRecursive(this.gameObject, "Label_RewardNum").GetComponent<UILabel>();
    }
    #endregion

    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;
        Util.FindChildRecursive(this.gameObject, "Button_Yellow").SetActive(true);
        Util.FindChildRecursive(this.gameObject, "Button_Disable").SetActive(false);
    }

	public override void Close ()
	{
        base.Close();
	}
	
    #region local function
    void SetPageData(string _result)
    {
    }

    void SetPageData(DLL_Common.UserAssets.ViewAdType _type)
    {
        // A type with no table row returns early and leaves the previous contents in place. The
        // cases below read their reward values from this row.
        if (!ConfigData.theViewAdTable.dic_viewAd.ContainsKey(_type))
        {
            return;
        }

        
        //  타이틀, 타이틀2, 상품종류, 값, 설명문
        string rewardObjName = "-", reward_value = string.Empty, descriptionTxt = string.Empty, titlTxt = string.Empty;
        switch(_type)
        {
            case DLL_Common.UserAssets.ViewAdType.CHEST_QUICK:          //  즉시 상자 오픈
                titlTxt = "caption_AD_009";
                rewardObjName = "Reward_Card";
                // The quick chest open always shows a fixed x2 and no description.
                reward_value = "x2";
                descriptionTxt = string.Empty;
                break;
                
            case DLL_Common.UserAssets.ViewAdType.GEM:                  //  젬
                titlTxt = "caption_AD_007";
                rewardObjName = "Reward_Gem";
                // The gem case shows x followed by reward_v1, e.g. reward_v1 5 gives x5.
                reward_value = "x" + ConfigData.theViewAdTable.dic_viewAd[_type].reward_v1.ToString();
                descriptionTxt = Util.GetCaption("caption_AD_008");
                break;

            case DLL_Common.UserAssets.ViewAdType.CHEST_SLOT1:          //  상자 단축 1
                titlTxt = "caption_AD_004";
                rewardObjName = "Reward_Card";
                // The three chest slot types share one layout: a range from reward_v1 to
                // reward_v2, e.g. 10~30.
                reward_value = ConfigData.theViewAdTable.dic_viewAd[_type].reward_v1.ToString() + "~" + ConfigData.theViewAdTable.dic_viewAd[_type].reward_v2.ToString();
                descriptionTxt = Util.GetCaption("caption_AD_005");
                break;
            case DLL_Common.UserAssets.ViewAdType.CHEST_SLOT2:          //  상자 단축 2
                titlTxt = "caption_AD_004";
                rewardObjName = "Reward_Card";
                reward_value = ConfigData.theViewAdTable.dic_viewAd[_type].reward_v1.ToString() + "~" + ConfigData.theViewAdTable.dic_viewAd[_type].reward_v2.ToString();
                descriptionTxt = Util.GetCaption("caption_AD_005");
                break;
            case DLL_Common.UserAssets.ViewAdType.CHEST_SLOT3:          //  상자 단축 3
                titlTxt = "caption_AD_004";
                rewardObjName = "Reward_Card";
                reward_value = ConfigData.theViewAdTable.dic_viewAd[_type].reward_v1.ToString() + "~" + ConfigData.theViewAdTable.dic_viewAd[_type].reward_v2.ToString();
                descriptionTxt = Util.GetCaption("caption_AD_005");
                break;
            case DLL_Common.UserAssets.ViewAdType.CHEST_FREE:              //  무료박스 단축
                titlTxt = "caption_AD_002";
                rewardObjName = "Reward_Time";
                // reward_v1 is divided by 60 using integer division before it goes into the
                // captions, e.g. 1800 gives 30 and 90 gives 1.
                reward_value = "-" + string.Format(Util.GetCaption("chest_free_remain_m"), ConfigData.theViewAdTable.dic_viewAd[_type].reward_v1 / 60 );
                descriptionTxt = string.Format(Util.GetCaption("caption_AD_003"),ConfigData.theViewAdTable.dic_viewAd[_type].reward_v1 / 60 );
                break; 
        }

        // The same caption key fills both title labels.
        lbTitle.text = Util.GetCaption(titlTxt);
        lbTitleSub.text = Util.GetCaption(titlTxt);

        // All three panels are hidden first, so only the one chosen by the switch is visible.
        Util.FindChildRecursive(this.goBonusList, "Reward_Card").SetActive(false);
        Util.FindChildRecursive(this.goBonusList, "Reward_Gem").SetActive(false);
        Util.FindChildRecursive(this.goBonusList, "Reward_Time").SetActive(false);

        Util.FindChildRecursive(this.goBonusList, rewardObjName).SetActive(true);
        Util.FindChildRecursive(Util.FindChildRecursive(this.goBonusList, rewardObjName), "Label_RewardNum").GetComponent<UILabel>().text = reward_value;
        Util.FindChildRecursive(Util.FindChildRecursive(this.goBonusList, rewardObjName), "Label_Description").GetComponent<UILabel>().text = descriptionTxt;

    }

    void SetPageDele(DeleGenericOneParam<bool> _dele)
    {
        this.deleAD = _dele;
    }

    void SetButtonAD(bool _isActive)
    {
        Util.FindChildRecursive(this.gameObject, "Button_Yellow").SetActive(_isActive);
        Util.FindChildRecursive(this.gameObject, "Button_Disable").SetActive(!_isActive);
    }
    
    public override void PageRefresh(string _name)
    {
    }

    void OnClickAD_OK()
    {
        // Both handlers call deleAD directly, so SetPageDele must run before either button can be
        // pressed.
        this.deleAD(true);

        PageManager.Instance.ClosePage(this.gameObject.name);
    }


    void OnClickAD_NO()
    {
        this.deleAD(false);

        PageManager.Instance.ClosePage(this.gameObject.name);
    }
    #endregion
}
