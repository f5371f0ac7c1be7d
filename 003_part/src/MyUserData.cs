using DLL_Common.Enums;
using DLL_Common.Protocol.Lobby;

/// <summary>
/// The player's data on this device.
/// </summary>
public class MyUserData : MonoSingleton<MyUserData>
{
    public SystemLanguage language = SystemLanguage.ko;
    public int wins;
    public int checkAppPar;
    /// <summary>What the server said at check-in, kept up to date by its later replies.</summary>
    public Response_CheckIn srvData;
}
