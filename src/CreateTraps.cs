using UnityEngine;

/// <summary>
/// The track's traps; they may work only once g_b_Allow is set at the start of the race.
/// </summary>
public class CreateTraps : MonoBehaviour
{
    public static bool g_b_Allow;
}
