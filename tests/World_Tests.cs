using System.IO;
using Xunit;

public class World_Tests : Game_Test
{
    iGUICode_World World { get { return (iGUICode_World)Host.g_code; } }

    [Fact]
    public void World_opens_the_VIP_panel_then_the_first_daily_reward_for_a_new_player()
    {
        Host.Run("World", "2");

        Assert.True(World.container17.enabled);
        Assert.False(World.container30.enabled);
        Assert.Equal("main/icon_vip_0", World.image10.image.name);
        Assert.Equal("+20", World.label308.label.text);
        Assert.Contains("level: World", Screen_Text());

        Host.Run("World", "2", "button157_ClickUp", "2");

        Assert.False(World.container17.enabled);
        Assert.True(World.container30.enabled);
        Assert.Equal("+5", World.label141.label.text);
        Assert.Equal("+50", World.label144.label.text);
        Reload();
        Assert.Equal(1, XML_DB.g_nRewardMultiply);
        Assert.Equal(50, XML_DB.g_nRec_Item_Gun_G);
    }
}
