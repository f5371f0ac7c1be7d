/*
 * Deck layouts. SkinDeckData lists skin slots. DeckData holds slot lists for captains, ships and
 * crews plus two dice slot lists, mdiceSlots and adiceSlots. Deck wraps one DeckData with ridx,
 * idx and alias. A new DeckData has empty lists until InitEmpty fills the captain, ship, crew and
 * mdice lists with numbered empty slots, sized by CommonConstraints maxima.
 */
using System.Collections.Generic;
using DLL_Common;
using DLL_Common.Constraints;
using DLL_Common.Enums;

namespace DLL_Common.UserAssets
{
    public class SkinDeckData
    {
        public class SkinSlot
        {
            public long ridx;
            public SkinType type;
            public int idx;
        }

        public List<SkinSlot> skinSlots = new List<SkinSlot>();
    }


    public class DeckData
    {
        public class CardSlot
        {
            public int idx;
            public long card_sid;
            public int card_idx;
            public int card_lv;

        }
        public class DiceSlot
        {
            public int idx;
            public long dice_sid;
            public int dice_idx;


            public DiceRerollAbility ab;
        }
        public List<CardSlot> captainSlots = new List<CardSlot>();
        public List<CardSlot> shipSlots = new List<CardSlot>();
        public List<CardSlot> crewSlots = new List<CardSlot>();
        public List<DiceSlot> mdiceSlots = new List<DiceSlot>();
        public List<DiceSlot> adiceSlots = new List<DiceSlot>();
        /// <summary>
        /// Appends rather than replaces, so calling it again, or on lists that already hold slots,
        /// adds a second set. Call it once on a fresh DeckData.
        /// </summary>
        public void InitEmpty()
        {
            for (int i = 0; i < CommonConstraints.Deck_CaptainSlot_Max; i++)
            {
                CardSlot slot = new CardSlot();
                // Slot numbers start at 1, not 0. With a maximum of 3 the slots get idx 1, 2 and
                // 3, while card_sid and the other fields stay 0.
                slot.idx = i + 1;
                this.captainSlots.Add(slot);
            }

            for (int i = 0; i < CommonConstraints.Deck_ShipSlot_Max; i++)
            {
                CardSlot slot = new CardSlot();
                slot.idx = i + 1;
                this.shipSlots.Add(slot);
            }

            for (int i = 0; i < CommonConstraints.Deck_CrewSlot_Max; i++)
            {
                CardSlot slot = new CardSlot();
                slot.idx = i + 1;
                this.crewSlots.Add(slot);
            }

            for (int i = 0; i < CommonConstraints.Deck_MDiceSlot_Max; i++)
            {
                // Dice slots get the same 1-based numbering, and their ab stays null.
                DiceSlot slot = new DiceSlot();
                slot.idx = i + 1;
                this.mdiceSlots.Add(slot);
            }

        }
    }

    public class Deck
    {
        public long ridx;
        public int idx;
        public string alias;
        /// <summary>
        /// deckdata starts with empty slot lists because the Deck constructor does not call
        /// InitEmpty.
        /// </summary>
        public DeckData deckdata = new DeckData();
    }
}
