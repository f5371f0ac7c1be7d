// xml 직렬화관련
using System.Xml.Serialization;

namespace DLL_DataTables.Attendance
{
	// 보드판
	// - 파싱
	// - 보드판 리스트
	public class AttendanceRoadDesc
	{
		public int base_board;
		public int start_board_idx;
		public int next_board_idx;
		public int longterm;
	}
}
