/*
 * Loads treasure chest tables, and Optimize links them into a graph. A chest points either to a
 * group list, which chooses the real chest by bbid, or to its drop classes. A fixed drop class
 * points to a drop item list from DropList_DataTable, and any other class points to weighted sets,
 * each with count rows that point to drop item lists. Any missing link throws with the row ids.
 * PopItems walks that graph for one chest, makes weighted random picks and appends ItemCommonDesc
 * rows to the caller's list, returning "ok" or an error string, so Optimize must run first.
 */
namespace DLL_DataTables.DropContainers
{
	using System.Collections.Generic;
	using System.Linq;

	using DLL_Common.Enums;
	using DLL_Common.UserAssets;

	public class TCBoxGroupNode
	{
		public int refidx;

		public int bbid;
		public int tcbox_idx;
	}

	public class TCBoxPopupList
	{
		public int tcbox_idx;
		public int popup_location;
		public string icon;
		public string desc;
	}

	public class TCBox_DataTable
	{
		public List<TCBoxPrimeInfo> tcbox_list = new List<TCBoxPrimeInfo>();
		public List<TCBoxDropClassInfo> dropclass_list = new List<TCBoxDropClassInfo>();
		public List<TCBoxBoost_SetInfo> boost_set_list = new List<TCBoxBoost_SetInfo>();
		public List<TCBoxBoost_CountInfo> boost_set_countinfo_list = new List<TCBoxBoost_CountInfo>();
		 
		public List<TCBoxGroupNode> tcboxgroup_list = new List<TCBoxGroupNode>();
		public List<TCBoxPopupList> tcbox_popup_list = new List<TCBoxPopupList>();

		/// <summary>
		/// Null until Optimize groups the matching list by its key column.
		/// </summary>
		protected Dictionary<int, List<TCBoxDropClassInfo>> dic_dropclass_list;
		protected Dictionary<int, List<TCBoxBoost_SetInfo>> dic_boost_set_list;
		protected Dictionary<int, List<TCBoxBoost_CountInfo>> dic_boost_set_countinfo_list;
		protected Dictionary<int, List<TCBoxGroupNode>> dic_tcboxgroup_list;

		protected bool bOpti = false;

		public void Optimize(DropList_DataTable droplistdt)
		{
			if (bOpti)
			{
				return;
			}

			// Rows sharing a key form one list in their original order; for example, two dropclass
			// rows with idx 7 make up chest drop class list 7.
			dic_dropclass_list = dropclass_list.GroupBy(row => row.idx).ToDictionary(row => row.Key, row => row.ToList());
			dic_boost_set_list = boost_set_list.GroupBy(row => row.idx).ToDictionary(row => row.Key, row => row.ToList());
			dic_boost_set_countinfo_list = boost_set_countinfo_list.GroupBy(row => row.gidx).ToDictionary(row => row.Key, row => row.ToList());
			dic_tcboxgroup_list = tcboxgroup_list.GroupBy(row => row.refidx).ToDictionary(row => row.Key, row => row.ToList());

			foreach (var tcbox in tcbox_list)
			{
				if (tcbox.tcboxgroup_idx != 0)
				{
					// FirstOrDefault on a dictionary yields a default pair whose Value is null
					// when the key is absent, which the null check turns into an exception.
					tcbox.grouplist = dic_tcboxgroup_list.FirstOrDefault(row => row.Key == tcbox.tcboxgroup_idx).Value;
					if (tcbox.grouplist == null)
						throw new System.Exception(string.Format("tcbox_grouplist_error {0} {1}", tcbox.tcbox_idx, tcbox.tcboxgroup_idx));
				}
				else
				{
					tcbox.dropclass = dic_dropclass_list.FirstOrDefault(row => row.Key == tcbox.ref_idx).Value;
					if (tcbox.dropclass == null)
						throw new System.Exception(string.Format("tcbox_dropclass_error {0} {1}", tcbox.tcbox_idx, tcbox.ref_idx));
				}
			}

			foreach (var dc in dropclass_list)
			{
				if (dc.type == TCBoxDropClassInfo.DCType.Fix)
				{
					dc.droplist = droplistdt.dic_drop_item_list.FirstOrDefault(row => row.Key == dc.ref_idx).Value;
					if (dc.droplist == null)
						throw new System.Exception(string.Format("dropclass_fix_droplist_error {0} {1}", dc.idx, dc.ref_idx));
				}
				else
				{
					dc.setlist = dic_boost_set_list.FirstOrDefault(row => row.Key == dc.ref_idx).Value;
					if (dc.setlist == null)
						throw new System.Exception(string.Format("dropclass_booster_setlist_error {0} {1}", dc.idx, dc.ref_idx));
				}
			}

			foreach (var set in boost_set_list)
			{
				set.countlist = dic_boost_set_countinfo_list.FirstOrDefault(row => row.Key == set.ref_idx).Value;
				if (set.countlist == null)
					throw new System.Exception(string.Format("setlist_coutlist_error {0} {1}", set.idx, set.ref_idx));
			}

			foreach (var sc in boost_set_countinfo_list)
			{
				sc.droplist = droplistdt.dic_drop_item_list.FirstOrDefault(row => row.Key == sc.ref_idx).Value;
				if (sc.droplist == null)
					throw new System.Exception(string.Format("countlist_droplist_error {0} {1}", sc.gidx, sc.ref_idx));
			}

			bOpti = true;
		}

