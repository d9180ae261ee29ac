// The campus jobs, each run from the behaviour the engine calls, in objects built as a scene holds them.
using System.Linq;
using gameProtobuf;
using Transform = UnityEngine.Transform;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>
/// Each test builds its scene with the helpers below, which also fill these fields (player, walker,
/// gui, menu, inv, dialog), so assertions can reach the objects the builders made.
/// </summary>
public class CampusTests : EngineTest, System.IDisposable
{
    /// <summary>
    /// Two distinct Sprite instances, so Assert.Same on a slot's image tells the phone's icon from
    /// the USB's.
    /// </summary>
    readonly Sprite phoneIcon = new Sprite(), usbIcon = new Sprite();
    readonly GameObject phone, usb;
    GameObject player;
    ThirdPersonMovement walker;
    GameUIManager gui;
    MainMenuManager menu;
    InventoryManager inv;
    DialogManager dialog;

    public CampusTests()
    {
        // Every tag the scripts or tests look up is defined first; FindWithTag on an undefined tag
        // throws UnityException, which SpawnTargetThatIsNoTagIsFoundByName relies on.
        Host.DefineTags("GameUI", "Inventory", "InstanceWorldItems", "SceneChanger", "WorldItemManager", "NetworkPlayer", "PlayerCamera", "GameOverManager", "SecurityDoor");
        // Kind 17 is the phone and kind 1 the USB stick, matching the prefabs and icons Ui wires
        // into the inventory.
        phone = Item(17);
        usb = Item(1);
    }

    // The engine logs the scripts' exceptions and goes on, as Unity does; none may occur here.
    void System.IDisposable.Dispose()
    {
        // The errors are copied before the inherited Dispose runs, so the assertion sees what the
        // test logged, whatever Dispose does to the host's state.
        var errors = Host.Errors.ToList();
        Dispose();
        Assert.Empty(errors);
    }

    static GameObject Item(int kind)
    {
        return Host.Prefab(() => { var w = Make<WorldItem>("kind" + kind); w.ItemKind = kind; return w.gameObject; });
    }

    static GameObject Child(string name, GameObject parent = null) { return Make<Transform>(name, parent).gameObject; }

    // The GameUI: main menu, help, dialog panel and the inventory with its nine slots.
    GameObject Ui()
    {
        // The game UI and dialog managers sit on this tagged root; the main menu, help menu and
        // inventory are its children.
        var ui = new GameObject("GameUI") { tag = "GameUI" };
        Wire(gui = ui.AddComponent<GameUIManager>());
        Wire(dialog = ui.AddComponent<DialogManager>());
        dialog.DialogMenu = Child("Dialog", ui);
        Wire(menu = Make<MainMenuManager>("Mainmenu", ui));
        gui.MainMenu = menu.gameObject;
        var help = Make<HelpMenuManager>("HelpMenu", ui);
        Wire(help);
        // The game UI and the main menu share one HelpMenu object.
        gui.HelpMenu = menu.HelpMenu = help.gameObject;
        Wire(inv = Make<InventoryManager>("Inventory", ui));
        inv.tag = "Inventory";
        gui.InventoryMenu = inv.gameObject;
        inv.prefabPhoneObject = phone;
        inv.prefabPhoneIcon = phoneIcon;
        inv.prefabUsbObject = usb;
        inv.prefabUsbIcon = usbIcon;
        // Nine slots, InventorySlot_1 to InventorySlot_9, each with an ExitButton; Slot and Icon
        // find them by these names, and slot i shows inventory entry i.
        for (int i = 1; i < 10; i++)
            Make<Button>("ExitButton", Child("InventorySlot_" + i, inv.gameObject));
        return ui;
    }

    GameObject Walker()
    {
        // The player is a CharacterController object tagged Player, with an Animator whose
        // parameters the tests read and a hidden Emote child that the security door shows.
        var cc = Make<CharacterController>("Player");
        player = cc.gameObject;
        player.tag = "Player";
        player.AddComponent<Animator>();
        walker = player.AddComponent<ThirdPersonMovement>();
        walker.controller = cc;
        var emote = Child("Emote", player);
        emote.SetActive(false);
        player.AddComponent<PlayerDialogManager>().Emote = emote;
        return player;
    }

