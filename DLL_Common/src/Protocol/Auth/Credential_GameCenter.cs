using System;

namespace DLL_Common.Protocol.Auth
{
    /// <summary>
    /// Credential Type IOS의 CD_Data의 JSON Decode에 대한 Class
    /// </summary>
    public class Credential_GameCenter
    {
        /// <summary>
        /// Decoded from CD_Data when CD_Type is IOS_GameCenter.
        /// </summary>
        public string acut;
        public Credential_GameCenter()
        {
        }
    }
}
