// Stand-in for the game's server: a websocket-sharp server on 127.0.0.1 that keeps one player's
// state (PlayerState) and answers each request by changing it, and plays the game room's notices.
// Messages are JSON envelopes {"name": "Request_X", "body": {...}}; the reply is
// {"name": "Response_X", "body": {...}}, a notice {"name": "Notice_X", "body": {...}}.
using System;
using System.Net;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace GameServerStandIn
{
    public class GameServer
    {
        readonly WebSocketServer server;
        public readonly PlayerState state;
        public int Port { get; private set; }

        public GameServer(int port, string playerFile)
        {
            Port = port;
            state = PlayerState.Load(playerFile);
            server = new WebSocketServer(IPAddress.Loopback, port);
            server.AddWebSocketService<Lobby>("/lobby", () => new Lobby(state));
        }

        public void Start() { server.Start(); }
        public void Stop()
        {
            state.Close();
            server.Stop();
        }

        class Lobby : WebSocketBehavior
        {
            readonly PlayerState state;
            public Lobby(PlayerState state) { this.state = state; }

            protected override void OnOpen()
            {
                state.push = Push;
            }

            /// <summary>The player's connection closed: its room stops.</summary>
            protected override void OnClose(CloseEventArgs e)
            {
                state.Close();
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                JObject msg = JObject.Parse(e.Data);
                Push(state.Handle((string)msg["name"], (JObject)msg["body"]));
            }

            void Push(object message)
            {
                Send(new JObject { ["name"] = message.GetType().Name, ["body"] = JObject.FromObject(message) }.ToString(Newtonsoft.Json.Formatting.None));
            }
        }
    }
}
