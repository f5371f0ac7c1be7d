/// <summary>
/// The kind of a fortress: attack, heal, or both.
/// </summary>
public enum ATT_TYPE
{
    attack,
    heal,
    attack_heal,
}
