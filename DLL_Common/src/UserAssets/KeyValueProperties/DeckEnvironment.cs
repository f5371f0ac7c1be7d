/*
 * Holds actDeckID, which defaults to 1 rather than 0.
 */
namespace DLL_Common.UserAssets.KeyValueProperties
{
    public class DeckEnvironment
    {
        public int actDeckID = 1;
    }
}
