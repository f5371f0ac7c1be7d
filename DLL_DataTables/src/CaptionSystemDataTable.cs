/*
 * Holds caption rows, each giving one string per language for a caption_id, in a list that
 * deserialization fills. Optimize builds no index and only sets bOpti, so calling it again changes
 * nothing.
 */
using System;
using System.Collections.Generic;

namespace DLL_DataTables
{
    [System.Serializable]
    public class CaptionSystemData
    {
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
    public class CaptionSystemDataTable 
	{
        public List<CaptionSystemData> caption_system = new List<CaptionSystemData>();

		protected bool bOpti = false;
		public void Optimize()
		{
			if(bOpti) return;

			bOpti = true;
		}
	}
}
