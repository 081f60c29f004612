/*
 * Checks XML_DB's static state: a first Q_DataLoad gives a newbie with default scene and car
 * lists, and values changed inside Save come back after Reload and show up in the PlayerData.XML
 * file.
 */
using System.IO;
using Xunit;

public class XML_DB_Tests : Game_Test
{
    [Fact]
    public void New_player_has_the_first_track_open_and_the_rest_locked()
    {
        XML_DB.Q_DataLoad();

        Assert.True(XML_DB.g_b_newbie);
        Assert.Equal(XML_DB.g_lis_Scene.Count, XML_DB.lis_SceneData.Count);
        Assert.Equal(XML_DB.g_lis_Car.Count, XML_DB.lis_CarData.Count);
        Assert.Equal(0, XML_DB.lis_SceneData[0].nLock);
        Assert.All(XML_DB.lis_SceneData.GetRange(1, XML_DB.lis_SceneData.Count - 1), scene => Assert.Equal(1, scene.nLock));
        // Every scene's nRank must exceed the car count plus 3.
        Assert.All(XML_DB.lis_SceneData, scene => Assert.True(scene.nRank > XML_DB.g_lis_Car.Count + 3));
        Assert.Equal("ENG", XML_DB.g_str_Lang);
    }

    [Fact]
    public void Player_data_is_kept_across_a_save_and_a_new_load()
    {
        Save(() =>
        {
            XML_DB.g_obs_nMoney = 1234;
            XML_DB.g_l_LastTimeVIP = 63900000000;
            XML_DB.g_str_Lang = "GER";
            XML_DB.lis_CarData[1].nL_Turbo = 2;
            XML_DB.lis_SceneData[2].nLock = 0;
        });
        // Clearing these in memory after saving means the later asserts can only pass if Reload
        // reads them back from the saved data.
        XML_DB.g_obs_nMoney = 0;
        XML_DB.lis_CarData[1].nL_Turbo = 0;

        Reload();

        Assert.False(XML_DB.g_b_newbie);
        Assert.Equal(1234, XML_DB.g_obs_nMoney);
        Assert.Equal(63900000000, XML_DB.g_l_LastTimeVIP);
        Assert.Equal("GER", XML_DB.g_str_Lang);
        Assert.Equal(2, XML_DB.lis_CarData[1].nL_Turbo);
        Assert.Equal(0, XML_DB.lis_SceneData[2].nLock);
        // Money is stored as an XML attribute in the raw file.
        Assert.Contains("g_obs_nMoney=\"1234\"", File.ReadAllText(Path.Combine(g_str_SaveDir, "PlayerData.XML")));
    }
}
