namespace DLL_Common.Constraints
{
    public class GameRoomConstraints
    {
        /// <summary>
        /// Values are in seconds; the loader may overwrite them.
        /// </summary>
        public static readonly long TimeOut_WaitJoin = 100;         // 매칭 성공 이후 100초각에 안들어가면 fail        
        public static readonly long TimeOut_WaitReady = 30;         // 전부 들어간 이후 30초각에 안들어가면 fail  
        public static readonly long TimeOut_TurnDoing = 30;         // 각 턴당 30초각에 안들어가면 fail  --> 주사위 굴리기와 액션 갯수 합산
        public static readonly long RankGame_MaxRound = 10;
        public static readonly long TimeOut_Ack_StartGame = 3;
        public static readonly long PassStreaks_Giveup = 2;
        public static readonly double Delay_RollingDice = 1.5;
        public static readonly long TimeOut_Ack_Common = 5;
        public static readonly long TimeOut_Ack_Direction = 10;
        public static readonly long TimeOut_Ack_End_Direction = 20;
        public static readonly long TimeOut_Ack_BossCombat = 13;
        public static readonly long TimeOut_Ack_UsingSkill = 3;
        public static readonly int TimeOut_Ask = 10;               // 답변 타임아웃
        /// <summary>
        /// Copied from TimeOut_Ask once, at type initialization, so overriding TimeOut_Ask at
        /// runtime does not change this value.
        /// </summary>
        public static readonly int TimeOut_ReRoll = TimeOut_Ask;   // 주사위를 굴리는 타임아웃
        public static readonly int TimeOut_Combat = TimeOut_Ask;   // 전투에 대한 타임아웃
        public static readonly int TimeOut_Tutorial_Common_Ask = 20;// 튜토리얼에 대한 타임아웃
    }

}
