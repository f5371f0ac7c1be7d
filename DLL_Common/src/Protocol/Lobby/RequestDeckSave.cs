/*
 * Deck save exchange. The request names deck_idx, a deckCategory, a slot idx and a sid. The
 * response echoes the deck and category and returns a DeckData card slot and dice slot.
 */
using DLL_Common.UserAssets;

namespace DLL_Common.Protocol.Lobby
{
    /// <summary>
    /// Request_Deck_Save
    /// </summary>
    public class Request_Deck_Save : ClientRequestHeader
    {
        public int deck_idx;
        public DLL_Common.Enums.RewardType deckCategory;
        public int idx;
        public long sid;
    }

    /// <summary>
    /// Response_Deck_Save
    /// </summary>
    public class Response_Deck_Save : ResponseHeader
    {
        public int deck_idx;
        public DLL_Common.Enums.RewardType deckCategory;
        /// <summary>
        /// Neither slot field has an initializer, so a receiver must handle null in either.
        /// </summary>
        public DeckData.CardSlot cardSlot;
        public DeckData.DiceSlot diceSlot;
    }
}
