using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;
using DLL_DataTables;
using DLL_DataTables.RankGames;
using DLL_DataTables.Tutorial;
using DLL_DataTables.ViewAd;
using DLL_DataTables.League;
using DLL_DataTables.DropContainers;
using DLL_DataTables.EndlessPvp;

/// <summary>
/// The data tables, read from the XML files in Resources/Tables, then optimized and checked.
/// </summary>
public static class ConfigData
{
    public static CaptionTable theCaptionTable = new CaptionTable();
    public static CaptionSystemDataTable theCaptionSystemTable = new CaptionSystemDataTable();
    public static RankGame_RankRules_DataTable theRankGame_RankRules_DataTable = new RankGame_RankRules_DataTable();
    public static Tutorial_DataTable theTutorialTable = new Tutorial_DataTable();
    public static ViewAd_DataTable theViewAdTable = new ViewAd_DataTable();
    public static ErrorCodeTable theErrorCodeTable = new ErrorCodeTable();
    public static League_DataTable theLeagueTable = new League_DataTable();
    public static DropList_DataTable theDropListTable = new DropList_DataTable();
    public static TCBox_DataTable theTCBoxDataTable = new TCBox_DataTable();
    public static EndlessPvp_DataTable theEndlessPvpTable = new EndlessPvp_DataTable();

    public static void LoadAll()
    {
        theCaptionTable = Load<CaptionTable>("CaptionTable");
        theCaptionTable.Optimize();
        theCaptionSystemTable = Load<CaptionSystemDataTable>("CaptionSystemTable");
        theCaptionSystemTable.Optimize();
        theRankGame_RankRules_DataTable = Load<RankGame_RankRules_DataTable>("RankGame_RankRules");
        theRankGame_RankRules_DataTable.Optimize();
        theTutorialTable = Load<Tutorial_DataTable>("TutorialTable");
        theTutorialTable.Optimize();
        theTutorialTable.Valid();
        theViewAdTable = Load<ViewAd_DataTable>("ViewAdTable");
        theViewAdTable.Optimize();
        theViewAdTable.Valid();
        theErrorCodeTable = Load<ErrorCodeTable>("ErrorCodeTable");
        theErrorCodeTable.Optimize();
        theLeagueTable = Load<League_DataTable>("LeagueTable");
        theLeagueTable.Optimize();
        theLeagueTable.Valid();
        theDropListTable = Load<DropList_DataTable>("DropListTable");
        theDropListTable.Optimize();
        theTCBoxDataTable = Load<TCBox_DataTable>("TCBoxTable");
        theTCBoxDataTable.Optimize(theDropListTable);
        theEndlessPvpTable = Load<EndlessPvp_DataTable>("EndlessPvpTable");
        theEndlessPvpTable.Optimize();
        theEndlessPvpTable.Valid();
    }

    /// <summary>
    /// One table from its XML file; its dictionary fields are built by Optimize, not read.
    /// </summary>
    static T Load<T>(string _name)
    {
        TextAsset asset = Resources.Load<TextAsset>("Tables/" + _name);
        if (asset == null)
            throw new FileNotFoundException("No table file Tables/" + _name);

        XmlAttributeOverrides overrides = new XmlAttributeOverrides();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (typeof(IDictionary).IsAssignableFrom(field.FieldType))
                overrides.Add(typeof(T), field.Name, new XmlAttributes { XmlIgnore = true });
        }
        using (StringReader reader = new StringReader(asset.text))
            return (T)new XmlSerializer(typeof(T), overrides).Deserialize(reader);
    }
}
