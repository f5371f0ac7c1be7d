using System.Collections.Generic;
using UnityEngine;
using DLL_Common.Enums;
using DLL_DataTables.BattleBoards;

/// <summary>
/// One tile of the board: the kind of fortress it takes, its power at levels 1 and 2 (from the
/// tile's building cost rules), and the level of the fortress on it now.
/// </summary>
public class TileController : MonoBehaviour
{
    public int tileidx;
    public int level;
    public int att1;
    public int att2;
    public bool attackTile;
    public bool healTile;
    public bool attackHealTile;
    public bool changing;

    public void Init(BattleBoardTile _tile, List<BuildingCostRule> _rules)
    {
        this.tileidx = _tile.order;
        this.attackTile = _tile.fortbuildtype == BattleBoardTileFortBuildType.Atk;
        this.healTile = _tile.fortbuildtype == BattleBoardTileFortBuildType.Heal;
        this.attackHealTile = _tile.fortbuildtype == BattleBoardTileFortBuildType.Heal_Atk;
        BuildingCostRule.ContextType stat = this.healTile ? BuildingCostRule.ContextType.hlstat : BuildingCostRule.ContextType.prstat;
        if (_rules == null)
            return;
        BuildingCostRule lv1 = _rules.Find(r => r.lv == 1 && r.type == stat);
        BuildingCostRule lv2 = _rules.Find(r => r.lv == 2 && r.type == stat);
        this.att1 = lv1 != null ? lv1.costvalue : 0;
        this.att2 = lv2 != null ? lv2.costvalue : 0;
    }

    /// <summary>The fortress kind this tile takes.</summary>
    public ATT_TYPE AttType
    {
        get { return this.healTile ? ATT_TYPE.heal : this.attackHealTile ? ATT_TYPE.attack_heal : ATT_TYPE.attack; }
    }
}
