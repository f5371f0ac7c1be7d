using System.IO;
using UnityEngine;
using Xunit;

namespace Tests.Client
{
    /// <summary>Each client test starts from the start's own first scene, built anew.</summary>
    [Collection("Scene")]
    public abstract class SceneTest
    {
        protected readonly StringWriter screen = new StringWriter();

        protected SceneTest()
        {
            PlayerLoop.Clear();
            PlayerLoop.output = screen;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Program.BuildScene();
            PlayerLoop.Frame();
        }

        protected static string Label(string name)
        {
            return PlayerLoop.Find(name).GetComponent<UILabel>().text;
        }

        protected static bool Shown(string page)
        {
            GameObject go = PageManager.Instance.GetPageGameObject(page);
            return go != null && go.activeInHierarchy;
        }
    }
}
