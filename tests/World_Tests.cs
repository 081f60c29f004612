/*
 * Runs the World menu level through Host and checks the iGUICode_World panels, labels and the
 * saved player. Tests cover the VIP panel, the daily reward streak, the menu handlers, store
 * links, purchases and car parts. Each test writes a save with Save where needed, runs World for a
 * few frames or handler calls, then reads the widgets or Reloads the save. NOW is the current time
 * in seconds, matched against the second-based reward and VIP fields. Printed output in g_out
 * stands for the outside services.
 */
using System.IO;
using System.Threading;
using iGUI;
using UnityEngine;
using Xunit;

public class World_Tests : Game_Test
{
    iGUICode_World World { get { return (iGUICode_World)Host.g_code; } }

    // Today's reward claimed and the VIP panel dismissed: the World opens on the main menu.
    void Save_Claimed_Today()
    {
        // Both fields are set so neither the VIP panel nor the reward panel opens, leaving the
        // main menu in front for the menu tests.
        Save(() => { XML_DB.g_nLastTime_DailyReward = NOW; XML_DB.g_n_VIP_Finish = -1; });
    }

    [Fact]
    public void World_opens_the_VIP_panel_then_the_first_daily_reward_for_a_new_player()
    {
        // No Save call here, so the World opens for the player the test begins with. The VIP panel
        // shows first, and the reward panel waits until button157 closes it.
        Host.Run("World", "2");

        Assert.True(World.container17.enabled);
        Assert.False(World.container30.enabled);
        Assert.Equal("main/icon_vip_0", World.image10.image.name);
        Assert.Equal("+20", World.label308.label.text);
        Assert.Contains("level: World", Screen_Text());

        Host.Run("World", "2", "button157_ClickUp", "2");

        Assert.False(World.container17.enabled);
        Assert.True(World.container30.enabled);
        // The first claim is streak 1, so the speed item shows 5 and the gun shows 50; Reload
        // confirms streak 1 and 50 gun items were saved.
        Assert.Equal("+5", World.label141.label.text);
        Assert.Equal("+50", World.label144.label.text);
        Reload();
        Assert.Equal(1, XML_DB.g_nRewardMultiply);
        Assert.Equal(50, XML_DB.g_nRec_Item_Gun_G);
    }

    [Fact]
    public void Daily_reward_claim_grows_the_streak_grants_the_items_and_counts_down()
    {
        // Thirty hours ago is past a day but under 48 hours, so the streak grows from 3 to 4.
        // Items become 5 × 4 = 20 and 50 × 4 = 200, and labels 146–149 show the next day at streak
        // 5: 25 and 250.
        long local_lLast = NOW - 30 * System.TimeSpan.SecondsPerHour;
        Save(() => { XML_DB.g_nLastTime_DailyReward = local_lLast; XML_DB.g_nRewardMultiply = 3; XML_DB.g_n_VIP_Finish = -1; });

        Host.Run("World", "2");

        Assert.True(World.container30.enabled);
        Assert.Equal(new[] { "+20", "+20", "+20", "+200" }, new[] { World.label141.label.text, World.label142.label.text, World.label143.label.text, World.label144.label.text });
        Assert.Equal(new[] { "+25", "+250", "+25", "+25" }, new[] { World.label146.label.text, World.label147.label.text, World.label148.label.text, World.label149.label.text });
        Reload();
        Assert.Equal(4, XML_DB.g_nRewardMultiply);
        Assert.InRange(XML_DB.g_nLastTime_DailyReward, NOW - 5, NOW);
        Assert.Equal(new[] { 20, 200, 20, 20 }, new[] { XML_DB.g_nRec_Item_Speed, XML_DB.g_nRec_Item_Gun_G, XML_DB.g_nRec_Item_Missile_SRAM_G, XML_DB.g_nRec_Item_Mine });
        // The g_n_daily_reward_ fields record the amounts of this claim, read later when the panel
        // is reopened.
        Assert.Equal(new[] { 20, 20, 20, 200 }, new[] { XML_DB.g_n_daily_reward_speed, XML_DB.g_n_daily_reward_mine, XML_DB.g_n_daily_reward_missile, XML_DB.g_n_daily_reward_gun });
        // The claim leaves the Facebook session alone.
        Assert.DoesNotContain("Facebook:", g_out.ToString());

        // After a little over a second the countdown from 24 hours reads 23 hours 59 minutes and
        // fifty-some seconds.
        Thread.Sleep(1100);
        Frames(3);
        Assert.Matches(@"^Next reward in 23''59'5\d left$", World.label145.label.text);
    }

