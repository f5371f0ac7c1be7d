/*
 * Holds rows of bot configuration tables as classes with plain public fields, and Bot_Datatable
 * keeps them in lists that must be filled before Optimize runs. Optimize runs once and builds
 * lookups from those lists: a weighted template board per bot_level, BotLevelDesc rows grouped by
 * group with their streakwin text parsed, the min and max match_idx per group, the four low/high
 * score constants, and the distinct tendency names. TrySelectBotTemplate reads the boards Optimize
 * builds, so before Optimize it finds no level and returns false. BotTemplateBoardEX places each
 * template's apear_rate end to end on an integer line and picks the row whose span holds a random
 * roll.
 */
namespace DLL_DataTables.Bot
{
	using System.Collections.Generic;
	using DLL_Common.Enums;
	using System.Linq;

	public class BotCounterRate
	{
		public int idx;

		public int bbid;
		public int winstr;

		public int other_c_s_r;
		public int other_c_e_r;
		public int my_c_round;
	}

	public class BotCounter
	{
		public string type;
		public string situation_type;
		public int order;

		public int bbid;

		public int cidx;

		public int counter_card;
		public int crew_lv;

	}

	public class BotTendency
	{
		public int idx;
		public string tendency;
		public int cb_rate;
		public int enemy_tile_rate;
		public int inc_round;

		public int clear_emenytile_rate;
		public int empty_tile_rate;
		public int my_tile_rate;
		public int destroy_broken_rate;
	}

	public class BotLevelDesc
	{
        public int idx;
        public int bbid;

		public int group;
		public int match_idx;

		public string streakwin;
		/// <summary>
		/// Filled by Optimize, which splits streakwin on commas and parses each piece with
		/// int.Parse; an empty streakwin splits into one empty piece and int.Parse throws
		/// FormatException.
		/// </summary>
		public List<int> streakwin_list = new List<int>();

		//MMR
		public int btpt_min;
		public int btpt_max;
		public int bot_league_grade;

		public int bot_btpt_min;
		public int bot_btpt_max;

		public int gold_base;
		public int gold_min;
		public int gold_max;

		public int round_usingskill;
		public int rateusingskill;

		//지키는 확률
		public int dice_fake_round;

		//지키는 라운드 고려
		public int dice_rate_fake;

		// 주사위를 고를때 크고 작음 의사 결정 CB% 지키는 쪽 주사위(high)
		public int dice_lowhigh_rate;
		public int dice_smart_round;

		public int counter_rate;

		public int ref_mdice_idx;
		public int bdice_idx;

		//1이상이면 고정 난이도 이고 bot_deck_fix에 참조데크 idx
		public int isfix;
		public int ref_bot_idx;
	}

	public class BotRandomDeck
	{
		public int idx;

		public int mincaptinlv;
		public int maxcaptinlv;

		public int mincrewlv;
		public int maxcrewlv;

		public int minshiplv;
		public int maxshiplv;

		public int bot_level;

		public int crewgrade1;
		public int crewgrade1_minlv;
		public int crewgrade1_maxlv;

		public int crewgrade2;
		public int crewgrade2_minlv;
		public int crewgrade2_maxlv;

		public int crewgrade3;
		public int crewgrade3_minlv;
		public int crewgrade3_maxlv;

		public int crewgrade4;
		public int crewgrade4_minlv;
		public int crewgrade4_maxlv;
	}

	public class BotFixDeck
	{
		public int idx;
		public int bbid;

		public int captin_idx;
		public int captin_lv;

		public int ship_idx;
		public int ship_lv;

		public int crew1_idx;
		public int crew1_lv;

		public int crew2_idx;
		public int crew2_lv;

		public int crew3_idx;
		public int crew3_lv;

		public int crew4_idx;
		public int crew4_lv;

		public int crew5_idx;
		public int crew5_lv;
	}

	public class BotCaptureDesc
	{
		public int idx;
		public int bbid;

		public int round;
		public int fortress_min;
		public int fortress_max;

		public int under_hp;
	}
	public class UsingSkillHelper
	{
		public int idx;
		public string conditions;

		public int v1;
		public int v2;
	}

	public class BotMatchLeveling
	{
		public int bbid;
		public int min;
		public int max;
	}

	public class BotName
	{
		public int min_bbid;
		public int max_bbid;
		public string name;
	}

