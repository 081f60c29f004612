/*
 * Runs the race level Track1 through Host and checks the iGUICode_Scence0 widgets, the car
 * components and the saved player state. Each test writes a save with Save, whose edits change the
 * existing save rather than a fresh one: money from one race carries into the next Start_Race.
 * Host.Run takes the level and then steps, which here are frame counts, key: and touch: inputs and
 * handler names. Frames runs more frames on the loaded level, and Reload reads the save back to
 * check what the race wrote. Race and Car are valid only after a Host.Run has loaded the race.
 */
using System;
using System.IO;
using iGUI;
using UnityEngine;
using Xunit;

public class Race_Tests : Game_Test
{
    iGUICode_Scence0 Race { get { return (iGUICode_Scence0)Host.g_code; } }

    CarAI_CKIT Car(int _nCar)
    {
        // Index 0 is the player's car, the one End_Race stops; the others are the opponents.
        return Race.gobjs_Car[_nCar].GetComponent<CarAI_CKIT>();
    }

    // A race on Track1 in the mode, run past its 5.5 s countdown.
    void Start_Race(int _nMode, Action _edit = null)
    {
        // The seven speed items are what button10 shows in the HUD test. _edit runs last, so it
        // can override the mode and item count.
        Save(() => { XML_DB.g_GV_GameMode = _nMode; XML_DB.g_nRec_Item_Speed = 7; _edit?.Invoke(); });
        Host.Run("Track1", "340");
    }

    // The player's race ends; the next slow tick judges it.
    void End_Race()
    {
        Car(0).g_bRun = false;
        Frames(10);
    }

    [Fact]
    public void Countdown_holds_the_cars_then_lets_them_drive()
    {
        // An empty edit still writes a save, so the race starts from the default player.
        Save(() => { });
        Host.Run("Track1", "126");
        Assert.Equal("game/CoutDown_3", Race.image11.image.name);
        Assert.True(Car(0).rigidbody.isKinematic && Car(3).rigidbody.isKinematic);

        Frames(84);
        Assert.Equal("game/CoutDown_2", Race.image11.image.name);
        Frames(60);
        Assert.Equal("game/CoutDown_1", Race.image11.image.name);
        // A sum of 0 proves neither car 0 nor car 2 has moved while the countdown still shows 1.
        Assert.Equal(0.0f, Car(0).g_Race_fRunLength + Car(2).g_Race_fRunLength);

        Frames(60);
        Assert.False(Race.image11.enabled);
        Assert.True(Race.image12.enabled && Race.bgmMusic.isPlaying);
        Assert.True(CreateTraps.g_b_Allow);
        Assert.True(Car(0).g_Race_fRunLength > 0 && Car(3).g_Race_fRunLength > 0);
    }

    [Fact]
    public void Steering_follows_the_arrow_keys_and_the_touched_half_of_the_screen()
    {
        Start_Race(1);

        Host.Run("Track1", "340", "key:LeftArrow", "20");
        Assert.Equal(-1.0f, Car(0).g_fRT_SteerAngle);
        Assert.InRange(Race.image29.rotation, -30.0f, -29.0f);
        // An empty key: releases the arrow. With Screen.width 1920, touch x 1500 lies right of 960
        // and steers +1, while x 100 steers −1; an empty touch: lifts the finger and centres the
        // steering.
        Host.Run("Track1", "340", "key:", "touch:1500", "2");
        Assert.Equal(1.0f, Car(0).g_fRT_SteerAngle);
        Host.Run("Track1", "340", "touch:100", "2");
        Assert.Equal(-1.0f, Car(0).g_fRT_SteerAngle);
        Host.Run("Track1", "340", "touch:", "2");
        Assert.Equal(0.0f, Car(0).g_fRT_SteerAngle);

        Save(() => { XML_DB.g_nAntiSO = 1; });
        // With g_nAntiSO set, the needle follows the auto-slip range instead of the full lock. It
        // must sit within one degree below 10 × g_f_AutoSlip_DrivingRange, where a full left lock
        // gave about −30 above.
        Host.Run("Track1", "340", "key:RightArrow", "30");
        Assert.True(Car(0).g_f_AutoSlip_DrivingRange > 0.2f);
        Assert.InRange(Race.image29.rotation, 10.0f * Car(0).g_f_AutoSlip_DrivingRange - 1.0f, 10.0f * Car(0).g_f_AutoSlip_DrivingRange);
    }

    [Fact]
    public void HUD_shows_laps_speed_lap_time_items_and_the_speed_flash()
    {
        Start_Race(1);
        Frames(10);

        Assert.Equal("1  /  3", Race.label1.label.text);
        Assert.Equal("120 km/h", Race.label4.label.text);
        Assert.Matches(@"^0:0\d:\d\d$", Race.label3.label.text);
        Assert.Equal("7", Race.button10.label.text);
        Assert.Equal("0", Race.button27.label.text);

        // Above a FOV of 51: image13 on multiples of 6, image14 on 3 mod 6.
        Assert.True(camfollow.CamFOV > 51.0f);
        for (int i = 0; i < 12; i++)
        {
            Frames(1);
            Assert.Equal(Race.g_nGlobalRunCount % 6 == 0, Race.image13.enabled);
            Assert.Equal(Race.g_nGlobalRunCount % 6 == 3, Race.image14.enabled);
        }
    }

