/*
 * Base card record with SID, ID, Lv, Cnt and two timestamps. Captain, crew and ship cards add
 * nothing, and DiceItem adds a reroll ability in opts, which starts null.
 */
namespace DLL_Common.UserAssets
{
    using System;

    public class CardItem
    {
        public long SID;
        public int ID;
        public int Lv;
        public int Cnt;
        public DateTime crt_dt;
        public DateTime rt_dt;
    }

    public class CaptainCardItem : CardItem
    {
    }

    public class CrewCardItem : CardItem
    {
    }

    public class ShipCardItem : CardItem
    {
    }

    public class DiceItem : CardItem
    {
        public DiceRerollAbility opts;
    }
}
