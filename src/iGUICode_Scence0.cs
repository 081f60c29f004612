/*
 * Runs one race scene: it waits for the shared data to load, builds the cars, plays the start
 * countdown, steers the player car from keys or touches, and finally shows a result panel that
 * saves scores, money and items. Update drives everything. Input, countdown and animation steps
 * run every frame, while HUD text, progress, ranking and result checks run only once every ten
 * frames. The game mode in XML_DB.g_GV_GameMode picks the rules: 1 is a four-car race, 2 a
 * distance run, 3 a lead over one rival, and 10 or above the net modes. State is shared through
 * the static XML_DB records, the scene index in gDat_Battle, the cars' CarAI_CKIT fields and the
 * enabled flags of the panels, which also act as once-only latches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using iGUI;

/** \brief iGUI class using for define each iGUI instance's active code.  此Class用於定義各iGUI的對應程式片段
 * 
 * iGUI.cs provide the API 
 */
public partial class iGUICode_Scence0 : MonoBehaviour
{	
    // iGUI elements, filled by iGUI.
    public iGUIContainer container1, container2, container3, container4, container7;
    /// <summary>
    /// The button labels show the item counts from the XML_DB record. button4 restarts the scene
    /// and button5 goes to the next track; both are switched on or off by the result code.
    /// </summary>
    public iGUIButton button4, button5, button10, button11, button12, button13, button24, button25, button26;
    public iGUIButton button27, button28, button31;
    public iGUIImage image11, image12, image13, image14, image29, image32, image52, image54;
    public iGUILabel label1, label2, label3, label4, label5, label6, label7, label8, label22, label28;
    public iGUIProgressBar progressBar1;

    /// <summary>
    /// InitG replaces this with a new AudioSource on the same object, so any source assigned in the
    /// scene is not the one that plays the music.
    /// </summary>
    public AudioSource bgmMusic;
    public CarAI_CKIT g_scpt_PlayerAI;
    /// <summary>
    /// Index 0 is always the player car. The other indexes hold the rivals that the rank loops
    /// compare against, starting from index 1.
    /// </summary>
    public GameObject[] gobjs_Car;
    public int g_nTotalCar = 0;
    /// <summary>
    /// Target for the current mode: a distance in mode 2, and the lead over car 1 in mode 3, both
    /// in the units that Running_diff_mode shows on label2.
    /// </summary>
    public int g_nTg_Dist = 0;
    public int g_nTg_Award = 0;
    public string g_str_Lang = "ENG";
    public List<iGUICode_World.clsLang> g_lis_Lang = new List<iGUICode_World.clsLang>();
    public string gstr_WPHead = "WP";   // waypoint objects are named WP_000, WP_001, ...
    /// <summary>
    /// Set until Update has seen both load flags; InitG then runs exactly once, on that first
    /// loaded frame.
    /// </summary>
    public bool g_bReq_Init = true;
    public bool g_bReq_Quit = false;
    /// <summary>
    /// Rewritten on every throttled tick by Running_diff_mode, before Result_Mode reads it in the
    /// same tick, so it only reflects the current frame's distance or lead check.
    /// </summary>
    public bool g_bWin = false;
    public bool g_b_OpenShow_Allow = false;
    /// <summary>
    /// 0 until the cars are released by CountDown or CountDown_Bluetooth, then 1.
    /// SpeedUP_Menu_Effect only animates after that.
    /// </summary>
    public int g_nBattleStart = 0;
    /// <summary>
    /// CountDown steps through 0, 1, 2, 3, then jumps to 8 and ends at 9. Each value lets its
    /// stage's effects play only once.
    /// </summary>
    public int g_nBattleStartCountDownStage = 0;
    public float g_fBattleStartCountDown = 0.0f;
    /// <summary>
    /// Steering request for this frame: -1 is left, 1 is right, 0 is straight. It is reset every
    /// frame by Sim_Keyboard.
    /// </summary>
    public int g_nPlayerMoveDir = 0;
    public int g_nGlobalRunCount = 0;
    /// <summary>
    /// Frame counter used to throttle the slower half of Update to one pass in ten frames.
    /// </summary>
    public int g_nRunCount = 0;
    public int g_nPlayer_Rank = 0;
    /// <summary>
    /// The camera view in use before the result screen forces view 3. button5 restores it before
    /// loading the next track.
    /// </summary>
    public int g_nPrev_View_Type = 0;
    /// <summary>
    /// When this is 1, the result screens show image54 and disable the restart button.
    /// </summary>
    public int g_RT_n_Disable_Restart = 0;
    public int g_nPopUpMenuStage = 0;
    public int g_nTestValue = 0;
    public float g_f_Pic_tiring_angle = 0.0f;
    public string g_str_niceTime = "";
    public string g_strPlayer_Time = "";

	#region Running_Mode

