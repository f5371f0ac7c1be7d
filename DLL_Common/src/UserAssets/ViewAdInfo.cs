/*
 * Ad-viewing data. ViewAdInfo tracks a ViewAdType with a count and seconds. Three IViewAdReward
 * implementations hold game-result, chest-card and free-chest details.
 */
using System;

namespace DLL_Common.UserAssets
{
    public class ViewAdInfo
    {
        public ViewAdType type;
        public int remaincnt;
        public float timesec;
        public long remainsec;
        public long maxsec;
    }
    public class ViewAdGameResult : IViewAdReward
    {
        public int wincnt;
        public int gold;
        public int combo;
        public int ko;
        public int boss;


        /// <summary>
        /// Sets each of the five counters back to zero.
        /// </summary>
        public void Initialize()
        {
            wincnt = 0;
            gold = 0;
            combo = 0;
            ko = 0;
            boss = 0;
        }
    }
    public class ViewAdChestCard : IViewAdReward
    {
        public int chestidx;
        public int opencnt;
        public DateTime open_dt;
        public int type;
        public int cardid;
        public int cnt;
        /// <summary>
        /// Zeroes every int field but leaves open_dt at its current value.
        /// </summary>
        public void Initialize()
        {
            chestidx = 0;
            opencnt = 0;
            type = 0;
            cardid = 0;
            cnt = 0;
        }
    }
    public class ViewAdFreeChest : IViewAdReward
    {
        public int viewPerChest;
    }
}
