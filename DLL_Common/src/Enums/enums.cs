using System;

namespace DLL_Common.Enums
{
    public enum AssetCategory
    {
        Finance = 1,
        Ticket = 2,
        Cabinet = 3,
    }

    public enum BattleBoardTileFortBuildType
    {
        None = 0,
        Heal = 1,
        Atk = 2,
        Heal_Atk = 3,
    }

    public enum BattleBoardTileTileType
    {
        Start = 0,
        Normal= 1,
        WarpPoint =2,
        BossEnterance =3,
        Event = 4,
    }

    public enum CDType
    {
        None = 0,
        Guest = 1,
        Facebook = 2,
        IOS_GameCenter = 3,
        GooglePlay = 4,         
    }

    public enum ErrorCode
    {
        Success = 0,                    // 성공
        /// <summary>
        /// Members up to EC_InGame are numbered implicitly from 0, so inserting one shifts every
        /// later code.
        /// </summary>
        Critical,                       // 기타 이유
        Exception,                      // 예외로 인한 불가능
        ExpireSession,                  // 만료된 세션
        NAProtocol,                     // NAProtoco(지원하지 않는 프로토콜)
        NoSuchGameRoom,                 // 존재하지 않는 게임룸
        NoJoinedGameRoom,               // 엔트리한적 없는 룸에 간주
        NotYourTurn,                    // 당신턴이 아님.
        AlreadyUsedMovingAction,        // 굴림액션후 이동하였음
        NotMatchGameContext,            // 현재 게임 컨텍스와 맞지 않음
        NotEnoughInGameGold,            // 게임머니가 충분하지 않음.
        NotYourFortress,                // 당신의 요새가 아님
        NoWarpDest,                     // 이동할 위치가 없음
        NACard,                         // Not Exists Card
        SkillCoolDown,                  // SkillCoolDown
        C_CardNoEffect,                 // 소지 중인 카드 효과 없음
        NoWarpCondition,                // 포탈 도착 조건 불충족
        ExistsSameCard,                 // 중복 캡틴 카드
        ExistsSameDice,
        EmptyDeck,                      // 모두 빈 덱 오류
        NADice,                         // 주사위 NA
        NADeck,                         // 덱 NA
        NAUpgradeAssets,                // 덱 업글업글
        EndLvCard,                      // 마스터 or 레전드 최대 레벨 도달됨.
        NotEnoughCardCount,             // 캡틴강화 불가: 필요한 카드수 부족!!
        NotEnoughAsset_Gold,            // 머니 없음
        NotEnoughAsset_Gem,             // 루비 없음
        MailBox_NotExists,              // 우편함에 없는 ridx
        MailBox_NotYours,               // 내 우편함 아님
        MailBox_AlreadyTaked,           // 이미 획득한 우편
        Shop_ProductError,              // 파라메터 내용이 이상함
        Shop_PaidProduct,               // 유료 상품임
        Shop_GameProduct,               // 인게임 상품임
        BonusChests_NotExistID,         // 트레져 상자 이상함.
        BonusChests_NotEnoughPoint,     // 포인트 부족함.
        BonusChests_NotOpenTime,        // 오픈 시간이 아님.
        NickName_NoChangeRight,         // 닉네임 변경권이 없음
        NickName_Irregular,             // 닉네임 기준을 맞추지 않음
        NickName_Used,                  // 닉네임 중복(휘발성)
        Adventure_None,                 // 오픈조건 해당 모험 없음.
        Adventure_AlreadyTake,          // 오픈조건 이미 수령한 모험임.
        Adventrue_expire,               // 오픈조건 만료된 모험
        Tutorial_AlreadyDone,           // 이미 완료한 튜토리얼
        ViewAd_NotEnough,               // 광고 카운팅 부족
        ViewAd_InvalidTime,             // 광고 카운팅 시간이 맞지 않음
        LinkFaceBook_AlreadyLink,       // 패북의 계정이 이미 타 계정에 등록됨.
        Account_Block,                  // 블럭 계정
        Server_Maintanence,             // 서버 점검중
        Shop_UnRegistPackage,           // 패키지 상품이 존재 하지 않음
        Shop_NotEnoughBuyCnt,           // 상품 구매 : 구매 가능 개수를 초과
        Shop_AlreadyPurchase,           // 상품 구매 : 이미 구매된 아이템
        Shop_NoneHistory,               // 상품 구매 : History null
        Shop_InvalidRecipt,             // 상품 구매 : 유효하지 않은 영수증  
        Shop_InvalidGoods,              // 상품 구매 : 유효하지 않은 상품.
        Shop_GiveError,                 // 상품 구매 : 상품 지급중 알수 없는 에러가 발생.
        Shop_InvalidBuyType,            // 상품 구매 : 유효하지 않은 구매 타입
        Shop_TimeOver,                  // 상품 구매 : 구매 가능시간 초과
        NotYotGameRoomLoad,             // 게임룸이 아직 로드되지 않음
        SameAccountByRebind,            // 리바인드를 기다리는중
        NickName_Forbid,                // NickName 금지어
        AlreadyBuyDice,                 // 이미 DICE 구매했음
        Waitaminute,                    // 1분 기다려 줌.
        InvalidAccount,
        InvalidDLCode,                  // 유효하지 않은 시리얼키
        ExpireDLCode,                   // 만료된 시리얼키
        DoNotSamePlatform,              // 다른 플랫폼으로 사용중임
        RoadmapAlreadyTaked,            // 로드맵 이미 수령
        RoadmapNotEnoughBtpt,           // 로드맵 수령 하기에 필요한 btpt가 모자라
        NotEnoughAsset_CP,              // Gem 없음
        AlreadyBuySkin,                 // 스킨 이미 구매
        NoneExistsSkin,                 // 존재하지 않는 스킨
        SkinTermExistence,              // 이미 존재하는 스킨
        SkinTermPassed,                 // 스킨 유효기간 이미 지남
        NotEnoughCntExperienceMode,     // 체험 모드 이용권 부족
        /// <summary>
        /// In-game codes start at 1000001, and client-side codes at 15000001.
        /// </summary>
        EC_InGame                        = 1000001,     // 인게임 오류
        Skill_NoTarget                   = 1000002,     // 적용대상이 없어서 스킬 사용 취소
        Skill_NA_Target                  = 1000003,     // 타겟이 지정되지 않은 캐스팅
        Skill_Seal                       = 1000004,     // 봉인 스킬 사용자의 경우 캡틴 스킬 사용 불가능
        Skill_Seal_Target_Fortress       = 1000005,     // 봉인 스킬 대상의 경우 건물 스킬 사용 불가능
        Skill_NA_Context                 = 1000006,     // 캡틴 스킬 사용 시기가 아닌 곳에서 사용중
        Skill_NoCharge                   = 1000007,     // 캡틴의 스킬 시전을 위한 배터리 충전이 안됨
        Skill_NoRemainCall               = 1000008,     // 선원 카드 스킬 잔여 사용 가능 횟수 없음
        Avoid_Combat                     = 1000009,     // 도망으로 전투 회피
        Avoid_Capture                    = 1000010,     // 도망으로 점령 회피
        Avoid_Build                      = 1000011,     // 도망으로 건축 회피
        Fortress_MaxLv                   = 1000012,     // 이미 레벨 최대입니다.
        Skill_AlreadyEquip               = 1000013,     // 이미 동일한 스킬이 장착중입니다.
        