	public class BotMdiceDesc
	{
		public int bbid;
		public int rate;
		public int mdice_idx;
	}

	public class LowHighScoreNode
	{
		public string score_type;
		public int score;
	}

	public class LowHighConsts
	{
		public int my;
		public int enemy;
		public int boss;
		public int empty;
	}

	public class BotTemplate
	{
		public int idx;

		public int bot_level;
        public int apear_rate;
		public string captain;

		public string ship;

		public string crew1;

		public string crew2;

		public string crew3;

		public string crew4;

		public string crew5;
	}

	/// <summary>
	/// Covers the half-open range from m_nBegin up to but not including m_nEnd on its board's line.
	/// </summary>
	public class BotTemplateNode
	{
		public BotTemplate m_select_bot = null;

		public int m_nBegin = 0;
		public int m_nEnd = 0;
	}
	public abstract class BotTemplateBoard
	{
		public abstract BotTemplate Select(System.Random ran);

		/// <summary>
		/// Multiplies every apear_rate when spans are built; at 1, each span is exactly the row's
		/// apear_rate wide.
		/// </summary>
		protected readonly int m_nRate = 1;
		protected int m_nMinVal = 0;
		protected int m_nMaxVal = 0;

		protected List<BotTemplateNode> m_listBoard = new List<BotTemplateNode>();
	}
	public class BotTemplateBoardEX : BotTemplateBoard
	{
		/// <summary>
		/// Rows with apear_rate 0 are skipped and can never be selected. Example: rates 3, 0, 5
		/// give spans [0,3) and [3,8) and m_nMaxVal 8.
		/// </summary>
		public BotTemplateBoardEX(List<BotTemplate> datas)
		{
			foreach (var data in datas)
			{
				if (data.apear_rate == 0)
				{
					// 페이탈 에러! 확률이 0인 데이터가 있음!
					continue;
				}

				int nApearRate = data.apear_rate * m_nRate;

				BotTemplateNode node = new BotTemplateNode();
				node.m_select_bot = data;
				node.m_nBegin = m_nMaxVal;
				node.m_nEnd = m_nMaxVal + nApearRate;
				m_listBoard.Add(node);

				m_nMaxVal += nApearRate;
			}
		}

		/// <summary>
		/// Rolls in [m_nMinVal, m_nMaxVal) and returns the node whose span holds it; with rates 3
		/// and 5, a roll of 5 falls in [3,8) and picks the second row. An empty board has m_nMaxVal
		/// 0, Next(0,0) returns 0, no span holds it, and the result is null.
		/// </summary>
		public override BotTemplate Select(System.Random ran)
		{
			int randomval = ran.Next(m_nMinVal, m_nMaxVal);

			foreach (var node in m_listBoard)
			{
				if (node.m_nBegin <= randomval && randomval < node.m_nEnd)
				{
					return node.m_select_bot;
				}
			}

			return null;
		}
	}


	public class Bot_Datatable
	{
		public List<UsingSkillHelper> skillhelper_list = new List<UsingSkillHelper>();
		public List<BotLevelDesc> bot_level_list = new List<BotLevelDesc>();
		public List<BotCaptureDesc> bot_capture = new List<BotCaptureDesc>();
		public List<BotTemplate> bot_template = new List<BotTemplate>();

		public List<BotTendency> bot_tendency = new List<BotTendency>();
		public List<BotCounter> counter_list = new List<BotCounter>();
		public List<BotCounterRate> counter_rate = new List<BotCounterRate>();

		public List<BotRandomDeck> bot_randomdeck_list = new List<BotRandomDeck>();

		public List<LowHighScoreNode> lowhigh_scoreboard = new List<LowHighScoreNode>();
		/// <summary>
		/// Set by Optimize from lowhigh_scoreboard rows; a score type with no row keeps 0.
		/// </summary>
		public LowHighConsts const_lowhigh_scoreboard = new LowHighConsts();

		public List<BotName> bot_name_list = new List<BotName>();

		public List<BotMdiceDesc> bot_mdice_list = new List<BotMdiceDesc>();

