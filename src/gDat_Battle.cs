using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// The race's track: the scene ID from the selected track, its waypoint file and the length of
/// one lap, read from that file (the format button7_ClickUp writes).
/// </summary>
public static class gDat_Battle
{
    public static int g_s_nSceneID;
    public static string g_st_stWPFileName;
    public static float g_fLen_Track;
    public static bool g_bLoad_Done;

    public static void Load()
    {
        g_s_nSceneID = XML_DB.g_nTrackSel;
        g_st_stWPFileName = XML_DB.g_lis_Scene[g_s_nSceneID].strWPFileName;

        // The distances between consecutive centre points, round the loop.
        XmlNodeList local_nodes = XML_DB.Load_XML(g_st_stWPFileName).SelectNodes("WAYPOINT");
        g_fLen_Track = 0;
        for (int i = 0; i < local_nodes.Count; i++)
        {
            Vector3 local_pos = WP_Centre((XmlElement)local_nodes[i]);
            Vector3 local_next = WP_Centre((XmlElement)local_nodes[(i + 1) % local_nodes.Count]);
            g_fLen_Track += (local_next - local_pos).magnitude;
        }
        g_bLoad_Done = true;
    }

    // button7_ClickUp writes the numbers in the current culture.
    static Vector3 WP_Centre(XmlElement _node)
    {
        return new Vector3(float.Parse(_node.GetAttribute("x0"), CultureInfo.CurrentCulture),
                           float.Parse(_node.GetAttribute("y0"), CultureInfo.CurrentCulture),
                           float.Parse(_node.GetAttribute("z0"), CultureInfo.CurrentCulture));
    }
}
