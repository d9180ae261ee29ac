/*
 * The start: does the host's part of a run, as Unity would with the game's scenes and prefabs.
 * It builds the objects the first scene (MainMenu) and the prefabs hold, registers the GameMain
 * scene the menu opens, starts the server side as a headless server build does, then runs frames
 * and reads lines from standard input:
 *   click <object name>   clicks that object's button
 *   key <KeyCode>         presses and releases a key
 *   frames <n>            runs n frames
 *   quit
 * Art is not built: sprites are blank placeholders. Started with LOGICSERVER <url>; the Facebook
 * stand-in logs in the user FB_USER names.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static class Example
{
    /// <summary>
    /// Creates a GameObject under parent (or at the root when parent is null), sets its active
    /// flag, then returns the T it already has or adds a new one. Checking first matters for
    /// Transform: every GameObject gets one when it is constructed, so Add&lt;Transform&gt; returns
    /// that one. Parenting comes before AddComponent because whether a new behaviour is woken
    /// depends on activeInHierarchy, which walks up the parent chain.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static Button Btn(string name, GameObject parent) { return Add<Button>(name, parent); }

    static GameObject PlayerPrefab()
    {
        var player = new GameObject("Player") { tag = "Player" };
        var move = player.AddComponent<ThirdPersonMovement>();
        move.controller = player.AddComponent<CharacterController>();
        player.AddComponent<Animator>();
        // The Emote child is built inactive and handed to PlayerDialogManager, so it stays hidden
        // until something activates it.
        player.AddComponent<PlayerDialogManager>().Emote = Add<Image>("Emote", player, false).gameObject;
        return player;
    }

    static GameObject GameUIPrefab()
    {
        var ui = new GameObject("GameUI") { tag = "GameUI" };
        // HelpMenu and Mainmenu start inactive, while the inventory, dialog and question panels
        // under the same root start active.
        var help = Add<HelpMenuManager>("HelpMenu", ui, false);
        help.ExitGameBtn = Btn("HelpExitBtn", help.gameObject);

        var menu = Add<MainMenuManager>("Mainmenu", ui, false);
        menu.LoadGameBtn = Btn("LoadGameBtn", menu.gameObject);
        menu.NewGameBtn = Btn("NewGameBtn", menu.gameObject);
        menu.SaveGameBtn = Btn("SaveGameBtn", menu.gameObject);
        menu.ExitGameBtn = Btn("ExitGameBtn", menu.gameObject);
        menu.HelpMenuBtn = Btn("HelpMenuBtn", menu.gameObject);
        menu.HelpMenu = help.gameObject;

        var inventory = Add<InventoryManager>("Inventory", ui);
        inventory.tag = "Inventory";
        inventory.ExitBtn = Btn("InventoryExitBtn", inventory.gameObject);
        // Chained assignment gives the three icon fields on this line one shared blank Sprite, and
        // the two on the next line a second one.
        inventory.prefabUsbIcon = inventory.prefabCloudIcon = inventory.prefabWifiIcon = new Sprite();
        inventory.prefabBadgeIcon = inventory.prefabPhoneIcon = new Sprite();
        // Builds nine slots, InventorySlot_1 to InventorySlot_9, each with a hidden child button.
        // All nine buttons are named ExitButton, and GameObject.Find skips inactive objects, so
        // none of them can be found by name while hidden.
        for (int i = 1; i <= 9; i++)
            Btn("ExitButton", Add<Image>("InventorySlot_" + i, inventory.gameObject).gameObject).gameObject.SetActive(false);

        var gameUI = ui.AddComponent<GameUIManager>();
        gameUI.HelpMenuBtn = Btn("HelpBtn", ui);
        gameUI.InventoryBtn = Btn("InventoryBtn", ui);
        gameUI.MainMenu = menu.gameObject;
        gameUI.HelpMenu = help.gameObject;
        gameUI.InventoryMenu = inventory.gameObject;

        var dialog = ui.AddComponent<DialogManager>();
        dialog.DialogMenu = new GameObject("DialogMenu");
        dialog.DialogMenu.transform.SetParent(ui.transform);
        dialog.textDisplay = Add<Text>("DialogText", dialog.DialogMenu);
        dialog.NextBtn = Btn("DialogNextBtn", dialog.DialogMenu);
        dialog.ExitBtn = Btn("DialogExitBtn", dialog.DialogMenu);

        var question = Add<QuestionBoxManager>("QuestionBox", ui);
        question.ExitBtn = Btn("QuestionExitBtn", question.gameObject);
        question.QuestionContent = Add<Text>("QuestionText", question.gameObject);
        question.ResultContent = Add<Text>("QuestionResult", question.gameObject);
        question.AllButtons = new Button[4];
        question.AllAnswers = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Indexing "ABCD" gives a char, so the buttons are named ChoiceA to ChoiceD. Each
            // button gets a child Text, all named ChoiceText, stored at the same index in
            // AllAnswers.
            question.AllButtons[i] = Btn("Choice" + "ABCD"[i], question.gameObject);
            question.AllAnswers[i] = Add<Text>("ChoiceText", question.AllButtons[i].gameObject);
        }
        return ui;
    }

    /// <summary>
    /// Scene builder. The engine's LoadScene runs it with building set, so no Awake or OnEnable
    /// runs while these objects are wired; they are woken together after it returns.
    /// </summary>
    static void MainMenuScene()
    {
        var network = Add<LogonNetworkManager>("NetworkManager");
        network.playerPrefab = Host.Prefab(() => Add<Player>("NetworkPlayer").gameObject);
        network.playerPrefab.tag = "NetworkPlayer";

        var controller = Add<GameController>("GameController");
        controller.InitPlayerPosition = new GameObject("InitPlayerPosition");
        controller.playerPrefab = Host.Prefab(PlayerPrefab);
        controller.GameUIPrefab = Host.Prefab(GameUIPrefab);
        controller.SceneChangerPrefab = Host.Prefab(() => Add<SceneChanger>("SceneChanger").gameObject);
        controller.SceneChangerPrefab.tag = "SceneChanger";
        controller.WorldItemManagerPrefab = Host.Prefab(() => Add<WorldItemManager>("WorldItemManager").gameObject);
        controller.WorldItemManagerPrefab.tag = "WorldItemManager";

        // IntroMenu is built inactive, so the scene's wake-up skips its behaviours. It holds the
        // network manager's GameObject, not the LogonNetworkManager component.
        var intro = Add<IntroMenuManager>("IntroMenu", null, false);
        intro.NetworkManager = network.gameObject;
        intro.LoginBtn = Btn("LoginBtn", intro.gameObject);
        intro.FbLogo = Add<Image>("FbLogo", intro.gameObject).gameObject;
        intro.FbLogo.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.4f);

        var loading = Add<Loading>("LoadingScreen");
        loading.loadingFill = Add<Image>("LoadingFill", loading.gameObject);
        loading.MainScreen = intro.gameObject;
    }

    static void GameMainScene()
    {
        Add<Transform>("Main Camera").tag = "MainCamera";
        Add<Transform>("InstanceWorldItems").tag = "InstanceWorldItems";
        // SpawnEnter's parent NewGame sits at the origin with no rotation and unit scale, so
        // setting position to (12, 0, 30) stores the same localPosition.
        var spawn = Add<Transform>("SpawnEnter", new GameObject("NewGame"));
        spawn.position = new Vector3(12f, 0f, 30f);
    }

    /// <summary>
    /// Registers the scenes, loads the first and starts the server side.
    /// </summary>
    public static void Build()
    {
        // FindWithTag throws UnityException for a tag that was never defined. Assigning a tag
        // defines it, but a tag that no built object is given must be listed here for a search to
        // return null instead of throwing.
        Host.DefineTags("GameUI", "Inventory", "InstanceWorldItems", "SceneChanger", "WorldItemManager",
            "NetworkPlayer", "PlayerCamera", "GameOverManager", "SecurityDoor");
        Host.AddScene("MainMenu", MainMenuScene);
        Host.AddScene("GameMain", GameMainScene);
        Host.LoadScene("MainMenu");
        // A headless server build starts the server side of the network manager.
        GameObject.Find("NetworkManager").GetComponent<LogonNetworkManager>().StartServer();
    }

    public static void Main(string[] args)
    {
        Build();
        Host.Frames(240);
        Debug.Log("Ready: click <name>, key <KeyCode>, frames <n>, quit");

        string line;
        // ReadLine returns null at the end of input, which ends the loop just as quit does.
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps spaces in the argument, so "click Main
            // Camera" names the object "Main Camera". A blank line gives one empty word and is
            // ignored below.
            var words = line.Trim().Split(' ', 2);
            Debug.Log("> " + line.Trim());
            if (words[0] == "quit")
                break;
            // A command whose argument is missing or does not parse, such as "key Foo" or "frames
            // x", falls through every branch to the unknown-command message.
            if (words[0] == "click" && words.Length == 2)
            {
                // Find returns only a live, active, non-prefab object, so a hidden or unknown name
                // gives null here. Two frames run afterwards either way, so a click's effects show
                // before the next command.
                if (!Host.Click(GameObject.Find(words[1])))
                    Debug.Log(words[1] + " cannot be clicked now");
                Host.Frames(2);
            }
            else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
                Host.Key(key);
            else if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out int n))
                Host.Frames(n);
            else if (words[0] != "")
                Debug.Log("unknown command: " + line);
        }
    }
}
