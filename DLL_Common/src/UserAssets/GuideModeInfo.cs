/*
 * Records a guide_step with two flags, bDone and bTake, both false by default.
 */
namespace DLL_Common.UserAssets
{
    public class GuideModeInfo
    {
        public int guide_step;
        public bool bDone;
        public bool bTake;


    }
}
