namespace DLL_Common.Attendance
{
    /// <summary>
    /// 날자별 상태 정보
    /// 정수는 체크만 하고 다른건 최대한 자세하게 설계됨
    /// -->나중에 구조체로 변경하지 않음
    /// </summary>
    public class AttendanceInfo
    {
        /// <summary>
        /// check and take are bytes used as flags.
        /// </summary>
        public int day;
        public byte check;  
        public byte take;
    }
}
