/*
 * Shows a purchase confirmation popup for either a skin (CPShopDesc) or a common shop product,
 * depending on which SetPageData overload is called. The caller registers a callback through
 * SetPageDele, and Close passes it the result: 1 if the purchase button was pressed, 0 otherwise.
 * The callback is dropped after that one call, and Open resets the result to 0. For a skin the
 * player already owns with time left, the popup becomes a wear or unwear prompt. A term skin also
 * gets a once-per-second countdown coroutine that sends an unwear request when the time runs out.
 * All texts are built in the shared Util.sb buffer, which each block clears before use.
 */
using DLL_DataTables.League;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DLL_Common;
using Enums = DLL_Common.Enums;
using DLL_Common.UserAssets;

public class PageController_Lobby_Popup_Shop : PageController
{
    /// <summary>
    /// Set to 1 by OnClickOK and to 0 by Open and OnClickClose, then read by Close when it calls
    /// deleShop.
    /// </summary>
    private int result;
    private DeleGenericOneParam<int> deleShop;

    /// <summary>
    /// The player's owned copy of the skin being shown, or null if it is not owned. Its remainsec
    /// decides between the buy layout and the wear layout.
    /// </summary>
    private SkinInfo my_skin;

    private CPShopDesc skininfo;
    /// <summary>
    /// Set to the game clock plus the owned skin's remainsec; PopSkinTimer counts down against it.
    /// </summary>
    private int end_time;
    private int remain;
    #region monobehaviour
    protected override void Awake()
    {
        base.Awake();

        EventDelegate del = new EventDelegate(this, "OnClickClose");
        Util.FindChildRecursive(this.gameObject, "Button_Cancel").GetComponent<UIButton>().onClick.Add(del);

        del = new EventDelegate(this, "OnClickOK");
        Util.FindChildRecursive(this.gameObject, "Button_Purchase").GetComponent<UIButton>().onClick.Add(del);
    }
    #endregion

    protected override void Open(int _pageCount)
    {
        this.PageCount = _pageCount;
        this.result = 0;
    }

	public override void Close ()
	{
        base.Close();

        // The callback runs after base.Close and is cleared, so each registration fires at most
        // once. A popup closed with no registered callback reports nothing.
        if (this.deleShop != null)
        {
            this.deleShop(this.result);
            this.deleShop = null;
        }
	}

    #region local function

    void SetPageDele(DeleGenericOneParam<int> _dele)
    {
        this.deleShop = _dele;
    }

