using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Analytics: the attributes and custom events the game reports. The analytics SDK is not part of
/// this build, so each event is logged.
/// </summary>
public class FabricManager : MonoSingleton<FabricManager>
{
    readonly Dictionary<string, string> attributes = new Dictionary<string, string>();

    public void SetAttributes(string _key, string _value)
    {
        this.attributes[_key] = _value;
    }

    public void FabricAnswerCustomLog(string _event)
    {
        Debug.Log("analytics: " + _event + " " + string.Join(",", new List<string>(this.attributes.Keys).ConvertAll(k => k + "=" + this.attributes[k]).ToArray()));
    }
}
