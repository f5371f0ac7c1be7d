/*
 * Holds LoadingDesc rows in one list, each mixing card fields such as cidx, grade, clv and chp
 * with a bundle, icons and two skill descriptions. Optimize has no body, so contents stays as
 * deserialized and no index is built.
 */
using System;
using System.Collections.Generic;
using DLL_Common;
using DLL_DataTables._CommonClasses;

namespace DLL_DataTables.UserAssets
{
    [Serializable]
    public class LoadingDesc
    {
        public int type;
        public int rarity;
        public string type_band;
        public string c_band;
        public int cidx;
        public string c_name;
        public string bundle;
        public string icon;
        public int grade;
        public int bb_id;
        public int clv;
        public int chp;
        public string icon1;
        public string icon2;
        public string c_skill_desc1;
        public string c_skill_desc2;
    }

    [Serializable]
    public class LoadingDataTable
    {
        public List<LoadingDesc> contents = new List<LoadingDesc>();

        protected bool bOpti = false;
        protected bool bValid = false;
        public void Optimize()
        {

        }
    }
}
