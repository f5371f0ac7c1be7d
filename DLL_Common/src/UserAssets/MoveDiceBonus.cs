/*
 * Per-dice bonus list: an mdiceidx with nested nodes that pair a RewardType with a value
 * defaulting to 0.
 */
using System.Collections.Generic;
using DLL_Common.Enums;

namespace DLL_Common.UserAssets
{
    public class MoveDiceBonus
    {
        public class BonusNode
        {
            public RewardType type;
            public int value = 0;
        }

        public int mdiceidx;
        public List<BonusNode> list = new List<BonusNode>();
    }
}
