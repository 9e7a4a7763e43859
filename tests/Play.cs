// Shared steps: a fresh game with the host's scenes, what a player does and what a player sees.
using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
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

        /// <summary>What the game prints while the command runs.</summary>
        protected static string Said(string command)
        {
            TextWriter before = Console.Out;
            var said = new StringWriter();
            Console.SetOut(said);
            try
            {
                Run(command);
            }
            finally
            {
                Console.SetOut(before);
            }
            return said.ToString();
        }

        protected static void Chosen(string language) => PlayerPrefs.SetInt("Seleted" + language, 1);

        protected static string Scene => SceneManager.GetActiveScene().name;

        protected static T Get<T>(string obj) => GameObject.Find(obj).GetComponent<T>();

        protected static bool Shown(string obj) => GameObject.Find(obj) != null;

        protected static string Text(string obj) => Get<Text>(obj).text;

        protected static float Fill(string obj) => Get<Image>(obj).fillAmount;

        protected static bool On(string obj) => Get<Button>(obj).interactable;

        protected static string Playing(string obj) => Get<Animator>(obj).state;
    }
}