        _C_Error                         = 15000001,    // 클라오류
        _C_NeedUpdate                    = 15000002,    // 클라강제 업데이트 처리 필요
        _C_NickName_NoRight              = 15000003,    // 클라]닉네임 변경 불가
        _C_NickName_Used                 = 15000004     // 클라]닉네임 중복

    }

    public enum FreeBonusChestType
    {
        None = 0,
        Common = 1,
    }

    public enum GameCenterErrorCode
    {
        None = 0,
        /// <summary>
        /// Start shares 1000001 with ErrorCode.EC_InGame; the two enums are separate types.
        /// </summary>
        Start = 1000001,
        Already_FindGame,
        Matched,
    }

    public enum GameMode
    {
        Dual = 0,
        Tutorial = 1,
        Guide = 2,
        EndlessPvp = 3,
        Traning = 4,
        Experience = 5,
    }

    public enum GamePlayerState
    {
        FindGame = 0,
        WaitAcceptForMatch,
        AcceptedForMatch,
        WaitInGame,
        InGame,
    }

    /// <summary>
    /// 게임 중 획득으로 여분 상자 타입 타입
    /// </summary>
    public enum GamePointBonusChestType
    {
        None = 0,
        KO = 1,                         // 타는 제외하고 KO
        SlayerBoss = 2,                 // 보스를 잡은 경우
        Combo = 3,                      // 짱짱 - 3개 이상 연속 적과 마주한 경우
    }

