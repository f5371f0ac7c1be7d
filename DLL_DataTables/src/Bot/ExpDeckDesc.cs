// xml 직렬화관련
using System.Xml.Serialization;
using DLL_Common.Enums;

namespace DLL_DataTables.Bot
{
	/// <summary>
	/// Rows sharing a deck value form one deck, grouped by shop_prefeb_name in ExpDeckDatatable.
	/// </summary>
	public class ExperienceDeck
	{
		public int deck;
		public string description;
		public string shop_prefeb_name;
		public string deck_set;
		public string new_deck_set;
		public string hide_deck_set;
		public int order;

		public RewardType type;
		public int cidx;
	}

	/// <summary>
	/// Level row pairing point, board id bbid, and captain, ship and four crew grade values.
	/// </summary>
	public class ExperienceLvDesc
	{
		public int lv;
		public int point;
		public int kidx;
		public int bbid;

		public int captianlv;
		public int shiplv;

		public int crewgrade1;

		public int crewgrade2;

		public int crewgrade3;

		public int crewgrade4;

		public int bdice_idx;
	}
}
