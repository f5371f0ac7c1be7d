/*
 * Collects the changes a reward produces: received item descriptors, currency wallets, tickets,
 * each card kind, dice, and bonus chests.
 */
namespace DLL_Common.UserAssets
{
    using DLL_Common.Shops;
    using System.Collections.Generic;

    public class AssetsUpdatePackByRewarding
    {
        /// <summary>
        /// BCC has no initializer and stays null unless the chests changed and were filled in.
        /// </summary>
        public BonusChestsCabinet BCC;
        public List<ItemCommonDesc> rcvinfos = new List<ItemCommonDesc>();
        /// <summary>
        /// Built with the int FinanceAssetWallets constructor, so GOLD, GEM and CP stay null until
        /// set. Wallets made with the parameterless constructor start populated instead.
        /// </summary>
        public FinanceAssetWallets fcPack = new FinanceAssetWallets(0);
        public List<TicketAssets> tcList = new List<TicketAssets>();
        public List<CaptainCardItem> captainCardList = new List<CaptainCardItem>();
        public List<CrewCardItem> crewCardList = new List<CrewCardItem>();
        public List<ShipCardItem> shipCardList = new List<ShipCardItem>();
        public List<DiceItem> diceList = new List<DiceItem>();

    }
}
