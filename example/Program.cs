// The host: does Unity's part for the game's scripts. It opens a scene, then reads one command a
// line from standard input, runs one frame after each and prints what the scripts print.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Scenes.Register();
            PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "PlayerPrefs.txt"));
            Run(args.Length > 0 ? "scene " + args[0] : "scene TitleGlobal");
            string line;
            while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            {
                Run(line);
            }
            PlayerPrefs.Save();
        }

        /// <summary>Carries out one command and runs its frames.</summary>
        public static void Run(string line)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            string a = words.ElementAtOrDefault(1), b = words.ElementAtOrDefault(2);
            int frames = 1;
            try
            {
                switch (words[0])
                {
                    case "scene": SceneManager.LoadScene(a); break;
                    case "call": Call(a, b); break;
                    case "type": Type(a, b); break;
                    case "key": Engine.Press(Enum.Parse<KeyCode>(a)); break;
                    case "wait": frames = (int)Math.Round(float.Parse(a, CultureInfo.InvariantCulture) * 60); break;
                    case "show": Show(a); break;
                    case "prefs":
                        foreach (var p in PlayerPrefs.All())
                        {
                            Console.WriteLine(p.Key + " = " + p.Value);
                        }
                        break;
                    case "quit": Engine.quitRequested = true; return;
                    default: Console.WriteLine("commands: scene NAME, call OBJECT METHOD [ARG], type OBJECT TEXT, key KEY, wait SECONDS, show [OBJECT], prefs, quit"); return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
                return;
            }
            for (int i = 0; i < frames && !Engine.quitRequested; i++)
            {
                if (Engine.Frame())
                {
                    // The new scene's first frame (Start, Update) is the first a player sees.
                    Console.WriteLine("[scene " + SceneManager.GetActiveScene().name + "]");
                    Engine.Frame();
                }
            }
        }

        static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

        /// <summary>What a button does: a public method of a script on the object, with an int or text argument.</summary>
        static void Call(string obj, string rest)
        {
            string[] parts = (rest ?? "").Split(' ', 2);
            int count = parts.Length - 1;
            foreach (MonoBehaviour script in Find(obj).GetComponents<MonoBehaviour>())
            {
                MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == parts[0] && x.GetParameters().Length == count);
                if (m != null)
                {
                    object[] args = count == 0 ? new object[0]
                        : new[] { m.GetParameters()[0].ParameterType == typeof(int) ? int.Parse(parts[1]) : (object)parts[1] };
                    try
                    {
                        m.Invoke(script, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.WriteLine(e.InnerException);
                    }
                    return;
                }
            }
            throw new ArgumentException("no method " + parts[0] + " on " + obj);
        }

        /// <summary>Types into an InputField, or chooses an option of a Dropdown.</summary>
        static void Type(string obj, string text)
        {
            GameObject go = Find(obj);
            Dropdown d = go.GetComponent<Dropdown>();
            if (d != null)
            {
                int choice = d.options.FindIndex(o => o.text == text);
                d.value = choice >= 0 ? choice : throw new ArgumentException("no option " + text);
            }
            else
            {
                go.GetComponent<InputField>().text = text ?? "";
            }
        }

        static void Show(string obj)
        {
            foreach (GameObject go in obj == null ? Engine.All().Where(g => g.activeInHierarchy) : Engine.All().Where(g => g.activeInHierarchy && g.transform.IsChildOf(Find(obj).transform)))
            {
                Console.WriteLine(Engine.PathOf(go) + Describe(go));
            }
        }

        /// <summary>What a player sees of an object.</summary>
        public static string Describe(GameObject go)
        {
            string s = "";
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            Animator animator = go.GetComponent<Animator>();
            AudioSource audio = go.GetComponent<AudioSource>();
            InputField input = go.GetComponent<InputField>();
            Dropdown dropdown = go.GetComponent<Dropdown>();
            if (text != null) s += " text \"" + text.text + "\"";
            if (image != null) s += " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
            if (button != null) s += button.interactable ? " interactable" : " not interactable";
            if (animator != null && animator.state != null) s += " playing " + animator.state;
            if (audio != null && audio.clip != null) s += " sound " + audio.clip.name + (audio.isPlaying ? " (playing)" : " (stopped)");
            if (input != null) s += " input \"" + input.text + "\"";
            if (dropdown != null) s += " choice " + dropdown.options[dropdown.value].text;
            return s == "" ? "" : ":" + s;
        }
    }
}
