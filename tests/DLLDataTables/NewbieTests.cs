/*
 * Checks NewbieStartDataTablee.Valid on starting decks. Each deck's NEWBIE_DECK_SLOT rows must
 * fill its slots without a gap up to its highest slot, and each card must exist among the newbie
 * assets; the slot check is reported first. Table reads its arguments as deckid, slot_id, cardid
 * triples and adds one asset with idx 100.
 */
using System;
using DLL_Common.Enums;
using DLL_DataTables.Newbie;
using Xunit;

namespace Tests.DLLDataTables
{
    public class NewbieTests
    {
        static NewbieStartDataTablee Table(params int[] deckSlotCard)
        {
            var t = new NewbieStartDataTablee();
            t.newbie_assets.Add(new NewbieAssetsDesc { idx = 100 });
            // Steps by three, turning each triple into one deck slot row.
            for (int i = 0; i < deckSlotCard.Length; i += 3)
                t.newbie_decks.Add(new Newbie_DeckDesc { deckid = deckSlotCard[i], slot_type = RewardType.NEWBIE_DECK_SLOT, slot_id = deckSlotCard[i + 1], cardid = deckSlotCard[i + 2] });
            t.Optimize();
            return t;
        }

        static string Error(NewbieStartDataTablee t)
        {
            return Assert.Throws<Exception>(() => t.Valid()).Message;
        }

        [Fact]
        public void ValidPassesWhenEveryDeckHasSlotsUpToItsMax()
        {
            // Deck 1 uses slots 0..2 and deck 2 uses slots 1..3, and both pass, so a deck may
            // start at slot 0 or 1.
            Table(1, 0, 100, 1, 1, 100, 1, 2, 100, 2, 1, 100, 2, 2, 100, 2, 3, 100).Valid();
        }

        [Fact]
        public void ValidFailsTheSlotCheckWhenOneDeckHasAGap()
        {
            // Deck 2 has slots 1 and 3 with no 2, which fails the slot check even though deck 1 is
            // complete.
            var t = Table(1, 1, 100, 1, 2, 100, 2, 1, 100, 2, 3, 100);
            Assert.Contains("slot error", Error(t));
        }

        [Fact]
        public void RowsOfOtherSlotTypesDoNotCountTowardTheSlotSum()
        {
            // The crew card row at slot 3 is ignored, so deck 1 passes with slots 1 and 2.
            // Swapping the types leaves slots 1 and 3 of the slot type, which is a gap.
            var t = Table(1, 1, 100, 1, 2, 100);
            t.newbie_decks.Add(new Newbie_DeckDesc { deckid = 1, slot_type = RewardType.Reward_ITM_CrewCard, slot_id = 3, cardid = 100 });
            t.Valid();
            t.newbie_decks[2].slot_type = RewardType.NEWBIE_DECK_SLOT;
            t.newbie_decks[1].slot_type = RewardType.Reward_ITM_CrewCard;
            Assert.Contains("slot error", Error(t));
        }

        [Fact]
        public void ValidFailsTheCardCheckForACardMissingFromTheAssets()
        {
            Assert.Contains("give card error", Error(Table(1, 1, 100, 1, 2, 55)));
        }

        [Fact]
        public void SlotErrorIsReportedBeforeCardError()
        {
            // Slot 2 alone lacks slot 1, and card 55 is not an asset; only the slot error is
            // reported.
            Assert.Contains("slot error", Error(Table(1, 2, 55)));
        }
    }
}
