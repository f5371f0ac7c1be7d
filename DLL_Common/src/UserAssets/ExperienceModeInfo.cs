/*
 * Three counters, remain_cnt, max_cnt and reaminsec, all zero until set.
 */
using DLL_Common.Constraints;

namespace DLL_Common.UserAssets
{
    public class ExperienceModeInfo
    {
        public int remain_cnt;
        public int max_cnt;
        public int reaminsec;
    }
}
