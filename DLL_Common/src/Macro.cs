/*
 * Splits a 32-bit int into its upper and lower 16-bit halves: 0x00030005 gives 3 and 5.
 */
namespace DLL_Common
{
    public static class Macro
    {
        public static int HIWORD(int x)
        {
            // The shift is arithmetic, so a negative x yields a negative result.
            return x >> 16;
        }
        public static int LOWORD(int x)
        {
            return x & 0xFFFF;
        }
    }
}
