/*
 * Pairs an MMRStats_Key keyi with a long v and an int remainusecnt.
 */
using DLL_Common.Enums;

namespace DLL_Common.RankGames
{
    public class MMRStatNode
    {
        public MMRStats_Key keyi;
        public long v;
        public int remainusecnt;
    }
}
