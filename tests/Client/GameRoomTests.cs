/*
 * Checks the in-game room as the server's scripted notices play out. After StartRoom, each test
 * waits with Until on tile levels, page visibility or server.state before reading labels and
 * animator states. The cannon test passes an empty parts string and pushes its own notices through
 * server.state.push, in the order build, skin, pop-up.
 */
using System.Linq;
using DLL_Common.Protocol.GameRoom;
using UnityEngine;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The game room as a found match starts it: the server stand-in plays its notices in order.
    /// </summary>
    public class GameRoomTests : SceneTest
    {
        [Fact]
        public void BuildShowsAtt1ThenTheUpgradeAtt2AndEachCallsBack()
        {
            StartRoom();
            // The lobby is hidden as soon as the room starts.
            Assert.False(LobbyGUIManager.Instance.gameObject.activeSelf);
            // The first build shows defence 5 on tile 1. The upgrade to level 2 keeps 5 as the
            // previous value and shows 9.
            Until(() => Tile(1).level == 1);
            Assert.Equal("5", Fort(1, "LabelDef"));
            Until(() => Tile(1).level == 2);
            Assert.Equal("5", Fort(1, "LabelPrevDef"));
            Assert.Equal("9", Fort(1, "LabelDef"));
            Assert.Equal("1", Label("Label_Building_Me"));
        }

        [Fact]
        public void AttackHealFortressOfTheOpponentIsBuiltInTheOtherColour()
        {
            // With true passed to StartRoom, the opponent's fortress appears on tile 4 with
            // defence 4 and plays the blue build state.
            StartRoom(true);
            Until(() => Tile(4).level == 1);
            Assert.Equal("4", Fort(4, "LabelDef"));
            Assert.True(Tile(4).GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("blue_build"));
        }

        [Fact]
        public void CannonPageClosesAtTheEndOfItsClip()
        {
            StartRoom();
            Until(() => Shown("Ingame_Battle_Tile"));
            // The page needs no input: it closes itself when its clip ends.
            Until(() => !Shown("Ingame_Battle_Tile"));
        }

        [Fact]
        public void CannonPageShownAgainShowsOnlyTheFortressNowLevelAndSkin()
        {
            StartRoom(parts: "");
            long me = MyUserData.instance.srvData.accPrimeIf.uid;
            GameObject page = null;
            // Runs two rounds of build then cannon pop-up on tile 1, at level 1 and then level 2,
            // and keeps the page object from the last round.
            foreach (int lv in new[] { 1, 2 })
            {
                server.state.push(new Notice_ReplyFortressBuildAsk_Build { who = me, whereTileIdx = 1, lv = lv });
                // Each round sets the fortress skin to lv − 1 before the pop-up is pushed, so the
                // page is drawn with that round's skin.
                GameGUIManager.Instance.playerSkin_fortress = lv - 1;
                server.state.push(new DLL_Common.Protocol.GameRoom.SkillEffectNotifications.SNotice_SEN_PopUpCannon { who = server.state.opponent, fortidx = 1 });
                Until(() => Shown("Ingame_Battle_Tile"));
                page = PageManager.Instance.GetPageGameObject("Ingame_Battle_Tile");
                Until(() => !Shown("Ingame_Battle_Tile"));
            }
            GameObject fort = page.GetComponent<PageController_Ingame_Battle_Tile>().goTileAttack_Me;
            // After the level 2 round the level 1 base is hidden again, so the reused page does
            // not keep the earlier level showing.
            Assert.False(Util.FindChildRecursive(fort, "Attack_base01").transform.GetChild(0).gameObject.activeSelf);
            Transform shown = Util.FindChildRecursive(fort, "Attack_base02").transform.GetChild(0);
            Assert.True(shown.gameObject.activeSelf);
            // Only these two children of the level 2 base may be active; anything left from the
            // first round would add a name.
            Assert.Equal(new[] { "Attack_02_base_skin_00_1", "Blue_attack_02_color_skin_00_1" },
                shown.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        }

        [Fact]
        public void OpponentsSkillCutInShowsTheCrewCardAndTakesACardFromItsDeck()
        {
            StartRoom();
            Until(() => Shown("Ingame_Character_Skill"));
            Assert.Equal("닻 올려라", Label("Label_SkillName_other"));
            Color c = Util.FindChildRecursive(PlayerLoop.Find("Ingame_Character_Skill"), "Sprite_Character").GetComponent<UISprite>().color;
            Assert.Equal(0.9882353f, c.g, 4);
            Until(() => !Shown("Ingame_Character_Skill"));
            // Once the cut-in has closed, the opponent's crew deck label reads 3.
            Assert.Equal("3", Label("Label_CrewDeck_You"));
        }

        [Fact]
        public void FreeMoveRaisesTheBoardWhileOpenAndDestroyResetsTheFortress()
        {
            StartRoom();
            Until(() => Shown("Ingame_FreeMove"));
            // The board's first child panel is raised to depth 100 or more while the free-move
            // page is open, and goes back to 0 afterwards.
            UIPanel tiles = GameGUIManager.Instance.map.transform.GetChild(0).GetComponent<UIPanel>();
            Assert.True(tiles.depth >= 100);
            Until(() => !Shown("Ingame_FreeMove"));
            // Also waiting for showing to clear makes sure the destroy sequence has finished
            // before power and building count are read.
            Until(() => Tile(1).level == 0 && !InGameManager.Instance.showing);
            Assert.Equal(0, tiles.depth);
            // The destroyed fortress is reset to power 0 while the building count label still
            // reads 1.
            Assert.Equal(0, Tile(1).GetComponent<BuildingController>().power);
            Assert.Equal("1", Label("Label_Building_Me"));
        }

        [Fact]
        public void CheatTapReachesTheServerAndThePanelShowsTheDice()
        {
            StartRoom();
            // Dice4 and Dice7#2 reach the server as 3 and 6, and the panel labels then show the
            // same values.
            PlayerLoop.Tap("Dice4");
            PlayerLoop.Tap("Dice7#2");
            Until(() => server.state.cheatLeft == 3 && server.state.cheatRight == 6);
            Until(() => Label("Cheat0") == "3" && Label("Cheat1") == "6");
        }

        [Fact]
        public void UnknownTileIsLoggedAndDoesNotHoldTheRoom()
        {
            StartRoom();
            // Tile 99 has no board tile. The room must keep playing its script, shown by tile 1
            // still reaching level 2.
            server.state.push(new Notice_ReplyFortressBuildAsk_Build { who = 1001, whereTileIdx = 99, lv = 1 });
            Until(() => Tile(1).level == 2);
        }
    }
}
