/*
 * Attendance data sent either as a notice or as the response to a list request. Both shapes carry
 * the same four fields with the same defaults: bTodayFirst false and day 0.
 */
using System.Collections.Generic;
using DLL_Common.Attendance;

namespace DLL_Common.Protocol.Lobby
{
    public class Notice_CheckAttendance
    {
        public bool bTodayFirst = false;
        public int day = 0;
        /// <summary>
        /// list has no initializer, so readers of either shape must handle null.
        /// </summary>
        public List<AttendanceInfo> list;
        public int board_idx;
    }

    /// <summary>
    /// Request_Attendance_GetList
    /// </summary>
    public class Request_Attendance_GetList : ClientRequestHeader
    {
    }

    /// <summary>
    /// Response_Attendance_GetList
    /// </summary>
    public class Response_Attendance_GetList : ResponseHeader
    {
        public bool bTodayFirst = false;
        public int day = 0;
        public List<AttendanceInfo> list;
        public int board_idx;
    }
}
