/*
 * Holds a skin idx, its SkinType, and a long remainsec.
 */
using DLL_Common.Enums;

namespace DLL_Common.UserAssets
{
    public class SkinInfo
    {
        public int idx;
        public SkinType type;
        public long remainsec;


    }
}
