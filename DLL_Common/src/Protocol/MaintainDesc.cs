/*
 * Holds bMt, two DateTime values s and e, and rSecs, all public and unset.
 */
using System;

namespace DLL_Common.Protocol
{
    public class MaintainDesc
    {
        public bool bMt;
        public DateTime s;
        public DateTime e;
        public int rSecs;
    }
}
