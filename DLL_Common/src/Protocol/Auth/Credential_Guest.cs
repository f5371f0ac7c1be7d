/*
 * Holds one public string, acut; the constructor sets nothing else.
 */
namespace DLL_Common.Protocol.Auth
{
    public class Credential_Guest
    {
        public string acut;

        public Credential_Guest()
        {
        }
    }
}
