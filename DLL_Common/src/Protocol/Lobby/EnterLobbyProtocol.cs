/*
 * Defines the check-in exchange that delivers a full lobby snapshot, plus exchanges for skipping a
 * guide-mode step and for taking its reward. Response_CheckIn bundles server time, bonus chests,
 * mail count, account, league and rank summaries, currency wallets, tickets, cards, decks, dice,
 * tutorial, ad, roadmap, guide, skin and experience-mode data. Each guide-mode response returns
 * the full guide list together with an AssetsUpdatePackByRewarding that holds the changed assets.
 */
using System;
using System.Collections.Generic;
using DLL_Common.RankGames;
using DLL_Common.Shops;
using DLL_Common.UserAssets;
using DLL_Common.UserAssets.KeyValueProperties;

namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// LobbyCheckInRequest
    /// </summary>
    public class Request_CheckIn : ClientRequestHeader
    {
    }

    /// <summary>
    /// LobbyCheckInResponse
    /// </summary>
    public class Response_CheckIn : ResponseHeader
    {
        /// <summary>
        /// srvTime is a struct, so if it is not set it holds DateTime.MinValue rather than null.
        /// </summary>
        public DateTime srvTime;
        /// <summary>
        /// BCC has no initializer and stays null unless the sender fills it. Among the object
        /// fields only it and banner start null.
        /// </summary>
        public BonusChestsCabinet BCC;
        public int Mail_NewCount;
        public bool bLimitGold = false;
        public UserPrimeInfo accPrimeIf = new UserPrimeInfo();
        public long league_season;
        public LeagueSummaryDesc leagueSummary = new LeagueSummaryDesc();
        public PlayerRankGameSummaryDesc rankGameSummary = new PlayerRankGameSummaryDesc();


        /// <summary>
        /// fcPack uses the parameterless FinanceAssetWallets constructor, so GOLD, GEM and CP start
        /// populated with fnCode 1, 2 and 3.
        /// </summary>
        public FinanceAssetWallets fcPack = new FinanceAssetWallets();
        public List<TicketAssets> tcList = new List<TicketAssets>();
        public List<CaptainCardItem> captainCardList = new List<CaptainCardItem>();
        public List<CrewCardItem> crewCardList = new List<CrewCardItem>();
        public List<ShipCardItem> shipCardList = new List<ShipCardItem>();
        public List<Deck> deckList = new List<Deck>();
        public DeckEnvironment deckEnv = new DeckEnvironment();

        public List<DiceItem> diceList = new List<DiceItem>();
        public List<TutorialInfo> tuto_list = new List<TutorialInfo>();
        public List<ViewAdInfo> viewad_list = new List<ViewAdInfo>();
        public List<int> roadmap_list = new List<int>();
        /// <summary>
        /// banner starts null, so readers must handle a missing mini banner.
        /// </summary>
        public MiniBanner banner = null;

        public List<GuideModeInfo> guide_list = new List<GuideModeInfo>();

        public SkinDeckData skin_deck_info = new SkinDeckData();
        public List<SkinInfo> skin_list = new List<SkinInfo>();

        public ExperienceModeInfo experience_mode = new ExperienceModeInfo();

        public class DailyScoreNode
        {
            public long daycode;
            public int high;
            public int low;
        }
    }

    /// <summary>
    /// Request_GuideMode_Skip
    /// </summary>
    public class Request_GuideMode_Skip : ClientRequestHeader
    {
        public int step;
    }

    /// <summary>
    /// Response_GuideMode_Skip
    /// </summary>
    public class Response_GuideMode_Skip : ResponseHeader
    {
        public List<GuideModeInfo> guide_list = new List<GuideModeInfo>();
        /// <summary>
        /// This pack builds its fcPack with the int constructor, so GOLD, GEM and CP stay null here
        /// until filled, unlike the check-in fcPack.
        /// </summary>
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }

    /// <summary>
    /// Request_GuideMode_TakeReward
    /// </summary>
    public class Request_GuideMode_TakeReward : ClientRequestHeader
    {
        public int step;
    }

    /// <summary>
    /// Response_GuideMode_TakeReward
    /// </summary>
    public class Response_GuideMode_TakeReward : ResponseHeader
    {
        public List<GuideModeInfo> guide_list = new List<GuideModeInfo>();
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }

}
