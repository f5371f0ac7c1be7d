/*
 * Declares no fields, so an instance carries nothing beyond its type.
 */
namespace DLL_Common.Protocol.Lobby
{
    public class Notification_CancelEndlessPvp
    {
    }
}
