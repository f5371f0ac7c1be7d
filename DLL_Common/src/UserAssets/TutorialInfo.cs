/*
 * Pairs a tuto_step with a bDone flag that defaults to false.
 */
namespace DLL_Common.UserAssets
{
    public class TutorialInfo
    {
        public int tuto_step;
        public bool bDone;
    }
}
