// The start: builds the first scene as Unity would load it, then runs the player loop on typed
// input. "open PAGE [param]" opens a page the way the lobby would ("open Popup_LeagueEnd GRADE
// RANKING LEAGUE_POINTS NEW_POINTS" as the season-end notice, "open Popup_League_Up GRADE" as a
// grade reached, "open Shop" as the lobby's shop button). The server's address comes
// from the GAME_SERVER_ADDRESS setting (ws://127.0.0.1:7780/lobby when unset).
using System;
using UnityEngine;
using DLL_Common.Protocol.Lobby;
using DLL_Common.UserAssets;
using DLL_DataTables.Tutorial;

public static class Program
{
    public const string DefaultAddress = "ws://127.0.0.1:7780/lobby";

    public static void Main()
    {
        BuildScene(Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS") ?? DefaultAddress);
        // The typed commands need the open socket and the player's data: frames run until the
        // check-in has answered.
        while (MonoSingleton<MyUserData>.instance.srvData == null)
        {
            PlayerLoop.Frame();
            System.Threading.Thread.Sleep((int)(PlayerLoop.FrameTime * 1000));
        }
        PlayerLoop.Run(Console.In, Command);
        PlayerLoop.Clear();
    }

    /// <summary>
    /// The first scene: the tables loaded, the managers on their GameObjects, the lobby, and the
    /// lobby's connection, which checks in on its first frame.
    /// </summary>
    public static void BuildScene(string address)
    {
        ConfigData.LoadAll();
        MonoSingleton<MyUserData>.instance.language = DLL_Common.Enums.SystemLanguage.ko;
        new GameObject("PageManager").AddComponent<PageManager>();
        new GameObject("ObjectLoader").AddComponent<ObjectLoader>();
        new GameObject("SDKManager").AddComponent<SDKManager>();
        new GameObject("SoundManager").AddComponent<SoundManager>();
        GameObject.Instantiate(Resources.Load("UI/Lobby") as GameObject).name = "Lobby";
        new GameObject("WebSocketStateLobby").AddComponent<WebSocketStateLobby>().address = address;
    }

    /// <summary>Opens a page by name; its parameter is typed as the page takes it.</summary>
    public static void Open(string page, string param)
    {
        switch (page)
        {
            case "Popup_Tutorial":
                int step = int.Parse(param);
                PageManager.Instance.OpenPageParam<TutorialPopUp>(page, ConfigData.theTutorialTable.popup_list.Find(p => p.popup_step == step), null);
                break;
            case "Popup_Notenough":
                PageManager.Instance.OpenPageParam<long>(page, long.Parse(param), null);
                break;
            case "Popup_Show_AD":
                ViewAdType type = (ViewAdType)Enum.Parse(typeof(ViewAdType), param);
                PageManager.Instance.OpenPageParamDele<ViewAdType, bool>(page, type, watch => PlayerLoop.output.WriteLine("watch the ad: " + watch));
                break;
            case "Popup_LeagueEnd":
            case "Popup_LeagueStartEnd":
                string[] v = param.Split(' ');
                Notice_LastLeagueSeasonInfo notice = new Notice_LastLeagueSeasonInfo();
                notice.lg_grade = int.Parse(v[0]);
                notice.ranking = long.Parse(v[1]);
                notice.lg_btpt = int.Parse(v[2]);
                notice.cur_btpt = int.Parse(v[3]);
                PageManager.Instance.OpenPageParam<Notice_LastLeagueSeasonInfo>(page, notice, null);
                break;
            case "Shop":
                LobbyGUIManager.Instance.OnClickShop_Gem();
                break;
            case "Popup_League_Up":
                MonoSingleton<MyUserData>.instance.clupgrade = int.Parse(param);
                PageManager.Instance.OpenPage(page);
                break;
            default:
                PageManager.Instance.OpenPage(page, param);
                break;
        }
    }

    static bool Command(string[] words)
    {
        if (words[0] != "open" || words.Length < 2)
            return false;
        string[] args = words[1].Split(new[] { ' ' }, 2);
        Open(args[0], args.Length > 1 ? args[1] : "");
        return true;
    }
}
