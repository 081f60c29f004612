using UnityEngine;

/// <summary>
/// A race car. Held by RunStart(0) and let go by RunStart(1), it then drives each frame at
/// g_fMaxSpeed along the lap; after g_nRace_TotalCircle laps, or with no life left, its race has
/// ended and g_bRun goes false.
/// </summary>
public class CarAI_CKIT : MonoBehaviour
{
    public bool g_bRun = true;
    public int g_nRunStart;
    public float g_fMaxSpeed;                   // m/s
    public int g_nLife;
    public int g_nScore;
    public int g_nCircle = 1;                   // the lap being driven
    public int g_nRace_TotalCircle = 3;
    public float g_Race_fRunLength;             // along the current lap
    public float g_Race_fAccDistance;           // of the finished laps
    public float g_fCircleTime;
    public float g_faccRaceTime;
    public float g_fRT_SteerAngle;              // -1 left, 1 right
    public float g_f_AutoSlip_DrivingRange;     // -1 .. 1 across the track
    public bool g_bReqUIUpdate;
    public int g_nItem_Speed, g_nItem_Gun, g_nItem_Missile, g_nItem_Mine;
    public int g_nItem_Missile_SRAM_S, g_nItem_Missile_LRCM_G, g_nItem_Missile_LRCM_S;
    public int g_nItem_Missile_AMM_G, g_nItem_Missile_AMM_S;

    public void RunStart(int _nRun)
    {
        g_nRunStart = _nRun;
    }

    public void SetKinetic(bool _bKinetic)
    {
        rigidbody.isKinematic = _bKinetic;
    }

    // 0 left, 1 right, -1 straight.
    public void Car_Touch_Ctrl(int _nDir)
    {
        if (_nDir == 0)
            g_fRT_SteerAngle = -1.0f;
        else if (_nDir == 1)
            g_fRT_SteerAngle = 1.0f;
        else
            g_fRT_SteerAngle = 0.0f;
    }

    void Update()
    {
        if (g_nLife <= 0)
            g_bRun = false;
        // Held or wrecked, the car stands. Once its race has ended it rolls on past the line, so
        // the cars that finished first stay ahead.
        if (g_nRunStart == 0 || g_nLife <= 0)
        {
            rigidbody.velocity = new Vector3(0, 0, 0);
            return;
        }
        rigidbody.velocity = new Vector3(0, 0, g_fMaxSpeed);
        g_Race_fRunLength += g_fMaxSpeed * Time.deltaTime;
        if (!g_bRun)
            return;
        g_f_AutoSlip_DrivingRange = Mathf.Clamp(g_f_AutoSlip_DrivingRange + g_fRT_SteerAngle * Time.deltaTime, -1.0f, 1.0f);
        g_fCircleTime += Time.deltaTime;
        g_faccRaceTime += Time.deltaTime;
        if (g_Race_fRunLength >= gDat_Battle.g_fLen_Track)
        {
            g_Race_fRunLength -= gDat_Battle.g_fLen_Track;
            g_Race_fAccDistance += gDat_Battle.g_fLen_Track;
            if (g_nCircle >= g_nRace_TotalCircle)
                g_bRun = false;
            else
            {
                g_nCircle++;
                g_fCircleTime = 0;
            }
        }
    }
}
