/*
 * Data class with one string field, acut, and an empty constructor.
 */
namespace DLL_Common.Protocol.Auth
{
    public class Credential_FaceBook
    {
        public string acut;

        public Credential_FaceBook()
        {
        }
    }
}