    // An object with its SpawnEnter child at (x, 0, x).
    static GameObject Spot(string name, float x)
    {
        var spot = Child(name);
        // Only the SpawnEnter child is placed, at (x, 0, x); the At checks below compare against
        // these coordinates.
        Child("SpawnEnter", spot).transform.position = new Vector3(x, 0, x);
        return spot;
    }

    static Transform Pool()
    {
        // World items placed, dropped or rebuilt in a scene become children of this tagged object,
        // which the tests read through GetChild(0).
        var pool = Child("InstanceWorldItems");
        pool.tag = "InstanceWorldItems";
        return pool.transform;
    }

    // A boot scene makes the persisting player, SceneChanger and WorldItemManager, then the first
    // campus scene loads. GameMain's door bldg_10_enter leads to building 10; its OuterDoorTrigger
    // leads back. The building's arrival object is found by its tag, GameMain's by its name.
    void Boot(string first)
    {
        Scene("Boot", () =>
        {
            Walker();
            Make<SceneChanger>("SceneChanger").tag = "SceneChanger";
            var wim = Make<WorldItemManager>("WorldItemManager");
            wim.tag = "WorldItemManager";
            wim.prefabUsbObject = usb;
        });
        // The boot objects get one frame before the first campus scene is loaded over them.
        Host.Frame();
        Host.AddScene("GameMain", () =>
        {
            Pool();
            // GameMain's doors sit at 1, 2 and 3: bldg_10_enter leads to building 10,
            // bldg_99_enter goes nowhere, and the inner door is tagged SecurityDoor.
            Spot("bldg_10_enter", 1).AddComponent<OuterDoorTrigger>();
            Spot("bldg_99_enter", 2).AddComponent<OuterDoorTrigger>();
            Spot("bldg_10_innerenter", 3).AddComponent<OuterDoorTrigger>().tag = "SecurityDoor";
        });
        Host.AddScene("bldg_10_floor_1_scene", () =>
        {
            Pool();
            Spot("OuterDoorTrigger", 4).AddComponent<OuterDoorTrigger>();
            // The arrival point sits at 5 and is tagged OuterDoor, so coming in from GameMain
            // spawns the player at (5, 0, 5).
            Spot("Arrival", 5).tag = "OuterDoor";
            Make<SceneUI>("SceneUI").SceneNameDisplay = Make<Text>("SceneName");
        });
        Host.LoadScene(first);
        Host.Frame();
    }

    static void At(float x, float z, GameObject go)
    {
        // Only x and z are compared, to three decimal places, so the height the controller ends at
        // does not matter.
        Assert.Equal(x, go.transform.position.x, 3);
        Assert.Equal(z, go.transform.position.z, 3);
    }

    static string Active() { return SceneManager.GetActiveScene().name; }

    /// <summary>
    /// Transform.Find searches only the inventory's direct children, so the slots must sit right
    /// under it.
    /// </summary>
    Transform Slot(int i) { return inv.transform.Find("InventorySlot_" + i); }

    /// <summary>
    /// An empty slot has no Item child, so Icon fails on it; tests check such slots with Find
    /// directly.
    /// </summary>
    Sprite Icon(int i) { return Slot(i).Find("Item").GetComponent<Image>().sprite; }

    [Fact]
    public void MenusOpenAndCloseFromTheirButtonsAndTheMainMenuHidesInGameMain()
    {
        Scene("MainMenu", () => Ui());
        Host.Frame();
        var help = gui.HelpMenu;
        Assert.True(gui.MainMenu.activeSelf);
        Assert.False(help.activeSelf);
        Host.Click(menu.HelpMenuBtn.gameObject);
        Host.Frame();
        Assert.True(help.activeSelf);
        Host.Click(help.GetComponent<HelpMenuManager>().ExitGameBtn.gameObject);
        Assert.False(help.activeSelf);
        Host.Click(menu.ExitGameBtn.gameObject);
        Assert.False(gui.MainMenu.activeSelf);
        // The game UI's help button brings back the main menu, not the help menu.
        Host.Click(gui.HelpMenuBtn.gameObject);
        Assert.True(gui.MainMenu.activeSelf);
        Host.Click(gui.InventoryBtn.gameObject);
        Assert.True(inv.gameObject.activeSelf);
        Host.AddScene("GameMain", () => { });
        // Loading GameMain hides the main menu once the scene is built at the end of the frame.
        SceneManager.LoadSceneAsync("GameMain");
        Host.Frame();
        Assert.False(gui.MainMenu.activeSelf);
    }

