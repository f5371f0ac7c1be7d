/*
 * Holds one free and one game-point chest collection, both created empty on construction.
 */
namespace DLL_Common.UserAssets
{
    public class BonusChestsCabinet
    {
        public FreeBonusChests freeBC = new FreeBonusChests();
        public GamePointBonusChests gpBC = new GamePointBonusChests();
    }
}
