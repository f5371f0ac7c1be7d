/*
 * Reroll options for a dice: mdiceidx, an open flag defaulting to false, and base and added option
 * lists. Each option entry holds a slot index, an eDiceOpt kind and a value.
 */
using System.Collections.Generic;
using DLL_Common.Enums;

namespace DLL_Common.UserAssets
{
    public class DiceRerollAbility
    {
        public int mdiceidx;

        public bool bOpen = false;
        public List<DiceOpt> base_list = new List<DiceOpt>();
        public List<DiceOpt> add_list = new List<DiceOpt>();

    }
    public class DiceOpt
    {
        public int slotidx;
        public eDiceOpt dice_opt;
        public int value;
    }

}
