/*
 * Request and response pairs for account extras. They toggle remote push receipt and link a
 * Facebook access token. They also run a device-link flow: one call returns a code with remainsec,
 * another enters a code, and a third checks a code and returns a nickname.
 */
namespace DLL_Common.Protocol.Lobby
{
    public class Request_SetRemotePush : ClientRequestHeader
    {
        public bool isRecv;
    }

    public class Response_SetRemotePush : ResponseHeader
    {
        public bool isRecv;
    }

    public class Request_LinkFaceBook : ClientRequestHeader
    {
        public bool isConnect;
        public string facebook_acctoken;
    }

    public class Response_LinkFaceBook : ResponseHeader
    {
    }

    public class Request_LinkDevice_GetCode : ClientRequestHeader
    {
    }

    public class Response_LinkDevice_GetCode : ResponseHeader
    {
        public string code;
        public int remainsec;
    }

    public class Request_LinkDevice_EnterCode : ClientRequestHeader
    {
        public string code;
    }

    public class Response_LinkDevice_EnterCode : ResponseHeader
    {
    }

    public class Request_LinkDevice_CheckCode : ClientRequestHeader
    {
        public string code;
    }

    public class Response_LinkDevice_CheckCode : ResponseHeader
    {
        public string nickname;
    }

}
