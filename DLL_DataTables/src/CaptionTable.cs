/*
 * Holds caption rows shaped like the system caption rows, each with an integer idx added, in
 * caption_list. Optimize builds no dictionary and only flips bOpti on its first call, so
 * caption_list is the only place the rows are held.
 */
using System;
using System.Collections.Generic;

namespace DLL_DataTables
{
    [System.Serializable]
    public class CaptionData
    {
        public int idx;
        public string caption_id;
        public string korean;
        public string english;
        public string portuguese;
        public string spanish;
        public string german;
        public string french;
        public string russian;
        public string ch_simplified;
        public string ch_traditional;
        public string indonesian;
        public string vietnamese;
        public string thai;
        public string japanese;
    }

    [System.Serializable]
	public class CaptionTable 
	{
        public List<CaptionData> caption_list = new List<CaptionData>();

		protected bool bOpti = false;
		public void Optimize()
		{
			if(bOpti) return;

			bOpti = true;
		}
	}
}
