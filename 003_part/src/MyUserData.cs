using DLL_Common.Enums;

/// <summary>
/// The player's data on this device.
/// </summary>
public class MyUserData : MonoSingleton<MyUserData>
{
    public SystemLanguage language = SystemLanguage.ko;
    public int wins;
    public int checkAppPar;
}