		/// <summary>
		/// Returns "nochest" when chestid is unknown, when the group has no row for bbid, or when
		/// the redirect target is missing. Items appended before a later error stay in itmlist.
		/// </summary>
		public string PopItems(int chestid, System.Random rand, List<ItemCommonDesc> itmlist, int bbid, ref int rcid)
		{
			TCBoxPrimeInfo chest = tcbox_list.FirstOrDefault(row => row.tcbox_idx == chestid);

			if (chest == null)
			{
				return "nochest";
			}

			if (chest.grouplist != null)
			{
				var realchest = chest.grouplist.FirstOrDefault(row => row.bbid == bbid);
				if (realchest == null)
				{
					return "nochest";
				}
				chest = tcbox_list.FirstOrDefault(row => row.tcbox_idx == realchest.tcbox_idx);
				if (chest == null)
				{
					return "nochest";
				}
			}
			// Written only after the group redirect resolves, so on "nochest" the caller's value
			// is unchanged.
			rcid = chest.tcbox_idx;

			for (var di = 0; di < chest.dropclass.Count; ++di)
			{
				var dc = chest.dropclass[di];

				if (dc.droplist != null)
				{
					var dropResult = drop(rand, dc.ref_idx, (dc.droplist), itmlist, 0);
					if (dropResult != "ok")
					{
						return dropResult;
					}
				}
				else
				{
					// Picks one set by rarity weight, then drops every count row of that set.
					// Example: rarities 2 and 3 give a sum of 5; rolls 0–1 pick the first set and
					// 2–4 the second.
					var raritySum = dc.setlist.Sum(row => row.rarity);
					if (1 > raritySum)
					{
						return "setmaxra_is_zero";
					}

					var roll = rand.Next(0, raritySum);
					int start = 0;
					for (var i = 0; i < dc.setlist.Count; ++i)
					{
						var set = dc.setlist[i];
						if (start <= roll && start + set.rarity > roll)
						{
							if (set.countlist == null)
							{
								return string.Format("errorcountlist_{0}_{1}_{2}", set.idx, set.setidx, set.ref_idx);
							}

							//set
							for (var z = 0; z < set.countlist.Count; ++z)
							{
								var cl = set.countlist[z];
								// A count below 1 or an unlinked drop list stops the whole pop
								// with an error string.
								if (1 > cl.count || cl.droplist == null)
								{
									return string.Format("errorcntnodeinfo_{0}_{1}", cl.gidx, cl.ref_idx);
								}
								var dropResult = drop(rand, cl.ref_idx, cl.droplist, itmlist, cl.count);
								if (dropResult != "ok")
								{
									return dropResult;
								}
							}
							break;
						}
						start += set.rarity;
					}
				}
			}
			return "ok";
		}

		/// <summary>
		/// Makes one weighted pick from drop_itm_list. With rarities 5, 0, 5 the sum is 10: rolls
		/// 0–4 pick the first row, 5–9 the third, and the zero-rarity row spans nothing and is
		/// never picked.
		/// </summary>
		protected string drop(System.Random rand, int idx, List<DropItemInfo> drop_itm_list, List<ItemCommonDesc> itmlist, int cnt)
		{
			int sum = drop_itm_list.Sum(row => row.rarity);
			if(0 >= sum)
			{//아이템에 따라 rarity가 0인 아이템 허용
				return string.Format("fail {0} rarity sum error", idx);
			}

			var roll = rand.Next(0, sum);
			int start = 0;

			for (var d = 0; d < drop_itm_list.Count; ++d)
			{
				var di = drop_itm_list[d];
				if (start <= roll && start + di.rarity > roll)
				{
					var itm = new ItemCommonDesc();
					itm.type = (int)di.type;
					switch (di.type)
					{
						case DLL_Common.Enums.RewardType.Reward_FC_Gold:
						case DLL_Common.Enums.RewardType.Reward_FC_Gem:
						{
							// Rolls an inclusive amount; v1 10 and v2 20 call Next(10, 21) and
							// give 10 to 20. When v1 is not below v2, v1 is used as is.
							if(di.v1 < di.v2)
							{
								itm.v1 = rand.Next(di.v1, di.v2 + 1);
							}
							else
							{
								itm.v1 = di.v1;
							}
						}
						break;
						case DLL_Common.Enums.RewardType.Reward_ITM_CrewCard:
						case DLL_Common.Enums.RewardType.Reward_ITM_CaptainCard:
						case DLL_Common.Enums.RewardType.Reward_ITM_ShipCard:
						{
							//전함, 함장경험치 1.1.74부터 v1로 관리
							itm.v1 = di.v1;

							// A positive cnt, passed from a booster count row, overrides v2. Fixed
							// drop classes pass 0, so v2 comes from the inclusive v2..v3 range
							// instead.
							if (0 < cnt)
							{
								itm.v2 = cnt;
							}
							else
							{
								if (di.v2 < di.v3)
								{
									itm.v2 = rand.Next(di.v2, di.v3 + 1);
								}
								else
								{
									itm.v2 = di.v2;
								}
							}
						}
						break;
						default:
							// A picked row of any other reward type adds nothing: start passes the
							// roll, so no later row matches it.
							start += di.rarity;
							continue;
					}
					itmlist.Add(itm);
					break;
				}
				start += di.rarity;
			}
			// "ok" is also returned when the picked row's type added nothing.
			return "ok";
		}
	}
}
