/*
 * Two chest collections, free and game-point. Each is a list of nested ChestNode records that
 * carry chidx, cnt, tcbox_idx and bbid.
 */
namespace DLL_Common.UserAssets
{
    using System;
    using System.Collections.Generic;

    public class FreeBonusChests
    {
        public List<ChestNode> list = new List<ChestNode>();

        public class ChestNode
        {
            public DateTime next_dt;
            public DateTime rct_dt;
            public int chidx;
            public int cnt;
            public int tcbox_idx;
            public int bbid;

            public int RemainTime
            {
                // The seconds from rct_dt to next_dt, truncated to int. rct_dt 10:00:00 and
                // next_dt 10:05:30 give 330, and the value is negative when next_dt is earlier.
                get { return (int)(next_dt - rct_dt).TotalSeconds; }
            }

        }
    }
    public class GamePointBonusChests
    {
        public List<ChestNode> list = new List<ChestNode>();

        public class ChestNode
        {
            public DateTime rct_dt;
            public int chidx;
            public int cnt;
            public int rct_chg;
            public int tcbox_idx;
            public int bbid;
            public int opc;
        }
    }
}