    [Fact]
    public void Race_rank_counts_the_cars_ahead_and_the_result_awards_it()
    {
        Start_Race(1);
        // One opponent ahead of the player makes the rank 2.
        Car(1).g_Race_fAccDistance = 400;
        Frames(10);
        Assert.Equal("2", Race.label2.label.text);

        // At 1200 the player is ahead of every car, so rank 1 wins 300. After Reload the money is
        // exactly 300, the next scene is unlocked and the best rank of scene 0 is 1.
        Car(0).g_Race_fAccDistance = 1200;
        End_Race();

        Assert.True(Race.container2.enabled);
        Assert.Equal(new[] { "1", "1", "300", "Racing" }, new[] { Race.label5.label.text, Race.label6.label.text, Race.label8.label.text, Race.label28.label.text });
        Assert.Equal("track/rank_1", Race.image32.image.name);
        Assert.True(Race.label22.enabled);
        Reload();
        Assert.Equal(300, XML_DB.g_obs_nMoney);
        Assert.Equal(0, XML_DB.lis_SceneData[1].nLock);
        Assert.Equal(1, XML_DB.lis_SceneData[0].nRank);
    }

    [Fact]
    public void Race_result_scales_the_award_for_VIP_and_gives_rank_4_nothing()
    {
        // A VIP start an hour ago is still active, so the 300 award becomes 300 × 1.2 = 360.
        Start_Race(1, () => { XML_DB.g_l_LastTimeVIP = NOW - System.TimeSpan.SecondsPerHour; });
        Car(0).g_Race_fAccDistance = 1200;
        End_Race();
        Assert.Equal("360 (VIP +20%)", Race.label8.label.text);

        Start_Race(1, () => { XML_DB.lis_SceneData[1].nLock = 1; });
        // Three opponents ahead make rank 4: no award, no rank image, and the money stays at the
        // 360 from the first race. The next scene stays locked.
        Car(1).g_Race_fAccDistance = Car(2).g_Race_fAccDistance = Car(3).g_Race_fAccDistance = 1200;
        End_Race();
        Assert.True(Race.container2.enabled);
        Assert.Equal("4", Race.label6.label.text);
        Assert.False(Race.image32.enabled);
        Reload();
        Assert.Equal(360, XML_DB.g_obs_nMoney);
        Assert.Equal(1, XML_DB.lis_SceneData[1].nLock);
    }

    [Fact]
    public void Distance_mode_wins_at_the_target_unless_the_life_is_gone()
    {
        Start_Race(2);
        Assert.Single(Race.gobjs_Car);
        Frames(10);
        Assert.Matches(@"^\d+ / 2000$", Race.label2.label.text);

        // At 600 the run stops within 10 frames and the result appears within 10 more. The score
        // is 2000 − 20 × lap time, truncated to int, and the award is 150.
        Car(0).g_Race_fAccDistance = 600;
        Frames(10);
        Assert.False(Car(0).g_bRun);
        Frames(10);
        Assert.True(Race.container2.enabled && Race.button5.enabled);
        Assert.Equal("150", Race.label8.label.text);
        Assert.Equal(((int)(2000 - Car(0).g_fCircleTime * 20)).ToString(), Race.label6.label.text);
        Reload();
        Assert.Equal(150, XML_DB.g_obs_nMoney);

        Start_Race(2);
        // With no life left, the result shows without button5 and nothing is awarded, so the money
        // stays at the 150 from the first run.
        Car(0).g_nLife = 0;
        Frames(20);
        Assert.True(Race.container2.enabled);
        Assert.False(Race.button5.enabled);
        Reload();
        Assert.Equal(150, XML_DB.g_obs_nMoney);
    }

    [Fact]
    public void Duel_mode_wins_when_the_lead_passes_the_target()
    {
        Start_Race(3);
        Assert.Equal(2, Race.gobjs_Car.Length);
        // Distance 40 shows a lead in the 160s against the 200M target; at 60 the lead passes it
        // and both cars stop. The score is 400 × 24 − 50 × lap time = 9600 − 50t.
        Car(0).g_Race_fAccDistance = 40;
        Frames(10);
        Assert.Matches(@"^16\d / 200M$", Race.label2.label.text);

        Car(0).g_Race_fAccDistance = 60;
        Frames(20);
        Assert.False(Car(0).g_bRun || Car(1).g_bRun);
        Assert.True(Race.container2.enabled);
        Assert.Equal("150", Race.label8.label.text);
        Assert.Equal("Duel", Race.label28.label.text);
        Assert.Equal(((int)(400 * 24 - Car(0).g_fCircleTime * 50)).ToString(), Race.label6.label.text);
    }

