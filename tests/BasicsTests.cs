/*
 * Checks the Loading bar's timing, MaterialFactory's per-shader cache, the post-processing
 * attributes, protobuf round trips and null handling in Utils, and Utils.GetArg. Scene builds the
 * objects a test needs, and Host.Frame or Host.Frames advances the engine, so each assertion reads
 * the state after a known number of frames.
 */
using System.Collections.Generic;
using CommonUtils;
using gameProtobuf;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class BasicsTests : EngineTest
{
    [Fact]
    public void LoadingFillsTheBarFromAFifthOfASecondThenShowsTheMainScreen()
    {
        Image fill = null;
        GameObject main = null, loader = null;
        Scene("Intro", () =>
        {
            main = new GameObject("MainScreen");
            main.SetActive(false);
            fill = Make<Image>("Fill");
            // The 0.6 is not kept: ten frames in, the bar reads exactly 0, so Loading restarts it
            // from empty.
            fill.fillAmount = 0.6f;
            var loading = Make<Loading>("Loader");
            loader = loading.gameObject;
            loading.loadingFill = fill;
            loading.MainScreen = main;
        });
        Host.Frames(10);
        Assert.Equal(0f, fill.fillAmount);
        Host.Frames(5);
        // Five frames later it has only begun to grow, to between 0.004 and 0.02, and at 165
        // frames the main screen is still hidden.
        Assert.InRange(fill.fillAmount, 0.004f, 0.02f);
        Host.Frames(150);
        Assert.False(main.activeSelf);
        Host.Frames(60);
        Assert.Equal(1f, fill.fillAmount);
        Assert.True(main.activeSelf);
        Assert.False(loader.activeSelf);
    }

    [Fact]
    public void MaterialFactoryKeepsOneNamedMaterialPerShaderAndDisposesThem()
    {
        Host.AddShader("Hidden/Post FX/Blur");
        var factory = new MaterialFactory();
        var blur = factory.Get("Hidden/Post FX/Blur");
        Assert.Same(blur, factory.Get("Hidden/Post FX/Blur"));
        Assert.Equal("PostFX - Blur", blur.name);
        // A shader name the host never added gives an ArgumentException rather than null.
        Assert.Throws<System.ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        Host.Frame();
        // After a frame the destroyed material compares equal to null through UnityEngine.Object's
        // ==, and Get builds a new one, so Dispose also emptied the cache.
        Assert.True(blur == null);
        Assert.NotSame(blur, factory.Get("Hidden/Post FX/Blur"));
    }

    [Fact]
    public void PostProcessingAttributesHoldTheirValues()
    {
        Assert.Equal(0.5f, new MinAttribute(0.5f).min);
        Assert.Equal("intensity", new GetSetAttribute("intensity").name);
        Assert.Equal("GetWheelValue", new TrackballAttribute("GetWheelValue").method);
    }

    [Fact]
    public void GameMessagesRoundTripThroughProtobuf()
    {
        var pkg = new PlayerPackage
        {
            PlayerData = new PlayerData { Id = "42", Name = "Ada" },
            WorldItems = new WorldItems(),
            Collections = new Collections(),
        };
        pkg.PlayerData.PasswordManager.Add("hunter2");
        pkg.WorldItems.List.Add(new gameProtobuf.WorldItem { Type = (ulong)ItemType.Badge, Name = "badge" });
        pkg.Collections.List.Add(new Collection { Type = 3, Ammount = 1, Total = 4 });
        // The package travels as serialized bytes inside GameMsg.Data, so reading it back takes
        // two deserializations.
        var msg = new GameMsg { Status = GameStatus.EXISTS, Type = GameMsg.GameType.PACKAGE, Data = Utils.ProtoSerialize(pkg) };

        var back = Utils.ProtoDeserialize<GameMsg>(Utils.ProtoSerialize(msg));
        var backPkg = Utils.ProtoDeserialize<PlayerPackage>(back.Data);

        Assert.Equal(GameStatus.EXISTS, back.Status);
        Assert.Equal(GameMsg.GameType.PACKAGE, back.Type);
        Assert.Equal("Ada", backPkg.PlayerData.Name);
        Assert.Equal(new List<string> { "hunter2" }, backPkg.PlayerData.PasswordManager);
        Assert.Equal((ulong)ItemType.Badge, backPkg.WorldItems.List[0].Type);
        Assert.Equal(4UL, backPkg.Collections.List[0].Total);
    }

    [Fact]
    public void ProtoHelpersTurnNullAndMalformedInputIntoNull()
    {
        Assert.Null(Utils.ProtoSerialize<GameMsg>(null));
        Assert.Null(Utils.ProtoDeserialize<GameMsg>(null));
        // Bytes that do not parse as a GameMsg give null rather than an exception.
        Assert.Null(Utils.ProtoDeserialize<GameMsg>(new byte[] { 0x0A, 0xFF, 0x01 }));
    }

    [Fact]
    public void GetArgReturnsTheTokenAfterTheNameOrNull()
    {
        var args = System.Environment.GetCommandLineArgs();
        // The lookup reads this test process's own command line: the first token is followed by
        // the second, and the last token has no follower, so it gives null.
        Assert.Equal(args[1], Utils.GetArg(args[0]));
        Assert.Null(Utils.GetArg(args[args.Length - 1]));
        Assert.Null(Utils.GetArg("LOGICSERVER-not-given"));
    }
}
