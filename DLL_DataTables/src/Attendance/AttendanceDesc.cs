// xml 직렬화관련
using System.Xml.Serialization;
using DLL_Common.Enums;

namespace DLL_DataTables.Attendance
{
	public class AttendanceDesc
	{
		/// <summary>
		/// board_idx with idx forms the two-level key Optimize indexes rows by.
		/// </summary>
		public int board_idx;
		public int idx;
		public RewardType reward_t;
		public int reward_v1;
		public int reward_v2;
		/// <summary>
		/// Starts at 365 unless something assigns another value.
		/// </summary>
		public int expire_day = 365;
	}
}
