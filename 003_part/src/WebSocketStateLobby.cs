using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using DLL_Common.Enums;
using DLL_Common.Protocol;
using DLL_Common.Protocol.Lobby;

/// <summary>
/// The lobby's connection to the server. Each request goes out as JSON with its message name;
/// each reply is queued by the socket's thread and handled on the main loop's frame by the private
/// method named after it, which updates MyUserData and tells the script that waits.
/// </summary>
public class WebSocketStateLobby : MonoBehaviour
{
    public static WebSocketStateLobby Instance;

    public string address = "ws://127.0.0.1:7780/lobby";

    WebSocket socket;
    readonly Queue<string> received = new Queue<string>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        this.socket = new WebSocket(this.address);
        this.socket.OnMessage += (sender, e) => { lock (this.received) this.received.Enqueue(e.Data); };
        this.socket.OnOpen += (sender, e) => this.Send(new Request_CheckIn());
        this.socket.OnError += (sender, e) => Debug.LogError("lobby socket: " + e.Message);
        this.socket.ConnectAsync();
    }

    void OnDestroy()
    {
        if (this.socket != null)
            this.socket.Close();
    }

    void Update()
    {
        while (true)
        {
            string raw;
            lock (this.received)
            {
                if (this.received.Count == 0)
                    return;
                raw = this.received.Dequeue();
            }
            this.Receive(JObject.Parse(raw));
        }
    }

    void Send(ClientRequestHeader _request)
    {
        this.socket.Send(new JObject { ["name"] = _request.GetType().Name, ["body"] = JObject.FromObject(_request) }.ToString(Newtonsoft.Json.Formatting.None));
    }

    /// <summary>
    /// A failed reply opens the error popup; a good one goes to the method named after it.
    /// </summary>
    void Receive(JObject _msg)
    {
        string name = (string)_msg["name"];
        JObject body = (JObject)_msg["body"];
        ResponseHeader header = body.ToObject<ResponseHeader>();
        if (header.rt != 0)
        {
            CommonErrorResponse error = new CommonErrorResponse();
            error.rt = (ErrorCode)header.rt;
            error.emsg = header.rt_if;
            PageManager.Instance.OpenPageParam<CommonErrorResponse>("Popup_Common0", error, null);
            return;
        }
        MethodInfo handler = this.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
        if (handler == null)
        {
            Debug.LogWarning("no handler for " + name);
            return;
        }
        handler.Invoke(this, new object[] { body.ToObject(handler.GetParameters()[0].ParameterType) });
    }

    #region requests
    public void Request_ConvertGoldIntoGem(int _need_gold)
    {
        Request_ConvertGoldIntoGem req = new Request_ConvertGoldIntoGem();
        req.need_gold = _need_gold;
        this.Send(req);
    }

    public void Request_GuideMode_Skip(int _step)
    {
        Request_GuideMode_Skip req = new Request_GuideMode_Skip();
        req.step = _step;
        this.Send(req);
    }
    #endregion

    #region replies
    void Response_CheckIn(Response_CheckIn _res)
    {
        MyUserData.instance.srvData = _res;
        LobbyGUIManager.Instance.RefreshMoney();
    }

    void Response_ConvertGoldIntoGem(Response_ConvertGoldIntoGem _res)
    {
        MyUserData.instance.srvData.fcPack = _res.synch_fcPack;
        LobbyGUIManager.Instance.RefreshMoney();
    }

    void Response_GuideMode_Skip(Response_GuideMode_Skip _res)
    {
        MyUserData.instance.srvData.guide_list = _res.guide_list;
    }
    #endregion
}
