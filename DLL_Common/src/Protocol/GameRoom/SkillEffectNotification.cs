namespace DLL_Common.Protocol.GameRoom
{
    /// <summary>
    /// Base of the SNotice_SEN_* notices; pID is the protocol id each one sets.
    /// </summary>
    public class SkillEffectNotification
    {
        public int pID;
    }
}
