/*
 * Indexes attendance rows by board_idx and then idx; Optimize builds that index once, and Valid,
 * called after it, throws if any duplicate pair was seen.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DLL_DataTables.Attendance
{
	public class Attendance_DataTable {
		public List<AttendanceRoadDesc> attendance_road = new List<AttendanceRoadDesc>();
		public List<AttendanceDesc> attendance_list = new List<AttendanceDesc>();

		public Dictionary<int, Dictionary<int, AttendanceDesc>> dic_board = new Dictionary<int, Dictionary<int, AttendanceDesc>> ();
		protected bool bOpti = false;
		protected bool bValid = false;

		public void Optimize(){
			if (bOpti)
				return;
			foreach (var node in attendance_list) {
				if (!dic_board.ContainsKey (node.board_idx))
					dic_board.Add (node.board_idx, new Dictionary<int, AttendanceDesc>());
				// A repeated board_idx/idx pair keeps the first row and sets bValid, so two rows
				// both at board 1, idx 3 make Valid throw.
				if (dic_board [node.board_idx].ContainsKey (node.idx))
					bValid = true;
				else
					dic_board [node.board_idx].Add (node.idx, node);
			}
			bOpti = true;
		}

		public void Valid(){
			if (bValid)
				throw new Exception("Attendance_DataTable Valid");
		}
	}
}
