/*
 * Holds client caption rows (boss script captions for three screens, plus indexed game tips);
 * Optimize only sets its once-flag and builds no lookups.
 */
namespace DLL_DataTables.Clients
{
	using System.Collections.Generic;

	public class BossCaptionDesc
	{
		public int bbgrade;
		public int boss_script;
		public string caption;
	}

	public class GameTipDesc
	{
		public int index;
		public string game_tip;
	}

	public class CaptionScriptDataTable
	{
		public List<BossCaptionDesc> battleboard_boss_script = new List<BossCaptionDesc>();
		public List<BossCaptionDesc> loading_boss_script = new List<BossCaptionDesc>();
		public List<BossCaptionDesc> ingame_boss_script = new List<BossCaptionDesc>();
		public List<GameTipDesc> gametip = new List<GameTipDesc>();

		protected bool bOpti = false;
		public void Optimize()
		{
			if (bOpti)
			{
				return;
			}

			bOpti = true;
		}
	}
}
