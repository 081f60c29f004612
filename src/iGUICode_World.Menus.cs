/*
 * Drives the World component's menu screens as a small state machine keyed by a string code. Click
 * handlers and Start only write g_str_Menu_Cur. Update calls Menu_OnOff every frame, which notices
 * a changed code, closes every container found by reflection and enables the set that code names.
 * Label and button text comes from language rows loaded in Start into g_lis_Lang and looked up
 * through XML_DB. VIP_Run, also called every frame, runs a 24-hour timer that a completed share
 * restarts, and keeps the VIP icon and countdown current.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using iGUI;

public partial class iGUICode_World : MonoBehaviour {

    public class clsRankData
    {
        public bool bUse;
        public int nID;
        public int nCarPicID;
        public string strName;
        public int nScore;
        public int nScenes;
        public int nCars;
        public int nAddCoins;
    }
	
    /// <summary>
    /// Each row of a LANG_ table becomes one of these through XML_DB.Load_Rows. XML_Get_ITEM_Text
    /// hands the whole list, with a name and a sequence number, to XML_DB.XML_Get_Lang_Text.
    /// </summary>
    public class clsLang
    {
        public string Name;
        public int SEQ;
        public string VAR;
        public float fDFS;
        public string sTEXT;
        
    };

    // iGUI elements, filled by iGUI.
    public iGUIContainer container1, container2, container3, container5, container6, container7, container9;
    public iGUIContainer container11, container12, container13, container14, container15, container17, container19;
    public iGUIContainer container20, container21, container25, container26, container27, container30, container37, container39;
    public iGUIButton button12, button13, button14, button29, button71, button83, button102, button112;
    public iGUIButton button138, button139, button155, button156;
    public iGUILabel label5, label39, label41, label46, label56, label126, label128, label140, label141, label142;
    public iGUILabel label143, label144, label145, label146, label147, label148, label149, label185, label301;
    public iGUILabel label305, label308, label309, label310;
    public iGUIImage image10, image90, image91, image320, image321, image322, image323, image324, image325, image343;
    public iGUIIntHorizontalSlider intHorizontalSlider1;

    /// <summary>
    /// Requested menu code, such as "1", "7.2" or "8.1.3". Handlers only write it. Menu_OnOff
    /// applies it on a later frame, so a handler that also enables containers itself sees that work
    /// redone when the code is applied.
    /// </summary>
    public string g_str_Menu_Cur = "";
    /// <summary>
    /// Last code Menu_OnOff applied. Because it starts as "", the "1" set in Start differs from it
    /// and is applied on the first Update.
    /// </summary>
    public string g_str_Menu_Pre = "";
    public int g_n_DailyReward_Stage = 0;
    public string g_str_last_page;
    public bool g_b_Disable_Admob = false;
    /// <summary>
    /// Set to 2 by button144 and button145 when the last interstitial time stored in XML_DB is
    /// under 30 seconds old.
    /// </summary>
    public int g_n_InterAdv_Stage = 0;
    public int g_n_InterAdType = 0;
    /// <summary>
    /// 1 while a share was started from button156, 0 after button157 closes the panel. VIP_Run only
    /// credits a finished story post while this is 1.
    /// </summary>
    public int g_n_FBShareType = 0;
    /// <summary>
    /// Filled once in Start from the public button fields, so only those get their padding scaled.
    /// </summary>
    public List<iGUIButton> g_lis_igui_btn;
    /// <summary>
    /// Designed position and size of container39, read in Start before any menu moves it.
    /// </summary>
    public Rect rectContainer39;
    /// <summary>
    /// Rows from both language tables, in load order: the BTN rows first, then the LBL rows.
    /// </summary>
    public List<clsLang> g_lis_Lang = new List<clsLang>();

    void Start()
    {
        // The XML database is loaded once per run. A scene that starts after it is already loaded
        // skips the reload.
        if (!XML_DB.g_bLoad_Done)
        {
            XML_DB.Q_DataLoad();
        }
        // Each call appends a table named "LANG_" plus the type, for example "LANG_BTN". A second
        // call with the same type would add the rows again.
        XML_LOAD_LANG_INDIV("BTN");
        XML_LOAD_LANG_INDIV("LBL");
        // Menu "3" slides container39 back to this place.
        rectContainer39 = container39.positionAndSize;
        // Must come before MenuButton_AdjPadding, which walks this list.
        g_lis_igui_btn = Get_Elements<iGUIButton>();
        MenuButton_AdjPadding();
        CarDetail_Sel_Reset();
        CarDetail_Display_FULL();
        // Every panel starts closed, then the main menu opens.
        CloseAll_Containers();
        // Menu_OnOff will close everything again and then enable container2 for code "1".
        g_str_Menu_Cur = "1";
    }

    /// <summary>
    /// Order per frame: apply any menu change first, then the daily reward, then refresh the VIP
    /// timer and labels.
    /// </summary>
    void Update()
    {
        Menu_OnOff();
        Daily_Reward();
        VIP_Run();
    }

    /// <summary>
    /// Applies g_str_Menu_Cur once per change. It first makes every container non-passive and
    /// disabled, then enables only the elements the code names. A code with no case, such as "6",
    /// leaves every container closed.
    /// </summary>
    private void Menu_OnOff()
    {
        // While container19 is shown, code changes wait. They are applied on the first frame after
        // it is disabled.
        if (container19.enabled == true)
        {
            return;
        }
        // The switch waits until every touch and the left mouse button are released, so a panel
        // does not open under a finger still pressing.
        if (Input.touches.Length > 0 || Input.GetMouseButton(0))
        {
            return;
        }
        // Returning when nothing changed keeps this from rebuilding the screen every frame.
        if (g_str_Menu_Cur != g_str_Menu_Pre)
        {
            g_str_Menu_Pre = g_str_Menu_Cur;
        }
        else
        {
            return;
        }

        // Passive is cleared before the switch, so each case only needs to set passive on the
        // containers it wants passive.
        Set_All_Container_Passive(false);
        CloseAll_Containers();
		
        // In several cases container2 or another base panel stays enabled but passive, and a
        // second container opens over it with passive false.
        switch (g_str_Menu_Cur)
        {
            case "0":
                container1.setEnabled(true);
                container2.setEnabled(true);
                break;

            case "1":
                container2.passive = false;
                container2.setEnabled(true);
                break;

            case "2":
                container26.setEnabled(true);
                container26.passive = false;
                container2.passive = true;
                container2.setEnabled(true);
                break;

            // image294_Click has already placed container39 below the screen at opacity 0. Over
            // 0.5 seconds it moves back to rectContainer39 and fades to 1.
            case "3":
                container39.setEnabled(true);
                container39.passive = false;
                container2.passive = false;
                container2.setEnabled(true);
                container39.moveTo(rectContainer39, 0.5f);
                container39.fadeTo(1.0f, 0.5f);
                break;

            // Reverse of "3": container39 slides to Screen.height and fades to 0 over 0.5 seconds.
            // It stays enabled until the next code change closes it.
            case "3.0":
                container39.setEnabled(true);
                container39.passive = false;
                container2.passive = false;
                container2.setEnabled(true);
                container39.positionTo(new Vector2(0, Screen.height), 0.5f);
                container39.fadeTo(0.0f, 0.5f);
                break;


            case "4":
                container7.setEnabled(true);
                container7.passive = false;

                // Chooses the flag image for the current language code. A code not listed here
                // leaves image343 showing whatever texture it had before.
                switch (XML_DB.g_str_Lang)
                {
                    case "ENG":
                        image343.image = Resources.Load("flags/option_03") as Texture;
                        break;
                    case "RUS":
                        image343.image = Resources.Load("flags/option_04") as Texture;
                        break;
                    case "IND":
                        image343.image = Resources.Load("flags/option_05") as Texture;
                        break;
                    case "BIG5":
                        image343.image = Resources.Load("flags/option_06") as Texture;
                        break;
                    case "GB":
                        image343.image = Resources.Load("flags/option_07") as Texture;
                        break;
                    case "SPA":
                        image343.image = Resources.Load("flags/option_09") as Texture;
                        break;
                    case "KOR":
                        image343.image = Resources.Load("flags/option_10") as Texture;
                        break;
                    case "JAP":
                        image343.image = Resources.Load("flags/option_08") as Texture;
                        break;
                    case "TUR":
                        image343.image = Resources.Load("flags/option_13") as Texture;
                        break;
                    case "FRE":
                        image343.image = Resources.Load("flags/option_11") as Texture;
                        break;
                    case "GER":
                        image343.image = Resources.Load("flags/option_14") as Texture;
                        break;
                    case "NOR":
                        image343.image = Resources.Load("flags/option_12") as Texture;
                        break;
                }
                break;

            case "5":
                container20.setEnabled(true);
                container20.passive = false;
                break;

            // All four codes give the same view of container6: the set from button112 to image325
            // is shown and the set from label301 to image322 is hidden. Case "8" shows the
            // opposite set.
            case "7":
            case "7.1":
            case "7.2":
            case "7.3":
                container6.setEnabled(true);
                label301.setEnabled(false);
                button12.setEnabled(false);
                button13.setEnabled(false);
                button14.setEnabled(false);
                image320.setEnabled(false);
                image321.setEnabled(false);
                image322.setEnabled(false);

                button112.setEnabled(true);
                button138.setEnabled(true);
                button139.setEnabled(true);
                image323.setEnabled(true);
                image324.setEnabled(true);
                image325.setEnabled(true);

                break;

            // Sub-codes of 7.x and 8.x that end in .1 or .5 only show container19. That holds
            // further code changes until container19 closes.
            case "7.1.1":
            case "7.2.1":
            case "7.3.1":
                container19.setEnabled(true);
                break;

            case "8":
                container6.setEnabled(true);

                button112.setEnabled(false);
                button138.setEnabled(false);
                button139.setEnabled(false);
                image323.setEnabled(false);
                image324.setEnabled(false);
                image325.setEnabled(false);

                label301.setEnabled(true);
                button12.setEnabled(true);
                button13.setEnabled(true);
                button14.setEnabled(true);
                image320.setEnabled(true);
                image321.setEnabled(true);
                image322.setEnabled(true);

                break;

            // Calls Scene_Action twice with the same object value and two different action values
            // from XML_DB, as button144 and button145 do.
            case "8.1":
                container11.setEnabled(true);
                container12.setEnabled(true);
                Scene_Action(XML_DB.g_lis_BaseValue_S[79].sValue,
                              XML_DB.g_lis_BaseValue_S[80].sValue);

                Scene_Action(XML_DB.g_lis_BaseValue_S[79].sValue,
                             XML_DB.g_lis_BaseValue_S[81].sValue);
                break;

            case "8.2":
                container11.setEnabled(true);
                container13.setEnabled(true);
                break;


            case "8.3":
                container11.setEnabled(true);
                container14.setEnabled(true);
                break;
            case "8.1.3":
            case "8.2.3":
            case "8.3.3":
                container7.setEnabled(true);
                button29.setEnabled(true);
                break;

            case "8.1.5":
            case "8.2.5":
            case "8.3.5":
                container19.setEnabled(true);
                break;

            case "9":
                container15.setEnabled(true);
                break;

            // "9.1", "10.1" and "14" open the same container27 overlay, with label128 hidden and
            // label126 and button71 retitled. They differ only in which panel stays passive behind
            // it: container15, container9 or container2.
            case "9.1":
                container15.setEnabled(true);
                container15.passive = true;
                container27.passive = false;
                container27.setEnabled(true);
                label128.setEnabled(false);
                label126.label.text = XML_Get_ITEM_Text("label126", 0);
                button71.label.text = XML_Get_ITEM_Text("button71", 0);
                button71.setEnabled(true);
                break;

            case "9.2":
                container15.setEnabled(true);
                container15.passive = true;
                container19.passive = false;
                container19.setEnabled(true);
                break;

            case "10":
                container9.setEnabled(true);
                break;

            case "10.1":
                container9.passive = true;
                container9.setEnabled(true);
                container27.passive = false;
                container27.setEnabled(true);
                label128.setEnabled(false);
                label126.label.text = XML_Get_ITEM_Text("label126", 0);
                button71.label.text = XML_Get_ITEM_Text("button71", 0);
                button71.setEnabled(true);
                break;

            case "10.2":
                container9.passive = true;
                container9.setEnabled(true);
                container19.passive = false;
                container19.setEnabled(true);
                break;


            case "11":
                container30.setEnabled(true);
                break;

            // Codes "12" and "13" also slide container39 off the bottom and fade it out while
            // their own panel opens.
            case "12":

				container3.setEnabled(true);
				container39.setEnabled(true);
                container39.passive = false;
				container39.positionTo(new Vector2(0, Screen.height), 0.5f);
				container39.fadeTo(0.0f, 0.5f);
               break;

            case "13":
                container39.setEnabled(true);
                container39.passive = false;
                container5.setEnabled(true);
                container39.positionTo(new Vector2(0, Screen.height), 0.5f);
                container39.fadeTo(0.0f, 0.5f);
                break;

            case "14":
                container2.passive = true;
                container2.setEnabled(true);
                container27.passive = false;
                container27.setEnabled(true);
                label128.setEnabled(false);
                label126.label.text = XML_Get_ITEM_Text("label126", 0);
                button71.label.text = XML_Get_ITEM_Text("button71", 0);
                button71.setEnabled(true);
                break;

            case "14.1":
                container2.passive = true;
                container2.setEnabled(true);
                container19.passive = false;
                container19.setEnabled(true);
                break;

            case "15":
                Select_Flag_Lange_pic(XML_DB.g_str_Lang);
                container25.setEnabled(true);
                break;

            case "16":
                container2.passive = true;
                container21.setEnabled(true);
                break;

            case "17":
                container2.setEnabled(true);
                container2.passive = true;
                Select_Flag_Lange_pic(XML_DB.g_str_Lang);
                container25.setEnabled(true);
                container25.passive = false;
                break;

            // Hides the ad banner through welvitra_adv_work when this panel opens. Nothing in this
            // file shows it again.
            case "18":
                container37.setEnabled(true);
                container2.passive = true;
                welvitra_adv_work.Act_Hide_Banner();
                label185.label.text = XML_Get_ITEM_Text("label185", 0);
                break;

            case "19":
                container17.setEnabled(true);
                container2.passive = true;
                break;
                

        }
    }

    // name is the same as in your GUI code

    public void image293_Click(iGUIImage caller)
    {

        // Sound 0 is the click effect used by most handlers here. The menu change itself happens
        // on the next Update.
        XML_DB.SndEffect_Play(0);
        g_str_Menu_Cur = "2";

    }

    public void image294_Click(iGUIImage caller)
    {

        XML_DB.SndEffect_Play(0);
        if (g_str_Menu_Cur == "1")
        {
            // Puts container39 at 1.2 times the screen height with opacity 0, so that code "3" can
            // slide it up into place. From any menu other than "1" it is sent away with "3.0"
            // instead.
            container39.setPosition(new Vector2(0, Screen.height * 1.2f));
            container39.setOpacity(0);
            g_str_Menu_Cur = "3";

        }
        else
        {
            g_str_Menu_Cur = "3.0";
        }
    }

    public void image295_Click(iGUIImage caller)
    {

        XML_DB.SndEffect_Play(0);
        g_str_Menu_Cur = "4";
		

        // Remembers a page value stored in XML_DB at base-value index 129.
        g_str_last_page = XML_DB.g_lis_BaseValue_S[129].sValue;

        setup_message_update();
    }

    public void image296_Click(iGUIImage caller)
    {
        XML_DB.SndEffect_Play(0);
        label56.label.text = XML_DB.g_Rec_Name;

        Update_RankShow_Total_Daily_Remain_Text();
        int nMoney = XML_DB.g_obs_nMoney;

        int AdvClick = XML_DB.g_obs_Now_nAdvClick;
        int FBShare = XML_DB.g_obs_Now_nFBShare;
        String strAdvClick = XML_Get_ITEM_Text("LB_T_18", 5) + AdvClick;
        String strFBShare = XML_Get_ITEM_Text("LB_T_18", 4) + FBShare;
        // "c0" formats as currency with no decimals in the current culture. For example, 1500
        // becomes "$1,500" under en-US.
        String strTotalMoney = XML_Get_ITEM_Text("LB_T_18", 6) + nMoney.ToString("c0");
        String strTitle = XML_Get_ITEM_Text("LB_T_46", 1);
        // Lines in order: title, total money, ad clicks, shares, and the title again.
        label46.label.text = strTitle + "\n" + strTotalMoney + "\n" + strAdvClick + "\n" + strFBShare + "\n" + strTitle;


        RankSelType_2_DropDownList();

        DropDownList_TriggerAction();

        // Opens the ranking panel at once. Code "5" then rebuilds the same state on the next
        // Update.
        container2.setEnabled(false);
        container20.setEnabled(true);
		
        g_str_Menu_Cur = "5";
    }

    /// <summary>
    /// Opens container6 and the scene, sets up button83 for interstitial ads, syncs the slider, and
    /// requests code "7". button145 does the same but requests "8".
    /// </summary>
    public void button144_ClickUp(iGUIButton caller)
    {

        XML_DB.SndEffect_Play(0);

        container2.setEnabled(false);
        container6.setEnabled(true);

        Scene_Action(XML_DB.g_lis_BaseValue_S[79].sValue,
                     XML_DB.g_lis_BaseValue_S[80].sValue);


        Scene_Action(XML_DB.g_lis_BaseValue_S[79].sValue,
                     XML_DB.g_lis_BaseValue_S[81].sValue);

        // Local time in whole seconds, the same unit as XML_DB.g_l_interstitalAdv.
        long lCurrTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        if (g_b_Disable_Admob == false)
        {
            if (welvitra_adv_work.g_n_InterReceive == 1)
            {
                button83.label.text = XML_Get_ITEM_Text("button83", 0);
                button83.setEnabled(true);
            }
            else
            {
                // For example, now 1000 and last ad 980 gives 20, which is under 30, so the stage
                // becomes 2. button83 is enabled in both branches. Only the received case also
                // retitles it.
                if (lCurrTime - XML_DB.g_l_interstitalAdv < 30)
                {
                    this.g_n_InterAdv_Stage = 2;
                }

                button83.setEnabled(true);
            }
        }

        // The slider is one higher than the stored track index, so track 0 shows as 1.
        // setValueSilent updates it without raising a change event.
        intHorizontalSlider1.setValueSilent(XML_DB.g_nTrackSel + 1);
        g_str_Menu_Cur = "7";


    }


    public void button145_ClickUp(iGUIButton caller)
    {

        XML_DB.SndEffect_Play(0);

        container2.setEnabled(false);
        container6.setEnabled(true);
        Scene_Action(XML_DB.g_lis_BaseValue_S[79].sValue,
                     XML_DB.g_lis_BaseValue_S[80].sValue);

        Scene_Action(XML_DB.g_lis_BaseValue_S[79].sValue,
                     XML_DB.g_lis_BaseValue_S[81].sValue);

        long lCurrTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        if (g_b_Disable_Admob == false)
        {
            if (welvitra_adv_work.g_n_InterReceive == 1)
            {
                button83.label.text = XML_Get_ITEM_Text("button83", 0);
                button83.setEnabled(true);
            }
            else
            {
                if (lCurrTime - XML_DB.g_l_interstitalAdv < 30)
                {
                    this.g_n_InterAdv_Stage = 2;
                }

                button83.setEnabled(true);
            }
        }

        intHorizontalSlider1.setValueSilent(XML_DB.g_nTrackSel + 1);
        g_str_Menu_Cur = "8";

    }


    /// <summary>
    /// Opens a fixed web address in the system browser.
    /// </summary>
    public void button147_ClickUp(iGUIButton caller)
    {
        Application.OpenURL("http://www.gamestudio.example");
    }

    /// <summary>
    /// Opens a store page for the platform id: 0 Android, 2 iOS, 4 Amazon. Any other id opens
    /// nothing. button149, button150, button155, image299 and image300 use the same switch.
    /// </summary>
    public void button148_ClickUp(iGUIButton caller)
    {
        switch (XML_DB.g_nSel_PlatformID)
        {
            case 0: // Android
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.wellador.armoredcar2");
                break;
            case 2: // IOS
                Application.OpenURL("https://itunes.apple.com/us/app/armored-car-2/id989685551?l=zh&ls=1&mt=8");
                break;
            case 4: // Amazon
                Application.OpenURL("https://www.amazon.com/WellaDor-Limited-Armored-Car-2/dp/B00WPW0IF8?ie=UTF8&redirect=true");
                break;
        }
    }

    public void button149_ClickUp(iGUIButton caller)
    {
        switch (XML_DB.g_nSel_PlatformID)
        {
            case 0: // Android
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.wellador.wwt2");
                break;
            case 2: // IOS
                Application.OpenURL("https://itunes.apple.com/us/app/war-world-tank-2/id982822729?l=zh&ls=1&mt=8");
                break;
            case 4: // Amazon
                Application.OpenURL("https://www.amazon.com/WellaDor-Limited-War-World-Tank/dp/B00VOT1C7Q?ie=UTF8&redirect=true");
                break;
        }
    }


    /// <summary>
    /// Plays sound 0 and then sound 1, marks the interstitial type as 1, and opens the container27
    /// overlay over the main menu through code "14".
    /// </summary>
    public void button146_ClickUp(iGUIButton caller)
    {

        XML_DB.SndEffect_Play(0);
        g_n_InterAdType = 1;
        XML_DB.SndEffect_Play(1);
        g_str_Menu_Cur = "14";
    }

    private void Check_Adco_Click()
    {
    }

    public void button150_ClickUp(iGUIButton caller)
    {

        switch (XML_DB.g_nSel_PlatformID)
        {
            case 0: // Android
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.wellador.armoredcarhd");
                break;
            case 2: // IOS
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.wellador.armoredcarhd ");
                break;
            case 4: // Amazon
                Application.OpenURL("http://www.amazon.com/gp/product/B00JIKF6HA");
                break;
        }
    }

    public void button151_ClickUp(iGUIButton caller)
    {
        welvitra_fb_work.Act_Send_App_Request();
    }

    public void image299_Click(iGUIImage caller)
    {
        switch (XML_DB.g_nSel_PlatformID)
        {
            case 0: // Android
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.wellador.wwt2");
                break;
            case 2: // IOS
                Application.OpenURL("https://itunes.apple.com/us/app/war-world-tank-2/id982822729?l=zh&ls=1&mt=8");
                break;
            case 4: // Amazon
                Application.OpenURL("https://www.amazon.com/WellaDor-Limited-War-World-Tank/dp/B00VOT1C7Q?ie=UTF8&redirect=true");
                break;
        }
    }

    public void image300_Click(iGUIImage caller)
    {
        switch (XML_DB.g_nSel_PlatformID)
        {
            case 0: // Android
                Application.OpenURL("https://play.google.com/store/apps/developer?id=WellaDor+Limited");                
                break;
            case 2: // IOS
                Application.OpenURL("https://itunes.apple.com/us/developer/wellador-limited/id463954668");
                break;
            case 4: // Amazon
                Application.OpenURL("https://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=WellaDor%20Limited&node=2350149011");
                break;
        }
    }

    /// <summary>
    /// Starts an in-app purchase of a fixed product id through welvitra_iap_work.
    /// </summary>
    public void image301_Click(iGUIImage caller)
    {
        XML_DB.SndEffect_Play(1);
        welvitra_iap_work.Act_Purchase("com.wellador.armoredcarhd.icdailysale");
    }

    /// <summary>
    /// image302, image303 and image304 open the same overlay from different base panels: codes
    /// "14", "10.1" and "9.1".
    /// </summary>
    public void image302_Click(iGUIImage caller)
    {
        g_n_InterAdType = 1;
        XML_DB.SndEffect_Play(1);
        g_str_Menu_Cur = "14";
    }

    public void image303_Click(iGUIImage caller)
    {
        g_n_InterAdType = 1;
        XML_DB.SndEffect_Play(1);
        g_str_Menu_Cur = "10.1";
    }

    public void image304_Click(iGUIImage caller)
    {
        g_n_InterAdType = 1;
        XML_DB.SndEffect_Play(1);
        g_str_Menu_Cur = "9.1";
    }


    private void Check_DailySale_Click()
    {
    }

    /// <summary>
    /// Scales the padding of every collected button in place by screen height over 540. For
    /// example, at 1080 pixels the factor is 2 and 10 becomes 20. At 720 pixels the factor is 1.333
    /// and 10 becomes 13 after truncation. Each call multiplies again, so it must run only once, as
    /// Start does.
    /// </summary>
    private void MenuButton_AdjPadding()
    {
        float fPercentH = Screen.height / 540.0f;

        for (int i = 0; i < g_lis_igui_btn.Count; i++)
        {
            g_lis_igui_btn[i].style.padding.top = (int)(g_lis_igui_btn[i].style.padding.top * fPercentH);
            g_lis_igui_btn[i].style.padding.bottom = (int)(g_lis_igui_btn[i].style.padding.bottom * fPercentH);
            g_lis_igui_btn[i].style.padding.left = (int)(g_lis_igui_btn[i].style.padding.left * fPercentH);
            g_lis_igui_btn[i].style.padding.right = (int)(g_lis_igui_btn[i].style.padding.right * fPercentH);
        }
    }

    /// <summary>
    /// image343 shows the current flag, and it and image344 both open the language panel with code
    /// "15".
    /// </summary>
    public void image343_Click(iGUIImage caller)
    {
        XML_DB.SndEffect_Play(0);
        g_str_Menu_Cur = "15";
    }

    public void image344_Click(iGUIImage caller)
    {
        XML_DB.SndEffect_Play(0);
        g_str_Menu_Cur = "15";
    }

    public void image16_Click(iGUIImage caller)
    {
        XML_DB.SndEffect_Play(0);
        g_str_Menu_Cur = "18";
    }

    public void button155_ClickUp(iGUIButton caller)
    {
        XML_DB.SndEffect_Play(0);
        switch (XML_DB.g_nSel_PlatformID)
        {
            case 0: // Android
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.wellador.armoredcarhd");  
                break;
            case 2: // IOS
                Application.OpenURL("https://itunes.apple.com/us/app/armored-car-hd-racing-game/id857594945?mt=8");
                break;
            case 4: // Amazon
                Application.OpenURL("https://www.amazon.com/gp/product/B00JIKF6HA");
                break;
        }
    }
	
	/// <summary>
	/// Opens the VIP panel, container17, with code "19". VIP_Run fills its countdown while it is
	/// enabled.
	/// </summary>
	public void image10_Click (iGUIImage caller)
	{
		XML_DB.SndEffect_Play(0);
        g_str_Menu_Cur = "19";
    }

    /// <summary>
    /// Marks the share as VIP-related before sending it. VIP_Run then waits for
    /// welvitra_fb_work.g_n_storypost to reach 1.
    /// </summary>
    public void button156_ClickUp(iGUIButton caller)
    {
        XML_DB.SndEffect_Play(0);
        g_n_FBShareType = 1;
        
        welvitra_fb_work.ShareMessage(XML_DB.g_nSel_PlatformID);
    }

    /// <summary>
    /// Closes the VIP panel. When it came from code "19", returning to "1" lets Menu_OnOff close
    /// it. Otherwise it is closed here directly and g_str_Menu_Cur is left unchanged.
    /// </summary>
    public void button157_ClickUp(iGUIButton caller)
    {
        XML_DB.SndEffect_Play(0);
        g_n_FBShareType = 0;
        if( g_str_Menu_Cur == "19")
		   g_str_Menu_Cur = "1";
        else
        {
            Set_All_Container_Passive(false);
            container17.setEnabled(false);
        }

        // A finish flag of 0 becomes -1 once this panel is closed. Other values are left as they
        // are.
        if (XML_DB.g_n_VIP_Finish == 0)
        {
            XML_DB.g_n_VIP_Finish = -1;
        }
    }

    /// <summary>
    /// Runs every frame to refresh the VIP labels and icon. It also credits a finished story post
    /// by restarting the 24-hour window.
    /// </summary>
    private void VIP_Run()
    {
        // Dividing DateTime ticks by TicksPerSecond gives whole seconds, the same
        // unit as g_l_LastTimeVIP. Local time is used, so a change to the device clock moves the
        // unlock time.
        long lCurrTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
		
        label308.label.text = "+" + XML_DB.g_n_VIP_Rate;
		label309.label.text = "+" + XML_DB.g_n_VIP_Rate;
		
        // offline version label and button default setting
        if (lCurrTime > (XML_DB.g_l_LastTimeVIP + TimeSpan.SecondsPerDay))
        {
            if (container17.enabled == true)
            {
                label310.setEnabled(false);
                button156.setEnabled(true);
            }

            label305.label.text = XML_Get_ITEM_Text("label305", 0);
            image10.image = Resources.Load("main/icon_vip_0") as Texture;

        }else{
			
            image10.image = Resources.Load("main/icon_vip_1") as Texture;
            if (container17.enabled == true)
            {
                label310.setEnabled(true);
        	    // Remaining seconds in the window. For example, 3725 gives hh 1, over 125, mm 2
        	    // and ss 5.
        	    int accessSec=(int)(XML_DB.g_l_LastTimeVIP+TimeSpan.SecondsPerDay - lCurrTime);
			    int hh=accessSec/3600;
			    int over=accessSec%3600;
			    int mm=over/60;
			    int ss=over%60;
									
			    label305.label.text = XML_Get_ITEM_Text("label305", 1);
			    // With the example above, this builds "1''2'5": hours, then minutes, then seconds.
			    String strTime = hh.ToString() + "''"+mm.ToString()+"'"+ss.ToString();
			    label310.label.text = XML_Get_ITEM_Text("label310", 0) + " " + strTime;
                button156.setEnabled(false);
            }
        }

        
        // Setting storypost to 2 makes this run once per post. Saving the new time starts a fresh
        // 24-hour wait and disables button156 on later frames.
        if (welvitra_fb_work.g_n_storypost == 1 && g_n_FBShareType == 1)
        {
            welvitra_fb_work.g_n_storypost = 2;
            XML_DB.g_l_LastTimeVIP = lCurrTime;
            XML_DB.Q_DataSave();
        }
    }

    // Applies the pending part selections.
    public void button102_ClickUp(iGUIButton caller)
    {
        XML_DB.SndEffect_Play(0);
        // Applies the selection for part types 1 through 6 inclusive.
        for (int local_type = 1; local_type <= 6; local_type++)
        {
            CarDetail_Select(local_type);
        }
    }

    // Every element of type T that the World holds.
    private List<T> Get_Elements<T>() where T : iGUIElement
    {
        // Reads public fields through reflection on every call. Menu_OnOff calls this twice per
        // menu change.
        List<T> local_lis = new List<T>();
        // GetFields() returns only public fields of the runtime type, in an order the runtime does
        // not fix. A private element field would be skipped.
        foreach (System.Reflection.FieldInfo local_field in GetType().GetFields())
        {
            // "is" is false for null, so fields still unassigned are left out. Lists such as
            // g_lis_igui_btn are not T and are ignored as well.
            if (local_field.GetValue(this) is T)
                local_lis.Add((T)local_field.GetValue(this));
        }
        return local_lis;
    }

    /// <summary>
    /// Applies one passive value to every public container. Menu_OnOff and button157 pass false to
    /// clear any overlay layering.
    /// </summary>
    private void Set_All_Container_Passive(bool _bPassive)
    {
        foreach (iGUIContainer local_container in Get_Elements<iGUIContainer>())
        {
            local_container.passive = _bPassive;
        }
    }

    /// <summary>
    /// Disables every public container, including container19, which Menu_OnOff checks to hold code
    /// changes.
    /// </summary>
    private void CloseAll_Containers()
    {
        foreach (iGUIContainer local_container in Get_Elements<iGUIContainer>())
        {
            local_container.setEnabled(false);
        }
    }

    /// <summary>
    /// Appends rather than replaces, so the BTN rows are followed by the LBL rows in g_lis_Lang.
    /// </summary>
    private void XML_LOAD_LANG_INDIV(string _strType)
    {
        g_lis_Lang.AddRange(XML_DB.Load_Rows<clsLang>("LANG_" + _strType));
    }

    /// <summary>
    /// All lookups go through XML_DB using g_lis_Lang, so text loaded by Start is only available
    /// after Start has run.
    /// </summary>
    public string XML_Get_ITEM_Text(string _strName, int _nSeq)
    {
        return XML_DB.XML_Get_Lang_Text(g_lis_Lang, _strName, _nSeq);
    }

    // These act on the 3D scene and its models, or on elements the World does not hold here.
    private void Scene_Action(string _strObj, string _strAction)
    {
    }

    private void Change_Car_Gun(int _nGun)
    {
    }

    private void Change_Car_MLauncher(int _nLauncher)
    {
    }

    private void setup_message_update()
    {
    }

    private void Update_RankShow_Total_Daily_Remain_Text()
    {
    }

    private void RankSelType_2_DropDownList()
    {
    }

    private void DropDownList_TriggerAction()
    {
    }

    private void Select_Flag_Lange_pic(string _strLang)
    {
    }

}
