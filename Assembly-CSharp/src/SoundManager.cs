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

    public void PlayEffect_ID(string _id, bool _loop, bool _voice)
    {
        this.PlayEffect_ID(_id);
    }

    /// <summary>The ticking of a timer, until it is turned off.</summary>
    public void PlayEffectTimer_On(string _id)
    {
        this.PlayEffect_ID(_id);
    }

    public void PlayEffectTimer_Off()
    {
        this.played.Add("timer off");
    }

    public void PlayEffect_RollDice()
    {
        this.PlayEffect_ID("EF_roll_dice");
    }
}
