/*
 * Exercises the game end to end. Each test builds a fresh GameScene, feeds it the same commands
 * the console accepts, then checks the Status line, scene objects, saved preferences or printed
 * output. Tests run one at a time because the scene, the pointer, the game mode, the preferences
 * file and the Play Games platform are all static or on disk. Preferences are wiped before each
 * test, while event counts and achievements persist for the whole test process.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's scene, one job a test.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // xUnit constructs the class anew for each test, so every test starts with no unlocks
        // saved.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Runs the commands, separated by ';', on a fresh scene.
    /// </summary>
    private static GameScene Play(string commands)
    {
        GameScene scene = new GameScene();
        Run(scene, commands);
        return scene;
    }

    private static void Run(GameScene scene, string commands)
    {
        // Commands are split on ';' and trimmed, and each one runs its own frame through
        // GameScene.Run.
        foreach (string command in commands.Split(';'))
        {
            scene.Run(command.Trim());
        }
    }

    /// <summary>
    /// A press and a release on item i of the open shop.
    /// </summary>
    private static string Tap(int i)
    {
        // Aims at the item's centre as MakeItem places it: Tap(3) gives press 350 500; release 350
        // 500, which is a button down in one frame and a button up in the next.
        return "press " + (100 * i + 50) + " 500; release " + (100 * i + 50) + " 500";
    }

    private static string Printed(GameScene scene, string commands)
    {
        // Console output is captured only while the commands run and is restored even if one
        // throws, so later prints and other tests see the real console.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Run(scene, commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    private static float ModShelfAngle(GameScene scene)
    {
        return scene.modShelf.rotationalContent.transform.eulerAngles.y;
    }

    [Fact]
    public void StartShowsTheMainScreenWithTheFirstAtomAndMod()
    {
        GameScene scene = new GameScene();

        Assert.StartsWith("screen=MainScene mode=free atom=0 mod=0 tint=RGBA(1,1,1,1) smoke=0 arrow=0 zoom=1 ",
            scene.Status());
        Assert.Contains("volume=1 banners=atom9,mod3 ", scene.Status());
        // Children 0 and 1 of the vape are the scene's two smoke objects, so indices 2 and 3 are
        // the next two, the ones named as atom and mod.
        Assert.Equal(new[] { "$atom", "$mod" },
            Enumerable.Range(2, 2).Select(i => scene.tap.vapeObj.transform.GetChild(i).gameObject.name));
    }

    [Fact]
    public void EachScreenShowsAloneWithItsArrowModeAndZoom()
    {
        GameScene scene = new GameScene();
        string[][] screens =
        {
            new[] { "OpenShopMod", "ShopMod", "free", "1", "1.5" },
            new[] { "OpenShopAtom", "ShopAtom", "free", "2", "1.5" },
            new[] { "OpenShopLiquid", "ShopLiquid", "free", "3", "1.5" },
            new[] { "OpenChallengeScene", "ChallengeScene", "challenge", "4", "1" },
            new[] { "OpenMainScene", "MainScene", "free", "0", "1" },
        };
        // The clicks run in order on one scene, so each row also checks that leaving the previous
        // screen hid it and reset its mode, arrow and zoom.
        foreach (string[] screen in screens)
        {
            scene.Run("click " + screen[0]);

            Assert.Contains("screen=" + screen[1] + " mode=" + screen[2] + " ", scene.Status());
            Assert.Contains(" arrow=" + screen[3] + " zoom=" + screen[4] + " ", scene.Status());
            Assert.Equal(screen[2] == "challenge", scene.tap.gmManager.GetComponent<ChallengeGMC>().enabled);
            Assert.Equal(screen[2] == "challenge", scene.tap.chalGMPanel.activeSelf);
        }
    }

    [Fact]
    public void TappingALiquidTintsTheSmoke()
    {
        // Liquid 2 maps to vapeColors[2], which is blue.
        GameScene scene = Play("click OpenShopLiquid; " + Tap(2));

        Assert.Contains(" tint=RGBA(0,0,1,1) ", scene.Status());
    }

    [Fact]
    public void TappingAModSwapsTheMod()
    {
        GameScene scene = Play("click OpenShopMod; " + Tap(5));

        Assert.Contains(" mod=5 ", scene.Status());
        // Exactly one mod child shows that the swap replaced the old mod rather than adding one
        // beside it.
        Assert.Single(Enumerable.Range(0, scene.tap.vapeObj.transform.childCount),
            i => scene.tap.vapeObj.transform.GetChild(i).gameObject.name == "$mod");
    }

    [Fact]
    public void TappingAnAtomSwapsTheAtomAndMovesTheSmoke()
    {
        GameScene scene = Play("click OpenShopAtom; " + Tap(4));

        Assert.Contains(" atom=4 ", scene.Status());
        // smokePos[4] = 1 + 4/10 = 1.4.
        Assert.Contains(" smoke=1.4 ", scene.Status());
    }

    [Fact]
    public void ReleasingOnAnotherItemOrOnNothingSelectsNothing()
    {
        // Three misses: a press on mod 5 (x 550) with a release on mod 6 (x 650); a release at y
        // 1500, outside every box's 450..550; and a press on nothing with a release on mod 5.
        GameScene scene = Play("click OpenShopMod; press 550 500; release 650 500; press 550 500; release 550 1500; press 550 1500; release 550 500");

        Assert.Contains(" mod=0 ", scene.Status());
    }

    [Fact]
    public void FirstTapUnlocksAndOpensThePageSecondSwapsAndARestartKeepsIt()
    {
        GameScene scene = new GameScene();

        // Mod 3 and atom 9 start locked: the first tap on each opens a page and unlocks the item
        // without selecting it, so both stay at 0 and the banners go.
        string printed = Printed(scene, "click OpenShopMod; " + Tap(3) + "; click OpenShopAtom; " + Tap(9));

        Assert.Contains("OpenURL market://details?id=com.example.mobilevapelite", printed);
        Assert.Contains("OpenURL https://www.instagram.com/examplestudio/", printed);
        Assert.Contains(" atom=0 mod=0 ", scene.Status());
        Assert.Contains(" banners= ", scene.Status());
        Assert.Equal(1, PlayerPrefs.GetInt("modIsUnlocked.3"));

        // Taps on the now unlocked items select them.
        Run(scene, Tap(9) + "; click OpenShopMod; " + Tap(3));
        Assert.Contains(" atom=9 mod=3 ", scene.Status());

        // A new scene in the same test reads the same preferences file, so the unlocks and hidden
        // banners survive a restart.
        Assert.Contains(" banners= ", new GameScene().Status());
    }

    [Fact]
    public void OpeningEachShopTabCountsItsEvent()
    {
        string[] events = { GPGSIds.event_mods_tab_opened, GPGSIds.event_atoms_tab_opened, GPGSIds.event_liquids_tab_opened };
        Func<ulong[]> counts = () => events.Select(id =>
        {
            ulong count = 0;
            // FetchEvent here answers at once, so count is set before the lambda returns.
            PlayGamesPlatform.Instance.Events.FetchEvent(DataSource.ReadCacheOrNetwork, id, (status, e) => count = e.CurrentCount);
            return count;
        }).ToArray();
        // The platform instance is static and keeps its counts across tests, so the check compares
        // against the counts taken first rather than fixed numbers.
        ulong[] before = counts();

        Play("click OpenShopMod; click OpenShopAtom; click OpenShopLiquid; click OpenMainScene");

        Assert.Equal(before.Select(count => count + 1), counts());
    }

    [Fact]
    public void MainScreenReportsEachComboAndTheAchievementsScreenListsThem()
    {
        // Each locked item needs two taps, one to unlock and one to select, which leaves atom 9
        // with mod 3 before returning to the main screen.
        GameScene scene = Play("click OpenShopAtom; " + Tap(9) + "; " + Tap(9) + "; click OpenShopMod; " + Tap(3) + "; " + Tap(3));

        Assert.Contains("ReportProgress " + GPGSIds.achievement_vaping_the_rainbow + " 100",
            Printed(scene, "click OpenMainScene"));
        Assert.Contains("ReportProgress " + GPGSIds.achievement_hitman_oh_yeah + " 100",
            Printed(scene, "click OpenShopAtom; " + Tap(6) + "; click OpenShopMod; " + Tap(19) + "; click OpenMainScene"));

        string shown = Printed(scene, "click OpenGoogleAchievements");
        Assert.Contains("Achievement " + GPGSIds.achievement_vaping_the_rainbow + " 100", shown);
        Assert.Contains("Achievement " + GPGSIds.achievement_hitman_oh_yeah + " 100", shown);
    }

    [Fact]
    public void DraggingTurnsTheShelfWithinZeroToMaxAngleOnlyInFreeMode()
    {
        // A drag from 864 to 324, half the 1080 width leftward, turns the shelf to 30 degrees.
        GameScene scene = Play("click OpenShopMod; press 864 1000; move 324 1000; release 324 1000");
        Assert.Equal(30, ModShelfAngle(scene), 3);

        // A full rightward drag would go below zero and is held at 0.
        Run(scene, "press 0 1000; move 1080 1000; release 1080 1000");
        Assert.Equal(0, ModShelfAngle(scene), 3);

        // Two full leftward drags overshoot and stop at the shelf's maxAngle of 90.
        Run(scene, "press 1080 1000; move 0 1000; release 0 1000; press 1080 1000; move 0 1000; release 0 1000");
        Assert.Equal(90, ModShelfAngle(scene), 3);

        // Switching the static mode by hand makes the next drag leave the shelf where it is.
        GamemodeManager.gamemode = "challenge";
        Run(scene, "press 0 1000; move 1080 1000; release 1080 1000");
        Assert.Equal(90, ModShelfAngle(scene), 3);
    }

    [Fact]
    public void ShelfReopensAtZeroAfterADrag()
    {
        // Leaving and reopening the mod shop resets the 30 degree turn to 0.
        GameScene scene = Play("click OpenShopMod; press 864 1000; move 324 1000; release 324 1000; click OpenMainScene; click OpenShopMod");

        Assert.Equal(0, ModShelfAngle(scene), 3);
    }

    [Fact]
    public void ViewTriggerShowsAModOrAtomHighlightWhileTheItemIsInside()
    {
        // A mod's highlight is its child 2 and an atom's is its child 1, the same children Status
        // reads.
        GameScene scene = Play("click OpenShopMod; enter mod7");
        Assert.True(scene.mods[7].transform.GetChild(2).gameObject.activeSelf);

        Run(scene, "exit mod7; click OpenShopAtom; enter atom8");
        Assert.False(scene.mods[7].transform.GetChild(2).gameObject.activeSelf);
        Assert.True(scene.atoms[8].transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void SoundFollowsTheVapesVisibility()
    {
        // From the challenge screen the vape stays in the challenge holder, which a shop tab hides.
        GameScene scene = Play("click OpenChallengeScene; click OpenShopMod");
        // Volume drops to 0 while the vape is hidden and returns to 1 once the main screen shows
        // it.
        Assert.Contains(" volume=0 ", scene.Status());

        scene.Run("click OpenMainScene");
        Assert.Contains(" volume=1 ", scene.Status());
    }
}