    [Theory]
    [InlineData(50, 3, false, "+5", "+50")]     // over 48h: the streak starts again
    [InlineData(30, 10, false, "+50", "+500")]  // the streak stops at 10
    [InlineData(30, 3, true, "+24", "+240")]    // VIP: (20 + 100) / 100, truncated
    public void Daily_reward_streak_rules(int _nHoursAgo, int _nStreak, bool _bVIP, string _strSpeed, string _strGun)
    {
        Save(() =>
        {
            XML_DB.g_nLastTime_DailyReward = NOW - _nHoursAgo * System.TimeSpan.SecondsPerHour;
            XML_DB.g_nRewardMultiply = _nStreak;
            XML_DB.g_n_VIP_Finish = -1;
            XML_DB.g_l_LastTimeVIP = _bVIP ? NOW - System.TimeSpan.SecondsPerHour : 0;
        });

        Host.Run("World", "2");

        Assert.Equal(_strSpeed, World.label141.label.text);
        Assert.Equal(_strGun, World.label144.label.text);
        Assert.Equal(_bVIP, World.label140.label.text.EndsWith("(VIP +20%)"));
    }

    [Fact]
    public void Daily_reward_claimed_an_hour_ago_grants_nothing()
    {
        // A claim an hour ago is under a day old, so no panel opens and no items are granted.
        Save(() => { XML_DB.g_nLastTime_DailyReward = NOW - System.TimeSpan.SecondsPerHour; XML_DB.g_nRewardMultiply = 3; XML_DB.g_n_VIP_Finish = -1; });
        string local_strSave = File.ReadAllText(Path.Combine(g_str_SaveDir, "PlayerData.XML"));

        Host.Run("World", "2");

        Assert.False(World.container30.enabled);
        Assert.Equal(0, XML_DB.g_nRec_Item_Speed);
        // The save file is byte-for-byte unchanged, so the World did not rewrite it at all.
        Assert.Equal(local_strSave, File.ReadAllText(Path.Combine(g_str_SaveDir, "PlayerData.XML")));
    }

    [Fact]
    public void Daily_reward_panel_reopened_shows_the_last_claim_and_grants_nothing()
    {
        Save(() =>
        {
            XML_DB.g_nLastTime_DailyReward = NOW - System.TimeSpan.SecondsPerHour;
            XML_DB.g_nRewardMultiply = 3;
            XML_DB.g_n_VIP_Finish = -1;
            XML_DB.g_n_daily_reward_speed = 15;
            XML_DB.g_n_daily_reward_gun = 150;
            XML_DB.g_n_DailyRewardVIP_Get = 1;
        });

        // button88 reopens the panel with the stored last claim (15 and 150). The next day at
        // streak 4 with the VIP flag shows 20 × 1.2 = 24 and 240; nothing is granted.
        Host.Run("World", "2", "button88_ClickUp");

        Assert.True(World.container30.enabled);
        Assert.Equal("+15", World.label141.label.text);
        Assert.Equal("+150", World.label144.label.text);
        Assert.Equal("+24", World.label146.label.text);
        Assert.Equal("+240", World.label147.label.text);
        Assert.EndsWith("(VIP +20%)", World.label140.label.text);
        Assert.Equal(0, XML_DB.g_nRec_Item_Speed);
    }

    [Fact]
    public void VIP_share_restarts_the_VIP_day_and_closing_dismisses_the_panel()
    {
        // The share button starts VIP now, switches the icon to icon_vip_1, shows the time left
        // and hides itself. The VIP start saved after Reload is within five seconds of NOW.
        Host.Run("World", "2", "button156_ClickUp", "2");

        Assert.Contains("Facebook: story posted", g_out.ToString());
        Assert.Equal("main/icon_vip_1", World.image10.image.name);
        Assert.StartsWith("VIP ends in 2", World.label310.label.text);
        Assert.False(World.button156.enabled);
        Reload();
        Assert.InRange(XML_DB.g_l_LastTimeVIP, NOW - 5, NOW);

        Host.Run("World", "2", "button157_ClickUp");

        Assert.False(World.container17.enabled);
        // Closing the VIP panel stores −1, the value Save_Claimed_Today uses to keep the panel
        // from opening.
        Assert.Equal(-1, XML_DB.g_n_VIP_Finish);
    }

