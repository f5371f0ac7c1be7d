using System;

namespace DLL_Common.Adventure
{
    /// <summary>
    /// 모험상황 핫타임 데이터
    /// </summary>
    public class HotAdventureTimeLimit
    {
        public long ridx;
        public int qidx;
        public DateTime start_dt;
        public DateTime end_dt;
    }

    /// <summary>
    /// Inner 용 Pack
    /// </summary>
    public class UpdateAdventurePacks
    {
        public int done_record_cnt;
        public int done_daily_cnt;
        public int done_timelimit_cnt;
    }

    /// <summary>
    /// 모험 진행 용 Pack
    /// </summary>
    public class PerformAdventureTask
    {
        public long ridx;                           // ridx는 주어진 테이블 IDX이다. SQLData.READ
        public int startqidx;                       // 모험 테이블 데이터 상 퀘스트 번호
        public int curqidx;                         // 진행되어오다가 현재까지 완료된 마지막 퀘스트 번호
        /// <summary>
        /// For 72 / 100, prgCur is 72.
        /// </summary>
        public int prgCur;                          // 진행 차수. 72 / 100 인 경우 72회 진행중임을 의미
        /// <summary>
        /// done and taked are bytes used as flags.
        /// </summary>
        public byte done;                           // 수행 여부 이는 n * 모험 테이블 크기 위치하는 데이터를 완료했는지를 의미
        public byte taked;                          // 보상 수령 여부
        public AdventureCategory category;          // 모험 카테고리 타입
    }

    public class PerformAdventureTaskCli : PerformAdventureTask
    {
        public int slot;                            // 데이터 슬롯 Index
        public AdventureDailyType dailyType;
        public long remainSec;                      // 현재 잔여 유효 시간(초)
        public long eventidx;                       // 이벤트 index       
        public AdventureEventType eventtype;        // 이벤트 타입
    }

    public enum AdvenFindCondition
    {
        none = 0,
        guide_1_lobby_tuto = 1,     // 로비 가이드 라인 튜토리얼 봤음
        guide_2_lobby_tuto = 2,     // 로비 가이드 라인 튜토리얼 못봤음
        guide_3_ingame_nick = 3,    // 인게임 닉넴창 등장
        guide_4_ingame_streakwin = 4,    // 인게임 연승 달성
        guide_5_ingame_bbup = 5,    // 인게임 배틀보드 업적 달성 얻어서 나중에 상자 열기전: 194
        guide_6_ingame_boss = 6,    // 인게임 보스 등장 완료
    }

    public enum AdventureCategory
    {
        None = 0,
        record,     // 기록 모험
        timelimit,  // 시간 제한 모험
        /// <summary>
        /// Record follows None and is implicitly 1, timelimit 2, daily 3.
        /// </summary>
        daily,      // 매일 하나씩 선택 수행. slot일때 의미있음
    }

    public enum AdventureDailyType
    {
        none = 0,
    }

    public enum AdventureEventType
    {
        none = 0,
        hidden,
        outbreak,
        timelimit,
        guide,
    }

    public enum AdventureGroup
    {
        none = 0,
        initialize = 1,
        stacktype = 2,
    }

    /// <summary>
    /// Numbers are explicit, so keep each value stable when adding members.
    /// </summary>
    public enum AdventureType
    {
        none = 0,
        ingame_play_game = 1,
        ingame_battle_win = 2,
        ingame_build_fortress = 3,
        ingame_build_atk_fortess = 4,
        ingame_build_heal_fortess = 5,
        ingame_dice_double = 6,
        ingame_kill_boss = 7,
        ingame_win_ko = 8,
        ingame_lose = 9,
        ingame_fortress_def_success = 10,
        ingame_captin_battle_win = 11,
        lobby_have_captain_card = 12,
        lobby_have_crew_card = 13,
        lobby_gain_gold = 14,
        ingame_use_skill = 15,
        ingame_gain_medal_ko = 16,
        ingame_gain_medal_combo = 17,
        ingame_gain_medal_boss_kill = 18,
        lobby_have_ship_card = 19,
        lobby_have_dice = 20,
        ingame_achieve_battleboard = 21,
        ingame_find_hidden_advt = 22,
        ingame_complete_timelimit_advt = 23,
        ingame_complete_outbreak_advt = 24,
        ingame_complete_daily_advt = 25,
        lobby_changedeck_captin = 26,
        lobby_changedeck_crew = 27,
        lobby_changedeck_ship = 28,
        lobby_changedeck_mdice = 29,
        lobby_changedeck_bdice = 30,
        lobby_openchest_boss = 31,
        lobby_openchest_ko = 32,
        lobby_openchest_combo = 33,
        ingame_best_streakwin = 34,
        lobby_have_legendcard = 35,
        lobby_levelup_legendcard = 36,
        lobby_levelup_captin = 37,
        lobby_levelup_ship = 38,
        lobby_change_nickname = 39,
        lobby_watching_ad = 40,
        ingame_draw = 41,
        ingame_tko = 42,
        ingame_build_fortress_ach = 43,
        ingame_tutorial_complete = 44,
        lobby_tutorial_complete = 45,
        lobby_buy_dailycard = 46,
        lobby_openchest_medal = 47,
        ingame_gain_medal_all = 48,
        lobby_openchest_free = 49,
        lobby_levelup_allcard = 50,
        ingame_time_streakwin = 51,
        ingame_capture_fortress = 52,
        ingame_upgrade_fortress = 53,
        ingame_fortress_battle_win = 54,
        lobby_guide_changedeck = 55,
    }

    public enum UIAdvenDirec
    {
        None = 0,
        InGame = 1,
        Shop = 2,
        Lobby = 3,
        Deck = 4,
    }
}
