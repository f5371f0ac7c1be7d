/*
 * Request and response pairs for opening bonus chests (free, by game points, or paid with gems),
 * upgrading a card, and rerolling a dice. Each request names its target either by chidx or by a
 * RewardType with a long id. Each response echoes those keys and returns the changed object with
 * the matching asset changes.
 */
using System.Collections.Generic;
using DLL_Common.Shops;
using DLL_Common.UserAssets;

namespace DLL_Common.Protocol.Lobby
{
    public class Request_BonusChests_OpenFree : ClientRequestHeader
    {
        public int chidx;
    }

    public class Response_BonusChests_OpenFree : ResponseHeader
    {
        public int chidx;
        /// <summary>
        /// The free-chest response uses FreeBonusChests.ChestNode, which has next_dt and a computed
        /// RemainTime. The game-point and gem variants use GamePointBonusChests.ChestNode, which
        /// has neither.
        /// </summary>
        public FreeBonusChests.ChestNode synch_chest = new FreeBonusChests.ChestNode();

        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();

        /// <summary>
        /// Among these responses only the free-chest one carries the ad list; the other two send a
        /// canViewAd flag instead.
        /// </summary>
        public List<DLL_Common.UserAssets.ViewAdInfo> viewad_list = new List<DLL_Common.UserAssets.ViewAdInfo>();
    }

    public class Request_BonusChests_OpenGamePoint : ClientRequestHeader
    {
        public int chidx;
    }

    public class Response_BonusChests_OpenGamePoint : ResponseHeader
    {
        public int chidx;
        public bool canViewAd;
        public GamePointBonusChests.ChestNode synch_chest = new GamePointBonusChests.ChestNode();

        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();

    }
    public class Request_BonusChests_OpenByGem : ClientRequestHeader
    {
        public int chidx;
    }

    public class Response_BonusChests_OpenByGem : ResponseHeader
    {
        public int chidx;
        public int spend_gem;
        public bool canViewAd;
        public GamePointBonusChests.ChestNode synch_chest = new GamePointBonusChests.ChestNode();
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }

    /// <summary>
    /// Request_Card_Upgrade
    /// </summary>
    public class Request_Card_Upgrade : ClientRequestHeader
    {
        public DLL_Common.Enums.RewardType ctype;
        public long card_sid;

    }
    /// <summary>
    /// Response_Card_Upgrade
    /// </summary>
    public class Response_Card_Upgrade : ResponseHeader
    {
        public DLL_Common.Enums.RewardType ctype;
        public long card_sid;

        /// <summary>
        /// None of the three synchronized card fields has an initializer, so each stays null unless
        /// set and readers must check whichever applies.
        /// </summary>
        public CaptainCardItem synch_captainCard;
        public CrewCardItem synch_crewCard;
        public ShipCardItem synch_shipCard;

        /// <summary>
        /// spent_fcPack and synch_fcPack each use the parameterless constructor, so all three
        /// currency entries exist even when a currency did not change.
        /// </summary>
        public FinanceAssetWallets spent_fcPack = new FinanceAssetWallets();

        public FinanceAssetWallets synch_fcPack = new FinanceAssetWallets();
    }

    public class Request_Dice_Reroll : ClientRequestHeader
    {
        public DLL_Common.Enums.RewardType ctype;
        public long dice_sid;
    }

    /// <summary>
    /// Response_Dice_Reroll
    /// </summary>
    public class Response_Dice_Reroll : ResponseHeader
    {
        public DLL_Common.Enums.RewardType ctype;
        public long dice_sid;

        /// <summary>
        /// pre_dice and synch_dice are two DiceItem snapshots, each with its DiceRerollAbility in
        /// opts. Both are null until set.
        /// </summary>
        public DiceItem pre_dice;
        public DiceItem synch_dice;

        public AssetsUpdatePackByRewarding updateinfo = new AssetsUpdatePackByRewarding();
    }
}
