using UnityEngine;

/// <summary>
/// The race camera. While running is allowed its field of view widens with the target car's
/// speed: 45 standing, 51 at 30 m/s (108 km/h).
/// </summary>
public class camfollow : MonoBehaviour
{
    public static bool g_b_RunAllow;
    public static float CamFOV = 45.0f;
    public CarAI_CKIT g_scpt_Target;

    void Update()
    {
        if (g_b_RunAllow)
        {
            CamFOV = 45.0f + g_scpt_Target.rigidbody.velocity.magnitude * 0.2f;
        }
    }
}
