/*
 * Holds a plain list of min/max ranges, each tagged with an eDiceOpt value.
 */
namespace DLL_DataTables.Clients
{
	using System.Collections.Generic;
	using DLL_Common.Enums;

	public class OptMinMaxRange
	{
		public eDiceOpt dice_opt;

		public int min;
		public int max;
	}

	public class DiceOptClientTable
	{
		public List<OptMinMaxRange> opt_range_list = new List<OptMinMaxRange>();
	}
}