	/// <summary>
	/// Single-player start sequence, driven by the time since the scene began. At 2 s the cars are
	/// placed and "3" shows; at 3 s "2" shows, at 4 s "1", and at 5 s the cars are released and the
	/// start image is shown. The start image is hidden after 8 s. Each fade lasts one second.
	/// </summary>
	void CountDown()
	{
		if( XML_DB.g_GV_GameMode >= 10 )
		{
            return; //Avoid net Mode to call it.
		}  
		
		// Stage 9 ends the sequence, so after 8 s this block stops adding time and stops holding
		// the player's steering at zero.
		if( g_nBattleStart == 0 && g_nBattleStartCountDownStage < 9 )
		{
			g_b_OpenShow_Allow = true;
			camfollow.g_b_RunAllow = true;
			// Forces straight steering while the countdown runs, overriding the keys and touches
			// read earlier in the same frame.
			g_nPlayerMoveDir = 0;
			g_fBattleStartCountDown = g_fBattleStartCountDown + Time.deltaTime; //Count down start in both single mode and multi-player mode. 
			
			if( g_fBattleStartCountDown >= 2.0f && g_nBattleStartCountDownStage == 0 )
			{
				image11.setEnabled(true);
				image11.setOpacity(1.0f);
				image11.image = Resources.Load("game/CoutDown_3") as Texture;
				image11.fadeTo(0.0f, 1.0f);
				g_nBattleStartCountDownStage = 1;
				// RunStart(0) with kinetic set readies every car without letting it drive yet;
				// RunStart(1) later releases them.
				for (int car_count = 0; car_count < g_nTotalCar; car_count++)
				{
					CarAI_CKIT car_CAI_CKIT = gobjs_Car[car_count].GetComponent<CarAI_CKIT>();
					car_CAI_CKIT.RunStart(0);
					car_CAI_CKIT.SetKinetic(true);
				}
				XML_DB.SndEffect_Play(0);
			}
			// The two-second window check comes first, so the 3 s stage cannot start until stage 1
			// has been set.
			if( g_fBattleStartCountDown > 3.0f && g_fBattleStartCountDown < 4.0f )   
			{
				if (g_nBattleStartCountDownStage == 1)
				{
					image11.setOpacity(1.0f);
					image11.image = Resources.Load("game/CoutDown_2") as Texture;
					image11.fadeTo(0.0f, 1.0f);
					g_nBattleStartCountDownStage = 2;
					XML_DB.SndEffect_Play(1);
				}
				image11.image = Resources.Load("game/CoutDown_2") as Texture;
			}
			else if( g_fBattleStartCountDown > 4.0f && g_fBattleStartCountDown < 5.0f )
			{
				if (g_nBattleStartCountDownStage == 2)
				{
					image11.setOpacity(1.0f);
					image11.image = Resources.Load("game/CoutDown_1") as Texture;
					image11.fadeTo(0.0f, 1.0f);
					g_nBattleStartCountDownStage = 3;
					XML_DB.SndEffect_Play(2);
				}
			}
			else if( g_fBattleStartCountDown > 5.0f && g_fBattleStartCountDown < 6.0f )
			{
				if (g_nBattleStartCountDownStage == 3)
				{	
					// The stage jumps from 3 straight to 8, which the final branch waits for once
					// 8 s have passed.
					g_nBattleStartCountDownStage = 8;
					for (int car_count = 0; car_count < g_nTotalCar; car_count++)
					{	
						CarAI_CKIT car_CAI_CKIT = gobjs_Car[car_count].GetComponent<CarAI_CKIT>();
						car_CAI_CKIT.RunStart(1);
						g_nBattleStart = 1;
					}
                    // Traps are enabled only here, at the moment the cars are released.
                    CreateTraps.g_b_Allow = true;   //Starting to allow trap work.
					image11.setEnabled(false);
					
					image12.setEnabled(true);
					image12.setOpacity(1.0f);
					image12.setScale(1.0f);
					image12.fadeTo(0.0f, 1.0f);
					image12.scaleTo(3.0f, 1.0f);
					XML_DB.SndEffect_Play(3);
					
					// The music plays only when the music setting in XML_DB is 1, and it is set to
					// loop.
					if (XML_DB.g_nSet_SW_Music == 1)
					{
						bgmMusic.Play();
						bgmMusic.loop = true;
					}
				}
			}
			else if( g_fBattleStartCountDown > 8.0f && g_nBattleStartCountDownStage == 8 )
			{
				g_nBattleStartCountDownStage = 9;
				image12.setEnabled(false);
			}
		}
	}
    /// <summary>
    /// Flashes the speed-up images while the camera field of view is above 51 during the race. The
    /// counter only advances in that state. With it, image13 shows on frames where count % 6 is 0
    /// and image14 where it is 3, so each is visible one frame in six; e.g. counts 6, 7, 8, 9 give
    /// image13, none, none, image14.
    /// </summary>
    private void SpeedUP_Menu_Effect()
    {
        if (camfollow.CamFOV > 51.0f && g_nBattleStart == 1)
        {
            g_nGlobalRunCount = g_nGlobalRunCount + 1;

            if ( g_nGlobalRunCount % 6 == 0)
            {
                image13.setEnabled(true);
                image14.setEnabled(false);
            }
            else if( g_nGlobalRunCount % 6 == 3)
            {
                image13.setEnabled(false);
                image14.setEnabled(true);
            }
            else
            {
                image13.setEnabled(false);
                image14.setEnabled(false);
            }
            
        }
        else
        {
            image13.setEnabled(false);
            image14.setEnabled(false);
        }
    }
    /// <summary>
    /// Only in touch steering mode (setting 0) does this pass the direction to the player car. It
    /// maps -1 to 0, 1 to 1, and 0 to -1, which is the value Car_Touch_Ctrl receives for no
    /// steering.
    /// </summary>
    private void Car_Moving()
    {
        if (XML_DB.g_nSet_Ctrl == 0) //Touch 可控式轉向
        {
            if (g_nPlayerMoveDir == -1)
            {
                g_scpt_PlayerAI.Car_Touch_Ctrl(0);
            }
            if (g_nPlayerMoveDir == 1)
            {
                g_scpt_PlayerAI.Car_Touch_Ctrl(1);
            }
            if (g_nPlayerMoveDir == 0)
            {
                g_scpt_PlayerAI.Car_Touch_Ctrl(-1);
            }
        }
    }
    /// <summary>
    /// Refreshes the HUD. The item buttons are rewritten only when the player car raises
    /// g_bReqUIUpdate. Save_Weapon runs first so that the record the labels read holds the car's
    /// current counts.
    /// </summary>
    private void Racing_Menu_Info()
    {
        if (g_scpt_PlayerAI.g_bReqUIUpdate == true) 
        {
            g_scpt_PlayerAI.g_bReqUIUpdate = false;
            Save_Weapon();                  //Rec the amount every gate.


            //==========================================
            button10.label.text = XML_DB.g_nRec_Item_Speed.ToString();
            button11.label.text = XML_DB.g_nRec_Item_Gun_G.ToString();
            button12.label.text = XML_DB.g_nRec_Item_Missile_SRAM_G.ToString();
            button13.label.text = XML_DB.g_nRec_Item_Mine.ToString();
            button24.label.text = XML_DB.g_nRec_Item_Missile_SRAM_S.ToString();
            button26.label.text = XML_DB.g_nRec_Item_Missile_LRCM_G.ToString();
            button25.label.text = XML_DB.g_nRec_Item_Missile_LRCM_S.ToString();
            button28.label.text = XML_DB.g_nRec_Item_Missile_AMM_G.ToString();
            button27.label.text = XML_DB.g_nRec_Item_Missile_AMM_S.ToString();
        }
        label1.label.text = g_scpt_PlayerAI.g_nCircle.ToString() + "  /  " + g_scpt_PlayerAI.g_nRace_TotalCircle.ToString() ;
        // The velocity magnitude is in metres per second, and times 3.6 gives km/h; e.g. 25 m/s
        // shows as 90 km/h.
        label4.label.text = Mathf.Round((g_scpt_PlayerAI.rigidbody.velocity.magnitude) * 3.6f).ToString() + " km/h";
         
        float local_fTime = g_scpt_PlayerAI.g_fCircleTime;
        // Splits the lap time into minutes, seconds and hundredths. For example, 75.437 s gives 1
        // minute, 15 seconds and 43 hundredths, shown as 1:15:43.
        int local_nMin = Mathf.FloorToInt(local_fTime / 60.0f);
        int local_nSec = Mathf.FloorToInt(local_fTime - local_nMin * 60);
        int local_nSecm = Mathf.FloorToInt((local_fTime - local_nMin * 60 - local_nSec) * 100);
		g_str_niceTime = System.String.Format("{0:0}:{1:00}:{2:00}",local_nMin, local_nSec, local_nSecm);
        label3.label.text = g_str_niceTime;
    }
    /// <summary>
    /// Works out the player's progress for the current mode and, while the race runs, the rank. It
    /// also decides g_bWin for modes 2 and 3, which Result_Mode then reads on the same tick.
    /// </summary>
    private void Running_diff_mode()
    {
        g_bWin = false;
        int local_count;
        CarAI_CKIT objCar = g_scpt_PlayerAI;
        if (XML_DB.g_GV_GameMode == 2)
        {
            progressBar1.value = objCar.g_nLife;
            label2.label.text = objCar.g_nScore.ToString();

            //Calculate the accumulate distance: AccDistance+ pos_Distance.
            float local_fMoving = (objCar.g_Race_fAccDistance + objCar.g_Race_fRunLength) * 4.0f;
            if (local_fMoving < 0.0f)
            {
                local_fMoving = 0.0f;
            }
            
            // In mode 2 the value is clamped to the range 0 to the target. Passing the target
            // stops the player and counts as a win; e.g. accumulated 100 plus run 30 gives 520,
            // which against a target of 500 shows 500 / 500 and wins.
            if (local_fMoving > g_nTg_Dist)
            {
                local_fMoving = g_nTg_Dist;
                //Set Player stuats to lose.
                objCar.g_bRun = false;
                g_bWin = true;
            }
            else
            {
                g_bWin = false;
            }
            
            label2.label.text = ((int)local_fMoving).ToString() + " / " + g_nTg_Dist.ToString();
            
        }
        
        if (XML_DB.g_GV_GameMode == 3)
        {
            float local_fMoving = (objCar.g_Race_fAccDistance + objCar.g_Race_fRunLength) * 4.0f;
            // objCar is reassigned to car 1 here, and back to the player at the end of mode 3.
            objCar = gobjs_Car[1].GetComponent<CarAI_CKIT>();
            float local_fEnemyMoving = (objCar.g_Race_fAccDistance + objCar.g_Race_fRunLength) * 4.0f;
            
            // The lead is the player's progress minus car 1's progress, and it can be negative.
            // For example, 600 against 450 shows 150.
            float local_fDiff = local_fMoving - local_fEnemyMoving;
            
            label2.label.text = ((int)local_fDiff).ToString() + " / " + g_nTg_Dist.ToString() + "M";
            
            // A lead above the target stops both car 1 and the player and counts as a win. The
            // player's stopped g_bRun is what makes Result_Mode open the mode 3 result.
            if (local_fDiff > g_nTg_Dist)
            {
                //Set Player stuats to lose.
                objCar.g_bRun = false;
                objCar = g_scpt_PlayerAI;
                objCar.g_bRun = false;
                g_bWin = true;
            }
            else
            {
                g_bWin = false;
            }
            // Points back at the player so that the running check below tests the player car and
            // not car 1.
            objCar = g_scpt_PlayerAI;
        }
        //===================================================================================
        // MultiPlayer mode.
        //===================================================================================
        if (objCar.g_bRun && !container2.enabled) // RUNNING
        {
            // The rank starts at last place and improves by one for each rival strictly behind the
            // player. With four cars and two rivals behind, the rank is 2; a rival at exactly the
            // same position does not count as behind.
            int local_rank = g_nTotalCar;
            float local_myPos = objCar.g_Race_fAccDistance + objCar.g_Race_fRunLength;

            // Compare the accumulate distance to get weither close or not.
            // but also have a side effect need to fix:
            /*  如果兩個對手彼此有狀態是停滯於原地 如此一來會造成pos值一致 而無法判斷 
                    應該要改成判 pos  and  acc  來決定排名，兩者亦須相同 ，也許在 PlayerAI要調整補品
                     (if they fall off into a dead loop, both of their pos and acc will be identical.Revision suppose to be both pos and acc, all needed to match to determine.)  
             */
                        //HUD display
            if (XML_DB.g_GV_GameMode == 10 || XML_DB.g_GV_GameMode == 15 || XML_DB.g_GV_GameMode == 20 || XML_DB.g_GV_GameMode == 25)   // Net modes
            {
                local_rank = g_nTotalCar ;
                for (local_count = 1; local_count < g_nTotalCar; local_count++)
                {
                    objCar = gobjs_Car[local_count].GetComponent<CarAI_CKIT>();
                    float local_EnemyPos = objCar.g_Race_fAccDistance + objCar.g_Race_fRunLength;
                    if (local_myPos > local_EnemyPos)
                    {
                        local_rank = local_rank - 1;
                    }
                }
                label2.label.text = local_rank.ToString();
                g_nPlayer_Rank = local_rank;
            }
            if (XML_DB.g_GV_GameMode == 1)
            {
                local_rank = g_nTotalCar;
                for (local_count = 1; local_count < g_nTotalCar; local_count++)
                {
                    objCar = gobjs_Car[local_count].GetComponent<CarAI_CKIT>();
                    float local_EnemyPos = objCar.g_Race_fAccDistance + objCar.g_Race_fRunLength;
                    if (local_myPos > local_EnemyPos)
                    {
                        local_rank = local_rank - 1;
                    }
                }
                label2.label.text = local_rank.ToString();
                // Only in mode 1 does the rank also retune the rival cars' top speeds.
                Monitor_CPU_Car_Speed(local_rank);
                g_nPlayer_Rank = local_rank;
            }
            // Keeps the last lap time shown while running, so the result screens show the time at
            // the moment the race stopped.
            g_strPlayer_Time = g_str_niceTime;
        }
    }
    /// <summary>
    /// Opens the single-player result screen once, when the player car has stopped. Opening the
    /// result panel (container2) is the latch that keeps the blocks from running again. Each mode
    /// scores differently and pays money for a win, and item counts and records are saved to
    /// XML_DB.
    /// </summary>
    private void Result_Mode()
    {
        if (XML_DB.g_GV_GameMode >= 10)
        {
            return; //Avoid net Mode to call it.
        }
        int local_rank = g_nTotalCar, local_count;

		//Count down end with satisfy distance:
        if (g_scpt_PlayerAI.g_bRun == false && !container2.enabled 
            && XML_DB.g_GV_GameMode == 3)  //lose when other is not equal to 0.
        {
            //Hidden HUD
            container1.setEnabled(false);
            container3.setEnabled(false);
            container2.setEnabled(true);  //Game Result.
            g_nPrev_View_Type = XML_DB.g_nSet_View;
            // View 3 is forced for the result screen; the previous view is kept so it can be
            // restored.
            XML_DB.g_nSet_View = 3;

            if (g_RT_n_Disable_Restart == 1) {image54.setEnabled(true);   button4.setEnabled(false);}
            //Storage the points sum  150+100-0
            int local_scoreHigh = XML_DB.lis_SceneData[gDat_Battle.g_s_nSceneID].nScore3;
            // Mode 3 score is track length times 24 minus lap time times 50. For example, a length
            // of 100 and 30 s gives 2400 - 1500 = 900.
            g_scpt_PlayerAI.g_nScore = (int)((gDat_Battle.g_fLen_Track * 6 * 4) - g_scpt_PlayerAI.g_fCircleTime * 50);

            //------------------------------------------VIP Time & VIP Rate.
            // Ticks divided by TicksPerSecond gives whole seconds. VIP applies for one day after
            // g_l_LastTimeVIP.
            long local_Now = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
            if (local_Now < XML_DB.g_l_LastTimeVIP + System.TimeSpan.SecondsPerDay)
            {
                // The VIP rate is a percentage added on top. A rate of 20 gives a factor of 1.2,
                // so 900 becomes 1080.
                float local_times = (XML_DB.g_n_VIP_Rate + 100) / 100.0f;
                g_scpt_PlayerAI.g_nScore = (int)(((gDat_Battle.g_fLen_Track * 6 * 4) - g_scpt_PlayerAI.g_fCircleTime * 50) * local_times);
            }
            else
            {
                image52.setEnabled(false);
            }
            //-------------------------------------------
            if (local_scoreHigh < g_scpt_PlayerAI.g_nScore)
            {
                XML_DB.lis_SceneData[gDat_Battle.g_s_nSceneID].nScore3 = g_scpt_PlayerAI.g_nScore;
            }
            // Mode 3 shows the best score as it was before this run, even when this run has just
            // replaced it.
            label5.label.text = local_scoreHigh.ToString();
            label6.label.text = g_scpt_PlayerAI.g_nScore.ToString();
            if (local_Now < XML_DB.g_l_LastTimeVIP + System.TimeSpan.SecondsPerDay)
            {
                label6.label.text += " (VIP +" + XML_DB.g_n_VIP_Rate + "%)";
            }
            //For multiplayer use , get from PlayerAI.
            label7.label.text = g_strPlayer_Time;
            
            image32.setEnabled(false);
            
            if (g_bWin == true)
            {
                // The award is the scene's fixed award, scaled by the same VIP factor. It is added
                // to money and to the battle total and then saved.
                int local_award = g_nTg_Award;
                label8.label.text = local_award.ToString();
                //-------------------------------------------------------------
                if (local_Now < XML_DB.g_l_LastTimeVIP + System.TimeSpan.SecondsPerDay)
                {
                    float local_times = (XML_DB.g_n_VIP_Rate + 100) / 100.0f;
                    local_award = (int)(local_award * local_times);
                    label8.label.text = local_award + " (VIP +" + XML_DB.g_n_VIP_Rate + "%)";
                }
                //----------------------
                Get_Award(local_award);
                XML_DB.g_n_tmp_Acc_Score_Battle_New += local_award;
                XML_DB.Q_DataSave();
 				button5.setEnabled(false); // disable
				// The next-level button is enabled only when the scene index is below the number
				// of scenes. button5_ClickUp still checks whether the next track exists and is
				// unlocked.
				if (gDat_Battle.g_s_nSceneID < XML_DB.g_lis_Scene.Count )
				{
					button5.setEnabled(true);
				}
            }
            else
            {
                label8.label.text = "0";
                button5.setEnabled(false);
                image52.setEnabled(false);
            }
            Save_Weapon();

            Color local_labelcolor;
            
            // Colour channels here are 0 to 1, so 255 / 255f is full intensity, giving cyan.
            local_labelcolor = new Color ();
            local_labelcolor.r = 0;
            local_labelcolor.g = 255 / 255f;
            local_labelcolor.b = 255 / 255f;
            local_labelcolor.a = 255 / 255f;                
			// The result title text is looked up by name, with the game mode as the sequence.
			label28.label.text = XML_Get_ITEM_Text("label28", XML_DB.g_GV_GameMode);
            label28.setColor(local_labelcolor);
            XML_DB.Q_DataSave();
        }
        
        if (g_scpt_PlayerAI.g_bRun == false && !container2.enabled 
            && XML_DB.g_GV_GameMode == 2)  //lose when other is not equal to 0.
        {
            //Hidden HUD
            container1.setEnabled(false);
            container2.setEnabled(true);  //Game Result.
            g_nPrev_View_Type = XML_DB.g_nSet_View;
            XML_DB.g_nSet_View = 3;

            if (g_RT_n_Disable_Restart == 1) {image54.setEnabled(true);   button4.setEnabled(false);}
            //Storage the points sum  150+100-0
            //--------------------------------------------VIP use 
            image32.setEnabled(false);
            int local_scoreHigh = XML_DB.lis_SceneData[gDat_Battle.g_s_nSceneID].nScore2;
            
            // Mode 2 score is the target distance minus lap time times 20. For example, a target
            // of 500 and 12 s gives 260.
            g_scpt_PlayerAI.g_nScore = (int)(g_nTg_Dist - g_scpt_PlayerAI.g_fCircleTime * 20);
            long local_Now = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;

            label6.label.text = g_scpt_PlayerAI.g_nScore.ToString();
            if (local_Now < XML_DB.g_l_LastTimeVIP + System.TimeSpan.SecondsPerDay)
            {
                float local_times = (XML_DB.g_n_VIP_Rate + 100) / 100.0f;
                g_scpt_PlayerAI.g_nScore = (int)((g_nTg_Dist - g_scpt_PlayerAI.g_fCircleTime * 20) * local_times);
                label6.label.text = g_scpt_PlayerAI.g_nScore.ToString() + " (VIP +" + XML_DB.g_n_VIP_Rate + "%)";
            }
            //-----------------------------------------------------------------------
            if (local_scoreHigh < g_scpt_PlayerAI.g_nScore)
            {
                local_scoreHigh = g_scpt_PlayerAI.g_nScore;
                XML_DB.lis_SceneData[gDat_Battle.g_s_nSceneID].nScore2 = g_scpt_PlayerAI.g_nScore;
                XML_DB.Q_DataSave();
            }
            label5.label.text = local_scoreHigh.ToString();
            //For multiplayer use , get from PlayerAI.
            label7.label.text = g_strPlayer_Time;

            Color local_labelcolor;
            local_labelcolor = new Color ();
            local_labelcolor.r = 0;
            local_labelcolor.g = 255 / 255f;
            local_labelcolor.b = 132 / 255f;
            local_labelcolor.a = 255 / 255f;
            label28.label.text = XML_Get_ITEM_Text("label28", XML_DB.g_GV_GameMode);
            label28.setColor(local_labelcolor);
            //-------------------------------------------
            if (g_scpt_PlayerAI.g_nLife > 0) // Player Wins: 當玩家存活!!
            {
                int local_award = g_nTg_Award;
                //-------------------------------------------------------------
                long local_Now2 = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
                label8.label.text = local_award.ToString();
                if (local_Now2 < XML_DB.g_l_LastTimeVIP + System.TimeSpan.SecondsPerDay)
                {
                    float local_times = (XML_DB.g_n_VIP_Rate + 100) / 100.0f;
                    local_award = (int)(local_award * local_times);
                    label8.label.text = local_award + " (VIP +" + XML_DB.g_n_VIP_Rate + "%)";
                }
                //----------------------
                Get_Award(local_award);
                XML_DB.g_n_tmp_Acc_Score_Battle_New += local_award;
                XML_DB.Q_DataSave();

				if (gDat_Battle.g_s_nSceneID < XML_DB.g_lis_Scene.Count )
				{
					button5.setEnabled(true);
				}
            }
            else
            {
                button5.setEnabled(false);
            }
            Save_Weapon();
            XML_DB.Q_DataSave();
        }
       
        // Race result. The rank is taken again from the final positions, the best rank is kept
        // (lower is better), and ranks 1 to 3 pay the prize and may unlock the next track.
        if (g_scpt_PlayerAI.g_bRun == false && !container2.enabled 
            &&  XML_DB.g_GV_GameMode == 1)  //Racing Result.
        {
            //Hidden HUD
            container1.setEnabled(false);
            container2.setEnabled(true);  //Game Result.
            g_nPrev_View_Type = XML_DB.g_nSet_View;
            XML_DB.g_nSet_View = 3;

            if (g_RT_n_Disable_Restart == 1) {image54.setEnabled(true); button4.setEnabled(false);}
            // Arrangement RANK:
            float local_myPos = g_scpt_PlayerAI.g_Race_fAccDistance + g_scpt_PlayerAI.g_Race_fRunLength;
            CarAI_CKIT local_CAI_CKIT;
            local_rank = g_nTotalCar;  //rank 4
            image32.setEnabled(false);
            for (local_count = 1; local_count < g_nTotalCar; local_count++) // 3 cars
            {
                local_CAI_CKIT = gobjs_Car[local_count].GetComponent<CarAI_CKIT>();

                float local_otherPos = local_CAI_CKIT.g_Race_fAccDistance + local_CAI_CKIT.g_Race_fRunLength; 
                
                if (local_myPos > local_otherPos)
                {
                    local_rank--;
                }
            }
            g_nPlayer_Rank = local_rank;

            //Save storage the high scores.
            int local_score = XML_DB.lis_SceneData[gDat_Battle.g_s_nSceneID].nRank;
            // A smaller number is a better rank, so the stored value only ever decreases. For
            // example, a stored 3 and a finish of 2 saves 2.
            if (g_nPlayer_Rank < local_score)
            {
                local_score = g_nPlayer_Rank;
                XML_DB.lis_SceneData[gDat_Battle.g_s_nSceneID].nRank = local_score;
                XML_DB.Q_DataSave();
            }
            label5.label.text = local_score.ToString();
            label6.label.text = g_nPlayer_Rank.ToString();
            label7.label.text = g_strPlayer_Time;
            
            
            //Judgment award.
            if (g_nPlayer_Rank < 4)  //Get the awards. 
            {
//-----------------------------------------------------------------                
                image32.setEnabled(true);
                // The medal image name is built from the rank, e.g. track/rank_2.
                image32.image = Resources.Load("track/rank_" + g_nPlayer_Rank) as Texture;

                //To identify the awards.
                string[] strAward = XML_DB.g_lis_Scene[gDat_Battle.g_s_nSceneID].PrizeType0.Split('_');
                int local_award = int.Parse(strAward[g_nPlayer_Rank - 1]);   // -1 cause parameter included rank no1 in txt. 

                long local_Now = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
                label8.label.text = local_award.ToString();
                if (local_Now < XML_DB.g_l_LastTimeVIP + System.TimeSpan.SecondsPerDay)
                {
                    float local_times = (XML_DB.g_n_VIP_Rate + 100) / 100.0f;
                    local_award = (int)(local_award * local_times);
                    label8.label.text = local_award + " (VIP +" + XML_DB.g_n_VIP_Rate + "%)";
                }
         
                //----------------------
                Get_Award(local_award);
                XML_DB.g_n_tmp_Acc_Score_Battle_New += local_award;
                XML_DB.Q_DataSave();
//-------------------------
                button5.setEnabled(true);
                //Unlock next Racing.
                label22.setEnabled(false);
                // The next track exists only when the index is below the scene count minus one. It
                // is unlocked (nLock 1 becomes 0) at most once, and label22 then announces it.
                if (gDat_Battle.g_s_nSceneID < XML_DB.g_lis_Scene.Count-1)
                {
                    int local_CurTrack = gDat_Battle.g_s_nSceneID+1;
                    int local_lock = XML_DB.lis_SceneData[local_CurTrack].nLock;
                    if (local_lock == 1)
                    {
                        label22.setEnabled(true);

                        //Unlock next track.
                        XML_DB.lis_SceneData[local_CurTrack].nLock = 0;
                        XML_DB.Q_DataSave();
                    }
                }
                //For weapon.
                Save_Weapon();
            }

            // Light red title colour: red full, green and blue at 128 / 255, about 0.5.
            Color local_labelcolor = new Color();
            local_labelcolor.r = 255 / 255f;
            local_labelcolor.g = 128 / 255f;
            local_labelcolor.b = 128 / 255f;
            local_labelcolor.a = 255 / 255f;
            label28.label.text = XML_Get_ITEM_Text("label28", XML_DB.g_GV_GameMode);
            label28.setColor(local_labelcolor);
            
            XML_DB.Q_DataSave();
        }
    }
    /// <summary>
    /// Eases the wheel picture's rotation toward a target angle, closing 35% of the remaining gap
    /// each frame. For example, from 0 toward 15 it goes 5.25, then 8.66, and so on. The target is
    /// 10 times the auto-slip range when the anti-slip setting is 1, and otherwise 30 times the
    /// steering angle.
    /// </summary>
    private void Menu_Wheel_Anim()
    {
        //===========================Wheel Anymation Pic.
        if (XML_DB.g_nAntiSO == 1)
        {

            g_f_Pic_tiring_angle = Mathf.Lerp(g_f_Pic_tiring_angle, 10.0f * g_scpt_PlayerAI.g_f_AutoSlip_DrivingRange, 0.35f);
        }
        else
        {
            g_f_Pic_tiring_angle = Mathf.Lerp(g_f_Pic_tiring_angle, 30.0f * g_scpt_PlayerAI.g_fRT_SteerAngle, 0.35f);
        }
        image29.setRotation(g_f_Pic_tiring_angle);  //子母的圖方向，乃成相反角度。

        //===================================================
    }
    /// <summary>
    /// Per-frame driver. Nothing but the container4 reset happens until both XML_DB and gDat_Battle
    /// report loaded. The order matters: keyboard input is read before touch input so a touch wins,
    /// and CountDown runs after input so it can hold the steering at zero.
    /// </summary>
    private void Update()
    {
        // While container4 is shown, time runs at normal speed and view 0 is forced, even before
        // loading ends.
        if (container4.enabled)
        {
            Time.timeScale = 1.0f;
            XML_DB.g_nSet_View = 0;
        }
        if (!XML_DB.g_bLoad_Done || !gDat_Battle.g_bLoad_Done)
        {
            return;
        }
        if (g_bReq_Init)
        {
            g_bReq_Init = false;
            InitG();
        }
        Editor_Input();
        Check_FB_Share();
        Sim_Keyboard();
        AndroidControlling();
        InitPlaySet();
        Arrow_Anim();
        AndroidSpecKey();
        ResultMenu_Anim_Capture();
        CountDown();
        CountDown_Bluetooth();
        MapPos_update();
        MapPos_update_Multi();
        Meter_update();
        SpeedUP_Menu_Effect();
        Car_Moving();
        Menu_Wheel_Anim();
        Opening_Show();
        Checking_FB_UserInfo();
        Multiplayer_Other_Pic_Pos_update();

        // The counter gates the rest of the method: it runs on the tenth frame and resets, so the
        // HUD text, result checks and quit request are handled once every ten frames.
        g_nRunCount = g_nRunCount + 1;
        if (g_nRunCount < 10)
        {
            return;
        }
        g_nRunCount = 0;
        Racing_Menu_Info();
        Running_diff_mode();
        Result_Mode();
        Result_Mode_Multiplayer();
        Check_IAB_Done();
        Check_IAP_IOS_Done();
        Check_Admob_Click();
        // A pending quit also loads scene 1 here, in case the button handlers' own load did not
        // take effect.
        if (g_bReq_Quit)
        {
            g_bReq_Quit = false;
            Application.LoadLevel(1);
        }
        // Clears button31's passive state once no finger touches the screen while container7 is
        // open.
        if (container7.enabled && button31.passive && Input.touches.Length == 0)
        {
            button31.passive = false;
        }
    }
    /// <summary>
    /// Adds the amount to the saved money and writes the record. Callers pass the VIP-scaled award.
    /// </summary>
    private void Get_Award(int _Amount)
    {
        XML_DB.g_obs_nMoney = XML_DB.g_obs_nMoney + _Amount;
        XML_DB.Q_DataSave();
    }
    //Clicked Fuctions.
    public void button7_ClickUp(iGUIButton caller)
    {
        StreamWriter outfile = File.CreateText(Application.dataPath + "/Resources/xml/" + gDat_Battle.g_st_stWPFileName + ".XML");
        print(" saving WP " + Application.dataPath + "/Resources/xml/" + gDat_Battle.g_st_stWPFileName + ".XML");
        string strWP;
        outfile.WriteLine("<SCENE>");
        Vector3 posR = new Vector3();
        Vector3 posL = new Vector3();
        Ray objRay = new Ray();
        for (int _cnt = 0; _cnt<300; _cnt++)
        {
            GameObject objWP;
            if (_cnt < 10)
            {
                objWP = GameObject.Find(gstr_WPHead + "_00" + _cnt.ToString());

            }
            else if (_cnt >= 10 && _cnt < 100)
            {
                objWP = GameObject.Find(gstr_WPHead + "_0" + _cnt.ToString());
            }
            else
            {
                objWP = GameObject.Find(gstr_WPHead + "_" + _cnt.ToString());
            }
            if (objWP)
            {
                Vector3 posC = objWP.transform.position;
                RaycastHit objHit;
                // Each ray starts 0.2 above the waypoint and runs up to 10000 units to its right
                // and left to find the track edges. posR and posL are declared outside the loop,
                // so a ray that hits nothing leaves the point from the last hit in place.
                posC.y = posC.y + 0.2f;

                objRay.origin = posC;
                objRay.direction = objWP.transform.right;
                if (Physics.Raycast(objRay, out objHit, 10000))
                {
                    posR = objHit.point;
                }
                objRay.direction = -objWP.transform.right;
                if (Physics.Raycast(objRay, out objHit, 10000))
                {
                    posL = objHit.point;
                }

                // Each line holds the index, then the centre (x0, y0, z0), right edge (x1, y1, z1)
                // and left edge (x2, y2, z2), with the index repeated as the element text.
                strWP = string.Format("<WAYPOINT ID=\"" + _cnt.ToString() + "\" x0=\"" + posC.x.ToString() + "\" y0=\"" + posC.y.ToString() + "\" z0=\"" + posC.z.ToString() + "\" x1=\"" + posR.x.ToString() + "\" y1=\"" + posR.y.ToString() + "\" z1=\"" + posR.z.ToString() + "\" x2=\"" + posL.x.ToString() + "\" y2=\"" + posL.y.ToString() + "\" z2=\"" + posL.z.ToString()) + "\" >" + _cnt.ToString() + "</WAYPOINT>";

                outfile.WriteLine(strWP);
            }
        }
        outfile.WriteLine("</SCENE>\n");
        outfile.Close();
    }
    /// <summary>
    /// Back to the menu scene (index 1). Single-player modes (below 5) flag the world menu and save
    /// the items and record first. Net modes 15, 20 and 25 also tell the other players to return to
    /// the chat room.
    /// </summary>
    public void button3_ClickUp(iGUIButton caller)  //btn_BackMenu
    {
        XML_DB.SndEffect_Play(4);

        if (XML_DB.g_GV_GameMode < 5)
        { XML_DB.g_n_WordGUIStatus = 1; Save_Weapon(); XML_DB.Q_DataSave();}

        if (XML_DB.g_GV_GameMode == 15 || XML_DB.g_GV_GameMode == 20 || XML_DB.g_GV_GameMode == 25)   //Net Mode only.
        {
            NetCoreWork.g_n_Stage = 20;
            NetCoreWork.Send2All_Back2ChatRoom_UnfinishedGame();
            NetCoreWork.g_n_OtherGameQuit = 0;
        }
        g_bReq_Quit = true;
        Application.LoadLevel(1);
    }
    /// <summary>
    /// Saves the item counts, then reloads the current track's scene from the beginning.
    /// </summary>
    public void button4_ClickUp(iGUIButton caller)  //btn_RestartGame
    {
        XML_DB.SndEffect_Play(4);
        Save_Weapon();
        reStartGame();
    }
    /// <summary>
    /// Loads the next track only if one exists and it is unlocked; otherwise it returns to the menu
    /// scene. The index is clamped to the last scene so that the lock lookup stays inside the list.
    /// </summary>
    public void button5_ClickUp(iGUIButton caller)   //Next level
    {
        XML_DB.SndEffect_Play(4);
        int local_CurTrack = gDat_Battle.g_s_nSceneID + 1;
        if (local_CurTrack >= XML_DB.g_lis_Scene.Count)
        {
            local_CurTrack = XML_DB.g_lis_Scene.Count - 1;
        }

        Save_Weapon();
        
        int local_lock = XML_DB.lis_SceneData[local_CurTrack].nLock;
        // Restores the view that was in use before the result screen switched to view 3.
        XML_DB.g_nSet_View = g_nPrev_View_Type;
        if (gDat_Battle.g_s_nSceneID + 1 < XML_DB.g_lis_Scene.Count && local_lock == 0)
        {
            XML_DB.Q_DataSave();
            XML_DB.g_nTrackSel = gDat_Battle.g_s_nSceneID + 1;
            string scene_name = XML_DB.g_lis_Scene[gDat_Battle.g_s_nSceneID + 1].strLoadScene;
            Application.LoadLevel(scene_name);
        }
        else
        {
            g_nTestValue = 888; 
            XML_DB.g_n_WordGUIStatus = 1;
            XML_DB.Q_DataSave();
            g_bReq_Quit = true;
            Application.LoadLevel(1);
        }
    }
    /// <summary>
    /// Closes the pause menu and resumes time, which AndroidSpecKey stopped when it opened the
    /// menu.
    /// </summary>
    public void button6_ClickUp(iGUIButton caller)  //Menu close.
    {
        g_nPopUpMenuStage = 0;
        XML_DB.SndEffect_Play(4);
        container3.setEnabled(false);
        Time.timeScale = 1.0f;
        g_nPopUpMenuStage = 0;
    }
    /// <summary>
    /// Time is set back to normal before the scene reloads, since the pause menu stops it.
    /// </summary>
    public void button14_ClickUp(iGUIButton caller) //re-start the game.
    {
        Time.timeScale = 1.0f;
        g_nPopUpMenuStage = 0;
        XML_DB.SndEffect_Play(4);
        
        bgmMusic.Stop();

        container3.setEnabled(false);

        reStartGame();
    }
    /// <summary>
    /// Quit from the pause menu. Like the back button, it saves in single-player modes and notifies
    /// peers in net modes 15, 20 and 25, but sets the network stage to 10 instead of 20.
    /// </summary>
    public void button15_ClickUp(iGUIButton caller) //Quit
    {
        g_nPopUpMenuStage = 0;
        XML_DB.SndEffect_Play(4);
        container3.setEnabled(false);

        if (XML_DB.g_GV_GameMode < 5)
        {
            Time.timeScale = 1.0f;
            XML_DB.g_n_WordGUIStatus = 1;
            XML_DB.Q_DataSave();
            Save_Weapon();
        }
        if (XML_DB.g_GV_GameMode == 15 || XML_DB.g_GV_GameMode == 20 || XML_DB.g_GV_GameMode == 25)   //Net Mode only.
        {
            NetCoreWork.g_n_Stage = 10;
            NetCoreWork.Send2All_Back2ChatRoom_UnfinishedGame();
            NetCoreWork.g_n_OtherGameQuit = 0;
        }
        g_bReq_Quit = true;
        Application.LoadLevel(1);
    }

   
    #endregion

