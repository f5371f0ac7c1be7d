// The start: builds the first scene as Unity would load it, then runs the player loop on typed
// input. "open PAGE [param]" opens a page the way the lobby would.
using System;
using UnityEngine;
using DLL_DataTables.Tutorial;

public static class Program
{
    public static void Main()
    {
        BuildScene();
        PlayerLoop.Run(Console.In, Command);
    }

    /// <summary>The first scene: the managers on their GameObjects, and the tables loaded.</summary>
    public static void BuildScene()
    {
        new GameObject("PageManager").AddComponent<PageManager>();
        ConfigData.LoadAll();
        MonoSingleton<MyUserData>.instance.language = DLL_Common.Enums.SystemLanguage.ko;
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
