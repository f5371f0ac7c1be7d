namespace DLL_Common.Protocol.GameRoom
{
    /// <summary>
    /// One thing on the board a notice points at: a captain (by uid) or a fortress (by tile).
    /// </summary>
    public class TurnGameEntity
    {
        public DLL_Common.Enums.GameRoom.TurnGameEntityType type;
        public long idx;
    }

    /// <summary>
    /// A fortress as it stands: its tile, owner, level and power.
    /// </summary>
    public class FortressDesc
    {
        public int tileidx;
        public long owner;
        public int lv;
        public int power;
    }

    /// <summary>
    /// The player who asked built (lv 1) or upgraded (lv 2) the fortress on the tile.
    /// </summary>
    public class Notice_ReplyFortressBuildAsk_Build
    {
        public long who;
        public int whereTileIdx;
        public int lv;
    }

    /// <summary>
    /// A fortress fires at the invader on its tile.
    /// </summary>
    public class Notice_FortressAttackInvader
    {
        public TurnGameEntity target = new TurnGameEntity();
        public FortressDesc fortress = new FortressDesc();
        public int dmg;
    }

    /// <summary>
    /// The fortress on the tile is destroyed.
    /// </summary>
    public class Notice_FortressDestroy
    {
        public int tileidx;
    }

    /// <summary>
    /// The fortress on the tile now belongs to who.
    /// </summary>
    public class Notice_FortressCapture
    {
        public int tileidx;
        public long who;
    }

    /// <summary>
    /// The fortress on the tile now has this power.
    /// </summary>
    public class Notice_FortressPowerChange
    {
        public int tileidx;
        public int power;
    }

    /// <summary>
    /// who used the skill of a crew card, at that level.
    /// </summary>
    public class Notice_CrewSkillUse
    {
        public long who;
        public int cidx;
        public int lv;
    }

    /// <summary>
    /// who beat the boss and takes its reward.
    /// </summary>
    public class Notice_BossReward
    {
        public long who;
        public int medal;
    }

    /// <summary>
    /// who drew an event card.
    /// </summary>
    public class Notice_EventCard
    {
        public long who;
        public int evtidx;
    }

    /// <summary>
    /// who may move freely this turn.
    /// </summary>
    public class Notice_FreeMove
    {
        public long who;
    }

    /// <summary>
    /// Request_SetCheatDice: the next roll's left or right die is forced to value (0 clears it).
    /// </summary>
    public class Request_SetCheatDice : ClientRequestHeader
    {
        public bool bLeft;
        public int value;
    }

    /// <summary>
    /// Response_SetCheatDice: the dice the server will force.
    /// </summary>
    public class Response_SetCheatDice : ResponseHeader
    {
        public int left;
        public int right;
    }
}