    /// <summary>
    /// The list is cleared first so that repeated loads do not duplicate rows. Button rows are then
    /// appended, followed by label rows.
    /// </summary>
    private void XML_LOAD_Lang_all()
    {
        g_lis_Lang.Clear();

        XML_LOAD_LANG_INDIV("BTN");
        XML_LOAD_LANG_INDIV("LBL"); // label
    }

    /// <summary>
    /// Loads the shared record only if it is not loaded yet, but reloads the battle data every time
    /// the scene starts.
    /// </summary>
    void Start()
    {
        if (!XML_DB.g_bLoad_Done)
        {
            XML_DB.Q_DataLoad();
        }
        gDat_Battle.Load();
    }

    /// <summary>
    /// One-time setup, run from Update after loading. It reads the language rows, closes the panels
    /// the race opens itself, takes the targets and award from the current scene, and creates the
    /// cars. It then copies the saved item counts into the player car and attaches a following
    /// camera and a music source.
    /// </summary>
    private void InitG()
    {
        XML_LOAD_Lang_all();
        g_str_Lang = XML_DB.g_str_Lang;
        // The panels the race opens itself start closed.
        container2.setEnabled(false);
        container3.setEnabled(false);
        container4.setEnabled(false);
        container7.setEnabled(false);

        // Mode 2 aims at a distance, mode 3 at a lead.
        XML_DB.clsScene local_scene = XML_DB.g_lis_Scene[gDat_Battle.g_s_nSceneID];
        g_nTg_Dist = local_scene.nTg_Dist;
        if (XML_DB.g_GV_GameMode == 3)
        {
            g_nTg_Dist = local_scene.nTg_Lead;
        }
        g_nTg_Award = local_scene.nTg_Award;

        // Mode 1 races four cars, mode 3 two, mode 2 the player alone. The net modes add a car
        // for each peer, and the NetCoreWork stand-in has none.
        g_nTotalCar = 1;
        // Mode 1 has four cars and mode 3 has two; every other mode keeps the one car set just
        // before.
        if (XML_DB.g_GV_GameMode == 1)
        {
            g_nTotalCar = 4;
        }
        if (XML_DB.g_GV_GameMode == 3)
        {
            g_nTotalCar = 2;
        }
        gobjs_Car = new GameObject[g_nTotalCar];
        for (int local_count = 0; local_count < g_nTotalCar; local_count++)
        {
            gobjs_Car[local_count] = new GameObject("Car_" + local_count);
            gobjs_Car[local_count].AddComponent<Rigidbody>();
            CarAI_CKIT local_car = gobjs_Car[local_count].AddComponent<CarAI_CKIT>();
            // Every car, rivals included, gets the armour of the car the player selected as its
            // life.
            local_car.g_nLife = XML_DB.g_lis_Car[XML_DB.g_nCarSel].nArmor;
            // The CPU cars drive with the engine's first level.
            local_car.g_fMaxSpeed = Engine_Speed(0);
        }
        g_scpt_PlayerAI = gobjs_Car[0].GetComponent<CarAI_CKIT>();
        // The player's top speed is then replaced with the one for its own engine level.
        // Monitor_CPU_Car_Speed later derives the rivals' speeds from it.
        g_scpt_PlayerAI.g_fMaxSpeed = Engine_Speed(XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Engine);

        // The player's g_nItem_Missile is paired with the SRAM_G record. Save_Weapon writes the
        // same pairs back, so the two lists must be kept in step.
        g_scpt_PlayerAI.g_nItem_Gun = XML_DB.g_nRec_Item_Gun_G;
        g_scpt_PlayerAI.g_nItem_Speed = XML_DB.g_nRec_Item_Speed;
        g_scpt_PlayerAI.g_nItem_Missile = XML_DB.g_nRec_Item_Missile_SRAM_G;
        g_scpt_PlayerAI.g_nItem_Mine = XML_DB.g_nRec_Item_Mine;
        g_scpt_PlayerAI.g_nItem_Missile_SRAM_S = XML_DB.g_nRec_Item_Missile_SRAM_S;
        g_scpt_PlayerAI.g_nItem_Missile_LRCM_G = XML_DB.g_nRec_Item_Missile_LRCM_G;
        g_scpt_PlayerAI.g_nItem_Missile_LRCM_S = XML_DB.g_nRec_Item_Missile_LRCM_S;
        g_scpt_PlayerAI.g_nItem_Missile_AMM_G = XML_DB.g_nRec_Item_Missile_AMM_G;
        g_scpt_PlayerAI.g_nItem_Missile_AMM_S = XML_DB.g_nRec_Item_Missile_AMM_S;
        g_scpt_PlayerAI.g_bReqUIUpdate = true;

        new GameObject("Main Camera").AddComponent<camfollow>().g_scpt_Target = g_scpt_PlayerAI;
        bgmMusic = gameObject.AddComponent<AudioSource>();
    }