		/// <summary>
		/// Keyed by BotLevelDesc.group; each list keeps the rows in bot_level_list order.
		/// </summary>
		public Dictionary<int, List<BotLevelDesc>> dic_botdeck_list = new Dictionary<int, List<BotLevelDesc>>();
		/// <summary>
		/// Keyed by group; each value holds that group's lowest and highest match_idx.
		/// </summary>
		public Dictionary<int, BotMatchLeveling> dic_botmatchlevel = new Dictionary<int, BotMatchLeveling>();
		
		/// <summary>
		/// Keyed by bot_level; filled only by Optimize.
		/// </summary>
		protected Dictionary<int, BotTemplateBoardEX> dic_bot_template = new Dictionary<int, BotTemplateBoardEX>();

		public List<string> bot_tendency_type_list = new List<string>();

		/// <summary>
		/// Guards Optimize so its appending steps (streakwin_list, group lists, dictionary adds)
		/// run only once; a second run would duplicate rows or throw on duplicate keys.
		/// </summary>
		protected bool bOpti = false;
		protected bool bValid = false;
		public void Optimize()
		{
			if (bOpti)
			{
				return;
			}

			foreach (var node in bot_template)
			{
				// The first template seen for a level builds that level's board from all its rows;
				// later rows of the same level are skipped by the ContainsKey check.
				if (false == dic_bot_template.ContainsKey(node.bot_level))
				{
					List<BotTemplate> botlist = bot_template.Where(x => x.bot_level == node.bot_level).ToList();
					dic_bot_template.Add(node.bot_level, new BotTemplateBoardEX(botlist));
				}
			}

			//전부 로딩이 끝난 시점이므로 바로 참조 및 정렬이 가능함
			foreach (var node in bot_level_list)
			{
				if (!dic_botdeck_list.ContainsKey(node.group))
					dic_botdeck_list.Add(node.group, new List<BotLevelDesc>());
				dic_botdeck_list[node.group].Add(node);

				var splt = node.streakwin.Split(',');
				for (var i = 0; i < splt.Length; ++i)
				{
					node.streakwin_list.Add(int.Parse(splt[i]));
				}
			}

			foreach (var node in dic_botdeck_list)
			{
				// Example: a group whose rows have match_idx 4, 1 and 7 gets min 1 and max 7.
				var minnode = node.Value.OrderBy(x => x.match_idx).FirstOrDefault();
				var maxnode = node.Value.OrderByDescending(x => x.match_idx).FirstOrDefault();

				if (minnode == null || maxnode == null)
					throw new System.Exception("bot deck error min max null");

				var matchLeveling = new BotMatchLeveling();
				matchLeveling.bbid = node.Key;

				matchLeveling.min = minnode.match_idx;
				matchLeveling.max = maxnode.match_idx;

				if (dic_botmatchlevel.ContainsKey(node.Key))
					throw new System.Exception("bot deck error duplicate key");

				dic_botmatchlevel.Add(node.Key, matchLeveling);
			}

			// Rows with any other score_type are ignored; when several rows share a type, the last
			// one wins. A null score_type throws NullReferenceException.
			foreach (var node in lowhigh_scoreboard)
			{
				if (node.score_type.Equals("my"))
					const_lowhigh_scoreboard.my = node.score;
				else if (node.score_type.Equals("enemy"))
					const_lowhigh_scoreboard.enemy = node.score;
				else if (node.score_type.Equals("boss"))
					const_lowhigh_scoreboard.boss = node.score;
				else if (node.score_type.Equals("empty"))
					const_lowhigh_scoreboard.empty = node.score;
			}

			// Keeps each tendency name once, in the order it is first seen.
			foreach (var node in bot_tendency)
			{
				if (!bot_tendency_type_list.Contains(node.tendency))
				{
					bot_tendency_type_list.Add(node.tendency);
				}
			}

			bOpti = true;
		}

		/// <summary>
		/// Throws when bValid is true; otherwise does nothing.
		/// </summary>
		public void Valid()
		{
			if(bValid)
				throw new System.Exception("Bot_Datatable Valid");
		}

		/// <summary>
		/// Returns false with a null template when the level has no board. A true result can still
		/// carry null when every row of that level had apear_rate 0, because the board is then
		/// empty.
		/// </summary>
		public bool TrySelectBotTemplate(System.Random rand, int level, out BotTemplate template)
		{
			template = null;
			if (false == dic_bot_template.ContainsKey(level))
				return false;

			template = dic_bot_template[level].Select(rand);

			return true;
		}

	}
}