    public enum GenderType
    {
        N = 0,
        M = 1,
        F = 2,
    }

    public enum MMRStats_Key
    {
        None = 0,
        CashPoints = 1,
        RestTimes = 2,
        GRPoints = 3,
    }


    public enum MailBoxRcvType
    {
        bbup               = 100,
        package            = 200,
        checkattendance    = 300,
        league             = 400,
        gmTool             = 200001,
    }

    public enum MarketType
    {
        GooglePlay = 1,
        IOS = 200,
    }

    public enum OSType
    {
        Android = 1,
        IOS = 2,
        Windows = 3,
    }

    public enum PatchApplyToContent
    {
        GuideMode = 1,             // 가이드 모드에 대한 패치
    };


    public enum RewardType
    {
        None                                = 0,
        Reward_FC_Gold                      = 1,      // [재화] In-Game내에서 쓰이는 골드
        Reward_FC_Gem                       = 2,      // [재화] 상점내에서 아이템을 구매할때 쓰이는 루비
        Reward_FC_CP                        = 3,      // [재화] 상점내에서 아이템을 구매할때 쓰이는 루비
        Reward_TC_Rum                       = 1001,     // [증표] 칵테일 획득 - 5개당 선장 카드 1개
        Reward_ITM_CaptainCard              = 2001,     // [재화] 캡틴 카드
        Reward_ITM_ShipCard                 = 2002,     // [재화] 함선 카드
        Reward_ITM_CrewCard                 = 2003,     // [재화] 크루 카드
        Reward_ITM_MovingDice               = 2004,     // [재화] 이동 주사위
        Reward_ITM_CombatDice               = 2005,     // [재화] 전투 주사위
        Reward_Pack_TCBox                   = 2006,     // [재화] 칵테일박스 상자
        Reward_Pack_Coupon                  = 2007,     // [재화] 피서전용쿠폰팩(2030까지 유효)
        Reward_Game_BTPT                    = 3001,     // 경영실적 포인트
        Reward_Medal_Boss                   = 4001,     // 보스 잡기 메달
        Reward_Medal_Combo                  = 4002,     // 콤보 메달
        Reward_Medal_Ko                     = 4003,     // KO 메달
        Reward_Class_CaptainCard_Grade      = 100001,   // 캡틴 카드 승급
        Reward_Class_ShipCard_Grade         = 100002,   // 함선 카드 승급
        Reward_Class_CrewCard_Grade         = 100003,   // 선원 카드 승급
        Reward_TimeSec_OnlyAd               = 200001,   // 광고 전용 시간체크 보상 광고 재생 목적 이므로 인벤으로 들어가지 않음.
        Reward_Card_OnlyAd                  = 200002,   // 광고 전용 카드 보상 광고 재생 목적 이므로 인벤으로 들어가지 않음.
        NEWBIE_DECK_SLOT                    = 300001,   // 신규 유저 덱 슬롯
    }

    public enum SchedulerState
    {
        Normal = 0,         // 일반적인 텀
        Calculate = 1,
        WaitRetry,
        Compleate,
        WaitCompleate,
        WaitAddLeague,
        WaitOpen,
    }