    void SetPageData(CPShopDesc _product)
    {
        this.skininfo = _product;
        
        // The owned skin is matched by idx; the result is null when the player does not own this
        // skin.
        this.my_skin = MonoSingleton<MyUserData>.instance.srvData.skin_list.Find(p => p.idx == _product.idx);

        // 스킨 제목
        Util.FindChildRecursive(this.gameObject, "Label_Title").GetComponent<UILabel>().text = Util.GetCaption(_product.skin_name);
        Util.FindChildRecursive(this.gameObject, "Label_Title_01").GetComponent<UILabel>().text = Util.GetCaption(_product.skin_name);

        // 스킨 아이콘
        GameObject goIconBox = Util.FindChildRecursive(this.gameObject, "Sprite_Box");
        GameObject goIconGold = Util.FindChildRecursive(this.gameObject, "Sprite_Gold");
        GameObject goIconGem = Util.FindChildRecursive(this.gameObject, "Sprite_Gem");

        // All three icon slots are hidden, then the gem slot is reused to hold the skin icon. The
        // Fortress branch hides it again because it shows a building object instead.
        goIconBox.SetActive(false);
        goIconGold.SetActive(false);
        goIconGem.SetActive(false);

        goIconGem.SetActive(true);

        // Removes any building preview left by an earlier call so that previews do not pile up
        // under Dummy_Building.
        NGUITools.DestroyChildren(Util.FindChildRecursive(this.gameObject, "Dummy_Building").transform);

        if (this.skininfo.skin_type == Enums.SkinType.Captain)
        {
            string key_bunld = skininfo.bundle;
            // For example, applyto_idx 2 with prefab 01 gives the keys Horse2_01_blue and
            // captain_2_01_blue_b, both loaded from the skin's own bundle.
            string key_name = "Horse" + skininfo.applyto_idx.ToString() + "_" + skininfo.prefab + "_blue";
            string key_sprite = "captain_" + skininfo.applyto_idx.ToString() + "_" + skininfo.prefab + "_blue_b";
            GameObject obj = ObjectLoader.Instance.Load(key_bunld, key_name) as GameObject;
            UIAtlas atlas = obj.GetComponent<UIAtlas>();
            goIconGem.GetComponent<UISprite>().atlas = atlas;
            goIconGem.GetComponent<UISprite>().spriteName = key_sprite;
        }
        else if (this.skininfo.skin_type == Enums.SkinType.Fortress)
        {
            goIconGem.SetActive(false);
            //  빌딩이 라이브러리에 없고 하나의 프리팹 안에 블루,레드 오브젝트가 숨어있는 구조라 특수하게 처리
            string key = "UI/Ingame/Unit/Building/TileBuilding_atack00";
            
            // After the shadow is hidden, only the base skin object, the blue colour group and the
            // blue skin object for this prefab suffix are switched on.
            GameObject unit_obj = ObjectLoader.Instance.MakeGO(key);

            Util.FindChildRecursive(unit_obj, "Sprite_Attack00_shadow").gameObject.SetActive(false);
            Util.AttachTransform(unit_obj, Util.FindChildRecursive(this.gameObject, "Dummy_Building").transform);

            GameObject skinBase = Util.FindChildRecursive(unit_obj, "Attack_base01").transform.GetChild(0).gameObject;

            skinBase.SetActive(true);

            Transform color_skeleton = skinBase.transform;
            string color_name = "Attack_01_base_skin_00_" + skininfo.prefab;
             
            // The names are built from the prefab suffix; for example, prefab 03 enables
            // Attack_01_base_skin_00_03 and Blue_attack_01_color_skin_00_03.
            Util.FindChildRecursive(color_skeleton.gameObject, color_name).SetActive(true);
            Util.FindChildRecursive(color_skeleton.gameObject, "Blue_color").gameObject.SetActive(true);

            color_name = "Blue_attack_01_color_skin_00_" + skininfo.prefab;
            Util.FindChildRecursive(color_skeleton.gameObject, color_name).SetActive(true);
            
            Animator anim = unit_obj.GetComponentInChildren<Animator>();
            // Plays the blue idle state from its first frame at normal speed, so the preview is
            // animated.
            anim.Play("blue_idle_01", 0, 0f);
            anim.speed = 1.0f;
        }
         
        GameObject goNoIap = Util.FindChildRecursive(this.gameObject, "NO_IAP");
        GameObject goIap = Util.FindChildRecursive(this.gameObject, "IAP");

        // 그렘
        GameObject gem = Util.FindChildRecursive(this.gameObject, "Sprite_Icon_Gem");
        // Default buy layout: the CP icon and price label are shown and the gem icon is hidden.
        // The owned branch below hides the CP icon and price label again.
        gem.gameObject.SetActive(false);

        // 캡틴포인트
        GameObject gemP = Util.FindChildRecursive(this.gameObject, "Sprite_Icon_CP");
        gemP.gameObject.SetActive(true);

        // 가격
        GameObject okLabel = Util.FindChildRecursive(this.gameObject, "Label_OK");
        okLabel.gameObject.SetActive(true);
        
        // Owned with time left: the wear prompt is shown, with Label_IAP reading "off" when the
        // skin is worn and "on" when it is not. Pressing purchase still returns result 1 to the
        // caller.
        if (my_skin != null && my_skin.remainsec > 0)
        {
            goNoIap.SetActive(true);
            goIap.SetActive(true);

            gemP.gameObject.SetActive(false);
            okLabel.gameObject.SetActive(false);
           

            if (Util.isWearSkin(my_skin.idx))
            {
                Util.FindChildRecursive(this.gameObject, "Label_description").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_q");
                Util.FindChildRecursive(goIap, "Label_IAP").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_off");
            }
            else
            {
                Util.FindChildRecursive(this.gameObject, "Label_description").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_q");
                Util.FindChildRecursive(goIap, "Label_IAP").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_on");
            }



            //  기간제
            if (_product.isTerm)
            {
                //  남은시간 공유
                end_time = GameManager.GametimeSinceStartup + (int)my_skin.remainsec;
                // The label is first set from the stored remainsec, and the coroutine then
                // refreshes it from end_time.
                Util.sb.Remove(0, Util.sb.Length);
                Util.sb.Append(Util.GetCaption("caption_shop_term_1"));
                Util.sb.Append(" ");
                Util.sb.Append(Util.GetStringTimerUnit_Day(my_skin.remainsec));
                // Coroutines cannot start on an inactive object, so the timer is skipped when the
                // page is hidden and the label keeps the time left above.
                if (gameObject.activeInHierarchy)
                {
                    StopCoroutine("PopSkinTimer");
                    StartCoroutine("PopSkinTimer");
                }

            }
            else
            {
                // A permanent owned skin shows the permanent caption and runs no timer.
                Util.sb.Remove(0, Util.sb.Length);
                Util.sb.Append(Util.GetCaption("caption_shop_term_1"));
                Util.sb.Append(" ");
                Util.sb.Append(Util.GetCaption("caption_shop_term_permanent"));
            }

            //  표기할 텍스트
            Util.FindChildRecursive(this.gameObject, "Label_RewardNum").GetComponent<UILabel>().text = Util.sb.ToString();
            Util.sb.Append(Util.GetStringTimerUnit_Day(_product.term_hour * 3600L));
        }
        else
        {
            goNoIap.SetActive(true);
            goIap.SetActive(false);
            // Not owned, or no time left: the price is shown with its currency icon. Price types
            // other than CP and gem leave the icon objects untouched by the switch.
            Util.FindChildRecursive(goNoIap, "Label_OK").GetComponent<UILabel>().text = _product.price_a.ToString("N0");

            switch (_product.price_t)
            {
                case Enums.RewardType.Reward_FC_CP:                //  캡틴포인트
                    Util.FindChildRecursive(goNoIap, "Sprite_Icon_CP").SetActive(true);
                    Util.FindChildRecursive(goNoIap, "Sprite_Icon_Gem").SetActive(false);
                    Util.FindChildRecursive(goNoIap, "Sprite_Icon_Gold").SetActive(false); 
                    break;

                case Enums.RewardType.Reward_FC_Gem:                          //  빌더캐쉬
                    Util.FindChildRecursive(goNoIap, "Sprite_Icon_CP").SetActive(false);
                    Util.FindChildRecursive(goNoIap, "Sprite_Icon_Gem").SetActive(true);
                    Util.FindChildRecursive(goNoIap, "Sprite_Icon_Gold").SetActive(false);  
                    break;
            }

            Util.FindChildRecursive(this.gameObject, "Label_description").GetComponent<UILabel>().text = Util.GetCaption("lobby_shop_caption012");

            // 한시적, 영구
            Util.sb.Remove(0, Util.sb.Length);
            Util.sb.Append(Util.GetCaption("caption_shop_term_1"));
            Util.sb.Append(" ");
            // A term product shows its length as term_hour converted to seconds for the day
            // formatter; for example, 48 hours becomes 172800.
            if (_product.isTerm)
            {
                Util.sb.Append(Util.GetStringTimerUnit_Day(_product.term_hour * 3600L));
            }
            else
            {
                Util.sb.Append(Util.GetCaption("caption_shop_term_permanent"));
            }
            Util.FindChildRecursive(this.gameObject, "Label_RewardNum").GetComponent<UILabel>().text = Util.sb.ToString();
        }
    }