    // The engine's top speed at a level in m/s, from the first field of its part row (km/h).
    private float Engine_Speed(int _nLv)
    {
        foreach (XML_DB.clsCarDetail local_row in XML_DB.g_lis_cardetail)
        {
            if (local_row.nT == 1 && local_row.nLv == _nLv)
            {
                return float.Parse(local_row.strContent.Split('_')[0]) / 3.6f;
            }
        }
        return 0.0f;
    }

    // The player's items into the record.
    private void Save_Weapon()
    {
        XML_DB.g_nRec_Item_Gun_G = g_scpt_PlayerAI.g_nItem_Gun;
        XML_DB.g_nRec_Item_Speed = g_scpt_PlayerAI.g_nItem_Speed;
        XML_DB.g_nRec_Item_Missile_SRAM_G = g_scpt_PlayerAI.g_nItem_Missile;
        XML_DB.g_nRec_Item_Mine = g_scpt_PlayerAI.g_nItem_Mine;
        XML_DB.g_nRec_Item_Missile_SRAM_S = g_scpt_PlayerAI.g_nItem_Missile_SRAM_S;
        XML_DB.g_nRec_Item_Missile_LRCM_G = g_scpt_PlayerAI.g_nItem_Missile_LRCM_G;
        XML_DB.g_nRec_Item_Missile_LRCM_S = g_scpt_PlayerAI.g_nItem_Missile_LRCM_S;
        XML_DB.g_nRec_Item_Missile_AMM_G = g_scpt_PlayerAI.g_nItem_Missile_AMM_G;
        XML_DB.g_nRec_Item_Missile_AMM_S = g_scpt_PlayerAI.g_nItem_Missile_AMM_S;
    }

