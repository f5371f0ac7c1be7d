/*
 * Ticket balance split into free and paid amounts, with free_ac_ct defaulting to
 * CommonConstraints.TC_Rum_AC_Time cast to int.
 */
using DLL_Common.Constraints;

namespace DLL_Common.UserAssets
{
    public class TicketAssets
    {
        public long ridx;
        public int code;
        public int free_cur;
        public int free_max;
        public int free_ac_ct = (int)DLL_Common.Constraints.CommonConstraints.TC_Rum_AC_Time;
        public int free_ac_rt;
        public long paid_cur;

        public long Currency
        {
            // The int free_cur is widened to long before it is added to paid_cur, so the sum is
            // computed as long.
            get { return free_cur + paid_cur; }
        }
    }
}
