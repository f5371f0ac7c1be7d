/*
 * Holds ad-view reward rows and indexes them by viewad_type rather than by idx. Optimize keeps the
 * first row for each type and sets bValid on any repeat, which Valid turns into an exception.
 */
using System;
using System.Collections.Generic;
using DLL_Common;
using Enums = DLL_Common.Enums;

namespace DLL_DataTables.ViewAd
{
	[Serializable]
    public class ViewAdDesc
    {
        public int idx;
        public DLL_Common.UserAssets.ViewAdType viewad_type;
        public DLL_Common.UserAssets.ViewAdLimitType limit_type;
        public int limit_value;
        public int tot_view_limit;
        public Enums.RewardType reward_type;
        public int reward_v1;
        public int reward_v2;
        public int reward_v3;
    }

	[Serializable]
    public class ViewAd_DataTable
    {
        public List<ViewAdDesc> viewAd_list = new List<ViewAdDesc>();
        /// <summary>
        /// Holds at most one row per ViewAdType. Two rows with different idx values but the same
        /// viewad_type count as a duplicate, even though the exception text mentions idx.
        /// </summary>
        public Dictionary<DLL_Common.UserAssets.ViewAdType, ViewAdDesc> dic_viewAd = new Dictionary<DLL_Common.UserAssets.ViewAdType, ViewAdDesc>();

        protected bool bOpti = false;
        protected bool bValid = false;

        public void Optimize()
        {
            if (bOpti) return;

            foreach(var node in viewAd_list)
            {
                if (dic_viewAd.ContainsKey(node.viewad_type))
                    bValid = true;
                else
                    dic_viewAd.Add(node.viewad_type, node);
            }

            bOpti = true;
        }

        public void Valid()
        {
            if (bValid)
                throw new Exception("ViewAd_DataTable duplicate idx");
        }
    }
}