    [Fact]
    public void Result_and_pause_buttons_go_on_again_or_back()
    {
        Start_Race(1, () => { XML_DB.lis_SceneData[1].nLock = 0; });
        // button5 goes on to Track2 and sets g_nTrackSel to 1 only when scene 1 is unlocked; when
        // it is locked, the button goes back to World.
        Host.Run("Track1", "340", "button5_ClickUp");
        Assert.Equal("Track2", Host.g_str_Level);
        Assert.Equal(1, XML_DB.g_nTrackSel);

        Start_Race(1, () => { XML_DB.lis_SceneData[1].nLock = 1; });
        Host.Run("Track1", "340", "button5_ClickUp");
        Assert.Equal("World", Host.g_str_Level);

        Host.Run("Track1", "340", "button4_ClickUp");
        Assert.Equal("Track1", Host.g_str_Level);
        Host.Run("Track1", "340", "button14_ClickUp");
        Assert.Equal("Track1", Host.g_str_Level);

        // Escape opens the pause panel and sets timeScale to 0, so five frames leave the run
        // length unchanged; button6 resumes at 1.
        Host.Run("Track1", "340", "key:Escape", "1", "key:");
        Assert.True(Race.container3.enabled);
        Assert.Equal(0.0f, Time.timeScale);
        float local_fRun = Car(0).g_Race_fRunLength;
        Frames(5);
        Assert.Equal(local_fRun, Car(0).g_Race_fRunLength);
        iGUIRoot.Call(Race, "button6_ClickUp");
        Assert.False(Race.container3.enabled);
        Assert.Equal(1.0f, Time.timeScale);

        Host.Run("Track1", "340", "button15_ClickUp");
        Assert.Equal("World", Host.g_str_Level);
        Host.Run("Track1", "340", "button3_ClickUp");
        Assert.Equal("World", Host.g_str_Level);
        Reload();
        // Going back from the race saves g_n_WordGUIStatus as 1.
        Assert.Equal(1, XML_DB.g_n_WordGUIStatus);
    }

    [Fact]
    public void Net_race_starts_at_once_and_ends_on_the_result_panel()
    {
        Save(() => { XML_DB.g_GV_GameMode = 15; });
        // Mode 15 has no countdown: after 11 frames the car already moves, and the result's
        // button3 prints the net message and sets stage 20.
        Host.Run("Track1", "11");
        Assert.True(Car(0).g_Race_fRunLength > 0);
        Assert.Equal("1", Race.label2.label.text);

        End_Race();
        Assert.True(Race.container2.enabled);
        Assert.Equal("1", Race.label6.label.text);

        Host.Run("Track1", "11", "button3_ClickUp");
        Assert.Contains("Net: back to the chat room", g_out.ToString());
        Assert.Equal(20, NetCoreWork.g_n_Stage);
    }

    [Fact]
    public void Waypoint_export_writes_centres_and_edges_that_the_track_length_reads_back()
    {
        Save(() => { });
        Host.Run("Track1", "1");
        string local_strAssets = Application.dataPath;
        // dataPath is moved into the save folder so the export writes there and not into the real
        // Resources; finally restores it even when an assert fails.
        Application.dataPath = Path.Combine(g_str_SaveDir, "Assets");
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", "xml"));
        try
        {
            for (int i = 0; i < 3; i++)
            {
                // Waypoints at z 0, 30 and 60. Unit boxes at x 6 and −5 put the wall faces at 6 −
                // 0.5 = 5.5 and −5 + 0.5 = −4.5, the edge values expected in the export.
                new GameObject("WP_00" + i).transform.position = new Vector3(0, 0, i * 30);
                new GameObject("Wall_R" + i).AddComponent<BoxCollider>().transform.position = new Vector3(6, 0, i * 30);
                new GameObject("Wall_L" + i).AddComponent<BoxCollider>().transform.position = new Vector3(-5, 0, i * 30);
            }

            iGUIRoot.Call(Race, "button7_ClickUp");

            string local_strFile = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "xml", "Track1_WP.XML"));
            Assert.Contains("<WAYPOINT ID=\"1\" x0=\"0\" y0=\"0.2\" z0=\"30\" x1=\"5.5\" y1=\"0.2\" z1=\"30\" x2=\"-4.5\" y2=\"0.2\" z2=\"30\" >1</WAYPOINT>", local_strFile);
            gDat_Battle.Load();
            // 120 matches the legs 0→30, 30→60 and 60 back to 0, checked to three decimals.
            Assert.Equal(120.0f, gDat_Battle.g_fLen_Track, 3);
        }
        finally
        {
            Application.dataPath = local_strAssets;
        }
    }
}