    [Fact]
    public void GameControllerSetsUpTheGameOnceAndBindsTheNetworkPlayer()
    {
        GameController gc = null;
        Player net = null;
        Scene("MainMenu", () =>
        {
            gc = Make<GameController>("GameController");
            gc.playerPrefab = Host.Prefab(Walker);
            gc.GameUIPrefab = Host.Prefab(Ui);
            gc.SceneChangerPrefab = Host.Prefab(() => Make<SceneChanger>("SceneChanger").gameObject);
            gc.WorldItemManagerPrefab = Host.Prefab(() => Make<WorldItemManager>("WorldItemManager").gameObject);
            gc.InitPlayerPosition = Child("InitPlayerPosition");
            gc.InitPlayerPosition.transform.position = new Vector3(3, 1, 4);
            net = Make<Player>("NetworkPlayer");
            net.tag = "NetworkPlayer";
        });
        Host.Frame();
        // After one frame the new player already stands at InitPlayerPosition; the singletons and
        // the network player are checked a frame later.
        Assert.Equal(new Vector3(3, 1, 4), gc.gamePlayer.transform.position);
        Host.Frame();
        var made = new[] { gc.gamePlayer, gc.GameUI, gc.SceneChanger, gc.WorldItemManager };
        Assert.Same(ThirdPersonMovement.Instance.gameObject, gc.gamePlayer);
        Assert.Same(GameUIManager.Instance.gameObject, gc.GameUI);
        Assert.Same(SceneChanger.Instance.gameObject, gc.SceneChanger);
        Assert.Same(WorldItemManager.Instance.gameObject, gc.WorldItemManager);
        Assert.Same(net, gc.networkPlayer);
        // A later scene's copy, with no InitPlayerPosition, places its player at the origin and
        // leaves nothing of its own listening once it is gone.
        GameController dup = null;
        // The copy is made inside the new scene, so it runs as a second GameController beside the
        // persisting one.
        Host.AddScene("GameMain", () => { dup = Object.Instantiate(gc); dup.InitPlayerPosition = null; });
        SceneManager.LoadSceneAsync("GameMain");
        Host.Frames(2);
        // With InitPlayerPosition cleared, the copy's player is at the origin two frames after the
        // load.
        Assert.Equal(Vector3.zero, dup.gamePlayer.transform.position);
        Host.Frame();
        Assert.Same(gc, GameController.Instance);
        Assert.All(made, go => Assert.True(go));
        // A destroyed object compares equal to null through UnityEngine.Object's ==, yet dup's
        // fields stay readable because the C# reference remains.
        Assert.True(dup == null && dup.gamePlayer == null && dup.GameUI == null && dup.WorldItemManager == null);
        // Exactly one line reads Gamesave Success!, so no handler of the destroyed copy logged it
        // as well.
        Assert.Single(Capture(() => net.SaveGameReceive(true)).Split('\n'), line => line == "Gamesave Success!");
        // This further load of GameMain is checked only by the error check in Dispose.
        SceneManager.LoadSceneAsync("GameMain");
        Host.Frames(3);
    }

    [Fact]
    public void DoorLoadsItsMappedSceneAndTheTaggedTargetSpawnsThePlayer()
    {
        Boot("GameMain");
        Host.Enter(GameObject.Find("bldg_10_enter"), player);
        Host.Frames(3);
        Assert.Equal("bldg_10_floor_1_scene", Active());
        // spawnPoint is the Arrival spot's SpawnEnter position, found through the OuterDoor tag.
        Assert.Equal(new Vector3(5, 0, 5), SceneChanger.Instance.spawnPoint);
        At(5, 5, player);
        Assert.Equal("Building 10 Floor 1", Object.FindObjectOfType<SceneUI>().SceneNameDisplay.text);
    }

    [Fact]
    public void APlayerCopyInALaterSceneLeavesTheSpawnToThePersistingPlayer()
    {
        Scene("Boot", () => Walker());
        Host.Frame();
        // The player field is reassigned when GameMain's Walker runs, so the persisting player is
        // kept here.
        var first = player;
        Host.AddScene("GameMain", () =>
        {
            Walker();
            Make<SceneChanger>("SceneChanger").tag = "SceneChanger";
            Spot("bldg_10_enter", 1).AddComponent<OuterDoorTrigger>();
        });
        Host.AddScene("bldg_10_floor_1_scene", () => Spot("Arrival", 5).tag = "OuterDoor");
        Host.LoadScene("GameMain");
        Host.Frame();
        Host.Enter(GameObject.Find("bldg_10_enter"), first);
        Host.Frames(3);
        // The persisting player, not GameMain's copy, ends at the building's arrival point.
        At(5, 5, first);
    }

