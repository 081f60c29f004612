/*
 * Drives two parts of the world menu: the daily reward popup and the car part detail screen, both
 * reading and writing shared static state on XML_DB for the car at index g_nCarSel. Daily_Reward
 * is a two-stage state machine in g_n_DailyReward_Stage. Stage 0 checks whether a day has passed
 * since the last claim, grants items scaled by a streak multiplier and an optional VIP rate,
 * saves, and opens container30. Stage 1 refreshes a countdown while that popup is open and drops
 * back to stage 0 once the day has passed. button88_ClickUp reopens the popup from the stored
 * amounts, while CarDetail_Select commits a part level, CarDetail_Display_FULL rebuilds the detail
 * labels and CarDetail_Sel_Reset rolls pending selections back to committed ones.
 */
using System;
using iGUI;
using UnityEngine;

public partial class iGUICode_World : MonoBehaviour
{
    ///-- World Daily Reward ----
    public void button88_ClickUp(iGUIButton caller)
    {
        // Refills the "today" labels from the amounts stored at the last grant, so reopening the
        // popup shows the same figures without granting anything again.
        XML_DB.SndEffect_Play(0);
        label141.label.text = "+" + XML_DB.g_n_daily_reward_speed.ToString();
        label142.label.text = "+" + XML_DB.g_n_daily_reward_mine.ToString();
        label143.label.text = "+" + XML_DB.g_n_daily_reward_missile.ToString();
        label144.label.text = "+" + XML_DB.g_n_daily_reward_gun.ToString();

        // Icon names are built from the car's loaded weapon indices; for example, a value of 2
        // loads "weap/weap_1_0_2", and the `as Texture` cast yields null if nothing is found.
        string str_img = "weap_1_0_" + XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Rocket_SRKM_Ground;
        image91.image = Resources.Load("weap/" + str_img) as Texture;
        str_img = "weap_3_0_" + XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Mine;
        image90.image = Resources.Load("weap/" + str_img) as Texture;

        // The popup is enabled and made non-passive after the blanket passive call, so it ends up
        // the interactive container.
        Set_All_Container_Passive(true);

        container30.setEnabled(true);
        container30.passive = false;

        // Preview of the next claim uses the streak plus one, capped at 10; with g_nRewardMultiply
        // 3 this gives 4, so speed, mine and missile show +20 and gun +200.
        int nMultiply = XML_DB.g_nRewardMultiply + 1;
        if (nMultiply > 10)
            nMultiply = 10;
        int nSpeed = 5 * nMultiply;
        label146.label.text = "+" + nSpeed.ToString();
        int nMine = 5 * nMultiply;
        label149.label.text = "+" + nMine.ToString();
        int nMissile = 5 * nMultiply;
        label148.label.text = "+" + nMissile.ToString();
        int nGun = 50 * nMultiply;
        label147.label.text = "+" + nGun.ToString();

        // Uses the VIP flag recorded at grant time instead of re-reading the clock, so the preview
        // follows the VIP state of the last claim.
        if (XML_DB.g_n_DailyRewardVIP_Get == 1)
        {
            label140.label.text = XML_Get_ITEM_Text("label140", 0) + " (VIP +" + XML_DB.g_n_VIP_Rate + "%)";
            // The rate is a percentage bonus: 20 gives 1.2, so 5 * 4 * 1.2 shows +24; the int cast
            // truncates, so 5 * 1 * 1.15 becomes 5.
            float fVIP_Rate = (XML_DB.g_n_VIP_Rate + 100) / 100f;
            nSpeed = (int)(5 * nMultiply * fVIP_Rate);
            label146.label.text = "+" + nSpeed.ToString();
            nMine = (int)(5 * nMultiply * fVIP_Rate);
            label149.label.text = "+" + nMine.ToString();
            nMissile = (int)(5 * nMultiply * fVIP_Rate);
            label148.label.text = "+" + nMissile.ToString();
            nGun = (int)(50 * nMultiply * fVIP_Rate);
            label147.label.text = "+" + nGun.ToString();
        }
    }
    /// <summary>
    /// Returns true after switching input to container17 when g_n_VIP_Finish is 0 and more than a
    /// day has passed since g_l_LastTimeVIP; Daily_Reward then abandons this grant attempt.
    /// </summary>
    bool VIP_Runs()
    {
        // Ticks / TicksPerSecond is whole seconds, the same unit stored in g_l_LastTimeVIP and
        // g_nLastTime_DailyReward; the day limits below are in seconds.
        long lCurrTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        // Both parts must hold, so any nonzero g_n_VIP_Finish means this check never interrupts
        // the reward.
        if (XML_DB.g_n_VIP_Finish == 0 &&  lCurrTime > XML_DB.g_l_LastTimeVIP + TimeSpan.SecondsPerDay)
        {
            Set_All_Container_Passive(true);
            container17.setEnabled(true);
            container17.passive = false;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Every call either tries a grant (stage 0) or refreshes the countdown (stage 1); the stage
    /// field persists between calls.
    /// </summary>
    void Daily_Reward()
    {
        // While language selection is pending or any of containers 17, 25, 19 or 7 is open,
        // nothing runs and the stage stays unchanged.
        if (XML_DB.g_b_req_lang_sel || container17.enabled || container25.enabled || container19.enabled || container7.enabled)
            return;

        if (g_n_DailyReward_Stage == 0)
        {
            // The stage is set to 1 before the time test, so if less than a day has passed the
            // check is not repeated; stage 1 later resets it when the day runs out.
            g_n_DailyReward_Stage = 1;
            long lCurrTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            if (lCurrTime > XML_DB.g_nLastTime_DailyReward + TimeSpan.SecondsPerDay)
            {
                // Resetting to stage 0 makes the grant retry on a later call; the guard above
                // keeps it waiting while container17 stays enabled.
                if(VIP_Runs())
                {
                    g_n_DailyReward_Stage = 0;
                    return;
                }
                if (XML_DB.g_b_newbie)
                    button155.setEnabled(false);
                print("multi " + XML_DB.g_nRewardMultiply);
                // The streak continues only if the claim falls within the second day: with the
                // last claim at T, a claim at T+30h raises the multiplier (max 10), while one at
                // T+50h resets it to 1.
                if (lCurrTime > XML_DB.g_nLastTime_DailyReward + TimeSpan.SecondsPerDay && lCurrTime < XML_DB.g_nLastTime_DailyReward + 2 * TimeSpan.SecondsPerDay)
                {
                    XML_DB.g_nRewardMultiply++;
                    if (XML_DB.g_nRewardMultiply > 10)
                        XML_DB.g_nRewardMultiply = 10;
                }
                else
                    XML_DB.g_nRewardMultiply = 1;
                // The new timestamp is what stage 1 counts down from and what the next claim is
                // measured against.
                XML_DB.g_nLastTime_DailyReward = lCurrTime;

                // Base amounts are 5 each for speed, mine and missile and 50 for gun, times the
                // multiplier; at the cap of 10 that is 50 and 500.
                int speed = 5 * XML_DB.g_nRewardMultiply;
                label141.label.text = "+" + speed.ToString();
                int mine = 5 * XML_DB.g_nRewardMultiply;
                label142.label.text = "+" + mine.ToString();
                int missile = 5 * XML_DB.g_nRewardMultiply;
                label143.label.text = "+" + missile.ToString();
                int gun = 50 * XML_DB.g_nRewardMultiply;
                label144.label.text = "+" + gun.ToString();
                // VIP counts as active when g_l_LastTimeVIP lies within the last day;
                // g_n_DailyRewardVIP_Get records the result for label140 and for button88_ClickUp.
                if (lCurrTime < XML_DB.g_l_LastTimeVIP + TimeSpan.SecondsPerDay)
                {
                    float fVIP_Rate = (XML_DB.g_n_VIP_Rate + 100) / 100f;
                    speed = (int)(5 * XML_DB.g_nRewardMultiply * fVIP_Rate);
                    label141.label.text = "+" + speed.ToString();
                    mine = (int)(5 * XML_DB.g_nRewardMultiply * fVIP_Rate);
                    label142.label.text = "+" + mine.ToString();
                    missile = (int)(5 * XML_DB.g_nRewardMultiply * fVIP_Rate);
                    label143.label.text = "+" + missile.ToString();
                    gun = (int)(50 * XML_DB.g_nRewardMultiply * fVIP_Rate);
                    label144.label.text = "+" + gun.ToString();
                    XML_DB.g_n_DailyRewardVIP_Get = 1;
                }
                else
                {
                    XML_DB.g_n_DailyRewardVIP_Get = 0;
                }
                if (XML_DB.g_n_DailyRewardVIP_Get == 1)
                {
                    label140.label.text = XML_Get_ITEM_Text("label140", 0) + " (VIP +" + XML_DB.g_n_VIP_Rate + "%)";
                }
                else
                    label140.label.text = XML_Get_ITEM_Text("label140", 0);

                string str_img = "weap_1_0_" + XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Rocket_SRKM_Ground;
                image91.image = Resources.Load("weap/" + str_img) as Texture;
                str_img = "weap_3_0_" + XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Mine;
                image90.image = Resources.Load("weap/" + str_img) as Texture;
                g_str_Menu_Cur = "11";

                // Stored so button88_ClickUp can show the same amounts when the popup is reopened.
                XML_DB.g_n_daily_reward_speed = speed;
                XML_DB.g_n_daily_reward_mine = mine;
                XML_DB.g_n_daily_reward_gun = gun;
                XML_DB.g_n_daily_reward_missile = missile;

                Set_All_Container_Passive(true);

                container30.setEnabled(true);
                container30.passive = false;

                // The items are added and saved right away, so the grant is kept even if the popup
                // is never closed normally.
                XML_DB.g_nRec_Item_Speed += speed;
                XML_DB.g_nRec_Item_Gun_G += gun;
                XML_DB.g_nRec_Item_Missile_SRAM_G += missile;
                XML_DB.g_nRec_Item_Mine += mine;
                XML_DB.Q_DataSave();

                // Same next-claim preview as button88_ClickUp, except the VIP test here uses the
                // live clock.
                int nMultiply = XML_DB.g_nRewardMultiply + 1;
                if (nMultiply > 10)
                    nMultiply = 10;
                speed = 5 * nMultiply;
                label146.label.text = "+" + speed.ToString();
                mine = 5 * nMultiply;
                label149.label.text = "+" + mine.ToString();
                missile = 5 * nMultiply;
                label148.label.text = "+" + missile.ToString();
                gun = 50 * nMultiply;
                label147.label.text = "+" + gun.ToString();
                if (lCurrTime < XML_DB.g_l_LastTimeVIP + TimeSpan.SecondsPerDay)
                {
                    float fVIP_Rate = (XML_DB.g_n_VIP_Rate + 100) / 100f;
                    speed = (int)(5 * nMultiply * fVIP_Rate);
                    label146.label.text = "+" + speed.ToString();
                    mine = (int)(5 * nMultiply * fVIP_Rate);
                    label149.label.text = "+" + mine.ToString();
                    missile = (int)(5 * nMultiply * fVIP_Rate);
                    label148.label.text = "+" + missile.ToString();
                    gun = (int)(50 * nMultiply * fVIP_Rate);
                    label147.label.text = "+" + gun.ToString();
                }
            }
        }
        else if (g_n_DailyReward_Stage == 1)
        {
            // Once a day has passed since the stored timestamp, the stage goes back to 0 so the
            // next call grants again, and an open popup switches to text index 2.
            long lCurrTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            if (lCurrTime > XML_DB.g_nLastTime_DailyReward + TimeSpan.SecondsPerDay)
            {
                g_n_DailyReward_Stage = 0;
                if (container30.enabled == true)
                    label145.label.text = XML_Get_ITEM_Text("label145", 2);
            }
            else
            {
                if (container30.enabled == true)
                {
                    // Seconds left until the next claim; 3725 gives h 1, r 125, m 2, s 5, shown as
                    // "1''2'5".
                    int accessSec = (int)(XML_DB.g_nLastTime_DailyReward + TimeSpan.SecondsPerDay - lCurrTime);
                    int h = accessSec / 3600;
                    int r = accessSec % 3600;
                    int m = r / 60;
                    int s = r % 60;
                    string str_dt = h.ToString() + "''" + m.ToString() + "'" + s.ToString();
                    label145.label.text = XML_Get_ITEM_Text("label145", 0) + str_dt + " " + XML_Get_ITEM_Text("label145", 1);
                }
            }
        }
    }



    //-- World CarDetail -------------
    void CarDetail_Select(int _type)
    {
        // Types 1 to 6 select engine, turbo, gears, wheels, brake and suspension; a pending level
        // nSel_ becomes the loaded level nL_ only when it does not exceed the matching nB_ value.
        // Any other type changes nothing.
        switch (_type)
        {
            case 1:
                if (XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Engine <= XML_DB.lis_CarData[XML_DB.g_nCarSel].nB_Engine)
                {
                    XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Engine = XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Engine;
                    XML_DB.Q_DataSave();
                }
                break;
            case 2:
                if (XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Turbo <= XML_DB.lis_CarData[XML_DB.g_nCarSel].nB_Turbo)
                {
                    XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Turbo = XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Turbo;
                    XML_DB.Q_DataSave();
                }
                break;
            case 3:
                if (XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Gears <= XML_DB.lis_CarData[XML_DB.g_nCarSel].nB_Gears)
                {
                    XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Gears = XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Gears;
                    XML_DB.Q_DataSave();
                }
                break;
            case 4:
                if (XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Wheels <= XML_DB.lis_CarData[XML_DB.g_nCarSel].nB_Wheels)
                {
                    XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Wheels = XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Wheels;
                    XML_DB.Q_DataSave();
                }
                break;
            case 5:
                if (XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Brake <= XML_DB.lis_CarData[XML_DB.g_nCarSel].nB_Brake)
                {
                    XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Brake = XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Brake;
                    XML_DB.Q_DataSave();
                }
                break;
            case 6:
                if (XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Susp <= XML_DB.lis_CarData[XML_DB.g_nCarSel].nB_Susp)
                {
                    XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Susp = XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Susp;
                    XML_DB.Q_DataSave();
                }
                break;
        }
        // The labels are rebuilt and button102 is disabled whether or not a level was committed.
        CarDetail_Display_FULL();
        button102.setEnabled(false);
    }
    /// <summary>
    /// For each part type, scans the whole g_lis_cardetail list for entries whose nT is the type
    /// and whose nLv is the committed level, splits strContent on '_' and formats its fields.
    /// Stored levels are shown plus one. Engine, turbo and gears go to label39; wheels, brake and
    /// suspension go to label5. If no entry matches, that section is left out.
    /// </summary>
    void CarDetail_Display_FULL()
    {
        string token = string.Empty;
        string content = string.Empty;
        string[] split;
        for (int i = 0; i < XML_DB.g_lis_cardetail.Count; i++)
        {
            //=Engine
            if (XML_DB.g_lis_cardetail[i].nT == 1 && XML_DB.g_lis_cardetail[i].nLv ==  XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Engine)
            {
                // The engine section assigns content instead of appending, so it starts the text
                // for label39, and if several entries match, the last one wins.
                token = XML_DB.g_lis_cardetail[i].strContent;
                split = token.Split('_');
                int nLevel = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Engine + 1;
                content = XML_Get_ITEM_Text("label6", 1) + " " + nLevel + "\n";
                content += " " + XML_Get_ITEM_Text("label6", 2) + " " + split[0] + " km/h\n";
                content += " " + XML_Get_ITEM_Text("label6", 3) + " " + split[1] + "\n";
                // Shown power is two-thirds of the third field with integer division: 300 gives
                // 200 and 100 gives 66. int.Parse throws if the field is not a number.
                int nPower = int.Parse(split[2]) * 2 / 3;
                content += " " + XML_Get_ITEM_Text("label6", 4) + " " + nPower.ToString() + "\n\n";
                // The summary label combines the engine's first field as top speed with the armor
                // value from g_lis_Car for the same index.
                label41.label.text = XML_Get_ITEM_Text("label41", 0) + "  " + split[0] + " km/h\n"
                    + XML_Get_ITEM_Text("label41", 1) + "  " + XML_DB.g_lis_Car[XML_DB.g_nCarSel].nArmor;
            }
        }

        for (int i = 0; i < XML_DB.g_lis_cardetail.Count; i++)
        {
            //-Turbo
            if (XML_DB.g_lis_cardetail[i].nT == 2 && XML_DB.g_lis_cardetail[i].nLv == XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Turbo)
            {
                token = XML_DB.g_lis_cardetail[i].strContent;
                split = token.Split('_');
                int nLevel = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Turbo + 1;
                content += XML_Get_ITEM_Text("label6", 5) + " " + nLevel + "\n";
                content += " " + XML_Get_ITEM_Text("label6", 6) + " " + split[0] + "%\n";
                content += " " + XML_Get_ITEM_Text("label6", 7) + " " + split[2] + "\n\n";
            }
        }

        //-gear
        for (int i = 0; i < XML_DB.g_lis_cardetail.Count; i++)
        {
            if (XML_DB.g_lis_cardetail[i].nT == 3 && XML_DB.g_lis_cardetail[i].nLv == XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Gears)
            {
                token = XML_DB.g_lis_cardetail[i].strContent;
                split = token.Split('_');
                int nLevel = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Gears + 1;
                content += XML_Get_ITEM_Text("label6", 9) + " " + nLevel + "\n";
                // A gear entry must have at least five '_'-separated fields, or indexing split[4]
                // throws.
                content += " " + XML_Get_ITEM_Text("label6", 10) + " " + split[0];
                content += " " + split[1];
                content += " " + split[2];
                content += " " + split[3];
                content += " " + split[4] + "\n\n";
            }
        }
        label39.label.text = content;
        for (int i = 0; i < XML_DB.g_lis_cardetail.Count; i++)
        {
            //-wheel
            if (XML_DB.g_lis_cardetail[i].nT == 4 && XML_DB.g_lis_cardetail[i].nLv == XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Wheels)
            {
                token = XML_DB.g_lis_cardetail[i].strContent;
                split = token.Split('_');
                int nLevel = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Wheels + 1;
                // Assigning here starts fresh text, which becomes the wheels, brake and suspension
                // block for label5.
                content = XML_Get_ITEM_Text("label6", 12) + " " + nLevel + "\n";
                content += " " + XML_Get_ITEM_Text("label6", 13) + " " + split[0] + "\n\n";
            }
        }
        for (int i = 0; i < XML_DB.g_lis_cardetail.Count; i++)
        {
            //=Brake
            if (XML_DB.g_lis_cardetail[i].nT == 5 && XML_DB.g_lis_cardetail[i].nLv == XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Brake)
            {
                token = XML_DB.g_lis_cardetail[i].strContent;
                split = token.Split('_');
                int nLevel = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Brake + 1;
                content += XML_Get_ITEM_Text("label6", 14) + " " + nLevel + "\n";
                content += " " + XML_Get_ITEM_Text("label6", 15) + " " + split[0] + "\n\n";
            }
        }
        for (int i = 0; i < XML_DB.g_lis_cardetail.Count; i++)
        {
            //-Suspension
            if (XML_DB.g_lis_cardetail[i].nT == 6 && XML_DB.g_lis_cardetail[i].nLv == XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Susp)
            {
                token = XML_DB.g_lis_cardetail[i].strContent;
                split = token.Split('_');
                int nLevel = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Susp + 1;
                content += XML_Get_ITEM_Text("label6", 16) + " " + nLevel + "\n";
                content += " " + XML_Get_ITEM_Text("label6", 17) + " " + split[0] + "\n";
                content += " " + XML_Get_ITEM_Text("label6", 18) + " " + split[1] + "\n";
                content += " " + XML_Get_ITEM_Text("label6", 19) + " " + split[2] + "\n\n";
            }
        }

        label5.label.text = content;
    }
    /// <summary>
    /// Discards uncommitted choices by copying each committed nL_ value back into its nSel_ field
    /// for the six parts and all weapon slots.
    /// </summary>
    void CarDetail_Sel_Reset()
    {
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Engine = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Engine;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Turbo = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Turbo;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Gears = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Gears;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Wheels = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Wheels;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Brake = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Brake;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nSel_Susp = XML_DB.lis_CarData[XML_DB.g_nCarSel].nL_Susp;

        // The gun and launcher are re-applied through Change_Car_Gun and Change_Car_MLauncher only
        // when the selection differs, so an unchanged weapon is not swapped again.
        if (XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Gun != XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Gun)
        {
            XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Gun = XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Gun;
            Change_Car_Gun(XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Gun);
        }

        if (XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Launcher != XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Launcher)
        {
            XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Launcher = XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Launcher;
            Change_Car_MLauncher(XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Launcher);
        }

        // Mines and rockets are plain value copies with no change call.
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Mine = XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Mine;
        //rocket
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Rocket_AntiM_Ground = XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Rocket_AntiM_Ground;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Rocket_AntiM_Sky = XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Rocket_AntiM_Sky;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Rocket_LRKM_Ground = XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Rocket_LRKM_Ground;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Rocket_LRKM_Sky = XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Rocket_LRKM_Sky;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Rocket_SRKM_Ground = XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Rocket_SRKM_Ground;
        XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_Sel_Rocket_SRKM_Sky = XML_DB.lis_CarData[XML_DB.g_nCarSel].nWD_L_Rocket_SRKM_Sky;
    }
}
