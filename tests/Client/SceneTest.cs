/*
 * Sets up every client scene test by finding a free loopback port, starting a GameServer there
 * with a player.json beside the test binaries, and building the client scene against that server's
 * lobby address. The constructor resets the shared PlayerLoop and sends its output into screen
 * before building, then returns only once the client holds the server's data. Until is the wait
 * used everywhere: it runs frames until a condition holds or twenty seconds pass. StartRoom,
 * Label, Shown, Tile and Fort drive and read the scene for derived tests, and Dispose clears the
 * loop and stops the server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// Each client test starts from the start's own first scene, built anew, checked in to a
    /// server stand-in of its own on a free loopback port.
    /// </summary>
    [Collection("Scene")]
    public abstract class SceneTest : IDisposable
    {
        /// <summary>
        /// Holds everything PlayerLoop writes as output, so tests can search it for text such as
        /// opened links.
        /// </summary>
        protected readonly StringWriter screen = new StringWriter();
        protected readonly GameServer server;

        protected SceneTest()
        {
            // Port 0 lets the system choose a free port; the probe is stopped at once so the
            // server can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new GameServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "player.json"));
            server.Start();

            // Clearing before wiring output and building leaves no objects or output from an
            // earlier test in this scene.
            PlayerLoop.Clear();
            PlayerLoop.output = screen;
            // Set before BuildScene so the scene is built as for this platform on every run.
            Application.platform = RuntimePlatform.LinuxPlayer;
            Program.BuildScene("ws://127.0.0.1:" + port + "/lobby");
            // Every test therefore starts with srvData already received from the server.
            Until(() => MyUserData.instance.srvData != null);
        }

        public void Dispose()
        {
            // Clears the static loop so the next test's scene starts empty, then stops this test's
            // server.
            PlayerLoop.Clear();
            server.Stop();
        }

        /// <summary>Runs frames until the condition holds, as the server's replies come in.</summary>
        protected static void Until(Func<bool> condition)
        {
            // The assert turns a condition that never holds into a "timed out" failure instead of
            // a hung test run.
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                // Each pass runs one frame so client callbacks for server replies are processed,
                // then sleeps 5 ms so the server thread can answer.
                PlayerLoop.Frame();
                System.Threading.Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Tile fetches a tile's controller by index; Fort reads the UILabel text of the child with
        /// the given name under that tile.
        /// </summary>
        protected static TileController Tile(int idx) { return TileManager.Instance.GetTileController(idx); }
        protected static string Fort(int idx, string label) { return Util.FindChildRecursive(Tile(idx).gameObject, label).GetComponent<UILabel>().text; }

        protected void StartRoom(bool redMine = false, string parts = "board")
        {
            // Short match and room-step times let the room move on well within Until's twenty
            // seconds.
            server.state.matchSeconds = 0.05f;
            server.state.roomStepSeconds = 0.05f;
            server.state.room = parts;
            LobbyGUIManager.Instance.lobby_state = LobbyGUIManager.LOBBY_STATE.NONE;
            Program.Open("Popup_Ranking_Loading", "");
            // The room has loaded once InGameManager exists, and only then can red_my_color be set
            // on the game GUI manager.
            Until(() => InGameManager.Instance != null);
            GameGUIManager.Instance.red_my_color = redMine;
        }

        protected static string Label(string name)
        {
            return PlayerLoop.Find(name).GetComponent<UILabel>().text;
        }

        protected static bool Shown(string page)
        {
            GameObject go = PageManager.Instance.GetPageGameObject(page);
            // A page that was never created counts as not shown.
            return go != null && go.activeInHierarchy;
        }
    }
}
