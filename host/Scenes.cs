// The scenes and prefabs that the start routes load by name: each scene's root objects and the components
// they carry, as the engine would load them from the build. A scene names its scripts as the engine's scene files
// do; a script that is not in the build is missing from its object, with the engine's warning.
using System;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        public static void Register()
        {
            Engine.Scenes["splash"] = () => new GameObject("SceneSplash").AddComponent<SceneSplash>();

            RegisterHall();
            RegisterCardGames();

            // The fish launcher: the boot window on the main canvas, and the patch flow's GameLauncher.
            Engine.Scenes["launcher"] = () =>
            {
                GameObject canvas = Blank("main_canvas");
                canvas.AddComponent<Canvas>();
                foreach (string node in new[] { "bootLoading", "bootLoadingPortrait", "gift_node" }) canvas.transform.Find(node);
                AddScript(canvas, "ResourceWindow");
                AddScript(new GameObject("GameLauncher"), "GameLauncher");
            };

            // The app shell: the pluginRoot prefab carries Manage.
            Engine.Prefabs["pluginRoot"] = root => AddScript(root, "GamePlugin.Manage");
            Engine.Scenes["manage"] = () => Blank("pluginRoot");

            // The card games: the logo layer with its splash text, and DDZGameLauncher, which loads the InLoading view and
            // then the GameStart prefab that carries Main.
            Engine.Prefabs["InLoading"] = root => AddScript(root, "DDZ.IN.InLoadingView");
            // GameStart carries Main, the four audio sources (bg, voice, effect, role) that SoundMgr takes in order, and
            // the UI root DDZUIManager with DDZUIMgr.
            Engine.Prefabs["GameStart"] = root =>
            {
                AddScript(root, "Main");
                AddScript(root.transform.Find("DDZUIManager").gameObject, "DDZ.UI.DDZUIMgr");
                // The UI root's scene layer is a canvas with its rect, which the tutorials' guide maps points into.
                root.transform.Find("DDZUIManager/SceneLayer").gameObject.AddComponent<RectTransform>();
                root.transform.Find("DDZUIManager/SceneLayer").GetComponent<Canvas>().worldCamera = new GameObject("UICamera").AddComponent<Camera>();
                for (int i = 0; i < 4; i++) root.AddComponent<AudioSource>();
            };
            // "main" (also as "manage" enters the card games) starts the loopback stand-ins of their sign-in and game server.
            Engine.Scenes["main"] = () =>
            {
                CardGameStandIns.Start();
                var logo = new GameObject("LogoLayer");
                var splash = new GameObject("Splash");
                splash.transform.SetParent(logo.transform);
                var tip = new GameObject("initTip");
                tip.transform.SetParent(splash.transform);
                tip.AddComponent<UnityEngine.UI.Text>();
                AddScript(new GameObject("DDZGameLauncher"), "DDZ.IN.DDZGameLauncher");
            };
            RegisterWindows();
            RegisterRecordedTables();
            RegisterMatchWindows();
            RegisterPlayTables();
            RegisterFeatures();
            RegisterLandlordTables();
            RegisterGiftPacks();
            RegisterActivities();
            RegisterDragonPalace();
            RegisterWindowButtons();
            RegisterStreamerTable();
            RegisterLobbyEntries();
            RegisterMarbles();
            RegisterFeedMonkey();
        }

        /// <summary>An instance of the prefab of that name: blank art, with the components the host registers for it.</summary>
        static GameObject Blank(string name)
        {
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name));
            go.name = name;
            return go;
        }

        static void AddScript(GameObject go, string typeName)
        {
            Type type = typeof(SceneSplash).Assembly.GetType(typeName);
            if (type == null) Debug.LogWarning($"The referenced script ({typeName}) on this Behaviour (Game Object '{go.name}') is missing!");
            else go.AddComponent(type);
        }

        /// <summary>The hall and chess scenes and prefabs (HallScenes.cs).</summary>
        static partial void RegisterHall();

        /// <summary>The tables' side windows and the streamers' entries (StreamerTableScenes.cs).</summary>
        static partial void RegisterStreamerTable();
    }
}