    [Fact]
    public void SpawnTargetThatIsNoTagIsFoundByName()
    {
        Boot("bldg_10_floor_1_scene");
        Host.Enter(GameObject.Find("OuterDoorTrigger"), player);
        Host.Frames(3);
        Assert.Equal("GameMain", Active());
        // bldg_10_enter is no defined tag, so the tag lookup throws and the target is found by
        // name, which puts the player at (1, 1).
        Assert.Throws<UnityException>(() => GameObject.FindWithTag("bldg_10_enter"));
        At(1, 1, player);
    }

    [Fact]
    public void UnmappedAndSecurityDoorsChangeNothing()
    {
        Boot("GameMain");
        var item = Object.Instantiate(usb);
        item.transform.parent = GameObject.FindWithTag("InstanceWorldItems").transform;
        Host.Enter(GameObject.Find("bldg_99_enter"), player);
        Host.Enter(GameObject.Find("bldg_10_innerenter"), player);
        Host.Frames(3);
        Assert.Equal("GameMain", Active());
        // Neither door stored the world items: the item stays active and no state is recorded.
        Assert.True(item.activeInHierarchy);
        Assert.Empty(WorldItemManager.Instance.wordItemStates);
        Assert.False(SceneChanger.Instance.sceneLoaded);
    }

    [Fact]
    public void WorldItemsLeftInASceneAreRebuiltWhenThePlayerComesBack()
    {
        Boot("GameMain");
        var item = Object.Instantiate(usb, new Vector3(2, 0, 3), Quaternion.identity);
        item.transform.localScale = new Vector3(.4f, .4f, .4f);
        item.transform.parent = GameObject.FindWithTag("InstanceWorldItems").transform;
        Host.Enter(GameObject.Find("bldg_10_enter"), player);
        // Entering the door stores the item and deactivates it within the same call, before any
        // frame runs.
        Assert.False(item.activeInHierarchy);
        var kept = Assert.Single(WorldItemManager.Instance.wordItemStates);
        Assert.Equal((1, "GameMain"), (kept.Kind, kept.Scene));
        Host.Frames(3);
        Host.Enter(GameObject.Find("OuterDoorTrigger"), player);
        Host.Frames(3);
        var back = GameObject.FindWithTag("InstanceWorldItems").transform.GetChild(0);
        Assert.Equal(1, back.GetComponent<WorldItem>().ItemKind);
        // Position and scale come back exactly, so the stored state holds more than the item's
        // kind and scene.
        Assert.Equal(new Vector3(2, 0, 3), back.position);
        Assert.Equal(new Vector3(.4f, .4f, .4f), back.localScale);
    }

    [Fact]
    public void PickingUpAPasswordItemKeepsItsPasswordAndRemovesItAfterTheAnimation()
    {
        Player net = null;
        WorldItem item = null;
        Scene("GameMain", () =>
        {
            Ui();
            Walker();
            net = Make<Player>("NetworkPlayer");
            net.tag = "NetworkPlayer";
            net.playerPkg = new PlayerPackage { PlayerData = new PlayerData() };
            item = Make<WorldItem>("Note");
            item.ItemKind = (int)ItemType.GameItemType;
            item.gameItem = new gameProtobuf.WorldItem();
            item.gameItem.Dialog.Add(new DialogMap { Key = "password", Value = "s3cret" });
        });
        Host.Frame();
        Host.Enter(item.gameObject, player);
        Host.Key(KeyCode.C);
        // The inventory starts as [0, 17], an entry 0 and the phone, and the picked-up note is
        // appended as the third entry.
        Assert.Equal(new[] { 0, 17, (int)ItemType.GameItemType }, inv.InventoryItems);
        Assert.Equal("s3cret", Assert.Single(net.playerPkg.PlayerData.PasswordManager));
        Host.Frames(40);
        // Forty frames after the pickup the note still exists, and by fifty it is destroyed, so
        // removal waits for the animation.
        Assert.True(item);
        Host.Frames(10);
        Assert.False(item);
    }