    [Fact]
    public void VIP_panel_opened_from_its_icon_closes_back_to_the_main_menu()
    {
        Save_Claimed_Today();

        Host.Run("World", "2", "image10_Click", "1");
        Assert.True(World.container17.enabled);

        // Opened from its icon rather than at start-up, the VIP panel closes back to container2,
        // the main menu.
        Host.Run("World", "2", "image10_Click", "1", "button157_ClickUp", "1");
        Assert.False(World.container17.enabled);
        Assert.True(World.container2.enabled);
    }

    [Theory]
    [InlineData("image293_Click", "container26")]
    [InlineData("image295_Click", "container7")]
    [InlineData("image296_Click", "container20")]
    [InlineData("button146_ClickUp", "container27")]
    [InlineData("image302_Click", "container27")]
    [InlineData("image303_Click", "container9")]
    [InlineData("image304_Click", "container15")]
    [InlineData("image343_Click", "container25")]
    [InlineData("image344_Click", "container25")]
    [InlineData("image16_Click", "container37")]
    [InlineData("image10_Click", "container17")]
    [InlineData("button144_ClickUp", "container6")]
    [InlineData("button145_ClickUp", "container6")]
    public void Menu_handlers_open_their_panel(string _strHandler, string _strContainer)
    {
        Save_Claimed_Today();

        Host.Run("World", "2", _strHandler, "1");

        // The container is read by name through reflection, so each row must name a public field
        // of iGUICode_World.
        Assert.True(((iGUIContainer)typeof(iGUICode_World).GetField(_strContainer).GetValue(World)).enabled);
    }

    [Fact]
    public void Menu_panels_show_their_contents()
    {
        Save_Claimed_Today();

        Host.Run("World", "2", "image294_Click", "1");
        // The first click shows container39 at full opacity in its own rect. The second hides it:
        // opacity 0 and y moved to Screen.height, 1080 pixels, below the screen.
        Assert.Equal(1.0f, World.container39.opacity);
        Assert.Equal(World.rectContainer39, World.container39.positionAndSize);
        iGUIRoot.Call(World, "image294_Click");
        Frames(1);
        Assert.Equal(0.0f, World.container39.opacity);
        Assert.Equal(Screen.height, World.container39.positionAndSize.y);

        Host.Run("World", "2", "image295_Click", "1");
        Assert.Equal("flags/option_03", World.image343.image.name);

        Host.Run("World", "2", "image296_Click", "1");
        Assert.Equal("Player", World.label56.label.text);
        Assert.StartsWith("Player stats\nMoney: ", World.label46.label.text);

        Host.Run("World", "2", "button144_ClickUp", "1");
        Assert.True(World.button112.enabled && World.image323.enabled);
        // button144 and button145 each show their own group of controls and hide the other's.
        Assert.False(World.button12.enabled || World.image320.enabled);
        Assert.Equal(1, World.intHorizontalSlider1.value);

        Host.Run("World", "2", "button145_ClickUp", "1");
        Assert.True(World.button12.enabled && World.label301.enabled && World.image320.enabled);
        Assert.False(World.button112.enabled || World.image323.enabled);

        Host.Run("World", "2", "image16_Click", "1");
        Assert.Contains("Ads: banner hidden", g_out.ToString());
    }

    [Fact]
    public void Menu_does_not_switch_under_container19_a_touch_or_the_same_id()
    {
        Save_Claimed_Today();
        Host.Run("World", "2");

        // While container19 is enabled the switch waits, and it happens on the first frame after
        // container19 is disabled.
        World.container19.setEnabled(true);
        iGUIRoot.Call(World, "image293_Click");
        Frames(1);
        Assert.False(World.container26.enabled);
        World.container19.setEnabled(false);
        Frames(1);
        Assert.True(World.container26.enabled);

        // Likewise a switch waits while any touch is down and happens once the touches are
        // cleared.
        Input.touches = new Touch[1];
        iGUIRoot.Call(World, "image16_Click");
        Frames(1);
        Assert.False(World.container37.enabled);
        Input.touches = new Touch[0];
        Frames(1);
        Assert.True(World.container37.enabled);

        World.container37.setEnabled(false);
        // Clicking image16 again after its panel was closed does not reopen it, because the menu
        // already holds that panel's id.
        iGUIRoot.Call(World, "image16_Click");
        Frames(1);
        Assert.False(World.container37.enabled);
    }

