using System.Collections.Generic;
using DLL_Common.UserAssets;

namespace DLL_Common.Protocol.GameRoom
{
    /// <summary>
    /// A tutorial step that a notice asks the client to show.
    /// </summary>
    public class TutoStepDesc
    {
        public int tuto_step;
        public int instep;
    }

    /// <summary>
    /// One side of a combat: who, and the HP left after it.
    /// </summary>
    public class CombatSide
    {
        public long uid;
        public int curHP;
    }

    /// <summary>
    /// A side's combat dice: each die's number and their total.
    /// </summary>
    public class CombatDice
    {
        public List<int> nums = new List<int>();
        public int ResultNo;
    }

    /// <summary>
    /// Both captains meet: roll within timeout seconds.
    /// </summary>
    public class Notice_RollCombatDiceForCaptainCombatAsk
    {
        public long who;
        public float timeout;
        public TutoStepDesc tuto;
    }

    /// <summary>
    /// who besieges the fortress on tile: roll within timeout seconds.
    /// </summary>
    public class Notice_RollCombatDiceForSiegeWarAsk
    {
        public long who;
        public int tile;
        public float timeout;
        public TutoStepDesc tuto;
    }

    /// <summary>
    /// The captain combat's dice, damage and HP: giver asked for it, receiver was met.
    /// </summary>
    public class Notice_ReplyCaptainCombatAsk_Battle
    {
        public CombatSide giver = new CombatSide();
        public CombatSide receiver = new CombatSide();
        public CombatDice giver_dice = new CombatDice();
        public CombatDice receiver_dice = new CombatDice();
        public int totdmg;
    }

    /// <summary>
    /// The siege's dice, damage and HP: giver besieged, receiver owns the fortress.
    /// </summary>
    public class Notice_ReplySiegeWarAsk_Battle
    {
        public CombatSide giver = new CombatSide();
        public CombatSide receiver = new CombatSide();
        public CombatDice giver_dice = new CombatDice();
        public CombatDice receiver_dice = new CombatDice();
        public int totdmg;
    }

    /// <summary>
    /// who landed on an enemy fortress on tile: fight it, or pay the toll.
    /// </summary>
    public class Notice_SiegeWarAsk
    {
        public long who;
        public int tile;
        public int toll;
    }

    /// <summary>
    /// Request_RollCombatDice: the needle's angle when the player let go.
    /// </summary>
    public class Request_RollCombatDice : ClientRequestHeader
    {
        public bool bSiege;
        public float gauge;
    }

    /// <summary>
    /// Response_RollCombatDice
    /// </summary>
    public class Response_RollCombatDice : ResponseHeader
    {
    }

    /// <summary>
    /// Request_SiegeWarAnswer: fight the fortress, or pay its toll.
    /// </summary>
    public class Request_SiegeWarAnswer : ClientRequestHeader
    {
        public bool bFight;
    }

    /// <summary>
    /// Response_SiegeWarAnswer: what the toll took.
    /// </summary>
    public class Response_SiegeWarAnswer : ResponseHeader
    {
        public bool bFight;
        public AssetsUpdatePackByRewarding assetsUpdates = new AssetsUpdatePackByRewarding();
    }
}