    [Fact]
    public void AFullInventoryRefusesAddItemAndPickUp()
    {
        WorldItem item = null;
        Scene("GameMain", () =>
        {
            Ui();
            Walker();
            item = Make<WorldItem>("Usb");
            item.ItemKind = 1;
        });
        Host.Frame();
        // Two starting entries plus eight USB sticks make ten; at that count the ninth AddItem and
        // the pickup both fail.
        for (int i = 0; i < 8; i++)
            Assert.True(inv.AddItem(1));
        Assert.False(inv.AddItem(1));
        Host.Enter(item.gameObject, player);
        Host.Key(KeyCode.C);
        Host.Frames(60);
        Assert.True(item);
        Assert.Equal(10, inv.InventoryItems.Count);
        // Slot 9 shows entry 9, the last of the eight USB sticks.
        Assert.Same(usbIcon, Icon(9));
    }

    [Fact]
    public void InventoryShowsIconsDropsAnItemAtThePlayerAndCloses()
    {
        Scene("GameMain", () =>
        {
            Ui();
            Pool();
            // A bare object tagged Player, with no controller, is enough to drop at.
            var p = Child("Player");
            p.tag = "Player";
            p.transform.position = new Vector3(1, 2, 3);
        });
        Host.Frame();
        Assert.False(inv.gameObject.activeSelf);
        Host.Click(gui.InventoryBtn.gameObject);
        Assert.True(inv.AddItem(1));
        Host.Frame();
        Assert.Same(phoneIcon, Icon(1));
        Assert.Same(usbIcon, Icon(2));
        // Slot 3 is empty, so its ExitButton is hidden.
        Assert.False(Slot(3).Find("ExitButton").gameObject.activeSelf);
        // With no player to drop it at, the item stays.
        var holder = GameObject.Find("Player");
        holder.SetActive(false);
        Host.Click(Slot(1).Find("ExitButton").gameObject);
        Assert.Equal(new[] { 0, 17, 1 }, inv.InventoryItems);
        holder.SetActive(true);
        Host.Click(Slot(1).Find("ExitButton").gameObject);
        Host.Frame();
        var dropped = GameObject.FindWithTag("InstanceWorldItems").transform.GetChild(0);
        Assert.Equal(17, dropped.GetComponent<WorldItem>().ItemKind);
        // The drop lands half a unit above the holder, y = 2 + 0.5, at a fifth of full scale.
        Assert.Equal(new Vector3(1, 2.5f, 3), dropped.position);
        Assert.Equal(new Vector3(.2f, .2f, .2f), dropped.localScale);
        Assert.Equal(new[] { 0, 1 }, inv.InventoryItems);
        // Removing entry 1 shifts the USB into slot 1 and leaves slot 2 with no Item child.
        Assert.Same(usbIcon, Icon(1));
        Assert.Null(Slot(2).Find("Item"));
        Assert.False(Slot(2).Find("ExitButton").gameObject.activeSelf);
        Host.Click(inv.ExitBtn.gameObject);
        Assert.False(inv.gameObject.activeSelf);
    }

    [Fact]
    public void SecurityDoorOpensForTheBadgeElseOffersItsDialog()
    {
        SecurityDoor door = null;
        GameObject blocker = null;
        Scene("GameMain", () =>
        {
            Ui();
            Walker();
            door = Make<SecurityDoor>("SecurityDoor");
            door.securityBlocker = blocker = Child("Blocker");
            door.dialogContent = "No badge";
        });
        Host.Frame();
        var emote = player.GetComponent<PlayerDialogManager>().Emote;
        Host.Enter(door.gameObject, player);
        // Without the badge the blocker stays up and the player's Emote shows; Return then opens
        // the dialog with the door's text.
        Assert.True(blocker.activeSelf && emote.activeSelf);
        Host.Key(KeyCode.Return);
        Assert.True(dialog.DialogMenu.activeSelf);
        Assert.Equal("No badge", dialog.textDisplay.text);
        Host.Leave(door.gameObject, player);
        Assert.False(emote.activeSelf);
        // With the badge in the inventory, entering lowers the blocker and shows no emote, and
        // leaving raises it again.
        inv.AddItem((int)ItemType.Badge);
        Host.Enter(door.gameObject, player);
        Assert.False(blocker.activeSelf || emote.activeSelf);
        Host.Leave(door.gameObject, player);
        Assert.True(blocker.activeSelf);
    }

