/// <summary>
/// How Util.Log shows a line.
/// </summary>
public enum LogOption
{
    Normal,
    Error,
    MyColor,
}