    /// <summary>
    /// Reloads the scene of the current track, which rebuilds everything through Start and InitG.
    /// </summary>
    private void reStartGame()
    {
        Application.LoadLevel(XML_DB.g_lis_Scene[gDat_Battle.g_s_nSceneID].strLoadScene);
    }

    // Arrow keys steer left and right.
    private void Sim_Keyboard()
    {
        // Direction is reset each frame, so releasing the keys means straight ahead. If both arrow
        // keys are held, right wins because it is checked last.
        g_nPlayerMoveDir = 0;
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            g_nPlayerMoveDir = -1;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            g_nPlayerMoveDir = 1;
        }
    }

    // A touch on the left half of the screen steers left, on the right half right.
    private void AndroidControlling()
    {
        if (Input.touches.Length > 0)
        {
            // Only the first touch counts. The half-width uses integer division, so on a
            // 1081-pixel screen the split is at x = 540.
            g_nPlayerMoveDir = Input.touches[0].position.x < Screen.width / 2 ? -1 : 1;
        }
    }

    // The back key opens the pause menu and stops time.
    private void AndroidSpecKey()
    {
        // Opens the pause menu only while it is closed, so holding the key does not reopen it on
        // later frames.
        if (Input.GetKey(KeyCode.Escape) && !container3.enabled)
        {
            g_nPopUpMenuStage = 1;
            container3.setEnabled(true);
            Time.timeScale = 0.0f;
        }
    }

    // Keeps the CPU cars near the player: faster while the player leads, slower while last.
    private void Monitor_CPU_Car_Speed(int _nRank)
    {
        float local_fRate = 1.0f;
        if (_nRank == 1)
        {
            local_fRate = 1.05f;
        }
        if (_nRank == g_nTotalCar)
        {
            local_fRate = 0.95f;
        }
        for (int local_count = 1; local_count < g_nTotalCar; local_count++)
        {
            CarAI_CKIT local_car = gobjs_Car[local_count].GetComponent<CarAI_CKIT>();
            local_car.g_fMaxSpeed = g_scpt_PlayerAI.g_fMaxSpeed * local_fRate;
        }
    }

    // Net modes: the cars go once the peers are ready; the NetCoreWork stand-in has none to wait for.
    private void CountDown_Bluetooth()
    {
        // Net modes skip the countdown, which returns early for modes of 10 and above. On the
        // first loaded frame this releases every car, the camera and the traps at once.
        if (XML_DB.g_GV_GameMode >= 10 && g_nBattleStart == 0)
        {
            g_nBattleStart = 1;
            camfollow.g_b_RunAllow = true;
            CreateTraps.g_b_Allow = true;
            for (int car_count = 0; car_count < g_nTotalCar; car_count++)
            {
                gobjs_Car[car_count].GetComponent<CarAI_CKIT>().RunStart(1);
            }
        }
    }

    // Net modes: the result panel with the rank and the time once the player's race ends.
    private void Result_Mode_Multiplayer()
    {
        // Net-mode counterpart of Result_Mode. It runs once, because it opens container2 itself,
        // and shows the last rank and time recorded while running.
        if (XML_DB.g_GV_GameMode >= 10 && g_scpt_PlayerAI.g_bRun == false && !container2.enabled)
        {
            container1.setEnabled(false);
            container2.setEnabled(true);
            label6.label.text = g_nPlayer_Rank.ToString();
            label7.label.text = g_strPlayer_Time;
        }
    }

    private void XML_LOAD_LANG_INDIV(string _strType)
    {
        // Appends the rows of the table named LANG_ followed by the type, e.g. LANG_BTN, to the
        // shared language list.
        g_lis_Lang.AddRange(XML_DB.Load_Rows<iGUICode_World.clsLang>("LANG_" + _strType));
    }

    /// <summary>
    /// Looks up a text by element name and sequence in the loaded language rows. Result_Mode passes
    /// the game mode as the sequence, so each mode can have its own title.
    /// </summary>
    public string XML_Get_ITEM_Text(string _strName, int _nSeq)
    {
        return XML_DB.XML_Get_Lang_Text(g_lis_Lang, _strName, _nSeq);
    }

    // These need the 3D scene, the map, the meters, the opening show and the Facebook, store
    // and ad services, which are not written here.
    private void Editor_Input()
    {
    }

    private void Check_FB_Share()
    {
    }

    private void InitPlaySet()
    {
    }

    private void Arrow_Anim()
    {
    }

    private void ResultMenu_Anim_Capture()
    {
    }

    private void MapPos_update()
    {
    }

    private void MapPos_update_Multi()
    {
    }

    private void Meter_update()
    {
    }

    private void Opening_Show()
    {
    }

    private void Checking_FB_UserInfo()
    {
    }

    private void Multiplayer_Other_Pic_Pos_update()
    {
    }

    private void Check_IAB_Done()
    {
    }

    private void Check_IAP_IOS_Done()
    {
    }

    private void Check_Admob_Click()
    {
    }
}