    void SetPageData(DLL_DataTables.Shops.CommonProductDesc _product)
    {
        // Clears a building preview left from an earlier skin, since the same popup serves both
        // overloads.
        NGUITools.DestroyChildren(Util.FindChildRecursive(this.gameObject, "Dummy_Building").transform);

        // 스킨 제목
        Util.FindChildRecursive(this.gameObject, "Label_Title").GetComponent<UILabel>().text = Util.GetCaption(_product.item_name);
        Util.FindChildRecursive(this.gameObject, "Label_Title_01").GetComponent<UILabel>().text = Util.GetCaption(_product.item_name);

        // 스킨 아이콘
        GameObject goIconBox = Util.FindChildRecursive(this.gameObject, "Sprite_Box");
        GameObject goIconGold = Util.FindChildRecursive(this.gameObject, "Sprite_Gold");
        GameObject goIconGem = Util.FindChildRecursive(this.gameObject, "Sprite_Gem");

        goIconBox.SetActive(false);
        goIconGold.SetActive(false);
        goIconGem.SetActive(false);

        //     상품타입 - 코인
        //  코인 타입
        if (_product.itm_type == Enums.RewardType.Reward_FC_Gem)
        {
            goIconGem.SetActive(true);
            goIconGem.GetComponent<UISprite>().spriteName = _product.icon_name;
        }

        //     상품타입 - 골드
        //   골드 타입
        if (_product.itm_type == Enums.RewardType.Reward_FC_Gold)
        {
            goIconGold.SetActive(true);
            goIconGold.GetComponent<UISprite>().spriteName = _product.icon_name;
        }

        //     상품타입 - TCbox
        if (_product.itm_type == Enums.RewardType.Reward_Pack_TCBox)
        {
            goIconBox.SetActive(true);
            goIconBox.GetComponent<UISprite>().spriteName = _product.icon_name;
        }

        Util.FindChildRecursive(this.gameObject, "Label_RewardNum").GetComponent<UILabel>().text = _product.itm_v1.ToString("N0");

        GameObject goNoIap = Util.FindChildRecursive(this.gameObject, "NO_IAP");
        GameObject goIap = Util.FindChildRecursive(this.gameObject, "IAP");

        Util.FindChildRecursive(goNoIap, "Sprite_Icon_CP").SetActive(false);
        Util.FindChildRecursive(goNoIap, "Label_OK").SetActive(true);

        // NO_IAP
        if (_product.iapcode < 1)
        {
            goNoIap.SetActive(true);
            goIap.SetActive(false);

            if (_product.price_type == Enums.RewardType.Reward_FC_Gem)
            {
                Util.FindChildRecursive(goNoIap, "Sprite_Icon_Gem").SetActive(true);
                Util.FindChildRecursive(goNoIap, "Sprite_Icon_Gold").SetActive(false);
            }
            if (_product.price_type == Enums.RewardType.Reward_FC_Gold)
            {
                Util.FindChildRecursive(goNoIap, "Sprite_Icon_Gem").SetActive(false);
                Util.FindChildRecursive(goNoIap, "Sprite_Icon_Gold").SetActive(true);
            }

            Util.FindChildRecursive(goNoIap, "Label_OK").GetComponent<UILabel>().text = _product.price_v1.ToString("N0");
        }
        else // IAP
        {
            goNoIap.SetActive(false);
            goIap.SetActive(true);

            DLL_DataTables.Shops.StableIAPCode iapStable = ConfigData.theShop_StableProductsDataTable.iapcode_list.Find(p => p.iapcode == _product.iapcode);

            Util.FindChildRecursive(goIap, "Label_IAP").GetComponent<UILabel>().text = SDKManager.Instance.GetLocalizedPrice(iapStable);
        }
    }

