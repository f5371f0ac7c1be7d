/*
 * Stored mini-banner data with timestamps. ToClient converts it into a MiniBanner that carries the
 * seconds remaining instead of dates.
 */
using System;

namespace DLL_Common.UserAssets.KeyValueProperties
{
    public class kvMiniBanner
    {
        public long SICODE;
        public string bundle;
        public string prefab;
        public bool isExpire;
        public DateTime nx_rf_dt;
        public DateTime end_dt;
        public DateTime cur_dt;

        public int remainsec
        {
            // end_dt minus cur_dt in whole seconds. cur_dt 12:00:00 and end_dt 12:01:40 give 100,
            // and an end_dt before cur_dt gives a negative number.
            get { return (int)(this.end_dt - this.cur_dt).TotalSeconds; }
        }

        public MiniBanner ToClient()
        {
            // Drops nx_rf_dt and all three dates, and evaluates remainsec once at the moment of
            // the call.
            return new MiniBanner {
                SICODE=this.SICODE, bundle= bundle, prefab= prefab, isExpire= isExpire, remainsec= remainsec
            };
        }
    }
    public class MiniBanner
    {
        public long SICODE;
        public bool isExpire;
        public int remainsec;
        public string bundle;
        public string prefab;
    }
}
