/*
 * Holds asset rows and deck rows and checks them in Valid. Each deck's NEWBIE_DECK_SLOT slot ids
 * must add up to 0+1+...+ its highest slot id. Every deck row's cardid must match the idx of some
 * asset row. Optimize builds no index.
 */
using System;
using System.Collections.Generic;

using DLL_Common.Enums;

namespace DLL_DataTables.Newbie
{
    public class Newbie_DeckDesc
    {
        public int deckid;
        public RewardType slot_type;
        public int slot_id;
        public int cardid;
    }

    public class NewbieAssetsDesc
    {
        public AssetCategory category;
        public RewardType type;
        public int idx;
        public int amount;
    }


    public class NewbieStartDataTablee
    {
        public List<NewbieAssetsDesc> newbie_assets = new List<NewbieAssetsDesc>();
        public List<Newbie_DeckDesc> newbie_decks = new List<Newbie_DeckDesc>();
        
        protected bool bOpti = false;

        public void Optimize()
        {
            if (bOpti)
                return;
            
            bOpti = true;
        }

        public void Valid()
        {
            if (!CheckSlot())
                throw new Exception(String.Format("NewbieStartDataTablee slot error "));
            if (!CheckGiveCard())
                throw new Exception(String.Format("NewbieStartDataTablee give card error "));
        }

        protected bool CheckSlot()
        {
            // Used as a set of distinct deck ids; each value repeats its key.
            Dictionary<int, int> dic_decks = new Dictionary<int, int>();
            foreach (Newbie_DeckDesc d in newbie_decks)
            {
                if ( !dic_decks.ContainsKey(d.deckid) )
                {
                    dic_decks.Add(d.deckid, d.deckid );
                }
            }

            // Rescans every deck row for each deck, so the cost grows with decks times rows.
            foreach (KeyValuePair<int, int> p in dic_decks)
            {
                int nSum = 0;
                int nMaxSlot = 0;
                foreach (Newbie_DeckDesc d in newbie_decks)
                {
                    if( p.Value != d.deckid )
                        continue;

                    if( d.slot_type != RewardType.NEWBIE_DECK_SLOT )
                        continue;

                    nSum += d.slot_id;
                    if( nMaxSlot < d.slot_id )
                        nMaxSlot = d.slot_id;
                }

                int nTotalSum = 0;
                // Sums from the highest slot id down to 0. Slots 1, 2, 3 give 6 against 6 and
                // pass; slots 1, 3, 3 give 7 against 6 and fail; a deck with no slot rows gives 0
                // against 0.
                for (int i = nMaxSlot; i >= 0; --i)
                {
                    nTotalSum += i;
                }
                if (nTotalSum != nSum)
                    return false;
            }
            return true;
        }

        protected bool CheckGiveCard()
        {
            // Every deck row counts here, slot rows included, and cardid is compared only with
            // asset idx, not with category or type; an empty deck list passes.
            foreach (Newbie_DeckDesc d in newbie_decks)
            {
                bool bFind = false;
                foreach (NewbieAssetsDesc info in newbie_assets)
                {
                    if (d.cardid == info.idx)
                        bFind = true;
                }
                if (!bFind)
                    return false;
            }
            return true;
        }
    }
}
