// Shared steps: a fresh game with the host's scenes, and what a player does and sees.
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class Play
    {
        protected Play()
        {
            Engine.Reset();
            Scenes.Register();
        }

        /// <summary>A host command (scene, call, type, key, wait) and its frames.</summary>
        protected static void Run(string command) => Program.Run(command);

        protected static string Scene => SceneManager.GetActiveScene().name;

        protected static T Get<T>(string obj) => GameObject.Find(obj).GetComponent<T>();

        protected static bool Shown(string obj) => GameObject.Find(obj) != null;

        protected static string Text(string obj) => Get<UnityEngine.UI.Text>(obj).text;
    }
}
