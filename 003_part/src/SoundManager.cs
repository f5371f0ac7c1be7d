using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds. There is no audio here: each sound is recorded and logged.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public readonly List<string> played = new List<string>();

    void Awake()
    {
        Instance = this;
    }

    public void PlayEffect_ID(string _id)
    {
        this.played.Add(_id);
        Debug.Log("sound " + _id);
    }
}
