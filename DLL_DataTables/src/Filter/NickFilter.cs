/*
 * Holds taboo words with a nation column in a plain list; Optimize builds no index and only marks
 * itself done, and Valid throws only if bValid has been set, which no member here does.
 */
using System;
using System.Collections.Generic;

using DLL_Common.Adventure;
using DLL_Common.Enums;

namespace DLL_DataTables.Filter
{
    public class TabooWord
    {
        public int idx;
        public string word;
        public string nation;
    }

    public class NickFilter_DataTable
    {
        public List<TabooWord> word_list = new List<TabooWord>();
        
        protected bool bOpti = false;
        protected bool bValid = false;

        public void Optimize()
        {
            if (bOpti)
                return;

            bOpti = true;
        }

        public void Valid()
        {
            if ( bValid )
                throw new Exception("NickFilter_DataTable duplicate idx");
        }
    }
}
