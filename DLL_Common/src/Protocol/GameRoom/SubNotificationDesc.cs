namespace DLL_Common.Protocol.GameRoom
{
    /// <summary>
    /// One sub-notice of a grouped skill effect notice (SNotice_SEN_Ninja_Move.notilist).
    /// </summary>
    public class SubNotificationDesc
    {
    }
}
