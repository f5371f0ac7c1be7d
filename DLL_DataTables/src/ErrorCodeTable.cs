/*
 * Holds error rows that pair an integer idx with a caption string; Optimize only marks the table
 * as optimized and builds no index.
 */
using System;
using System.Collections.Generic;

namespace DLL_DataTables
{
    [System.Serializable]
    public class ErrorCodeData
    {
        public int idx;
        public string caption;
    }

    [System.Serializable]
    public class ErrorCodeTable
    {
        public List<ErrorCodeData> erlist = new List<ErrorCodeData>();

        protected bool bOpti = false;
        public void Optimize()
        {
            if (bOpti) return;

            bOpti = true;
        }
    }
}
