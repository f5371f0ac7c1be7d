using System;
using System.Collections.Generic;

namespace DLL_Common.Constraints
{
    /// <summary>
    /// 과도하게 서버에 동적으로 작용하는 Constraints와 인게임과 전혀 상관없는
    /// 공용으로 Material Data를 설정하기 위한 Constraint 들의 모음
    /// </summary>
    public class CommonConstraints
    {
        /// <summary>
        /// Values here may be overwritten at runtime by ConstraintsLoader through reflection,
        /// despite readonly; read them only after loading.
        /// </summary>
        public static readonly long Deck_Max = 3;
        public static readonly long Deck_CaptainSlot_Max = 1;
        public static readonly long Deck_ShipSlot_Max = 1;
        public static readonly long Deck_CrewSlot_Max = 6;
        public static readonly long Deck_MDiceSlot_Max = 1;
        public static readonly long Deck_ADiceSlot_Max = 1;

        public static readonly long TC_Rum_FreeMax = 5;         // 무료 칵테일 전체의 최대 획득 수
        public static readonly long TC_Rum_AC_Time = 20 * 60;   // 추가 칵테일 획득 타이머 시간(초 단위)

        public static readonly int Profile_Refresh_Time = 10;     // 프로필 링크를 탭 했을경우 갱신시 프로필 리프레시 체크시간(초)
        public static readonly int Profile_Saved_Count = 20;      // 프로필 링크를 최대 저장할수 있는 갯수

        /// <summary>
        /// v1, v2 and v3 are only used together in ConvertGoldIntoGem below.
        /// </summary>
        public static readonly float Gold_to_Gem_v1 = 100;
        public static readonly float Gold_to_Gem_v2 = 10;
        /// <summary>
        /// Written as 20f / 100f, so it equals 0.2.
        /// </summary>
        public static readonly float Gold_to_Gem_v3 = (20f / 100f);

        public static readonly string termsofservice = "terms of Service";

        /// <summary>
        /// RateApp_CT_1 to RateApp_CT_6 form a rising series, 5 up to 200.
        /// </summary>
        public static readonly int RateApp_CT_1 = 5;
        public static readonly int RateApp_CT_2 = 15;
        public static readonly int RateApp_CT_3 = 30;
        public static readonly int RateApp_CT_4 = 50;
        public static readonly int RateApp_CT_5 = 100;
        public static readonly int RateApp_CT_6 = 200;

        public static readonly int BaseValue_InGameGold = 300; //게임 시작 시 골드
        public static readonly int BaseValue_InGameGold_Max = 1000; //최대 게임 시작 시 골드
        public static readonly int RankPoint_Max = 100000;
        
        public static readonly int OverPerGainLimitGold = 30; //한턴에 얻을수 있는 골드 최대치

        public static readonly int CashPoints_UseCnt = 10;
        public static readonly int RestTimes_UseCnt = 10;

        public static readonly int SkinDeckMaxCount = 1;            // 스킨 덱 최대 등록 수
        public static readonly int ExperienceModeMaxCount = 3;      // 체험 모드 일일 이용가능 횟수

        /// <summary>
        /// 부족한 골드를 보석으로 환산
        /// </summary>
        public static int ConvertGoldIntoGem(int needgold)
        {
            // For 550 gold: 550 / 100 = 5.5, times 10 = 55, times 0.8 = 44 gems. All float math,
            // since v1 is a float.
            float gem = needgold / Gold_to_Gem_v1 * Gold_to_Gem_v2 * (1f - Gold_to_Gem_v3);
            // Rounded up, so any shortfall above zero costs at least one gem.
            return (int)Math.Ceiling(gem);
        }

        /// <summary>
        /// 부족한 메달 수를 보석으로 환산
        /// </summary>
        public static long MedalToGem(int openbygem_perone, int notenough_cnt)
        {
            // The product is computed in int first, so a very large pair can overflow before the
            // multiply by 0.1. For 3 per one and 5 missing: 15 times 0.1 = 1.5, rounded up to 2.
            return (long)Math.Ceiling(openbygem_perone * notenough_cnt * 0.1);
        }
    }

