using System.Collections.Generic;
using UnityEngine;
using DLL_DataTables.BattleBoards;
using DLL_DataTables.BattleBoards.Managed;

/// <summary>
/// The board's tiles, made from the board's tile rows; each tile that takes a fortress carries a
/// BuildingController.
/// </summary>
public class TileManager : MonoBehaviour
{
    public static TileManager Instance;

    readonly Dictionary<int, TileController> tiles = new Dictionary<int, TileController>();

    void Awake()
    {
        Instance = this;
    }

    public void MakeTiles(int _bbid, Transform _root)
    {
        ManagedBattleBoardInfo board = ManagedBattleBoardInfo.Get(_bbid, ConfigData.theBattleBoardTable);
        foreach (BattleBoardTile tile in board.tilelist)
        {
            GameObject go = ObjectLoader.Instance.MakeGO("UI/Ingame/Tile/" + tile.tilePrefabname);
            go.name = "Tile_" + tile.order;
            Util.AttachTransform(go, _root);
            TileController tc = go.AddComponent<TileController>();
            tc.Init(tile, ConfigData.theBattleBoardTable.GetBuildingCostRuleList(tile.bdcost_refid));
            this.tiles[tc.tileidx] = tc;
            if (tile.fortbuildtype != DLL_Common.Enums.BattleBoardTileFortBuildType.None)
                go.AddComponent<BuildingController>();
        }
    }

    /// <summary>The tile of that index, null when the board has none.</summary>
    public TileController GetTileController(int _tileidx)
    {
        TileController tc;
        return this.tiles.TryGetValue(_tileidx, out tc) ? tc : null;
    }
}
