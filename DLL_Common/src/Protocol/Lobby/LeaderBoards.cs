using System.Collections.Generic;

namespace DLL_Common.Protocol.Lobby
{
    public enum LeaderBoardTabType
    {
        LEADER_BOARD_ENDLESS_PVP = 0,
        LEADER_BOARD_LEAGUE = 1,
        LEADER_BOARD_SEASON_KOWINS = 2,
        LEADER_BOARD_SEASON_BESTSTREAKWINS = 3,
        LEADER_BOARD_BOSS_SHOOT = 4,
    }

    /// <summary>
    /// One player's place on a board.
    /// </summary>
    public class LeaderBoardRankNode
    {
        public long uid;
        public string nick;
        public int ranking;
        public long score;
    }

    /// <summary>
    /// The season a board counts in: its state and the seconds left.
    /// </summary>
    public class LeaderBoardSeason
    {
        public Response_LeaderBoards_TopList.State state;
        public long remainSec;
    }

    /// <summary>
    /// One board's top list and the player's own row; time is when the client received it.
    /// </summary>
    public class LeaderBoard
    {
        public LeaderBoardTabType tab;
        public List<LeaderBoardRankNode> ranklist = new List<LeaderBoardRankNode>();
        public LeaderBoardRankNode myRank = new LeaderBoardRankNode();
        public LeaderBoardSeason league = new LeaderBoardSeason();
        public LeaderBoardSeason endlessPvp = new LeaderBoardSeason();
        public float time;
    }

    /// <summary>
    /// Request_LeaderBoards_TopList
    /// </summary>
    public class Request_LeaderBoards_TopList : ClientRequestHeader
    {
        public LeaderBoardTabType tab;
    }

    /// <summary>
    /// Response_LeaderBoards_TopList
    /// </summary>
    public class Response_LeaderBoards_TopList : ResponseHeader
    {
        public enum State
        {
            LEADER_BOARD_EVENT_STATE_NONE = 0,
            LEADER_BOARD_EVENT_STATE_IN_PROGRESS = 1,
            LEADER_BOARD_EVENT_STATE_NOT_REWARDED = 2,
        }

        public LeaderBoard board = new LeaderBoard();
    }
}
