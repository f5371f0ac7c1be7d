/*
 * Drives one entry in the lobby shop UI. One of the Set methods fills it for a single shop corner:
 * it records the corner in conner, keeps the product in that corner's field, and draws its name,
 * icons, price, sold-out state and owned state. A click on the first child's button goes through
 * OnClickBuy to a corner-specific popup or to the store purchase chain. Popups return an int
 * through dele to ResultBuy, which checks local balances and sends the server request. Package and
 * skin countdowns run as coroutines that share end_time and remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DLL_Common.Enums;
using DLL_Common.Shops;
using DLL_Common.UserAssets;
using DLL_DataTables.Shops;
using DLL_DataTables.League;
using DLL_DataTables.UserAssets;
using DLL_DataTables.DropContainers;

/// <summary>
/// One instance serves one shop entry. Only the product field that matches conner is filled by its
/// Set method, and the others stay null. Set methods must run after Awake, because Awake wires the
/// button that they may later rewire.
/// </summary>
public class ShopItemController : MonoBehaviour
{
    #region Private Variable
    // delegate
    private DeleGenericOneParam<int> dele;
    /// <summary>
    /// Passed to the not-enough-currency popup, so that popup's answer reaches ResultMoveShop. A
    /// positive value there jumps to the gem shop.
    /// </summary>
    private DeleGenericOneParam<int> dele_move_shop;
    
    // Timer
    private UILabel lbTimer;
    // Daily Card
    private string anim_name;
    /// <summary>
    /// Assigned only by SetDailyCard. It stays null for every other corner, so OnEnable replays no
    /// animation for them.
    /// </summary>
    private Animator anim_progress;
    /// <summary>
    /// Index into theDailyCardCorner.innerList that every daily card method uses to read this
    /// entry's card, stock and price.
    /// </summary>
    private int dailyOrderID = 0;
    #endregion
    #region MonoBehaviour Functions
        /// <summary>
        /// Builds both callbacks once and adds OnClickBuy, by method name, to the onClick list of
        /// the first child's UIButton. This assumes child 0 holds the buy button. SetPackage and
        /// SetGem can later clear that list and put OnClickBuyError in its place, after which
        /// OnClickBuy is no longer reached from that button.
        /// </summary>
        void Awake()
        {
        dele = new DeleGenericOneParam<int>(this.ResultBuy);
        dele_move_shop = new DeleGenericOneParam<int>(this.ResultMoveShop);
        EventDelegate ed = new EventDelegate(this, "OnClickBuy");
            this.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(ed);
        }

    /// <summary>
    /// Coroutines end when the object is deactivated, so each countdown is restarted here from the
    /// stored end_time. The daily card progress clip chosen by SetMaxProgress is replayed from the
    /// start.
    /// </summary>
    void OnEnable()
    {
        if(anim_progress != null)
        {
            // anim_name is the clip last chosen in SetMaxProgress, played on layer 0 from
            // normalized time 0.
            anim_progress.Play(anim_name, 0, 0);
        }

        // Only packages with bExpire set have a countdown. end_time was fixed in SetPackage, so
        // the restarted timer shows the real time left rather than starting over.
        if (conner == ShopCorner.Package_Combine && package != null && package.bExpire == true)
        {
            // A coroutine started by a string name can only be stopped by the same string.
            // Stopping first keeps two countdowns from writing the label at once.
            this.StopCoroutine("packageTimer");
            this.StartCoroutine("packageTimer");
        }

        if (skin != null)
        {
            // Ownership is read from the live skin_list on each enable, so a skin bought or
            // expired while the entry was hidden gets the right timer state.
            SkinInfo item = MonoSingleton<MyUserData>.instance.srvData.skin_list.Find(p => p.idx == skin.idx);
            // The skin timer runs only for term skins the player owns with time left. A permanent
            // or unowned skin gets no countdown.
            if (skin.isTerm && item != null && item.remainsec > 0)
            {
                this.StopCoroutine("skinTimer");
                this.StartCoroutine("skinTimer");
            }
        }
    }
    #endregion
    #region Private Functions
        // Package
    private IEnumerator packageTimer()
    {
        // remain is computed before the loop, so an end_time already in the past skips the loop
        // and goes straight to the expired view. For example, end_time 1000 and a game time of
        // 1003 give remain -3.
        remain = end_time - GameManager.GametimeSinceStartup;

        // Each pass recomputes remain from end_time instead of subtracting one. A late or skipped
        // second therefore does not make the display drift.
        while(remain > 0)
        {
            remain = end_time - GameManager.GametimeSinceStartup;

            // Util.sb is a shared StringBuilder, so it is emptied before each reuse. The label
            // reads the caption, " : ", then the remaining time formatted by
            // GetStringTimerUnit_Day.
            Util.sb.Remove(0, Util.sb.Length);
            Util.sb.Append(Util.GetCaption("caption_shop_005"));
            Util.sb.Append(" : ");
            Util.sb.Append(Util.GetStringTimerUnit_Day(remain));
            lbTimer.text = Util.sb.ToString();
            yield return Util.GetWaitForSeconds(1f);
        }

        // After expiry the label keeps only the caption. The entry gets the same Soldout overlay
        // and disabled button that SetPackage gives when remaincnt is below 1.
        lbTimer.text = Util.GetCaption("caption_shop_005");

        Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(true);
        Util.FindChildRecursive(this.gameObject, "Button").GetComponent<UIButton>().enabled = false;


        yield return null;
    }

    // Skin
    private IEnumerator skinTimer()
    {
        // Same countdown pattern as packageTimer, but it writes into Label_Grade, which the owned
        // view leaves empty for the countdown to fill.
        this.remain = this.end_time - GameManager.GametimeSinceStartup;

        while (this.remain > 0)
        {
            this.remain = this.end_time - GameManager.GametimeSinceStartup;

            Util.sb.Remove(0, Util.sb.Length);
            Util.sb.Append(Util.GetCaption("caption_all_275"));
            Util.sb.Append(Util.GetStringTimerUnit_Day(this.remain));
            Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = Util.sb.ToString();

            yield return Util.GetWaitForSeconds(1f);
        }

        // When time runs out the entry goes back to the purchasable look. The wear panel is
        // hidden, the buy panel is shown, the price is restored and the product caption is set.
        // The skin_list entry itself is not touched here.
        GameObject goInfo = Util.FindChildRecursive(this.gameObject, "Button_Info");
        GameObject goInfo2 = Util.FindChildRecursive(this.gameObject, "Button_Info_wear");

        goInfo.SetActive(true);
        goInfo2.SetActive(false);

        Util.FindChildRecursive(this.gameObject, "Label_Num").GetComponent<UILabel>().text = this.skin.price_a.ToString("N0");
        Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_item_product");

        yield return null;
    }
    #endregion
    #region Public Function
    #region Set Func
    #region Package
    /// <summary>
    /// Fills the entry for a package. It keeps SICODE, the store product id and the pack type,
    /// which the IAP chain (CompleteValideDateChech, CompletePurchase) and BuyPackage read later.
    /// </summary>
    public void SetPackage(PackageProduct _package)
    {
        this.package = _package;
        this.conner = ShopCorner.Package_Combine;
        this.sicode = this.package.SICODE;
        this.mktProductId = _package.mkt_ProductId;
        this.pktype = (int)_package.PackType;

        this.lbTimer = Util.FindChildRecursive(this.gameObject, "Label_TimeOffer").GetComponent<UILabel>();

        Transform tr = Util.FindChildRecursive(this.gameObject.transform, "model");
        // The display model is built from the package's bundle and prefab names. When MakeGO
        // returns null, nothing is attached under "model" and the rest of the setup still runs.
        GameObject obj = ObjectLoader.Instance.MakeGO(this.package.bundle, this.package.imgprefab);

        if (obj != null)
        {
            Util.AttachTransform(obj, tr);
        }

        // The timer label is cleared first, so it ends up with either the live countdown (expiring
        // packages) or the one-time caption, never leftover text from earlier data.
        this.lbTimer.text = string.Empty;

        // Time 표시
        if(_package.bExpire == true)
        {
            // end_time is an absolute point on GameManager.GametimeSinceStartup. At game time 120
            // with remainSec 3600, end_time is 3720, and packageTimer counts down to it.
            this.end_time = GameManager.GametimeSinceStartup + _package.remainSec;
            // A coroutine cannot start on an inactive object. In that case OnEnable starts the
            // timer once the entry is shown.
            if(this.gameObject.activeInHierarchy == true)
            {
                this.StopCoroutine("packageTimer");
                this.StartCoroutine("packageTimer");
            }
        }
        else
        {
            this.lbTimer.text = Util.GetCaption("caption_pack_time_one");
        }

        // Soldout 표시
        if( this.package.BCI.remaincnt < 1)
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(true);
            Util.FindChildRecursive(this.gameObject, "Button").GetComponent<UIButton>().enabled = false;
        }
        else
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(false);
            Util.FindChildRecursive(this.gameObject, "Button").GetComponent<UIButton>().enabled = true;
        }
        
        // Price
        GameObject goGemPrice = Util.FindChildRecursive(this.gameObject, "Gem_Price");
        GameObject goCoinPrice = Util.FindChildRecursive(this.gameObject, "Coin_Price");
        GameObject goMoneyPrice = Util.FindChildRecursive(this.gameObject, "Label_Price_Money");

        // All three price displays are hidden, then at most one is shown for the payment category.
        // An Assets price that is neither gem nor gold leaves all three hidden.
        goGemPrice.SetActive(false);
        goCoinPrice.SetActive(false);
        goMoneyPrice.SetActive(false);

        // 결제 방식
        if (this.package.payCate == ShopItemPaymentCategory.IAP)
        {
            goMoneyPrice.SetActive(true);

            Util.Log("--------------------------------------------------");
            Util.Log(this.package.mkt_ProductId);
			Util.Log(this.package.iapcode);

            // If no table entry matches the iapcode, Price stays empty and the error path below is
            // taken.
            StableIAPCode p = ConfigData.theShop_StableProductsDataTable.iapcode_list.Find(_x => _x.iapcode == this.package.iapcode);

            string Price = string.Empty;
            if (p != null)
            {
                Price = SDKManager.Instance.GetLocalizedPrice(p);

            }
            // With no price, the label shows the fallback caption. onClick is cleared, which
            // removes the OnClickBuy handler added in Awake, and OnClickBuyError becomes the only
            // handler, so a click opens the error popup.
            if (string.IsNullOrEmpty(Price))
            {
				goMoneyPrice.GetComponent<UILabel>().text = Util.GetCaption("caption_all_302");
				goMoneyPrice.transform.GetChild(0).GetComponent<UILabel>().text = Util.GetCaption("caption_all_302");
			
				EventDelegate ed = new EventDelegate(this, "OnClickBuyError");
				this.transform.GetChild(0).GetComponent<UIButton>().onClick.Clear();
				this.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(ed);
            }
            else
            {
                goMoneyPrice.GetComponent<UILabel>().text = Price;
                goMoneyPrice.transform.GetChild(0).GetComponent<UILabel>().text = Price;
            }

            // This second check sets the final label text. When SuccessShopInfo is true the label
            // takes Price as it stands. When it is false the fallback caption and the error
            // handler are applied whatever Price held.
            if (SDKManager.SuccessShopInfo == true)
            {
                // Price
                goMoneyPrice.GetComponent<UILabel>().text = Price;
                goMoneyPrice.transform.GetChild(0).GetComponent<UILabel>().text = Price;
            }
            else
            {
                goMoneyPrice.GetComponent<UILabel>().text = Util.GetCaption("caption_all_302");
                goMoneyPrice.transform.GetChild(0).GetComponent<UILabel>().text = Util.GetCaption("caption_all_302");

                EventDelegate ed = new EventDelegate(this, "OnClickBuyError");
                this.transform.GetChild(0).GetComponent<UIButton>().onClick.Clear();
                this.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(ed);
            }
        }

        // Game-currency packages show the gem or gold price. Both child labels get the same
        // amount, formatted with "N0" as a whole number with group separators, such as 12000 as
        // "12,000" in a culture that uses commas.
        if (this.package.payCate == ShopItemPaymentCategory.Assets)
        {
            if (this.package.price.t == RewardType.Reward_FC_Gem)
            {
                goGemPrice.SetActive(true);
                Util.FindChildRecursive(goGemPrice, "Label_Price").GetComponent<UILabel>().text = this.package.price.a.ToString("N0");
                Util.FindChildRecursive(goGemPrice, "Label_Price01").GetComponent<UILabel>().text = this.package.price.a.ToString("N0");
            }

            if (this.package.price.t == RewardType.Reward_FC_Gold)
            {
                goCoinPrice.SetActive(true);
                Util.FindChildRecursive(goCoinPrice, "Label_Price").GetComponent<UILabel>().text = this.package.price.a.ToString("N0");
                Util.FindChildRecursive(goCoinPrice, "Label_Price01").GetComponent<UILabel>().text = this.package.price.a.ToString("N0");
            }
           
        }
    }
    #endregion
    #region Daily Card
    /// <summary>
    /// Fills the entry for one daily card. anim_progress and dailyOrderID are set first because
    /// UpdateDailyCard, SetMaxProgress and Complete_Sell, called at the end, read them.
    /// </summary>
    public void SetDailyCard(int _orderID)
    {
        anim_progress = Util.FindChildRecursive(this.gameObject, "Progress Bar").GetComponent<Animator>();
        this.conner = ShopCorner.DailyCard;
        dailyOrderID = _orderID;
        // An order with no items returns here, after conner and the index are set. The sprites,
        // labels and price are then left as they were.
        if (MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList.Count < 1)
            return;
        // Crew cards draw from the crew atlas and every other item type from the captain atlas.
        // The sprite name set below must exist in the chosen atlas.
        if (MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].itm.type == (int)RewardType.Reward_ITM_CrewCard)
        {
            Util.FindChildRecursive(this.gameObject, "Sprite_Character").GetComponent<UISprite>().atlas = LobbyGUIManager.Instance.atlas_crew;//Sprite_Card atlas
        }
        else
        {
            Util.FindChildRecursive(this.gameObject, "Sprite_Character").GetComponent<UISprite>().atlas = LobbyGUIManager.Instance.atlas_cap;//Sprite_Character atlas
        }
        
        string icon = Util.GetCardIcon_ID(MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].itm.v1);
        Util.FindChildRecursive(this.gameObject, "Sprite_Character").GetComponent<UISprite>().spriteName = icon;
        
        int grade_value = Util.GetCardGrade_ID(MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].itm.v1);
        string grade_name = string.Empty;
        Color grade_color = ConfigData.Color_Grade1;
        // Grades 1 to 4 map to rarity captions and their colors. 5 and 6 use the captain and ship
        // captions with Color_Grade1. Any other value leaves grade_name empty and the color at
        // Color_Grade1.
        switch (grade_value)
        {
            case 1: grade_name = "deck_grade_common_nc"; grade_color = ConfigData.Color_Grade1; break;
            case 2: grade_name = "deck_grade_rare_nc"; grade_color = ConfigData.Color_Grade2; break;
            case 3: grade_name = "deck_grade_epic_nc"; grade_color = ConfigData.Color_Grade3; break;
            case 4: grade_name = "deck_grade_legendary_nc"; grade_color = ConfigData.Color_Grade4; break;
            case 5: grade_name = "common_caption_captain"; grade_color = ConfigData.Color_Grade1; break;
            case 6: grade_name = "common_caption_ship"; grade_color = ConfigData.Color_Grade1; break;
        }
        Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = Util.GetCaption(grade_name);
        Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().color = grade_color;
        Util.FindChildRecursive(this.gameObject, "Sprite_Frame").GetComponent<UISprite>().color = grade_color;

        // The currency icon follows the price type: Icon_Cash for gems, Icon_LobbyGold for gold.
        // Other types keep whatever sprite the prefab had.
        if (MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].price.t == RewardType.Reward_FC_Gem)
        {
            Util.FindChildRecursive(this.gameObject, "Sprite_LobbyGold").GetComponent<UISprite>().spriteName = "Icon_Cash";
        }
        if (MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].price.t == RewardType.Reward_FC_Gold)
        {
            Util.FindChildRecursive(this.gameObject, "Sprite_LobbyGold").GetComponent<UISprite>().spriteName = "Icon_LobbyGold";
        }

        // Price is written here from the entry itself. UpdateDailyCard_Price, called just below,
        // writes it again from the entry that order_id points to.
        Util.FindChildRecursive(Util.FindChildRecursive(this.gameObject, "Button_Info"), "Label_Num").GetComponent<UILabel>().text = MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].price.a.ToString("N0");
        SetIconSkill(MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].itm.v1);
        // UpdateDailyCard sets the progress bar before SetMaxProgress reads its value, so it must
        // come before any call that relies on anim_name.
        UpdateDailyCard();
        UpdateDailyCard_Price();
        Complete_Sell();
        return;
    }
    /// <summary>
    /// An entry can be bought only while both the card's own remaining count and the shop stock
    /// allow it. It uses the smaller of the two: card 3 and stock 1 give 1 and the entry stays
    /// buyable, while card 0 and stock 5 give 0 and it shows sold out. When sold out, Button_Info
    /// is hidden rather than disabled.
    /// </summary>
    void Complete_Sell()
    {
        int l_card_remain = Util.GetRemainCardCount(MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].itm.v1);
        int l_stock_remain = MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].BCI.remaincnt;
        int l_remain = l_card_remain < l_stock_remain ? l_card_remain : l_stock_remain;
        if (l_remain < 1)
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(true);
            Util.FindChildRecursive(this.gameObject, "Button_Info").SetActive(false);
        }
        else
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(false);
            Util.FindChildRecursive(this.gameObject, "Button_Info").SetActive(true);
        }
    }
    /// <summary>
    /// Shows the effect icons of the card's current skill. When no current skill exists (-1), it
    /// falls back to the level-1 skill.
    /// </summary>
    private void SetIconSkill(int _cidx)
    {
        int l_id = Util.GetCardCurSkill_ID(_cidx);
        if (l_id == -1)
        {
            l_id = Util.GetCardLv1Skill_ID(_cidx);
        }
        List<CardSkillEffectDesc> l_list_caption = null;
        // The same skill id is searched in all three tables. If several match, the later one wins,
        // so crew takes precedence over ship and ship over captain.
        List<CardSkillEffectDesc> l_list1 = ConfigData.theCaptainCard_Skill_Effects_DataTable.skilleffectlist.FindAll(_x => _x.sid == l_id);
        List<CardSkillEffectDesc> l_list2 = ConfigData.theShipCardSkillDataTable.skilleffectlist.FindAll(_x => _x.sid == l_id);
        List<CardSkillEffectDesc> l_list3 = ConfigData.theCrewCardSkillDataTable.skilleffectlist.FindAll(_x => _x.sid == l_id);
        if (l_list1.Count > 0)
            l_list_caption = l_list1;
        if (l_list2.Count > 0)
            l_list_caption = l_list2;
        if (l_list3.Count > 0)
            l_list_caption = l_list3;

        // No matching effects, or no Skill_Icon node, leaves the icons as the prefab set them.
        if (l_list_caption == null)
            return;
        Transform l_icons = Util.FindChildRecursive(this.gameObject.transform, "Skill_Icon");
        if (l_icons == null)
            return;

        // Every slot is reset to "-" first, so slots not filled below do not keep icons from
        // earlier data.
        for (int i = 0; i < l_icons.childCount; i++)
        {
            l_icons.GetChild(i).GetComponent<UISprite>().spriteName = "-";
        }

        int l_pos = 0;
        foreach (CardSkillEffectDesc value in l_list_caption)
        {
            // Extra effects all land in the last slot. With 3 slots and 5 effects, slots 0 and 1
            // get effects 1 and 2, and slot 2 ends up with effect 5.
            if (l_pos > l_icons.childCount - 1)
                l_pos = l_icons.childCount - 1;
            l_icons.GetChild(l_pos).GetComponent<UISprite>().spriteName = value.icon1;
            l_pos++;
        }
    }
    #endregion
    #region Skin
    /// <summary>
    /// Fills the entry for a captain skin. Asset names are built from applyto_idx and prefab:
    /// applyto_idx 3 and prefab 7 load "Horse3_7_blue" from the item's bundle and select sprite
    /// "captain_3_7_blue_b" from its UIAtlas.
    /// </summary>
    public void SetCaptainSkin(CPShopDesc _item)
    {
        this.conner = ShopCorner.Skin;
        this.skin = _item;

        // Ownership comes from the player's skin_list matched on idx.
        SkinInfo my_skin = MonoSingleton<MyUserData>.instance.srvData.skin_list.Find(p => p.idx == _item.idx);

        GameObject goInfo = Util.FindChildRecursive(this.gameObject, "Button_Info");
        GameObject goInfo2 = Util.FindChildRecursive(this.gameObject, "Button_Info_wear");

        string resources = _item.bundle;
        string dest = "Horse" + _item.applyto_idx.ToString() + "_" + _item.prefab.ToString() + "_blue";
        string spriteName = "captain_" + _item.applyto_idx.ToString() + "_" + _item.prefab + "_blue_b";

        GameObject obj = ObjectLoader.Instance.Load(resources, dest) as GameObject;

        UIAtlas atlas = obj.GetComponent<UIAtlas>();

        Util.FindChildRecursive(this.gameObject, "Sprite_Skin").GetComponent<UISprite>().atlas = atlas;
        Util.FindChildRecursive(this.gameObject, "Sprite_Skin").GetComponent<UISprite>().spriteName = spriteName;
        Util.FindChildRecursive(this.gameObject, "Label_Name").GetComponent<UILabel>().text = Util.GetCaption(_item.skin_name);

        // A skin counts as owned only with remainsec above 0. An expired entry in skin_list gets
        // the buy view.
        if (my_skin != null && my_skin.remainsec > 0)
        {
            goInfo.SetActive(false);
            goInfo2.SetActive(true);

            // Worn skins show the "in use" caption on the wear button, other owned skins the
            // "equip" caption. BuySkin uses the same owned state to decide between wearing and
            // removing.
            if (Util.isWearSkin(my_skin.idx) == true)
            {
                Util.FindChildRecursive(this.gameObject, "Label_Num_wear").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_ing");
            }
            else
            {
                Util.FindChildRecursive(this.gameObject, "Label_Num_wear").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_on");
            }

            Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = string.Empty;

            // Only term skins count down. end_time is now plus remainsec, cast to int to match
            // end_time's type.
            if (_item.isTerm == true)
            {
                this.end_time = GameManager.GametimeSinceStartup + (int)my_skin.remainsec;
                if (this.gameObject.activeInHierarchy == true)
                {
                    this.StopCoroutine("skinTimer");
                    this.StartCoroutine("skinTimer");
                }
            }
        }
        else
        {
            // Unowned skins show the buy panel with the price. Term skins also get the
            // term-product caption in Label_Grade.
            goInfo.SetActive(true);
            goInfo2.SetActive(false);

            Util.FindChildRecursive(this.gameObject, "Label_Num").GetComponent<UILabel>().text = _item.price_a.ToString("N0");
            if(_item.isTerm == true)
            {
                Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_term_product");
            }
            else
            {
                Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Skin entry for a building. Here any entry in skin_list counts as owned, with no remainsec
    /// check, and no countdown is started here; a term skin keeps its end_time for OnEnable.
    /// </summary>
    public void SetBuildingSkin(CPShopDesc _item)
    {
        this.conner = ShopCorner.Skin;
        this.skin = _item;

        SkinInfo my_skin = MonoSingleton<MyUserData>.instance.srvData.skin_list.Find(p => p.idx == _item.idx);

        GameObject goInfo = Util.FindChildRecursive(this.gameObject, "Button_Info");
        GameObject goInfo2 = Util.FindChildRecursive(this.gameObject, "Button_Info_wear");

        Util.FindChildRecursive(this.gameObject, "Label_Name").GetComponent<UILabel>().text = Util.GetCaption(_item.skin_name);

        // The building preview is a fixed attack-building prefab placed under Dummy_Building, with
        // its shadow sprite turned off.
        string resources = "UI/Ingame/Unit/Building/TileBuilding_atack00";
        GameObject skin1 = ObjectLoader.Instance.MakeGO(resources);
        GameObject dummyBuilding = Util.FindChildRecursive(this.gameObject, "Dummy_Building");

        GameObject seashadowRed = Util.FindChildRecursive(skin1, "Sprite_Attack00_shadow");
        seashadowRed.gameObject.SetActive(false);

        Util.AttachTransform(skin1, dummyBuilding.transform);

        // The skin parts sit under the first child of Attack_base01. That child is turned on, then
        // the child named after the item's prefab and the blue color parts are enabled. With
        // prefab 2 the names are "Attack_01_base_skin_00_2" and "Blue_attack_01_color_skin_00_2".
        GameObject skinBase = Util.FindChildRecursive(skin1, "Attack_base01").transform.GetChild(0).gameObject;
        Transform skinTransform = skinBase.transform;
    
        skinBase.SetActive(true);
        string skinName = "Attack_01_base_skin_00_" + _item.prefab;
        Util.FindChildRecursive(skinTransform.gameObject, skinName).SetActive(true);
        Util.FindChildRecursive(skinTransform.gameObject, "Blue_color").SetActive(true);

        skinName = "Blue_attack_01_color_skin_00_" + _item.prefab;
        Util.FindChildRecursive(skinTransform.gameObject, skinName).SetActive(true);

        Animator ani = skin1.GetComponentInChildren<Animator>();
        // The idle clip is started at normalized time 1, the end of the clip, on layer 0 at normal
        // speed.
        ani.Play("blue_idle_01", 0, 1);
        ani.speed = 1;

        if (my_skin != null)
        {
            goInfo.SetActive(false);
            goInfo2.SetActive(true);
            if (_item.isTerm == true)
                this.end_time = GameManager.GametimeSinceStartup + (int)my_skin.remainsec;

            if (Util.isWearSkin(my_skin.idx) == true)
            {
                Util.FindChildRecursive(this.gameObject, "Label_Num_wear").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_ing");
            }
            else
            {
                Util.FindChildRecursive(this.gameObject, "Label_Num_wear").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_on");
            }
        }
        else
        {
            goInfo.SetActive(true);
            goInfo2.SetActive(false);

            Util.FindChildRecursive(this.gameObject, "Label_Num").GetComponent<UILabel>().text = _item.price_a.ToString("N0");
            if (_item.isTerm == true)
            {
                Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_term_product");
            }
            else
            {
                Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Fills a dice entry for the fortress corner. The body matches SetDice: conner comes from the
    /// item, and a dice the player already has in diceList is shown as sold out with its Dice
    /// button disabled.
    /// </summary>
    public void SetFotressSkin(CommonProductDesc _item)
    {
        this.conner = _item.corner;
        this.sicode = _item.SICODE;
        this.dice = _item;

        DiceItem myDice = MonoSingleton<MyUserData>.instance.srvData.diceList.Find(p => p.ID == this.dice.itm_v1);

        if (myDice != null)
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(true);
            Util.FindChildRecursive(this.gameObject, "Dice").GetComponent<UIButton>().enabled = false;
        }
        else
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(false);
            Util.FindChildRecursive(this.gameObject, "Dice").GetComponent<UIButton>().enabled = true;
        }

        // Props
        Transform skill_root = Util.FindChildRecursive(this.gameObject.transform, "Skill_Icon");
        MoveDiceDesc l_dice = ConfigData.theDiceDataTable.movedice_list.Find(p => p.idx == this.dice.itm_v1);

        // The first skill slot shows the dice's base option icon from the options table, and the
        // second always shows the fixed "before" icon.
        OptCaptionDesc baseOpt = ConfigData.theDiceOptsClientDataTable.opt_range_list.Find(p => p.dice_opt == l_dice.base_opt);
        skill_root.GetChild(0).GetComponent<UISprite>().spriteName = baseOpt.opt_icon_mini;
        skill_root.GetChild(1).GetComponent<UISprite>().spriteName = "Icon_Skill_Dice_before";

        MoveDiceDesc moveDice = ConfigData.theDiceDataTable.movedice_list.Find(p => p.idx == this.dice.itm_v1);
        Util.FindChildRecursive(this.gameObject, "Sprite_Character").GetComponent<UISprite>().spriteName = moveDice.icon;
        Util.FindChildRecursive(this.gameObject, "Label_Name").GetComponent<UILabel>().text = Util.GetCaption(moveDice.name);

        GameObject goInfo = Util.FindChildRecursive(this.gameObject, "Button_Info");

        if (this.dice.price_type == RewardType.Reward_FC_Gem)
        {
            Util.FindChildRecursive(goInfo, "Sprite_LobbyGold").GetComponent<UISprite>().spriteName = "Icon_Cash";
        }

        if (this.dice.price_type == RewardType.Reward_FC_Gold)
        {
            Util.FindChildRecursive(goInfo, "Sprite_LobbyGold").GetComponent<UISprite>().spriteName = "Icon_LobbyGold";
        }

        // The price comes from price_v1 in "N0" format. The icon above shows whether it is gems or
        // gold.
        Util.FindChildRecursive(goInfo, "Label_Num").GetComponent<UILabel>().text = this.dice.price_v1.ToString("N0");
    }
    #endregion


    #endregion
    #region Update Function
    /// <summary>
    /// Refreshes the daily card's progress, name, level and sold-out state. It does nothing for
    /// other corners, so callers can call it on any entry.
    /// </summary>
    public void UpdateDailyCard()
    {
        if (conner != ShopCorner.DailyCard)
            return;

        int current_count = Util.GetCardCurCount_ID(MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].itm.v1);
        int max_count = Util.GetCardMaxCount_ID(MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].itm.v1);
        // Fill rule: max 0 gives 0, a negative max gives a full bar, and otherwise current/max as
        // a float. For example, 3 of 10 gives 0.3 and the label "3/10".
        if (max_count == 0)
        {
            Util.FindChildRecursive(this.gameObject, "Progress Bar").GetComponent<UIProgressBar>().value = 0;
        }
        if (max_count < 0)
            Util.FindChildRecursive(this.gameObject, "Progress Bar").GetComponent<UIProgressBar>().value = 1;
        if (max_count > 0)
            Util.FindChildRecursive(this.gameObject, "Progress Bar").GetComponent<UIProgressBar>().value = ((float)current_count / (float)max_count);
        bool bMax = false;
        // A negative max means the card is at its cap. The label shows "max", and bMax makes
        // SetMaxProgress pick the idle clip instead of the full-bar clip.
        if (max_count < 0)
        {
            Util.FindChildRecursive(Util.FindChildRecursive(this.gameObject, "Progress Bar"), "Label_Num").GetComponent<UILabel>().text = "max";
            bMax = true;
        }
        else
        {
            Util.FindChildRecursive(Util.FindChildRecursive(this.gameObject, "Progress Bar"), "Label_Num").GetComponent<UILabel>().text =
                (current_count).ToString() + "/" + (max_count).ToString();
            bMax = false;
        }

        Util.FindChildRecursive(this.gameObject, "Label_Name").GetComponent<UILabel>().text =
            Util.GetCardName_ID(MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].itm.v1);
        int level = Util.GetCardLevel_ID(MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].itmList[0].itm.v1);
        // A negative level hides the level label, and any other value shows it as a number.
        if (level < 0)
        {
            Util.FindChildRecursive(this.gameObject, "Label_LvNum").SetActive(false);
        }
        else
        {
            Util.FindChildRecursive(this.gameObject, "Label_LvNum").SetActive(true);
            Util.FindChildRecursive(this.gameObject, "Label_LvNum").GetComponent<UILabel>().text = level.ToString();
        }
        SetMaxProgress(bMax);
        Complete_Sell();
    }

    /// <summary>
    /// Refreshes only the price for the daily card corner. It reads the price from innerList at the
    /// position given by this entry's order_id, which is the same entry when order_id equals
    /// dailyOrderID.
    /// </summary>
    public void UpdateDailyCard_Price()
    {
        if (conner != ShopCorner.DailyCard)
            return;

        GameObject goInfo = Util.FindChildRecursive(this.gameObject, "Button_Info");
        Util.FindChildRecursive(goInfo, "Label_Num").GetComponent<UILabel>().text = MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[MonoSingleton<MyUserData>.instance.srvShop.theDailyCardCorner.innerList[dailyOrderID].order_id].itmList[0].price.a.ToString("N0");
        Complete_Sell();
    }

    /// <summary>
    /// Re-applies the dice ownership check used by SetDice, for after diceList changes.
    /// </summary>
    void UpdateDiceCard()
    {
        DiceItem myDice = MonoSingleton<MyUserData>.instance.srvData.diceList.Find(p => p.ID == this.dice.itm_v1);

        if(myDice != null)
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(true);
            Util.FindChildRecursive(this.gameObject, "Dice").GetComponent<UIButton>().enabled = false;
        }
        else
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(false);
            Util.FindChildRecursive(this.gameObject, "Dice").GetComponent<UIButton>().enabled = true;
        }
    }

    /// <summary>
    /// Replaces the stored package with the current one from thePackageList, matched on SICODE, so
    /// the sold-out check uses fresh stock.
    /// </summary>
    public void UpdatePackageItem()
    {
        if (conner != ShopCorner.Package_Combine)
            return;

        this.package = MonoSingleton<MyUserData>.instance.srvShop.thePackageList.Find(p => p.SICODE == this.package.SICODE);

        // Soldout 표시
        if (this.package.BCI.remaincnt < 1)
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(true);
            Util.FindChildRecursive(this.gameObject, "Button").GetComponent<UIButton>().enabled = false;
        }
        else
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(false);
            Util.FindChildRecursive(this.gameObject, "Button").GetComponent<UIButton>().enabled = true;
        }
    }

    /// <summary>
    /// Recomputes the skin entry's owned or buy view from the live skin_list after a purchase or
    /// wear change. For owned term skins it restarts the countdown with the new remainsec.
    /// </summary>
    public void UpdateSkinItem()
    {
        if (this.skin == null)
            return;

        SkinInfo my_skin = MonoSingleton<MyUserData>.instance.srvData.skin_list.Find(p => p.idx == this.skin.idx);

        GameObject goInfo = Util.FindChildRecursive(this.gameObject, "Button_Info");
        GameObject goInfo2 = Util.FindChildRecursive(this.gameObject, "Button_Info_wear");

        if (my_skin != null && my_skin.remainsec > 0)
        {
            goInfo.SetActive(false);
            goInfo2.SetActive(true);

            if (Util.isWearSkin(my_skin.idx) == true)
            {
                Util.FindChildRecursive(this.gameObject, "Label_Num_wear").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_ing");
            }
            else
            {
                Util.FindChildRecursive(this.gameObject, "Label_Num_wear").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_skin_on");
            }

            Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = string.Empty;

            if (this.skin.isTerm == true)
            {
                this.end_time = GameManager.GametimeSinceStartup + (int)my_skin.remainsec;
                if (this.gameObject.activeInHierarchy == true)
                {
                    this.StopCoroutine("skinTimer");
                    this.StartCoroutine("skinTimer");
                }
            }

        }
        else
        {
            goInfo.SetActive(true);
            goInfo2.SetActive(false);

            Util.FindChildRecursive(this.gameObject, "Label_Num").GetComponent<UILabel>().text = this.skin.price_a.ToString("N0");
            if (this.skin.isTerm == true)
            {
                Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = Util.GetCaption("caption_shop_term_product");
            }
            else
            {
                Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = string.Empty;
            }

        }
    }

    /// <summary>
    /// Chooses the progress clip from the bar's value. Below 1 it uses the idle clip. A full bar
    /// uses "deck_progress_full" unless _isMax is set. For 10/10 the full clip plays, while a
    /// negative max with a full bar plays idle. The name is stored so OnEnable can replay it.
    /// </summary>
    private void SetMaxProgress(bool _isMax)
    {
        anim_name = string.Empty;
        if (Util.FindChildRecursive(this.gameObject, "Progress Bar").GetComponent<UISlider>().value < 1)
        {
            anim_name = "deck_progress_full_idle";
        }
        else
        {
            anim_name = "deck_progress_full";
            if (_isMax == true)
                anim_name = "deck_progress_full_idle";
        }
        anim_progress.Play(anim_name, 0, 0);

    }
    #endregion
    #region Set
    /// <summary>
    /// Fills a gold product paid in game currency. Price and amount come from the item, while the
    /// name and icon come from the stable products table row with the same SICODE.
    /// </summary>
    public void SetGold(CommonProductDesc _item)
    {
        this.conner = _item.corner;
        this.sicode = _item.SICODE;
        this.gold = _item;

        GameObject goInfo = Util.FindChildRecursive(this.gameObject, "Button_Info");
        GameObject goIcon = Util.FindChildRecursive(this.gameObject, "Icon");

        Util.FindChildRecursive(goInfo, "Label_Num").GetComponent<UILabel>().text = _item.price_v1.ToString("N0");
        Util.FindChildRecursive(goIcon, "Label_GoldNum").GetComponent<UILabel>().text = _item.itm_v1.ToString("N0");

        CommonProductDesc l_itm = ConfigData.theShop_StableProductsDataTable.corner_common.Find(p => p.SICODE == _item.SICODE);
        Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = Util.GetCaption(l_itm.item_name);
        Util.FindChildRecursive(goIcon, "Sprite_Gold").GetComponent<UISprite>().spriteName = l_itm.icon_name;
    }
    /// <summary>
    /// Fills a gem product sold for real money. mktProductId is kept for the store purchase in
    /// CompleteValideDateChech. The price label follows the same two checks as real-money packages.
    /// </summary>
    public void SetGem(CommonProduct _item)
    {
        this.conner = _item.corner;
        this.sicode = _item.SICODE;
        this.gem = _item;
        this.mktProductId = _item.mkt_ProductId;

        GameObject goInfo = Util.FindChildRecursive(this.gameObject, "Button_Info");
        GameObject goIcon = Util.FindChildRecursive(this.gameObject, "Icon");

        // The currency icon is set only for gem or gold price types. A store-priced gem keeps the
        // prefab's icon.
        if (_item.price.t == RewardType.Reward_FC_Gem)
        {
            Util.FindChildRecursive(goInfo, "Sprite_LobbyGold").GetComponent<UISprite>().spriteName = "Icon_Cash";
        }

        if (_item.price.t == RewardType.Reward_FC_Gold)
        {
            Util.FindChildRecursive(goInfo, "Sprite_LobbyGold").GetComponent<UISprite>().spriteName = "Icon_LobbyGold";
        }

        Util.Log(string.Format("_item : {0}", _item.mkt_ProductId));
        string Price = SDKManager.Instance.GetLocalizedPrice(_item.mkt_ProductId);

        // A missing localized price shows the fallback caption and replaces the Awake click
        // handler with OnClickBuyError.
        if(string.IsNullOrEmpty(Price))
        {
            Util.FindChildRecursive(goInfo, "Label_Num").GetComponent<UILabel>().text = Util.GetCaption("caption_all_302");
            EventDelegate ed = new EventDelegate(this, "OnClickBuyError");
            this.transform.GetChild(0).GetComponent<UIButton>().onClick.Clear();
            this.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(ed);
        }
        else
        {
            Util.FindChildRecursive(goInfo, "Label_Num").GetComponent<UILabel>().text = Price;
        }
        

        // As in SetPackage, this check sets the final label: the store price when SuccessShopInfo
        // is true, otherwise the fallback caption with the error handler.
        if(SDKManager.SuccessShopInfo == true)
        {
            Util.FindChildRecursive(goInfo, "Label_Num").GetComponent<UILabel>().text = Price;
        }
        else
        {
            Util.FindChildRecursive(goInfo, "Label_Num").GetComponent<UILabel>().text = Util.GetCaption("caption_all_302");

            EventDelegate ed = new EventDelegate(this, "OnClickBuyError");
            this.transform.GetChild(0).GetComponent<UIButton>().onClick.Clear();
            this.transform.GetChild(0).GetComponent<UIButton>().onClick.Add(ed);
        }
        Util.FindChildRecursive(goIcon, "Label_Num").GetComponent<UILabel>().text = _item.itm.v1.ToString("N0");

        CommonProductDesc l_itm = ConfigData.theShop_StableProductsDataTable.corner_common.Find(p => p.SICODE == _item.SICODE);
        Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = Util.GetCaption(l_itm.item_name);
        Util.FindChildRecursive(goIcon, "Sprite_Gem").GetComponent<UISprite>().spriteName = l_itm.icon_name;
    }
    /// <summary>
    /// Fills a treasure box entry. The box's tcbox_idx from the stable table selects its icon and
    /// name. Without a matching tcbox row, both show "-".
    /// </summary>
    public void SetChest(TreasureBoxDesc _item)
    {
        this.conner = _item.corner;
        this.sicode = _item.SICODE;
        this.chest = _item;
        Util.FindChildRecursive(this.gameObject, "Label_Num").GetComponent<UILabel>().text = _item.price_a.ToString("N0");

        TreasureBoxDesc box = ConfigData.theShop_StableProductsDataTable.corner_treasurebox.Find(p => p.SICODE == _item.SICODE);
        TCBoxPrimeInfo l_tcbox = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == box.tcbox_idx);

        if (l_tcbox != null)
        {
            Util.FindChildRecursive(this.gameObject, "Sprite_Chest").GetComponent<UISprite>().spriteName = l_tcbox.icon;
            Util.FindChildRecursive(this.gameObject, "Label_Name").GetComponent<UILabel>().text = Util.GetCaption(l_tcbox.name);
        }
        else
        {
            Util.FindChildRecursive(this.gameObject, "Sprite_Chest").GetComponent<UISprite>().spriteName = "-";
            Util.FindChildRecursive(this.gameObject, "Label_Name").GetComponent<UILabel>().text = "-";
        }

        // The grade label is a format caption whose {0} is filled with bbid from the player's rank
        // game summary.
        Util.FindChildRecursive(this.gameObject, "Label_Grade").GetComponent<UILabel>().text = string.Format(Util.GetCaption("lobby_shop_caption036"), MonoSingleton<MyUserData>.instance.srvData.rankGameSummary.bbid);

    }
    /// <summary>
    /// Fills a dice entry. A dice already in the player's diceList is shown as sold out with its
    /// Dice button disabled, so it can be bought once.
    /// </summary>
    public void SetDice(CommonProductDesc _item)
    {
        this.conner = _item.corner;
        this.sicode = _item.SICODE;
        this.dice = _item;

        DiceItem myDice = MonoSingleton<MyUserData>.instance.srvData.diceList.Find(p => p.ID == this.dice.itm_v1);

        if (myDice != null)
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(true);
            Util.FindChildRecursive(this.gameObject, "Dice").GetComponent<UIButton>().enabled = false;
        }
        else
        {
            Util.FindChildRecursive(this.gameObject, "Soldout").SetActive(false);
            Util.FindChildRecursive(this.gameObject, "Dice").GetComponent<UIButton>().enabled = true;
        }
        

        // Props
        Transform skill_root = Util.FindChildRecursive(this.gameObject.transform, "Skill_Icon");
        MoveDiceDesc l_dice = ConfigData.theDiceDataTable.movedice_list.Find(p => p.idx == this.dice.itm_v1);

        OptCaptionDesc baseOpt = ConfigData.theDiceOptsClientDataTable.opt_range_list.Find(p => p.dice_opt == l_dice.base_opt);
        skill_root.GetChild(0).GetComponent<UISprite>().spriteName = baseOpt.opt_icon_mini;
        skill_root.GetChild(1).GetComponent<UISprite>().spriteName = "Icon_Skill_Dice_before";

        MoveDiceDesc moveDice = ConfigData.theDiceDataTable.movedice_list.Find(p => p.idx == this.dice.itm_v1);
        Util.FindChildRecursive(this.gameObject, "Sprite_Character").GetComponent<UISprite>().spriteName = moveDice.icon;
        Util.FindChildRecursive(this.gameObject, "Label_Name").GetComponent<UILabel>().text = Util.GetCaption(moveDice.name);

        GameObject goInfo = Util.FindChildRecursive(this.gameObject, "Button_Info");

        if (this.dice.price_type == RewardType.Reward_FC_Gem)
        {
            Util.FindChildRecursive(goInfo, "Sprite_LobbyGold").GetComponent<UISprite>().spriteName = "Icon_Cash";
        }

        if (this.dice.price_type == RewardType.Reward_FC_Gold)
        {
            Util.FindChildRecursive(goInfo, "Sprite_LobbyGold").GetComponent<UISprite>().spriteName = "Icon_LobbyGold";
        }

        Util.FindChildRecursive(goInfo, "Label_Num").GetComponent<UILabel>().text = this.dice.price_v1.ToString("N0");
    }
    #endregion

    #region Onclick Event
    /// <summary>
    /// Routes a click by the corner set in the last Set call. A corner with no case here does
    /// nothing.
    /// </summary>
    void OnClickBuy()
    {
        switch (conner)
        {
            case ShopCorner.Package_Combine:
                OnClickBuy_Package();
                break;
            case ShopCorner.TreasureBox:
                OnClickBuy_TreasureBox();
                break;
            case ShopCorner.DailyCard:
                OnClickBuy_DailyCard();
                break;
            case ShopCorner.Gem:
                OnClickBuy_Gem();
                break;
            case ShopCorner.Gold:
                OnClickBuy_Gold();
                break;
            case ShopCorner.Dice:
                OnClickBuy_Dice();
                break;
            case ShopCorner.Skin:
                OnClickBuy_Skin();
                break;
        }
    }
    /// <summary>
    /// Shown when no store price could be loaded, so no purchase starts. It opens the common popup
    /// with a message, then sets its title and button text.
    /// </summary>
    void OnClickBuyError()
    {
        PageManager.Instance.OpenPageParam<string>("Popup_Common0", Util.GetCaption("caption_all_283"), null);
        PageManager.Instance.GetPageGameObject("Popup_Common0").GetComponent<PageController_Lobby_Popup_Common0>().SetTitle(Util.GetCaption("caption_all_133"));
        PageManager.Instance.GetPageGameObject("Popup_Common0").GetComponent<PageController_Lobby_Popup_Common0>().SetButton(Util.GetCaption("common_popup_btn01"));
        return;
    }

    #region 패키지 구매 열기
    /// <summary>
    /// Real-money packages start the store chain: check date, store purchase, prepare, consume,
    /// then success or cancel. Game-currency packages open a confirm popup whose answer reaches
    /// ResultBuy and then BuyPackage.
    /// </summary>
    void OnClickBuy_Package()
    {
        if (this.package.payCate == ShopItemPaymentCategory.IAP)
        {
            // The loading page opened here is closed in CompleteConsume, at the end of the chain.
            // The server answer to the date check calls CompleteValideDateChech.
            DeleGenericNoParam Dele = new DeleGenericNoParam(this.CompleteValideDateChech);
            PageManager.Instance.OpenPage("Loading_AD", string.Empty);
            WebSocketStateLobby.Instance.Request_Shop_CheckDate(this.conner, this.sicode, Dele);
        }
        else
        {
            PageManager.Instance.OpenPageParamDele<ShopCorner, int>("Popup_Common0", this.conner, dele);
        }
    }
    void OnClickBuy_Package_Stable()
    {
    }
    void OnClickBuy_Package_Unstable()
    {
    }
    #endregion
    #region 데일리 구매 열기
    /// <summary>
    /// Opens the card detail popup with the order index and no result callback. ResultBuy's
    /// DailyCard case also does nothing, so buying is handled by that popup.
    /// </summary>
    void OnClickBuy_DailyCard()
    {
        PageManager.Instance.OpenPageParam<int>("Popup_Character_Detail", dailyOrderID, null);
    }
    #endregion
    #region Gold 구매 열기
    /// <summary>
    /// The shop popup gets the gold product and dele, so a confirmed count leads to BuyGold.
    /// </summary>
    void OnClickBuy_Gold()
    {
        PageManager.Instance.OpenPageParamDele<CommonProductDesc, int>("Popup_Shop", gold, dele);
    }
    #endregion
    #region Dice 구매 열기
    /// <summary>
    /// Opens the detail popup with the dice product and no callback. ResultBuy has no Dice case.
    /// </summary>
    void OnClickBuy_Dice()
    {
        PageManager.Instance.OpenPageParam<CommonProductDesc>("Popup_Character_Detail", dice, null);
    }
    #endregion
    #region skin 구매 열기
    /// <summary>
    /// Both ownership branches open the same shop popup with the skin and dele. They differ only in
    /// what they log. BuySkin makes the real choice after confirmation.
    /// </summary>
    void OnClickBuy_Skin()
    {
        SkinInfo my_skin = MonoSingleton<MyUserData>.instance.srvData.skin_list.Find(p => p.idx == this.skin.idx);

        if (my_skin != null && my_skin.remainsec > 0)
        {
            SkinDeckData.SkinSlot slot = MonoSingleton<MyUserData>.instance.srvData.skin_deck_info.skinSlots.Find(p => p.idx == my_skin.idx);

            if (slot != null)
            {
                Debug.Log("wear");
            }
            else
            {
                Debug.Log("not wear");
            }
            PageManager.Instance.OpenPageParamDele<CPShopDesc, int>("Popup_Shop", this.skin, dele);
        }
        else
        {
            Debug.Log("Not Buy");
            PageManager.Instance.OpenPageParamDele<CPShopDesc, int>("Popup_Shop", this.skin, dele);
        }
    }
    #endregion
    #region Gem 구매 열기
    /// <summary>
    /// Gem purchases always take the real-money chain, starting with the server date check, the
    /// same as real-money packages.
    /// </summary>
    void OnClickBuy_Gem()
    {
        Util.Log("OnClickBuy_Gem");
        DeleGenericNoParam Dele = new DeleGenericNoParam(this.CompleteValideDateChech);
        PageManager.Instance.OpenPage("Loading_AD", string.Empty);
        WebSocketStateLobby.Instance.Request_Shop_CheckDate(this.conner, this.sicode, Dele);
    }

    /// <summary>
    /// Called when the date check succeeds. It starts the store purchase for mktProductId, which
    /// SetPackage or SetGem must have set, and continues in CompletePurchase.
    /// </summary>
    void CompleteValideDateChech()
    {
        Util.Log("CompleteValideDateChech");
        Util.Log(string.Format("mktProductId : {0}", this.mktProductId));
        SDKManager.purchase(this.mktProductId, new DeleGenericNoParam(this.CompletePurchase));
    }
    /// <summary>
    /// Asks the server to prepare the purchase with the corner, SICODE, the value 1 and pktype.
    /// pktype is assigned only in SetPackage, so gem purchases send 0. The server's sequence
    /// arrives in Response_Purchase_Prepare.
    /// </summary>
    void CompletePurchase()
    {
        int l_pk_type = 300;

        l_pk_type = 1;

        WebSocketStateLobby.Instance.Request_Purchase_Prepare(this.conner, this.sicode, l_pk_type, this.pktype, new DeleGenericOneParam<long>(this.Response_Purchase_Prepare));
    }

    /// <summary>
    /// The sequence must be stored before the consume call, because CompleteConsume sends it with
    /// either the success or the cancel request.
    /// </summary>
    void Response_Purchase_Prepare(long _sequence)
    {
        this.sequence = _sequence;
        SDKManager.consume(this.mktProductId, new DeleGenericOneParam<InAPPBillingResult>(this.CompleteConsume));

    }
    /// <summary>
    /// Links one prepared purchase to its success or cancel request. Each new prepare overwrites
    /// it.
    /// </summary>
    long sequence = 0;
    /// <summary>
    /// A successful consume sends the receipt, signature and sequence to the server. Any other
    /// result sends a cancel for the sequence. The loading page from OnClickBuy_Package or
    /// OnClickBuy_Gem is closed in both cases.
    /// </summary>
    void CompleteConsume(InAPPBillingResult _result)
    {
        if (_result.IsSuccess == true)
        {
            Debug.Log("CompleteConsume!!! *************************");
            Debug.Log("CompleteConsume!!! *************************");
            
            Util.Log("_result.Message > " + _result.Message);
            

            WebSocketStateLobby.Instance.Request_Purchase_Success(_result.Receipt, this.sequence, _result.Signature);
        }
        else
        {
            WebSocketStateLobby.Instance.Request_Purchase_Cancel(this.sequence);
        }

        PageManager.Instance.ClosePage("Loading_AD");

    }
        #endregion
        #region TreasureBox 구매 열기
        /// <summary>
        /// The box popup gets the chest product and dele, so a confirmed result leads to BuyChest.
        /// </summary>
        void OnClickBuy_TreasureBox()
    {
        PageManager.Instance.OpenPageParamDele<TreasureBoxDesc, int>("Popup_Box", chest, dele);
    }
    #endregion
    #endregion
    #region Buy Item
    /// <summary>
    /// Called by every purchase popup through dele. For the gold corner, a custom analytics event
    /// with the player's nick is logged before the count check, so it fires for cancels too. A
    /// count below 1 stops here.
    /// </summary>
    void ResultBuy(int _count)
    {

        if(conner == ShopCorner.Gold)
        {
            MonoSingleton<FabricManager>.instance.SetAttributes("nick", MonoSingleton<MyUserData>.instance.srvData.accPrimeIf.nick);
            MonoSingleton<FabricManager>.instance.FabricAnswerCustomLog("Charge_CancelToGold");
        }

        if (_count < 1)
            return;

        switch (conner)
        {
            case ShopCorner.Package_Combine:
                BuyPackage();
                break;
            case ShopCorner.TreasureBox:
                BuyChest(chest);
                break;
            case ShopCorner.DailyCard:
                break;
            case ShopCorner.Gem:
                BuyGem(gem);
                break;
            case ShopCorner.Gold:
                BuyGold(gold);
                break;
            case ShopCorner.Skin:
                BuySkin(skin);
                break;
        }
    }


    /// <summary>
    /// Real-money packages are granted by the request right away. Game-currency packages first
    /// compare the price with the local balance. A price type other than gem or gold counts as not
    /// enough, and the popup offering the gem shop opens.
    /// </summary>
    void BuyPackage()
    {
        

        if (this.package.payCate == ShopItemPaymentCategory.IAP)
        {
            WebSocketStateLobby.Instance.Request_Shop_CommonPackage_Buy(this.conner, this.package.SICODE);
        }

        if (this.package.payCate == ShopItemPaymentCategory.Assets)
        {
            bool l_char = false;
            if(this.package.price.t == RewardType.Reward_FC_Gem)
                l_char = MonoSingleton<MyUserData>.instance.srvData.fcPack.GEM.Currency >= this.package.price.a;
            if (this.package.price.t == RewardType.Reward_FC_Gold)
                l_char = MonoSingleton<MyUserData>.instance.srvData.fcPack.GOLD.Currency >= this.package.price.a;
            if (l_char)
            {
                WebSocketStateLobby.Instance.Request_Shop_CommonPackage_Buy(this.conner, this.package.SICODE);
            }
            else
            {
                PageManager.Instance.OpenPageParamDele<string, int>("Popup_Common0", Util.GetCaption("caption_all_100"), dele_move_shop);
                PageManager.Instance.GetPageGameObject("Popup_Common0").GetComponent<PageController_Lobby_Popup_Common0>().SetButton(Util.GetCaption("caption_all_101"));
            }
        }
        
    }
    void BuyStabelPackage()
    {
    }
    void BuyUnStabelPackage()
    {
    }
    /// <summary>
    /// Checks the local balance before sending the request, such as 500 gems against a price of
    /// 300. Without enough, it opens the popup that can lead to the gem shop through
    /// dele_move_shop. The request's second argument is true here and false in BuyGem.
    /// </summary>
    void BuyGold(CommonProductDesc _item)
    {
        bool l_char = false;
        if(_item.price_type == RewardType.Reward_FC_Gem)
            l_char = MonoSingleton<MyUserData>.instance.srvData.fcPack.GEM.Currency >= _item.price_v1;

        if(_item.price_type == RewardType.Reward_FC_Gold)
            l_char = MonoSingleton<MyUserData>.instance.srvData.fcPack.GOLD.Currency >= _item.price_v1;

        if(l_char == true)
        {
            WebSocketStateLobby.Instance.Request_Shop_CommonProduct_Buy(_item.SICODE, true);
        }
        else
        {
            PageManager.Instance.OpenPageParamDele<string, int>("Popup_Common0", Util.GetCaption("caption_all_100"), dele_move_shop);
            PageManager.Instance.GetPageGameObject("Popup_Common0").GetComponent<PageController_Lobby_Popup_Common0>().SetButton(Util.GetCaption("caption_all_101"));
        }
    }
    /// <summary>
    /// Same balance check as BuyGold, reading the price from the product's price pair.
    /// </summary>
    void BuyGem(CommonProduct _item)
    {
        bool l_char = false;
        if(_item.price.t == RewardType.Reward_FC_Gem)
            l_char = MonoSingleton<MyUserData>.instance.srvData.fcPack.GEM.Currency >= _item.price.a;

        if(_item.price.t == RewardType.Reward_FC_Gold)
            l_char = MonoSingleton<MyUserData>.instance.srvData.fcPack.GOLD.Currency >= _item.price.a;

        if(l_char == true)
        {
            WebSocketStateLobby.Instance.Request_Shop_CommonProduct_Buy(_item.SICODE, false);
        }
        else
        {
            PageManager.Instance.OpenPageParamDele<string, int>("Popup_Common0", Util.GetCaption("caption_all_100"), dele_move_shop);
            PageManager.Instance.GetPageGameObject("Popup_Common0").GetComponent<PageController_Lobby_Popup_Common0>().SetButton(Util.GetCaption("caption_all_101"));
        }
    }

    void BuyChest(TreasureBoxDesc _item)
    {
        // Uses the same table rows as SetChest to find the box's open clip name.
        TreasureBoxDesc box = ConfigData.theShop_StableProductsDataTable.corner_treasurebox.Find(p => p.SICODE == _item.SICODE);
        TCBoxPrimeInfo l_tcbox = ConfigData.theTCBoxDataTable.tcbox_list.Find(p => p.tcbox_idx == box.tcbox_idx);

        // Without box info the popup opens with no clip, as SetChest shows "-". The open popup is
        // shown before the buy request is sent.
        PageManager.Instance.OpenPageParam<string>("Popup_Gacha_Open", l_tcbox != null ? l_tcbox.box_open : string.Empty, null);
        WebSocketStateLobby.Instance.Request_Shop_TreasureBox_Buy(_item.SICODE);
    }

    /// <summary>
    /// A value below 1 means the player declined. Otherwise every page is closed and the gem shop
    /// opens.
    /// </summary>
    void ResultMoveShop(int _value)
    {
        Debug.Log("ResultMoveShop");
        Debug.Log(_value);
        if (_value < 1)
            return;

        PageManager.Instance.AllClose();
        LobbyGUIManager.Instance.OnClickShop_Gem();
    }

    /// <summary>
    /// Owned skins with time left are toggled. If one is in a skin slot, the request removes it
    /// (false), otherwise it wears it (true). Unowned skins go through a currency check on price_t.
    /// ResultBuy passes this.skin, so _item and this.skin are the same object there.
    /// </summary>
    void BuySkin(CPShopDesc _item)
    {
        SkinInfo my_skin = MonoSingleton<MyUserData>.instance.srvData.skin_list.Find(p => p.idx == _item.idx);

        if (my_skin != null && my_skin.remainsec > 0)
        {
            SkinDeckData.SkinSlot slot = MonoSingleton<MyUserData>.instance.srvData.skin_deck_info.skinSlots.Find(p => p.idx == my_skin.idx);

            if (slot != null)
            {
                // 스킨 슬롯에 적용되어 있는 경우 > 탈의 시키기.
                WebSocketStateLobby.Instance.Request_Skin_Wear(_item.skin_type, _item.idx, false);
            }
            else
            {
                // 스킨 슬롯에 적용되어 있지 않는 경우 > 스킨 입히기
                WebSocketStateLobby.Instance.Request_Skin_Wear(_item.skin_type, _item.idx, true);
            }
        }
        else
        {
            bool l_char = false;
            // CP, gem and gold are checked against their balances. Any other price type leaves
            // l_char false and leads to the error popup.
            switch (_item.price_t)
            {
                case RewardType.Reward_FC_CP:
                    l_char = MonoSingleton<MyUserData>.instance.srvData.fcPack.CP.Currency >= this.skin.price_a;
                    break;
                case RewardType.Reward_FC_Gem:
                    l_char = MonoSingleton<MyUserData>.instance.srvData.fcPack.GEM.Currency >= this.skin.price_a;
                    break;
                case RewardType.Reward_FC_Gold:
                    l_char = MonoSingleton<MyUserData>.instance.srvData.fcPack.GOLD.Currency >= this.skin.price_a;
                    break;
                default:
                    break;
            }
            if (l_char)
            {
                SkinInfo my_sk = MonoSingleton<MyUserData>.instance.srvData.skin_list.Find(p => p.idx == _item.idx);

                // Ownership is read again from skin_list before the buy request. An owned skin
                // with time left shows the SkinTermExistence error instead.
                if (my_sk != null && my_sk.remainsec > 0)
                {
                    DLL_Common.Protocol.Lobby.CommonErrorResponse res_err = new DLL_Common.Protocol.Lobby.CommonErrorResponse();
                    res_err.reqn = 0;
                    res_err.emsg = null;
                    res_err.rt = DLL_Common.Enums.ErrorCode.SkinTermExistence;
                    PageManager.Instance.OpenPageParam<DLL_Common.Protocol.Lobby.CommonErrorResponse>("Popup_Common0", res_err, null);
                }
                else
                {
                    WebSocketStateLobby.Instance.Request_Skin_Buy(_item.idx);
                }
            }
            else
            {
                // When funds are short, a local error response is built and shown with error code
                // NotEnoughAsset_CP, whatever the price type.
                DLL_Common.Protocol.Lobby.CommonErrorResponse res_err = new DLL_Common.Protocol.Lobby.CommonErrorResponse();
                res_err.reqn = 0;
                res_err.emsg = null;
                res_err.rt = DLL_Common.Enums.ErrorCode.NotEnoughAsset_CP;
                PageManager.Instance.OpenPageParam<DLL_Common.Protocol.Lobby.CommonErrorResponse>("Popup_Common0", res_err, null);
            }
        }
    }
    void ChagneSkin(CPShopDesc _item)
    {
        SkinInfo my_sk = MonoSingleton<MyUserData>.instance.srvData.skin_list.Find(p => p.idx == _item.idx);

    }
    #endregion
    #endregion
    #region Properties
    /// <summary>
    /// Pack type sent with the purchase prepare request. It stays 0 unless SetPackage assigns it.
    /// </summary>
    public int pktype = 0;
    /// <summary>
    /// The shop corner chosen by the last Set call. OnClickBuy and ResultBuy switch on it, and the
    /// Update methods use it as a guard.
    /// </summary>
    public ShopCorner conner;
    /// <summary>
    /// The product's SICODE, sent with date check, prepare and buy requests.
    /// </summary>
    public long sicode = 0;
    /// <summary>
    /// The store product id, set by SetPackage and SetGem and used for the store purchase and
    /// consume calls.
    /// </summary>
    public string mktProductId;

    /// <summary>
    /// Absolute end of the countdown in GameManager.GametimeSinceStartup units. Package and skin
    /// timers both use it, since an entry is set up for one corner.
    /// </summary>
    private int end_time;
    /// <summary>
    /// Seconds left, recomputed from end_time on each timer pass.
    /// </summary>
    private int remain;

    #region Shop Packge
    public PackageProduct package = null;
    #endregion
    #region Shop Gold
    public CommonProductDesc gold = null;
    #endregion
    #region Shop Gem
    public CommonProduct gem = null;
    #endregion
    #region Shop Treasure
    public TreasureBoxDesc chest = null;
    #endregion
    #region Shop Dice
    public CommonProductDesc dice = null;
    #endregion
    #region Shop Skin
    public CPShopDesc skin = null;
    #endregion
    #endregion
}
