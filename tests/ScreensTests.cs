// The screens (JOBS 16-18, 21-24, 27, 28): collection progress, dialog, quiz, desk computer with
// its password popup, e-mail and terminal, hover help and sound, ambient motion; each run from the
// behaviour the engine calls, in objects laid out as the scene holds them.
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using gameProtobuf;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class ScreensTests : EngineTest
{
    /// <summary>
    /// Result texts must take these exact colours. Color32 channels convert to floats, e.g. 51
    /// becomes 0.2.
    /// </summary>
    static readonly Color Pass = new Color32(51, 241, 150, 255), Fail = new Color32(255, 148, 0, 255);

    /// <summary>
    /// Filled by the scene builders MakePlayer, GameUI and Desk inside a Scene call, then read by
    /// the tests.
    /// </summary>
    GameObject player, emote, dialogMenu, box, playerCam, vcam;
    DialogManager dialog;
    QuestionBoxManager quiz;
    Button[] choices;
    Text[] answers;
    DeskTrigger desk;
    ComputerUIManager computer;
    EmailUIManager mail;
    TerminalUIManager term;
    PopupUIManager pop;
    Player net;

    /// <summary>
    /// Creates an object with an optional parent and tag, then sets its active state. Pass active:
    /// false for objects that a behaviour shows later.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        if (tag != null)
            go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Asserts that a result text is shown and has exactly the given text and colour.
    /// </summary>
    static void Result(Text result, string text, Color color)
    {
        Assert.True(result.gameObject.activeSelf);
        Assert.Equal(text, result.text);
        Assert.Equal(color, result.color);
    }

    /// <summary>
    /// The player is tagged "Player" and has a hidden Emote child, which the triggers show while
    /// the player is inside them.
    /// </summary>
    void MakePlayer()
    {
        player = Go("Player", tag: "Player");
        emote = Go("Emote", player, active: false);
        player.AddComponent<PlayerDialogManager>().Emote = emote;
    }

    void GameUI()
    {
        var ui = Go("GameUI", tag: "GameUI");
        dialog = ui.AddComponent<DialogManager>();
        // Limits the characters per dialog page. At 20, "Welcome to the campus" (21 characters) is
        // too long, so the first page is "Welcome to the".
        dialog.sizeOfText = 20;
        dialog.DialogMenu = dialogMenu = Go("DialogMenu", ui);
        Wire(dialog, dialogMenu);
        quiz = Wire(Make<QuestionBoxManager>("QuestionBox", ui));
        box = quiz.gameObject;
        // Four choice buttons, each with a Text label child; answers[i] is the label of
        // choices[i].
        quiz.AllButtons = choices = Enumerable.Range(0, 4).Select(i => Make<Button>("Choice" + i, box)).ToArray();
        quiz.AllAnswers = answers = choices.Select(b => Make<Text>("Label", b.gameObject)).ToArray();
    }

    /// <summary>
    /// Builds the office. The player has an Animator, movement and a CharacterController, and there
    /// is a player camera and an inactive virtual camera. The network player's package holds two
    /// collected passwords. The computer has email, terminal and popup menus, and the popup's item
    /// stores under "password" the value that matches the second collected password.
    /// </summary>
    void Desk()
    {
        Host.DefineTags("SceneChanger");
        MakePlayer();
        player.AddComponent<Animator>();
        player.AddComponent<ThirdPersonMovement>().controller = player.AddComponent<CharacterController>();
        playerCam = Go("PlayerCamera", tag: "PlayerCamera");
        vcam = Go("VirtualCamera", active: false);
        net = Make<Player>("NetworkPlayer");
        net.tag = "NetworkPlayer";
        net.playerPkg = new PlayerPackage { PlayerData = new PlayerData() };
        net.playerPkg.PlayerData.PasswordManager.AddRange(new[] { "letmein", "hunter2" });
        computer = Wire(Make<ComputerUIManager>("ComputerScreen"));
        computer.VirtualCamera = vcam;
        computer.EmailMenu = (mail = Wire(Make<EmailUIManager>("EmailMenu", computer.gameObject))).gameObject;
        computer.TerminalMenu = (term = Wire(Make<TerminalUIManager>("TerminalMenu", computer.gameObject))).gameObject;
        computer.PopupMenu = (pop = Wire(Make<PopupUIManager>("PopupMenu", computer.gameObject))).gameObject;
        pop.computerUIManager = computer;
        pop.gameItem = new gameProtobuf.WorldItem();
        pop.gameItem.Dialog.Add(new DialogMap { Key = "password", Value = "hunter2" });
        desk = Make<DeskTrigger>("Desk");
        desk.FollowTarget = Go("Monitor");
        desk.VirtualCamera = vcam;
        desk.ComputerUIMenu = computer.gameObject;
        desk.cinemachineCamera = vcam.AddComponent<CinemachineVirtualCamera>();
    }

    /// <summary>
    /// Starts the office, adds any extra collected password after start so it lands last in the
    /// list, walks in and presses Return. The 121 frames cover the gap before the screen appears,
    /// which lies between 110 and 120 frames in the desk test.
    /// </summary>
    void AtDesk(string collected = null)
    {
        Scene("Office", Desk);
        Host.Frame();
        if (collected != null)
            net.playerPkg.PlayerData.PasswordManager.Add(collected);
        Host.Enter(desk.gameObject, player);
        Host.Key(KeyCode.Return);
        Host.Frames(121);
    }

    // A click, then the frame in which a menu opened for the first time starts.
    static void Open(Button button)
    {
        Host.Click(button.gameObject);
        Host.Frame();
    }

    /// <summary>
    /// Selects a dropdown index and submits it. Index 1 holds the item's password, and index 0 does
    /// not.
    /// </summary>
    void Submit(int option)
    {
        pop.dropDown.value = option;
        Host.Click(pop.SubmitBtn.gameObject);
    }

    [Fact]
    public void CollectionProgressShowsAmountOfTotalPerKindAndMagentaWhenComplete()
    {
        CollectionManager manager = null;
        Scene("GameMain", () =>
        {
            manager = Make<CollectionManager>("Collections");
            manager.collectionItems = new[] { 1, 3, 16 }.Select(k => new CollectionManager.CollectionItem { kind = k, displayText = Make<Text>("Kind" + k, manager.gameObject) }).ToArray();
        });
        Host.Frame();
        // The collections arrive out of kind order, and kind 16 has none.
        manager.SetCollectionContent(new List<Collection>
        {
            new Collection { Type = 3, Ammount = 2, Total = 2 },
            new Collection { Type = 1, Ammount = 1, Total = 4 },
        });
        var texts = manager.collectionItems.Select(i => i.displayText).ToList();
        // Each text reads "amount|total" for its own kind. A complete kind (2 of 2) turns magenta,
        // and a kind with no collection stays empty and white.
        Assert.Equal(new[] { "1|4", "2|2", "" }, texts.Select(t => t.text));
        Assert.Equal(new[] { Color.white, Color.magenta, Color.white }, texts.Select(t => t.color));
    }

    [Fact]
    public void DialogTriggerShowsTheEmoteAndReturnPagesTheTextUntilTheLastPage()
    {
        DialogTrigger sign = null;
        Scene("Campus", () =>
        {
            GameUI();
            MakePlayer();
            sign = Make<DialogTrigger>("Sign");
            sign.dialogContent = "Welcome to the campus security office";
        });
        Host.Frame();
        Assert.False(dialogMenu.activeSelf);
        Host.Enter(sign.gameObject, player);
        Assert.True(emote.activeSelf);
        Host.Key(KeyCode.Return);
        Assert.True(dialogMenu.activeSelf);
        // The sentence is split into three pages at width 20: "Welcome to the", "campus security",
        // "office".
        Assert.Equal("Welcome to the", dialog.textDisplay.text);
        Host.Click(dialog.NextBtn.gameObject);
        Assert.Equal("campus security", dialog.textDisplay.text);
        Assert.True(dialog.NextBtn.gameObject.activeSelf);
        Host.Click(dialog.NextBtn.gameObject);
        Assert.Equal("office", dialog.textDisplay.text);
        // On the last page the Next button no longer takes a click.
        Assert.False(Host.Click(dialog.NextBtn.gameObject));
        Host.Click(dialog.ExitBtn.gameObject);
        Assert.False(dialogMenu.activeSelf);
        Host.Leave(sign.gameObject, player);
        Assert.False(emote.activeSelf);
    }

    [Fact]
    public void DialogWrapPagesByWordsAndAOnePageTextHidesNextAtOnce()
    {
        // At width 10 even "hello big" is split, while at 11 "the quick" stays together. The
        // double space is dropped from the output.
        Assert.Equal(new[] { "hello", "big", "world" }, DialogManager.Wrap("hello big world", 10));
        Assert.Equal(new[] { "the quick", "brown fox" }, DialogManager.Wrap("the  quick brown fox", 11));
        Scene("Campus", GameUI);
        Host.Frame();
        dialog.SetDialogContent("Welcome to the campus security office");
        // New content replaces the earlier pages. A single page hides Next at once, and asking for
        // the next page then leaves the text unchanged.
        dialog.SetDialogContent("Badge in");
        Assert.Equal("Badge in", dialog.textDisplay.text);
        Assert.False(dialog.NextBtn.gameObject.activeSelf);
        dialog.ShowNextPage();
        Assert.Equal("Badge in", dialog.textDisplay.text);
    }

    [Fact]
    public void QuizTriggerShowsTheQuestionAndMarksTheRightChoicePass()
    {
        QuestionTrigger kiosk = null;
        Scene("Campus", () =>
        {
            GameUI();
            MakePlayer();
            kiosk = Make<QuestionTrigger>("Kiosk");
        });
        Host.Frame();
        Assert.False(box.activeSelf);
        Host.Enter(kiosk.gameObject, player);
        Assert.True(emote.activeSelf);
        Host.Key(KeyCode.Return);
        Assert.True(box.activeSelf);
        // The kiosk supplies its own question, and choice 2 is its right answer.
        Assert.StartsWith("If someone tries to walk in behind you", quiz.QuestionContent.text);
        Assert.Equal("Contact Security", answers[2].text);
        Assert.False(quiz.ResultContent.gameObject.activeSelf);
        Host.Click(choices[2].gameObject);
        Result(quiz.ResultContent, "[PASS]", Pass);
        Host.Click(quiz.ExitBtn.gameObject);
        Assert.False(box.activeSelf);
    }

    [Fact]
    public void QuizMarksAnotherChoiceFailOnATrueFalseQuestion()
    {
        Scene("Campus", GameUI);
        Host.Frame();
        // The answer is stored in lower case, yet the choice "False" passes. The result text
        // changes on every click.
        var question = new Question { Dialog = "Badges may be lent to friends.", Answer = "false" };
        question.Choices.AddRange(new[] { "True", "False" });
        quiz.SetContent(question);
        quiz.OpenMenu();
        Assert.Equal("False", answers[1].text);
        Host.Click(choices[0].gameObject);
        Result(quiz.ResultContent, "[FAIL]", Fail);
        Host.Click(choices[1].gameObject);
        Result(quiz.ResultContent, "[PASS]", Pass);
    }

    [Fact]
    public void DeskReturnSwapsToTheVirtualCameraShowsTheScreenLaterAndExitOrLeavingRestores()
    {
        Scene("Office", Desk);
        Host.Frame();
        Host.Enter(desk.gameObject, player);
        Host.Key(KeyCode.Return);
        // Return swaps to the virtual camera at once and aims it at the monitor.
        Assert.False(playerCam.activeSelf);
        Assert.True(vcam.activeSelf);
        Assert.Same(desk.FollowTarget.transform, desk.cinemachineCamera.LookAt);
        Assert.Same(desk.FollowTarget.transform, desk.cinemachineCamera.Follow);
        Host.Frames(110);
        // The screen is still hidden after 110 frames and shown after 120.
        Assert.False(computer.gameObject.activeSelf);
        Host.Frames(10);
        Assert.True(computer.gameObject.activeSelf);
        Host.Click(computer.ExitBtn.gameObject);
        Assert.False(computer.gameObject.activeSelf);
        Assert.True(playerCam.activeSelf && !vcam.activeSelf);
        // While still inside the trigger, Return swaps the cameras again, and leaving restores
        // them without going through Exit.
        Host.Key(KeyCode.Return);
        Assert.False(playerCam.activeSelf);
        Host.Leave(desk.gameObject, player);
        Assert.True(playerCam.activeSelf && !vcam.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PopupListsTheCollectedPasswordsAndTheItemsPasswordUnlocksTheMenus()
    {
        AtDesk("s3cret");
        // The dropdown lists the collected passwords in package order.
        Assert.Equal(new[] { "letmein", "hunter2", "s3cret" }, pop.dropDown.options.Select(o => o.text));
        Submit(1);
        Assert.False(computer.IsLocked);
        Host.Click(computer.EmailOpenBtn.gameObject);
        Host.Click(computer.TerminalOpenBtn.gameObject);
        Assert.True(mail.gameObject.activeSelf && term.gameObject.activeSelf);
    }

    [Fact]
    public void AnotherPasswordLeavesTheComputerLockedOpeningNothingAndThePopupNeverOpensByItsButton()
    {
        AtDesk();
        Submit(0);
        Assert.True(computer.IsLocked);
        // While locked, the open buttons show nothing.
        Host.Click(computer.EmailOpenBtn.gameObject);
        Host.Click(computer.TerminalOpenBtn.gameObject);
        Assert.False(mail.gameObject.activeSelf || term.gameObject.activeSelf);
        Host.Click(pop.ExitBtn.gameObject);
        Assert.False(pop.gameObject.activeSelf);
        // Even once the computer is unlocked, the popup's own button does not open it.
        computer.Unlock();
        Host.Click(computer.PopupOpenBtn.gameObject);
        Assert.False(pop.gameObject.activeSelf);
    }

    [Fact]
    public void EmailShowsTheMailAndReportOnAMaliciousOnePassesIgnoreFails()
    {
        AtDesk();
        Submit(1);
        Open(computer.EmailOpenBtn);
        Assert.Equal("From:Jordan Blake", mail.FromText.text);
        Assert.Equal("Subject:Test Subject", mail.SubjectText.text);
        Assert.Equal(new[] { "Test Body", "Follow!", "jordan.blake@mail.example", "malicousaf.example" },
            new[] { mail.BodyText, mail.LinkText, mail.PopupText1, mail.PopupText2 }.Select(t => t.text));
        Assert.False(mail.ResultContent.gameObject.activeSelf);
        // Report passes this mail and Ignore fails it, and the result updates on each click.
        Host.Click(mail.ReportBtn.gameObject);
        Result(mail.ResultContent, "[PASS]", Pass);
        Host.Click(mail.IgnoreBtn.gameObject);
        Result(mail.ResultContent, "[FAIL]", Fail);
        Host.Click(mail.ExitBtn.gameObject);
        Assert.False(mail.gameObject.activeSelf);
    }

    [Fact]
    public void TerminalShowsTheCipherPassesThePlaintextInAnyCaseAndExitClearsTheInput()
    {
        AtDesk();
        Submit(1);
        Open(computer.TerminalOpenBtn);
        Assert.Equal("epqlcdhik ar cei hirc odfce du cei wipk", term.BodyText.text);
        // Mixed case is given on purpose; the check passes it.
        term.InputText.text = "Hacktober is the BEST month of the year";
        Host.Click(term.ReportBtn.gameObject);
        Result(term.ResultContent, "[PASS]", Pass);
        Host.Click(term.ExitBtn.gameObject);
        Assert.False(term.gameObject.activeSelf || term.ResultContent.gameObject.activeSelf);
        // Exit hides the terminal and its result and clears the typed input.
        Assert.Equal("", term.InputText.text);
    }

    [Fact]
    public void TerminalFailsAWrongPlaintext()
    {
        AtDesk();
        Submit(1);
        Open(computer.TerminalOpenBtn);
        term.InputText.text = "hacktober is the worst month of the year";
        Host.Click(term.ReportBtn.gameObject);
        Result(term.ResultContent, "[FAIL]", Fail);
    }

    [Fact]
    public void HoverHelpShowsOnlyWhilePointedAtAndAPanelPlaysItsSoundOnEachEnable()
    {
        GameObject help = null, icon = null, panel = null;
        AudioSource sound = null;
        Scene("Campus", () =>
        {
            sound = Make<AudioSource>("OnEnableSound");
            help = Go("HelpText");
            icon = Make<MouseOverTrigger>("HelpIcon").gameObject;
            icon.GetComponent<MouseOverTrigger>().targetObject = help;
            panel = Make<SoundOnEnable>("Panel").gameObject;
        });
        // Enabling the panel while the scene was built has already started the sound. Toggling the
        // panel off and on plays it again.
        Assert.True(sound.isPlaying);
        Host.Frame();
        Assert.False(help.activeSelf);
        Host.PointerEnter(icon);
        Assert.True(help.activeSelf);
        Host.PointerExit(icon);
        Assert.False(help.activeSelf);
        sound.Stop();
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void AmbientMotionRotatesSpinsFloatsScrollsRefillsAndBlursWithinBounds()
    {
        // The shader is registered first so that Shader.Find returns it for both materials.
        Host.AddShader("Skybox/Panoramic");
        var shader = Shader.Find("Skybox/Panoramic");
        RotationAnimation fan = null;
        FloatingRock rock = null;
        GameObject rider = null, credits = null;
        Image fill = null;
        Renderer blur = null;
        Scene("Campus", () =>
        {
            var sky = Make<SkyboxManager>("Sky");
            sky.RotationPerSecond = 2f;
            sky.Skybox = new Material(shader);
            fan = Make<RotationAnimation>("Fan");
            fan.rotationSpeed = 60;
            rock = Make<FloatingRock>("Rock");
            rock.transform.position = new Vector3(0, 5, 0);
            rider = Go("Rider");
            credits = Make<elrirel.MoveDemo>("Credits").gameObject;
            credits.GetComponent<elrirel.MoveDemo>()._scrollSpeed = 10f;
            fill = Make<Image>("Fill", Go("Bar"));
            fill.fillAmount = 0.5f;
            fill.transform.parent.gameObject.AddComponent<FillImageAnim>();
            var wheel = Make<ExampleWheelController>("Wheel");
            wheel.gameObject.AddComponent<Rigidbody>();
            wheel.acceleration = 1000f;
            wheel.motionVectorRenderer = blur = Make<Renderer>("WheelMesh");
            blur.material = new Material(shader);
        });
        // The fill set to 0.5 has been reset to 0 once the scene is built.
        Assert.Equal(0f, fill.fillAmount);
        Host.Frame();
        // The rock is moved one unit below where it started before the rider steps on.
        rock.transform.position = new Vector3(0, 4, 0);
        Host.Enter(rock.gameObject, rider);
        Host.SetAxis("Mouse ScrollWheel", 1f);
        Host.Press(KeyCode.UpArrow);
        Host.Frame();
        // A rider inside the rock becomes its child, and leaving sets the rider free again.
        Assert.Same(rock.transform, rider.transform.parent);
        Assert.Equal(0.1f, rock.rb.velocity.y, 4);
        Host.Leave(rock.gameObject, rider);
        Assert.Null(rider.transform.parent);
        Assert.Equal(1f, rock.rb.mass);
        Host.Frames(60);
        // With _scrollSpeed 10, the credits stand at y -10 at this point.
        Assert.Equal(-10f, credits.transform.position.y);
        Assert.InRange(fill.fillAmount, 0.5f, 0.52f);
        Assert.Equal(1, fan.direction);
        // 62 frames have run so far (one, one, then sixty), and an angle near 62 matches a
        // rotationSpeed of 60 at one degree a frame.
        Assert.InRange(fan.transform.eulerAngles.z, 61.9f, 62.1f);
        Assert.Equal(Time.time * 2f, RenderSettings.skybox.GetFloat("_Rotation"));
        // Holding UpArrow drives the wheel, so the blur material shows +0.25. Holding DownArrow
        // turns it to -0.25.
        Assert.Equal(0.25f, blur.material.GetFloat("_MotionAmount"));
        Host.Release(KeyCode.UpArrow);
        Host.Press(KeyCode.DownArrow);
        Host.Frames(10);
        Assert.Equal(-0.25f, blur.material.GetFloat("_MotionAmount"));
    }
}
