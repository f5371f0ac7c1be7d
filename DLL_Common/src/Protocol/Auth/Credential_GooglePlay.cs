/*
 * Same shape as the other credential classes: one string field, acut.
 */
namespace DLL_Common.Protocol.Auth
{
    public class Credential_GooglePlay
    {
        public string acut;

        public Credential_GooglePlay()
        {

        }
    }
}
