// The game's scenes, built as the Unity editor would hold them: each object named as the scripts
// find it, tags, prefabs, arrays as long as the scripts index them, and blank placeholders for art.
using System;
using System.Linq;
using System.Reflection;
using Singleton;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Scenes
    {
        /// <summary>Registers every scene with the engine stand-in; the order is the build order.</summary>
        public static void Register()
        {
            Engine.AddScene("TitleGlobal", TitleGlobal);
            Engine.AddScene("TitleE", TitleGlobal);
            Engine.AddScene("TitleJ", TitleGlobal);
            Engine.AddScene("Title", Title);
            Engine.AddScene("Opening", () => Story(true));
            foreach (string name in new[] { "Tutorial", "TutorialE", "TutorialJ" })
            {
                Engine.AddScene(name, Tutorial);
            }
            foreach (string name in new[] { "Loading", "LoadingE", "LoadingJ" })
            {
                Engine.AddScene(name, Loading);
            }
            foreach (string name in new[] { "Main", "MainE", "MainJ" })
            {
                Engine.AddScene(name, Lobby);
            }
            Engine.AddScene("Game", () => Round(false));
            Engine.AddScene("GameDual", () => Round(true));
            Engine.AddScene("Boss", () => BossRound(false));
            Engine.AddScene("BossDual", () => BossRound(true));
            Engine.AddScene("Console", () => Script<DatabaseManagerConsol>("DatabaseManagerConsol"));
            Engine.AddScene("SampleDatabase", SampleDatabase);
        }

        static void TitleGlobal()
        {
            var t = Obj("Title_Global").AddComponent<Title_Global>();
            t.langCanE = Obj("langCanE", t.transform, false);
            t.langCanJ = Obj("langCanJ", t.transform, false);
            t.langCanK = Obj("langCanK", t.transform, false);
            t.startButtonE = StartButton("startButtonE", t.langCanE, out t.stBtE);
            t.startButtonJ = StartButton("startButtonJ", t.langCanJ, out t.stBtJ);
            t.startButtonK = StartButton("startButtonK", t.langCanK, out t.stBtK);
            t.loadCloudE = Obj("loadCloudE", t.langCanE.transform, false);
            t.loadCloudJ = Obj("loadCloudJ", t.langCanJ.transform, false);
            t.loadCloudK = Obj("loadCloudK", t.langCanK.transform, false);
            t.langSelectBoard = Obj("langSelectBoard", t.transform);
            t.langSelectBE = Obj("langSelectBE", t.langSelectBoard.transform, false);
            t.langSelectBJ = Obj("langSelectBJ", t.langSelectBoard.transform, false);
            t.langSelectBK = Obj("langSelectBK", t.langSelectBoard.transform, false);
            Fill(t);
        }

        static void Title()
        {
            var t = Obj("Title").AddComponent<Title>();
            t.startButton = StartButton("startButton", t.gameObject, out t.stBt);
            Fill(t);
        }

        static GameObject StartButton(string name, GameObject canvas, out Button button)
        {
            GameObject go = Obj(name, canvas.transform);
            go.AddComponent<Animator>();
            button = go.AddComponent<Button>();
            return go;
        }

        static void Story(bool opening)
        {
            var o = Obj("Opening").AddComponent<Opening>();
            o.opening = opening;
            o.openingScenes = Many("story", o.transform, 22, 1);
            Fill(o);
        }

        static void Tutorial()
        {
            var t = Obj("Tutorial").AddComponent<Tutorial>();
            t.tutoScene = Many("step", t.transform, 17, 1);
            t.background = Many("background", t.transform, 7, 1);
            t.hand = Many("hand", t.transform, 8);
            Fill(t, "nextBttn");
            Database(tutorial: true);
        }

        static void Loading()
        {
            var l = Obj("Loading").AddComponent<Loading>();
            l.loadingMasages = Many("loadingMasage", l.transform, 3);
            l.lodingTime = 1f;
        }

        static void Lobby()
        {
            Database();
            Script<AdMobManager>("AdMobManager");
            var ads = Obj("LobbyAdsManager").AddComponent<LobbyAdsManager>();
            ads.adsButton = Many("adsButton", ads.transform, 2, 2);
            var music = Obj("MusicPlay").AddComponent<MusicPlay>();
            music.Lobby = true;
            music.AudioClips = Clips("music", 3);
            music.UiAudioClips = Clips("uiSound", 12);
            Fill(music);
            Script<AndroidExit>("AndroidExit");
            Script<UImanager>("UImanager");
            Players();

            var cats = Obj("Cats").AddComponent<SelectController>();
            Transform board = Obj("CatBoard").transform;
            Many("cat", cats.transform, 5);
            cats.selectParant = Many("catPlace", board, 5, 5).Select(g => g.transform).ToArray();
            cats.NotSelect = Many("catLock", board, 5);
            cats.readyImage = Many("readyImage", board, 5);
            cats.selectedImage = Many("selectedImage", board, 5);
            cats.lobbyIdle = Many("lobbyIdle", board, 5);
            cats.lobbyselected = Many("lobbyselected", board, 5);
            GameObject[] panels = Many("Cat", null, 5, 5);
            cats.selectButton1 = panels.Select(p => Add<Button>("selectButton1", p.transform)).ToArray();
            cats.selectButton2 = panels.Select(p => Add<Button>("selectButton2", p.transform)).ToArray();
            cats.selectNum1 = panels.Select(p => Obj("selectNum1", p.transform)).ToArray();
            cats.selectNum2 = panels.Select(p => Obj("selectNum2", p.transform)).ToArray();
            Fill(cats, board, "selectPlace");
            for (int id = 1; id < 5; id++)
            {
                var c = panels[id].AddComponent<UICharacterControl>();
                c.ID = id;
                c.UnlockEffect = Effect();
                c.selectNum = new[] { cats.selectButton1[id].gameObject, cats.selectButton2[id].gameObject };
                Fill(c, "UnlockButton", "lockcat");
            }

            var pets = Obj("Pets").AddComponent<SelectController_Pet>();
            Transform petBoard = Obj("PetBoard").transform;
            Many("pet", pets.transform, 3);
            pets.selectParant = Many("petPlace", petBoard, 3, 3).Select(g => g.transform).ToArray();
            pets.NotSelect = Many("petLock", petBoard, 3);
            pets.UnlockEffect = Effect();
            Fill(pets, petBoard, "selectPlace");
            Story(false);
        }

        /// <summary>The unlock effect prefab, which removes itself.</summary>
        static GameObject Effect()
        {
            GameObject e = Obj("UnlockEffect");
            e.AddComponent<Destroy>();
            return Engine.Prefab(e);
        }

        static void Round(bool dual)
        {
            var gm = Obj("GameManager").AddComponent<GameManager>();
            gm.dual = dual;
            gm.single = !dual;
            gm.actionButton = new[] { Add<Button>("actionButton0", gm.transform), Add<Button>("actionButton1", gm.transform) };
            gm.feverButton = Many("feverButton", gm.transform, 2);
            gm.feverCutIn = Many("feverCutIn", gm.transform, 2);
            gm.monsters = new[] { Monster("MonsterWhite", false), Monster("MonsterBlue", true) };
            gm.monsterSpwanPoint = Obj("monsterSpwanPoint").transform;
            gm.monsterSpwanPoint.position = new Vector3(0f, 300f, 0f);
            Fill(gm, "defenceScreen", "firstMasage");
            gm.skillGage.fillAmount = 0f;
            Fighters();
            var pets = Obj("SpawnPets").AddComponent<SpawnPets>();
            pets.pet = Many("pet", pets.transform, 3);
        }

        static void BossRound(bool dual)
        {
            var gm = Obj("GameManagerBoss").AddComponent<GameManagerBoss>();
            gm.dual = dual;
            gm.single = !dual;
            gm.actionButton = new[] { Add<Button>("actionButton0", gm.transform), Add<Button>("actionButton1", gm.transform) };
            gm.feverButton = Many("feverButton", gm.transform, 2);
            gm.feverCutIn = Many("feverCutIn", gm.transform, 2);
            gm.monstersDamage = Clips("monstersDamage", 2);
            gm.bossWeapons = Many("bossWeapon", gm.transform, 6, 6);
            Array.ForEach(gm.bossWeapons, w => w.AddComponent<Animator>());
            Fill(gm, "defenceScreen");
            gm.skillGage.fillAmount = 0f;
            GameObject boss = Obj("Boss");
            boss.tag = "Boss";
            boss.AddComponent<Animator>();
            Fighters();
        }

        /// <summary>What both rounds hold beside their manager.</summary>
        static void Fighters()
        {
            Database(ingame: true);
            Script<UnityAdsManager>("UnityAdsManager");
            Players();
            Script<AndroidExit>("AndroidExit");
        }

        static void Players()
        {
            var sp = Obj("SpawnPlayers").AddComponent<SpawnPlayers>();
            sp.character = Enumerable.Range(0, 5).Select(Hero).ToArray();
            Fill(sp);
        }

        static GameObject Hero(int index)
        {
            var h = Obj("Hero" + index).AddComponent<HeroSound>();
            h.gameObject.tag = "Hero";
            h.gameObject.AddComponent<Animator>();
            h.gameObject.AddComponent<Collider2D>().size = new Vector2(50f, 50f);
            h.attackSound = Clips("attackSound", 3);
            Fill(h);
            return Engine.Prefab(h.gameObject);
        }

        static GameObject Monster(string name, bool blue)
        {
            var e = Obj(name).AddComponent<Enemy>();
            e.gameObject.tag = "Monster";
            e.white = !blue;
            e.blue = blue;
            e.gameObject.AddComponent<Animator>();
            e.gameObject.AddComponent<Collider2D>().size = new Vector2(50f, 50f);
            e.dam = e.gameObject.AddComponent<AudioSource>();
            Fill(e);
            return Engine.Prefab(e.gameObject);
        }

        static void Database(bool ingame = false, bool tutorial = false)
        {
            var d = Obj("DatabaseManager").AddComponent<DatabaseManager>();
            d.ingame = ingame;
            d.tutorial = tutorial;
            Fill(d, "couponWindow");
        }

        static void SampleDatabase()
        {
            var s = Obj("SampleDatabase").AddComponent<SampleDatabase>();
            s.set_gender = Gender("set_gender", s.transform);
            s.userLister = Obj("userLister", s.transform).transform;
            Transform row = Obj("row", s.userLister, false).transform;
            foreach (string field in new[] { "username", "password", "email", "firstname", "lastname" })
            {
                Add<InputField>(field, row);
            }
            Gender("gender", row);
            Add<InputField>("age", row);
            Fill(s);
        }

        static Dropdown Gender(string name, Transform parent)
        {
            var d = Add<Dropdown>(name, parent);
            d.options.Add(new Dropdown.OptionData("Male"));
            d.options.Add(new Dropdown.OptionData("Female"));
            return d;
        }

        static T Script<T>(string name) where T : MonoBehaviour, new()
        {
            var s = Obj(name).AddComponent<T>();
            Fill(s);
            return s;
        }

        static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            go.SetActive(active);
            return go;
        }

        static T Add<T>(string name, Transform parent) where T : Component, new() => Obj(name, parent).AddComponent<T>();

        /// <summary>count objects name0, name1, ... under parent; the first shown of them active.</summary>
        static GameObject[] Many(string name, Transform parent, int count, int shown = 0)
        {
            return Enumerable.Range(0, count).Select(i => Obj(name + i, parent, i < shown)).ToArray();
        }

        static AudioClip[] Clips(string name, int count)
        {
            return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();
        }

        static void Fill(MonoBehaviour script, params string[] shown) => Fill(script, script.transform, shown);

        /// <summary>
        /// Sets each unset public object field of a script to a new child object named after the
        /// field: GameObjects hidden unless named in shown, Transforms, UI and sound components, clips.
        /// </summary>
        static void Fill(MonoBehaviour script, Transform parent, params string[] shown)
        {
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(t))
                {
                    continue;
                }
                f.SetValue(script, t == typeof(GameObject) ? Obj(f.Name, parent, shown.Contains(f.Name))
                    : t == typeof(Transform) ? Obj(f.Name, parent).transform
                    : t == typeof(AudioClip) ? new AudioClip { name = f.Name }
                    : (object)Obj(f.Name, parent).AddComponent(t));
            }
        }
    }
}