    [Theory]
    [InlineData(0, "https://play.google.com/", 6)]
    [InlineData(2, "https://itunes.apple.com/", 6)]
    [InlineData(4, "https://www.amazon.com/", 6)]
    [InlineData(1, null, 0)]
    public void Store_links_open_the_platform_address(int _nPlatform, string _strButton148, int _nLinks)
    {
        Save(() => { XML_DB.g_nSel_PlatformID = _nPlatform; XML_DB.g_nLastTime_DailyReward = NOW; XML_DB.g_n_VIP_Finish = -1; });

        Host.Run("World", "1", "button148_ClickUp", "button149_ClickUp", "button150_ClickUp", "button155_ClickUp", "image299_Click", "image300_Click", "button147_ClickUp");

        string[] local_lines = g_out.ToString().Split('\n');
        // One OpenURL line is always printed whatever the platform. Platforms 0, 2 and 4 add six
        // store links, while platform 1 adds none. The first link printed, from button148, must
        // start with that platform's store address.
        Assert.Equal(_nLinks + 1, System.Array.FindAll(local_lines, line => line.StartsWith("OpenURL: ")).Length);
        if (_strButton148 != null)
            Assert.StartsWith("OpenURL: " + _strButton148, System.Array.Find(local_lines, line => line.StartsWith("OpenURL: ")));
    }

    [Fact]
    public void Daily_sale_purchase_is_not_paid_and_grants_nothing()
    {
        Save(() => { XML_DB.g_obs_nMoney = 100; XML_DB.g_nLastTime_DailyReward = NOW; XML_DB.g_n_VIP_Finish = -1; });

        Host.Run("World", "1", "image301_Click", "1");

        // The store reports the purchase as not paid, so after Reload the money stays 100 and no
        // items were added.
        Assert.Contains(g_out.ToString().Split('\n'), line => line.StartsWith("Store: ") && line.TrimEnd().EndsWith(" not paid"));
        Reload();
        Assert.Equal(100, XML_DB.g_obs_nMoney);
        Assert.Equal(0, XML_DB.g_nRec_Item_Speed);
    }

    [Fact]
    public void Facebook_invite_is_handed_to_Facebook()
    {
        Host.Run("World", "button151_ClickUp");

        Assert.Contains("Facebook: app request sent", g_out.ToString());
    }

    [Fact]
    public void Car_parts_apply_a_pending_level_up_to_the_bought_one()
    {
        Save(() =>
        {
            XML_DB.lis_CarData[0].nB_Engine = 1;
            XML_DB.lis_CarData[0].nSel_Engine = 2;
            XML_DB.g_nLastTime_DailyReward = NOW;
            XML_DB.g_n_VIP_Finish = -1;
        });

        Host.Run("World", "1");

        Assert.Equal(0, XML_DB.lis_CarData[0].nSel_Engine);
        Assert.StartsWith("Engine Lv 1\n Top speed 120 km/h", World.label39.label.text);
        Assert.StartsWith("Wheels Lv 1\n Grip 70", World.label5.label.text);
        Assert.Equal("Top speed  120 km/h\nArmor  100", World.label41.label.text);

        XML_DB.lis_CarData[0].nSel_Engine = 1;
        XML_DB.lis_CarData[0].nSel_Turbo = 1;
        // Applying with button102 raises the engine to level 1, shown as Lv 2 at 140 km/h. The
        // turbo was never bought, so its applied level stays 0, and the button hides once used.
        iGUIRoot.Call(World, "button102_ClickUp");

        Assert.StartsWith("Engine Lv 2\n Top speed 140 km/h", World.label39.label.text);
        Assert.Contains("Turbo Lv 1\n", World.label39.label.text);
        Assert.False(World.button102.enabled);
        Reload();
        Assert.Equal(1, XML_DB.lis_CarData[0].nL_Engine);
        Assert.Equal(0, XML_DB.lis_CarData[0].nL_Turbo);
    }

    [Fact]
    public void Button_padding_is_doubled_once_on_a_1080_pixel_screen()
    {
        Host.Run("World");
        World.button12.style.padding.top = 5;
        World.button156.style.padding.left = 3;

        // Two frames double the padding once: 5 becomes 10 and 3 becomes 6, not 20 and 12, so the
        // scaling is not applied again on each frame.
        Frames(2);

        Assert.Equal(10, World.button12.style.padding.top);
        Assert.Equal(6, World.button156.style.padding.left);
    }
}
