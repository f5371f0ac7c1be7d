/*
 * Request and response pairs that check whether a credential token of a given CDType is linked to
 * an account, and that rebind it. The check answer carries isExists with a bbid and a nickname.
 */
using DLL_Common.Enums;

namespace DLL_Common.Protocol.Lobby
{
    public class Request_Account_Check_CredentialLink : ClientRequestHeader
    {
        public DLL_Common.Enums.CDType acc_type;
        public string acc_token;
    }

    public class Response_Account_Check_CredentialLink : ResponseHeader
    {
        public bool isExists;
        public int bbid;
        public string nickname;
    }

    public class Request_Account_Rebind_CredentialLink : ClientRequestHeader
    {
        public bool bUnbindExists;
        public DLL_Common.Enums.CDType acc_type;
        public string acc_token;
    }

    /// <summary>
    /// The rebind response adds no fields beyond ResponseHeader.
    /// </summary>
    public class Response_Account_Rebind_CredentialLink : ResponseHeader
    {
    }
}
