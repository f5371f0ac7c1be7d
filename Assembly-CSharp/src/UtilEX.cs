using Newtonsoft.Json;

/// <summary>
/// More helpers the scripts share.
/// </summary>
public static class UtilEX
{
    /// <summary>A deep copy, through the value's JSON.</summary>
    public static T Clone<T>(T _value)
    {
        return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(_value));
    }
}