    public enum ShopCorner
    {
        Gem             = 3,
        Gold            = 4,
        TreasureBox     = 5,
        DailyCard       = 6,
        Package_Combine = 7,
        Dice            = 8,
        Skin            = 9
    }

    /// <summary>
    /// 비소비 상품의 경우 하나의 아이템을 살 수 없지만, 소비성 상품의 경우 아이템의 갯수만큼 구매할 수가 있고, 구하는 방식은 다음과 같다
    /// 배간 상품 : Item.QTY = 5 라면 상품을 5개 구매해야 Unit.QTY = 10 에 도달
    /// 묶음 상품 : Item.QTY = 1 라면 상품을 5개 구매해야 Unit.QTY = 10 에 도달
    /// </summary>
    public enum ShopItemPaymentCategory
    {
        None    = 0,
        IAP     = 1,
        Assets  = 2,
    }

    public enum SkillEffect_RangeType
    {
        range = 0,
        all = 1,
        range_random  = 2,
        cur = 3,
        self = 4,
    }

    public enum SkillEffect_TargetType
    {
        None = 0,
        Captain = 1,
        Fortress = 2,
        MapTile = 3,
    }

    public enum SkillEffect_TeamSpec
    {
        None = 0,
        Self = 1,
        Enemy = 2,
        Any = 3,
    }

    public enum SkinType
    {
        None = 0,
        Captain = 1,
        Fortress = 2,
    }
    
    public enum eDestroyedWise
    {
        none = 0,
        increase = 1,
        decrease = 2,
    }

    public enum eDiceOpt
    {
        none = 0,
        btptGain = 1,
        goldGain = 2,
        medalbossGain = 3,
        medalcomboGain = 4,
        medalkoGain = 5,
        sectionRate = 6,
        hpStart = 7,
        goldStart = 8,
    }

    public enum eOptRange
    {
        VeryLow = 0,
        Low = 1,
        Middle = 2,
        High = 3,
        VeryHigh = 4,
    }

    public enum ePackKind
    {
        None = 0,
        Stable = 1,
        Unstable = 2,
    }

    public enum ePackType
    {
        None = 0,

        /// <summary>
        /// SB and UB are base values; each following member counts up from its base, so SB_Beginner
        /// is 129 and UB_Legend is 257.
        /// </summary>
        SB = 128,
        SB_Beginner,
        SB_BattleBoard,

        UB = 256,
        UB_Legend,
        UB_Epic,
        UB_Season,
        UB_NewCard,
        UB_Finance,
        UB_Frontier,
        UB_Popular,
        
    }

    public enum SystemLanguage
    {
        ko,
    }

    public enum eSlotType
    {
        baseOpt = 0,
        addOpt = 1,
    }
}

namespace DLL_Common.Enums.GameRoom
{
    public enum EffectCategory
    {
        none = 0,
        trap = 1,
        horse = 2,
        fort = 3,
    }

    public enum EffectCreatorType
    {
        None = 0,
        Card = 1,
        Card_Captain = 2,
        Card_Crew = 3,
        Card_Ship = 4,
        EventTile = 5,
        BossBuff = 6,
        Effect = 7,
        Fortress = 8,
    }

    public enum EffectEquipType
    {
        none        = 0,
        /// <summary>
        /// The high word groups the kinds: 1 trap, 2 buffs and debuffs, 3 fort effects. Values are
        /// plain codes within each group, not bit flags to combine.
        /// </summary>
        active      = 0x00000001,
        trap        = 0x00010000,
        buff_atk    = 0x00020000,
        buff_def    = 0x00020001,
        dot         = 0x00020002,
        debuff      = 0x00020003,
        destroyed   = 0x00030000,
        fortshiled  = 0x00030001,
        fortbuff    = 0x00030002,
    }

    public enum EffectProgressSlotCategory
    {
        _Actvie_Common = 0,
        Equips = 1,
        _Trap = 2,
        Aura = 3,
    }

    public enum EffectSkillType
    {
        Instance = 0,
        Equip = 1,
        Aura = 2,
    }

    public enum TurnGameEntityType
    {
        None = 0,
        Captain = 1,
        Fortress = 2,
    }     
}
