/*
 * Holds every game data table as a static field and fills them all from XML text assets under
 * Resources/Tables. LoadAll reads each table through Load and then calls Optimize on it, because
 * Load leaves its lookups unset. Some tables then run Valid. Order matters where tables depend on
 * each other: the TCBox table is optimized against the drop list, so the drop list must already be
 * loaded. The grade colours are shared constants for showing cards.
 */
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
using DLL_DataTables.Shops;
using DLL_DataTables.UserAssets;
using DLL_DataTables.BattleBoards;

/// <summary>
/// The data tables, read from the XML files in Resources/Tables, then optimized and checked.
/// </summary>
public static class ConfigData
{
    /// <summary>
    /// Each field holds a freshly constructed table until LoadAll replaces it, so code that reads a
    /// field before LoadAll gets that instance rather than null.
    /// </summary>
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
    public static Shop_StableProductsDataTable theShop_StableProductsDataTable = new Shop_StableProductsDataTable();
    public static CaptainCardDataTable theCaptainCardDataTable = new CaptainCardDataTable();
    public static CrewCardDataTable theCrewCardDataTable = new CrewCardDataTable();
    public static ShipCardDataTable theShipCardDataTable = new ShipCardDataTable();
    public static CaptainCard_Skill_Effects_DataTable theCaptainCard_Skill_Effects_DataTable = new CaptainCard_Skill_Effects_DataTable();
    public static CrewCardSkillDataTable theCrewCardSkillDataTable = new CrewCardSkillDataTable();
    public static ShipCardSkillDataTable theShipCardSkillDataTable = new ShipCardSkillDataTable();
    public static DiceDataTable theDiceDataTable = new DiceDataTable();
    public static DiceOptsClientDataTable theDiceOptsClientDataTable = new DiceOptsClientDataTable();
    public static BattleBoardDataTable theBattleBoardTable = new BattleBoardDataTable();
    public static DLL_DataTables.InGames.Rules_SkillEffects_DataTable theRules_SkillEffects_DataTable = new DLL_DataTables.InGames.Rules_SkillEffects_DataTable();

    /// <summary>The colours of the card grades, common to legendary.</summary>
    public static Color Color_Grade1 = new Color(0.85f, 0.85f, 0.85f);
    public static Color Color_Grade2 = new Color(0.3f, 0.6f, 1f);
    public static Color Color_Grade3 = new Color(0.7f, 0.35f, 1f);
    public static Color Color_Grade4 = new Color(1f, 0.65f, 0.1f);

    /// <summary>
    /// Replaces the tables one after another. A missing file makes Load throw
    /// FileNotFoundException, which stops the sequence and leaves every later table as it was. Each
    /// Optimize must run right after its Load and before anything reads the table.
    /// </summary>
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
        // Valid is called only on some tables, and always after Optimize.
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
        // Optimize is given whatever theDropListTable holds at this moment. Loading the drop list
        // after this line would pass the earlier instance instead.
        theTCBoxDataTable.Optimize(theDropListTable);
        theEndlessPvpTable = Load<EndlessPvp_DataTable>("EndlessPvpTable");
        theEndlessPvpTable.Optimize();
        theEndlessPvpTable.Valid();
        theShop_StableProductsDataTable = Load<Shop_StableProductsDataTable>("Shop_StableProductsTable");
        theShop_StableProductsDataTable.Optimize();
        theShop_StableProductsDataTable.Valid();
        theCaptainCardDataTable = Load<CaptainCardDataTable>("CaptainCardTable");
        theCaptainCardDataTable.Optimize();
        theCrewCardDataTable = Load<CrewCardDataTable>("CrewCardTable");
        theCrewCardDataTable.Optimize();
        theCrewCardDataTable.Valid();
        theShipCardDataTable = Load<ShipCardDataTable>("ShipCardTable");
        theShipCardDataTable.Optimize();
        // The file name here is CaptainCardSkillTable, which differs from the field's name.
        theCaptainCard_Skill_Effects_DataTable = Load<CaptainCard_Skill_Effects_DataTable>("CaptainCardSkillTable");
        theCaptainCard_Skill_Effects_DataTable.Optimize();
        theCrewCardSkillDataTable = Load<CrewCardSkillDataTable>("CrewCardSkillTable");
        theCrewCardSkillDataTable.Optimize();
        theShipCardSkillDataTable = Load<ShipCardSkillDataTable>("ShipCardSkillTable");
        theShipCardSkillDataTable.Optimize();
        theDiceDataTable = Load<DiceDataTable>("DiceTable");
        theDiceDataTable.Optimize();
        theDiceDataTable.Valid();
        theDiceOptsClientDataTable = Load<DiceOptsClientDataTable>("DiceOptsClientTable");
        theDiceOptsClientDataTable.Optimize();
        theBattleBoardTable = Load<BattleBoardDataTable>("BattleBoardTable");
        theBattleBoardTable.Optimize();
        // The type lives in DLL_DataTables.InGames, which has no using directive, so it is written
        // out in full.
        theRules_SkillEffects_DataTable = Load<DLL_DataTables.InGames.Rules_SkillEffects_DataTable>("Rules_SkillEffectsTable");
        theRules_SkillEffects_DataTable.Optimize();
    }

    /// <summary>
    /// One table from its XML file; its dictionary fields, and its rows' dictionaries and lists
    /// (the links), are built by Optimize, not read.
    /// </summary>
    static T Load<T>(string _name)
    {
        // Resources.Load takes a path without extension relative to a Resources folder, so
        // "CaptionTable" loads Tables/CaptionTable. It returns null when no such asset exists.
        TextAsset asset = Resources.Load<TextAsset>("Tables/" + _name);
        if (asset == null)
            throw new FileNotFoundException("No table file Tables/" + _name);

        // The overrides tell XmlSerializer to skip some fields. On the table, every public
        // IDictionary field is skipped, since XmlSerializer cannot read dictionaries. On each row
        // type of a List<> field, every IDictionary or IList field is skipped, and arrays count as
        // IList.
        XmlAttributeOverrides overrides = new XmlAttributeOverrides();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (typeof(IDictionary).IsAssignableFrom(field.FieldType))
                overrides.Add(typeof(T), field.Name, new XmlAttributes { XmlIgnore = true });
            // Only fields whose type is exactly List<X> are scanned for row fields. Rows held in
            // any other kind of collection keep all their fields serialized.
            if (!field.FieldType.IsGenericType || field.FieldType.GetGenericTypeDefinition() != typeof(System.Collections.Generic.List<>))
                continue;
            Type row = field.FieldType.GetGenericArguments()[0];
            foreach (FieldInfo rowField in row.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (typeof(IDictionary).IsAssignableFrom(rowField.FieldType) || typeof(IList).IsAssignableFrom(rowField.FieldType))
                    overrides.Add(row, rowField.Name, new XmlAttributes { XmlIgnore = true });
            }
        }
        // Deserialize throws InvalidOperationException on malformed XML, and that exception
        // propagates out of LoadAll.
        using (StringReader reader = new StringReader(asset.text))
            return (T)new XmlSerializer(typeof(T), overrides).Deserialize(reader);
    }
}