    [Fact]
    public void DoorAnimatesOpenOnEnterAndClosedOnLeave()
    {
        DoorTrigger door = null;
        Scene("GameMain", () =>
        {
            Walker();
            door = Make<DoorTrigger>("Door");
            door._animator = door.gameObject.AddComponent<Animator>();
        });
        Host.Frame();
        Host.Enter(door.gameObject, player);
        Assert.True(door._animator.GetBool("DoorOpen"));
        // The Animator keeps its parameters, so DoorClose reading false here shows that entering
        // did not set it.
        Assert.False(door._animator.GetBool("DoorClose"));
        Host.Leave(door.gameObject, player);
        Assert.True(door._animator.GetBool("DoorClose"));
    }

    [Fact]
    public void FallingOffTheCampusEndsTheGameOnceThenShowsTheMenu()
    {
        GameOverManager over = null;
        Scene("GameMain", () =>
        {
            Ui();
            Walker();
            over = Make<GameOverManager>("GameOverManager");
            over.MainCamera = Child("Camera");
            over.MainCamera.tag = "MainCamera";
            over.GameOverCamera = Child("GameOverCamera");
            over.GameOverView = Child("GameOverView");
            over.GameOverCamera.SetActive(false);
            over.GameOverView.SetActive(false);
        });
        Host.Frame();
        // A fall to y = -31 ends the game within two frames.
        player.transform.position = new Vector3(4, -31, 4);
        Host.Frames(2);
        Assert.True(over.IsGameOver && over.GameOverView.activeSelf && over.GameOverCamera.activeSelf);
        Assert.False(over.MainCamera.activeSelf || menu.gameObject.activeSelf);
        At(0, 0, player);
        Host.Frames(125);
        // About 125 frames later the game over view closes and the main menu opens.
        Assert.True(menu.gameObject.activeSelf);
        Assert.False(over.GameOverView.activeSelf);
        menu.gameObject.SetActive(false);
        player.transform.position = new Vector3(4, -40, 4);
        Host.Frames(130);
        Assert.False(menu.gameObject.activeSelf);
        // A second fall, to -40, does not end the game again: the menu stays hidden and the player
        // is not moved back.
        At(4, 4, player);
    }

    [Fact]
    public void WalkingFollowsTheCameraJumpsOnlyFromTheGroundAndAnimates()
    {
        Scene("GameMain", () =>
        {
            Walker();
            var cam = Child("Camera");
            cam.tag = "MainCamera";
            // A camera turned 90 degrees about y makes Horizontal input move the player along -z.
            cam.transform.eulerAngles = new Vector3(0, 90, 0);
            walker.cam = cam.transform;
        });
        var cc = player.GetComponent<CharacterController>();
        var anim = player.GetComponent<Animator>();
        Host.SetGrounded(cc, true);
        Host.Frame();
        Host.SetAxis("Horizontal", 1);
        Host.Frames(60);
        // Sixty frames of Horizontal = 1 carry the player to x = 0, z = -2.
        At(0, -2, player);
        Assert.True(anim.GetBool("IsPlayerMoving"));
        Host.SetAxis("Horizontal", 0);
        Host.SetGrounded(cc, false);
        float y = player.transform.position.y;
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.False(anim.GetBool("IsPlayerMoving"));
        // Off the ground, Space does not jump, and the player sinks.
        Assert.True(player.transform.position.y < y);
        y = player.transform.position.y;
        Host.SetGrounded(cc, true);
        Host.Press(KeyCode.Space);
        Host.Frame();
        // On the ground, Space lifts the player within one frame.
        Assert.True(player.transform.position.y > y);
        Host.Key(KeyCode.C);
        Host.Key(KeyCode.Z);
        bool desk = false;
        walker.DeskEvent += () => desk = true;
        walker.isAtKeyboard = true;
        Host.Key(KeyCode.Return);
        // C, Z and Return at the keyboard set the pickup, wave and typing parameters and raise
        // DeskEvent.
        Assert.True(anim.GetBool("PlayerPickup") && anim.GetBool("PlayerWave") && anim.GetBool("PlayerType") && desk);
        Host.AddScene("bldg_10_floor_1_scene", () => Child("Camera2").tag = "MainCamera");
        SceneManager.LoadSceneAsync("bldg_10_floor_1_scene");
        Host.Frame();
        // After a scene load the walker rebinds cam to the new scene's MainCamera.
        Assert.Equal("Camera2", walker.cam.name);
    }
}