    void OnClickOK()
    {
        this.result = 1;
        PageManager.Instance.ClosePage(this.gameObject.name);
    }


    void OnClickClose()
    {
        // Clears the owned-skin reference so that Close reports 0 to the caller.
        this.my_skin = null;
        this.result = 0;
        PageManager.Instance.ClosePage(this.gameObject.name);
    }


    IEnumerator PopSkinTimer()
    {
        // remain is computed before the loop, so a skin that has already expired goes straight to
        // the request below.
        this.remain = this.end_time - GameManager.GametimeSinceStartup;
        // Each pass recomputes the time left from end_time, redraws the label and waits one
        // second. The loop ends once remain is zero or below.
        while (this.remain > 0)
        {
            this.remain = this.end_time - GameManager.GametimeSinceStartup;

            Util.sb.Remove(0, Util.sb.Length);
            Util.sb.Append(Util.GetCaption("caption_shop_term_1"));
            Util.sb.Append(" ");
            Util.sb.Append(Util.GetStringTimerUnit_Day(remain));
            Util.FindChildRecursive(this.gameObject, "Label_RewardNum").GetComponent<UILabel>().text = Util.sb.ToString();

            yield return Util.GetWaitForSeconds(1.0f);
        }
        
        // When the countdown ends while the coroutine is still running, Request_Skin_Wear is sent
        // for this skin with false as its last argument.
        WebSocketStateLobby.Instance.Request_Skin_Wear(skininfo.skin_type, skininfo.idx, false);

    }
    #endregion
}
