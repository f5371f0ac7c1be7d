using UnityEngine;

/// <summary>
/// The game's clock and state.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>Whole seconds since the game started.</summary>
    public static int GametimeSinceStartup
    {
        get { return (int)Time.realtimeSinceStartup; }
    }
}
