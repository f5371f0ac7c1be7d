/*
 * Drives the battle popup through whole rooms. Each test starts a room, fixes the dice through
 * server.state.cheatLeft and cheatRight, and presses the roll button. It then waits on the
 * server's rollsAsked and the InGameManager health fields before reading labels. Tests that change
 * room settings in server.state set them before calling Battle.
 */
using UnityEngine;
using Xunit;

namespace Tests.Client
{
    public class BattleTests : SceneTest
    {
        /// <summary>
        /// Starts a room with the given parts string, then forces the first roll to mine on the
        /// left and theirs on the right. In captain battles the loser drops ten per point of gap,
        /// so 5 against 2 leaves 70 and 3 against 1 leaves 80.
        /// </summary>
        void Battle(string parts, int mine, int theirs)
        {
            StartRoom(parts: parts);
            server.state.cheatLeft = mine;
            server.state.cheatRight = theirs;
        }

        /// <summary>
        /// Waits for the battle page, then presses and releases 0.2 seconds of game time apart. The
        /// release test below shows that one press followed by one release counts as one roll.
        /// </summary>
        static void Roll()
        {
            Until(() => Shown("Ingame_Battle"));
            PlayerLoop.Press("Button_Battl_Roll");
            PlayerLoop.Advance(0.2f);
            PlayerLoop.Release("Button_Battl_Roll");
        }

        [Fact]
        public void CaptainBattleDamagesTheLoserAndClosesWithItsCallback()
        {
            Battle("captain", 5, 2);
            Roll();
            // Waiting on rollsAsked first shows the request reached the server before the health
            // change is checked.
            Until(() => server.state.rollsAsked == 1);
            // 5 against 2 is a gap of 3, which takes 30 off the opponent's 100.
            Until(() => InGameManager.Instance.yourHealth == 70);
            Assert.Equal("30", Label("Label_Damage_Other"));
            // The page closes by itself after the result, and the HP labels are read only then, so
            // they show the final values.
            Until(() => !Shown("Ingame_Battle"));
            Assert.Equal("70", Label("Label_HP_You"));
            Assert.Equal("100", Label("Label_HP_Me"));
        }

        [Fact]
        public void ANewRoomStartsAtFullHp()
        {
            // This is set before the room starts, and the room must ignore it: 3 against 1 leaves
            // 80, not 30.
            server.state.opponentHP = 50;
            Battle("captain", 3, 1);
            Roll();
            Until(() => InGameManager.Instance.yourHealth < 100);
            Assert.Equal(80, InGameManager.Instance.yourHealth);
        }

        [Fact]
        public void CheatPanelForcesTheNextRollOnly()
        {
            StartRoom(parts: "captain");
            // As the game room cheat test shows, DiceN reaches the server as N−1, so these taps
            // force 5 against 2 and the opponent ends at 70.
            PlayerLoop.Tap("Dice6");
            PlayerLoop.Tap("Dice3#2");
            Roll();
            Until(() => InGameManager.Instance.yourHealth == 70);
            // Both cheat values are back to zero after the roll, so forced dice last for one roll
            // only.
            Assert.Equal(0, server.state.cheatLeft + server.state.cheatRight);
        }

        [Fact]
        public void TieDamagesNobody()
        {
            Battle("captain", 3, 3);
            Roll();
            // Equal dice deal no damage. The wait covers both the close and the server's count so
            // the health check is not early.
            Until(() => !Shown("Ingame_Battle") && server.state.rollsAsked == 1);
            Assert.Equal(100, InGameManager.Instance.myHealth);
            Assert.Equal(100, InGameManager.Instance.yourHealth);
        }

        [Fact]
        public void TimerRunningOutHidesTheRollAndSendsNothing()
        {
            // A one-second timer with 1.2 seconds advanced lets the timer run out with no press.
            server.state.combatSeconds = 1f;
            Battle("captain", 0, 0);
            Until(() => Shown("Ingame_Battle"));
            PlayerLoop.Advance(1.2f);
            Animator roll = Util.FindChildRecursive(PlayerLoop.Find("Ingame_Battle"), "roll").GetComponent<Animator>();
            // On expiry the roll control plays its disappear state while the battle page stays up,
            // and no roll is requested.
            Assert.True(roll.GetCurrentAnimatorStateInfo(0).IsName("disappear"));
            Assert.True(Shown("Ingame_Battle"));
            Assert.Equal(0, server.state.rollsAsked);
        }

        [Fact]
        public void ReleaseWithoutPressAndASecondReleaseAreIgnored()
        {
            Battle("captain", 4, 1);
            Until(() => Shown("Ingame_Battle"));
            // The lone release first and the extra release after the pair send nothing, so exactly
            // one roll reaches the server.
            PlayerLoop.Release("Button_Battl_Roll");
            PlayerLoop.Press("Button_Battl_Roll");
            PlayerLoop.Release("Button_Battl_Roll");
            PlayerLoop.Release("Button_Battl_Roll");
            Until(() => !Shown("Ingame_Battle"));
            Assert.Equal(1, server.state.rollsAsked);
        }

        [Theory]
        [InlineData("Button_No")]
        [InlineData("Button_Close")]
        public void RefusingTheSiegePaysTheToll(string button)
        {
            // A siege room opens the tile prompt first, with a toll of 100 gold.
            StartRoom(parts: "siege");
            Until(() => Shown("Ingame_Battle_Tile_Ask"));
            Assert.Equal("100", Label("Label_Gold_Num"));
            PlayerLoop.Tap(button);
            // Either button refuses the siege. Gold drops from 1000 to 900 on client and server,
            // and siegeFight stays false.
            Until(() => MyUserData.instance.srvData.fcPack.GOLD.Currency == 900);
            Assert.Equal(900, server.state.account.fcPack.GOLD.Currency);
            Assert.False(server.state.siegeFight);
        }

        [Fact]
        public void SiegeBattleHurtsOnlyTheBesieger()
        {
            // The player rolls 2 against 5 and loses 30, falling to 70. The opponent stays at 100
            // and no gold is paid.
            Battle("siege", 2, 5);
            Until(() => Shown("Ingame_Battle_Tile_Ask"));
            PlayerLoop.Tap("Button_Yes");
            Roll();
            Until(() => !Shown("Ingame_Battle") && server.state.rollsAsked == 1);
            Assert.Equal("70", Label("Label_HP_Me"));
            Assert.Equal(100, InGameManager.Instance.yourHealth);
            Assert.Equal(1000, server.state.account.fcPack.GOLD.Currency);
        }
    }
}
