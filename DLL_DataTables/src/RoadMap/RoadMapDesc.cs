/*
 * One serializable row that pairs idx, bbid and btpt with a reward, given as a type and two
 * values.
 */
using System;
using DLL_Common;
using Enums = DLL_Common.Enums;

namespace DLL_DataTables.RoadMap
{
    [System.Serializable]
    public class RoadMapDesc
    {
        public int idx;
        public int bbid;
        public int btpt;
        public Enums.RewardType reward_type;
        public int reward_v1;
        public int reward_v2;
    }
}