    /// <summary>
    /// 게임에 필요한 동적 Constraints(Web|Local) 로드 및 매핑 후 Constraints 값들을 Json에서 와서 제공
    /// 혹은 자동화
    /// </summary>
    public class ConstraintsLoader
    {
        /// <summary>
        /// One server-supplied override, matched to a static field by name.
        /// </summary>
        public class Node
        {
            public int idx;                 // DB 칼럼용 인덱스
            public string name;             // 필드 명
            public string type;             // 타입
            public string value;            // 값
        }

        /// <summary>
        /// 서버와 싱크를 맞추기 위한 CommonConstraints 정보
        /// </summary>
        public List<Node> _CommonConstraints = new List<Node>();

        /// <summary>
        /// 서버와 싱크를 맞추기 위한 GameRoomConstraints 정보
        /// </summary>
        public List<Node> _GameRoomConstraints = new List<Node>();

        /// <summary>
        /// 인메모리로 올라와있는 클라이언트에서 사용할 제약조건 클래스의 Static Field와 리플렉션 매핑을 하는 함수
        /// </summary>
        public void MappingToGameConstraints()
        {
            Type _CommonConstraintsType = typeof(CommonConstraints);
            if (_CommonConstraintsType != null)
            {
                foreach (var node in _CommonConstraints)
                {
                    try
                    {
                        // Only public static fields match; names are trimmed and compared with
                        // case intact, and unknown names are skipped.
                        var foundField = _CommonConstraintsType.GetField(node.name.Trim(), (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static));
                        if (foundField != null)
                        {
                            switch (foundField.FieldType.Name)
                            {
                                case "Int32":
                                    // The value is parsed as a double and then cast, so "2.9"
                                    // becomes 2; a dot is the decimal point in every culture.
                                    foundField.SetValue(null, (int)double.Parse(node.value.Trim(), System.Globalization.CultureInfo.InvariantCulture));
                                    break;
                                case "Int64":
                                    foundField.SetValue(null, (long)double.Parse(node.value.Trim(), System.Globalization.CultureInfo.InvariantCulture));
                                    break;
                                case "Single":
                                    foundField.SetValue(null, (float)double.Parse(node.value.Trim(), System.Globalization.CultureInfo.InvariantCulture));
                                    break;
                                default:
                                    // Other types get the raw string, which throws for a
                                    // non-string field; the catch below ignores that.
                                    foundField.SetValue(null, node.value);
                                    break;
                            }
                        }
                    }
                    catch { }
                }
            }

            // Loaded after the common list; this list also handles Double and trims String values.
            Type _GameRoomConstraintsType = typeof(GameRoomConstraints);
            if (_GameRoomConstraintsType != null)
            {
                foreach (var node in _GameRoomConstraints)
                {
                    try
                    {
                        var foundField = _GameRoomConstraintsType.GetField(node.name.Trim(), (System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static));
                        if (foundField != null)
                            switch (foundField.FieldType.Name)
                            {
                                case "Int32":
                                    foundField.SetValue(null, (int)double.Parse(node.value.Trim(), System.Globalization.CultureInfo.InvariantCulture));
                                    break;
                                case "Int64":
                                    foundField.SetValue(null, (long)double.Parse(node.value.Trim(), System.Globalization.CultureInfo.InvariantCulture));
                                    break;
                                case "Single":
                                    foundField.SetValue(null, (float)double.Parse(node.value.Trim(), System.Globalization.CultureInfo.InvariantCulture));
                                    break;
                                case "Double":
                                    foundField.SetValue(null, double.Parse(node.value.Trim(), System.Globalization.CultureInfo.InvariantCulture));
                                    break;
                                case "String":
                                    foundField.SetValue(null, node.value.Trim());
                                    break;
                                default:
                                    foundField.SetValue(null, node.value);
                                    break;
                            }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
