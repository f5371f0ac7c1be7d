/*
 * Indexes road map rows once by idx and groups them by bbid. Any repeated idx is flagged so Valid
 * can throw afterwards; Valid reports nothing if it is called before Optimize.
 */
using System;
using System.Collections.Generic;

namespace DLL_DataTables.RoadMap
{
    public class RoadMapDataTable
    {
        public List<RoadMapDesc> roadmap_list = new List<RoadMapDesc>();

        public Dictionary<int, RoadMapDesc> dic_roadmap = new Dictionary<int, RoadMapDesc>();
        public Dictionary<int, List<RoadMapDesc>> dic_roadmap_list = new Dictionary<int, List<RoadMapDesc>>();

        protected bool bOpti = false;
        protected bool bValid = false;

        public void Optimize() 
        {
            if ( bOpti )
                return;
            
            foreach ( RoadMapDesc d in roadmap_list )
            {
                // The first row for each idx is kept; a later duplicate only sets bValid.
                if ( dic_roadmap.ContainsKey(d.idx) )
                    bValid = true;
                else
                    dic_roadmap.Add(d.idx, d);
            }
            // Grouping uses every row in list order, duplicates included, so a repeated idx still
            // appears in its bbid list.
            foreach ( RoadMapDesc d in roadmap_list )
            {
                if ( !dic_roadmap_list.ContainsKey(d.bbid) )
                    dic_roadmap_list.Add(d.bbid, new List<RoadMapDesc>());
                dic_roadmap_list[d.bbid].Add(d);
            }
            bOpti = true;
        }

        public void Valid()
        {
            if ( bValid )
                throw new Exception("RoadMapDataTable duplicate idx");
        }
    }
}
