/*
 * Pairs a roadmap idx with a nullable take_dt that stays null until set.
 */
using System;

namespace DLL_Common.UserAssets
{
    public class jdRoadMapNode
    {
        public int idx;
        public DateTime? take_dt = null;
    }
}
