/*
 * Account profile: uid, nick, nick_chg, a Facebook link flag, isRecvPush stored as an int, and
 * create_dt.
 */
using System;

namespace DLL_Common.UserAssets
{
    public class UserPrimeInfo
    {
        public long uid;
        public string nick;
        public int nick_chg;
        public bool isLinkFaceBook;
        public int isRecvPush;
        public DateTime create_dt;
    }
}
