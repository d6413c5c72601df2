/*
 * Plays each scene through Host with the same text lines a user would type: "click", then an
 * object name, a method name and an optional argument, or "wait" with a number of seconds. Each
 * test first calls Start, which writes the prefs to a temporary file, seeds UnityEngine.Random and
 * loads the scene. It then sends lines through Do and checks GameObjects, Text values, PlayerPrefs
 * and Engine.Scene, all found by name. Host, PlayerPrefs and Random are reached through static
 * calls, so they are shared state, and the assembly attribute makes the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each part of the game played through the example host, with the clicks that a user types.
public class GameTests
{
    // Seeds whose deals end a round in a known way.
    const int SingleLost = 0, SingleWon = 1, FourLost = 0, FourWon = 1, PlayerSideWins = 4, PcSideWins = 0;

    /// <summary>
    /// Returns the prefs file path, so a test can start the scene again on the same saved state, as
    /// the jackpot restart test does.
    /// </summary>
    static string Start(string scene, string prefs = "", int seed = 0)
    {
        string file = Path.GetTempFileName();
        // Each space becomes a line break, so no key or value may contain a space. For example,
        // "PlayerTotalCoins=500 PlayerName=X" is written as two lines, and "" writes an empty
        // file.
        File.WriteAllText(file, prefs.Replace(' ', '\n'));
        // Seeding before Host.Start lets the same seed give the same deal on every run, which the
        // seed constants depend on.
        UnityEngine.Random.InitState(seed);
        Host.Start(scene, file);
        return file;
    }

    static string Do(string line) { return Host.Do(line); }
    /// <summary>
    /// Is true when Find returns an object of that name; the tests use this to check whether a
    /// panel or marker is showing.
    /// </summary>
    static bool Shows(string name) { return GameObject.Find(name) != null; }
    /// <summary>
    /// Throws if nothing of that name is found, so call it only for objects the scene is expected
    /// to show.
    /// </summary>
    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    static int Coins() { return PlayerPrefs.GetInt("PlayerTotalCoins"); }
    /// <summary>
    /// Reads the Text component's enabled flag rather than whether its GameObject is shown.
    /// </summary>
    static bool Enabled(string text) { return GameObject.Find(text).GetComponent<Text>().enabled; }

    // Whether a shuffled deck, made in the order of its names from first on, keeps some card where it was.
    static bool KeepsACard(GameObject[] deck, int first)
    {
        // Card i is in place when its name is i + first. For example, with first 1, a deck whose
        // third card is named "3" returns true; an empty deck returns false.
        return Enumerable.Range(0, deck.Length).Any(i => deck[i].name == "" + (i + first));
    }

    // The names of a pile's cards that have been revealed, in order.
    static string[] Revealed(string pile)
    {
        Transform t = GameObject.Find(pile).transform;
        // Takes the children in transform order and keeps those whose own activeSelf flag is set,
        // so a child counts as revealed even if its parent is hidden.
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name).ToArray();
    }

    // Call at each of the player's turns until the game-over screen shows.
    static void PlayRound(string manager)
    {
        // At most 400 passes, each of which clicks call or waits 0.5 s. That gives up to 200
        // seconds of game time before the assert fails, and the loop stops as soon as Game_Over
        // shows.
        for (int i = 0; i < 400 && !Shows("Game_Over"); i++)
            Do(Shows("PlayerUI") ? "click " + manager + " OnCallClick" : "wait 0.5");
        Assert.True(Shows("Game_Over"));
    }

    static void AssertWinner(string pile, string cap)
    {
        string target = GameObject.Find("FinalComapreCard").GetComponent<Image>().sprite.name;
        // Last throws when the pile has no revealed card, so a winner pile must have at least one.
        Assert.Equal(target, Revealed(pile).Last());
        // The winner marker must sit exactly at the cap of the winning seat.
        Assert.Equal(GameObject.Find(cap).transform.position, GameObject.Find("WinnerImage").transform.position);
    }

    [Fact]
    public void MenuPanelsOpenAndCloseAndTheRayTurns()
    {
        Start("Menu");
        // Each tuple names the MenuManager method that opens a panel, the panel itself, and the
        // argument OnBackClick needs to close that panel.
        var panels = new[] { ("OnPlayClick", "GameState", "GameStateBack"), ("OnAboutClick", "AboutMenu", "AboutBack"),
            ("OnHelpClick", "HelpMenu", "HelpBack"), ("OnSettingClick", "SettingMenu", "SettingBack") };
        foreach (var (open, panel, back) in panels)
        {
            Do("click MenuManager " + open);
            Assert.True(Shows(panel));
            Assert.False(Shows("MainMenu"));
            Do("click MenuManager OnBackClick " + back);
            Assert.False(Shows(panel));
            Assert.True(Shows("MainMenu"));
        }
        Do("click MenuManager OnGameStateclick FourPlayer");
        Do("click MenuManager OnBackClick PotMenuBack");
        Assert.False(Shows("PotTableSelectionMenu"));
        Assert.True(Shows("MainMenu"));
        // One second later the ray's z angle must be 30 degrees further on, compared to one
        // decimal place.
        float turned = GameObject.Find("RayObject").transform.rotation.eulerAngles.z;
        Do("wait 1");
        Assert.Equal(turned + 30, GameObject.Find("RayObject").transform.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void GameModeOpensThePotsOrTheSinglePlayerRound()
    {
        // With 500 coins the one-player choice loads a scene, while the 400 in the next test only
        // shows the message. Do returns the new screen, whose report begins with the scene name.
        Start("Menu", "PlayerTotalCoins=500");
        Do("click MenuManager OnPlayClick");
        Do("click MenuManager OnGameStateclick FourPlayer");
        Assert.True(Shows("PotTableSelectionMenu"));
        Assert.False(Shows("GameState"));
        Assert.StartsWith("== SinglePlayer ==", Do("click MenuManager OnGameStateclick OnePlayer"));
    }

    [Fact]
    public void APotTakesTheCoinsAndOpensTheFourPlayerRound()
    {
        Start("Menu", "PlayerTotalCoins=5000");
        // Choosing a 1000 pot moves 1000 of the 5000 coins into PlayerPotCoins, leaving 4000, and
        // loads the four-player scene.
        Do("click MenuManager OnPotCoinSelectClick 1000");
        Assert.Equal(1000, PlayerPrefs.GetInt("PlayerPotCoins"));
        Assert.Equal(4000, Coins());
        Assert.Equal("FourPlayerScene", Engine.Scene);
    }

    [Fact]
    public void NotEnoughCoinsShowTheMessageAndLoadNothing()
    {
        Start("Menu", "PlayerTotalCoins=400");
        Do("click MenuManager OnGameStateclick OnePlayer");
        Assert.True(Shows("MessageBox"));
        // The message hides itself once 2.1 seconds have passed.
        Do("wait 2.1");
        Assert.False(Shows("MessageBox"));
        Do("click MenuManager OnPotCoinSelectClick 500");
        Assert.True(Shows("MessageBox"));
        Assert.Equal(400, Coins());
        Assert.Equal("Menu", Engine.Scene);
    }

    [Fact]
    public void ShareSendsTheStoreLinkToAndroid()
    {
        Start("Menu");
        // The screen report lists the started intent's class, followed by every call made on it in
        // order.
        string screen = Do("click MenuManager shareApp");
        Assert.Contains("Android started: android.content.Intent setAction(android.intent.action.SEND) setType(text/plain)"
            + " putExtra(android.intent.extra.SUBJECT, Ek Patti Poker,PLAY THIS AWESOME GAME. GET IT ON THE PLAYSTORE AT THIS LINK)"
            + " putExtra(android.intent.extra.TEXT, https://play.google.com/store/apps/details?id=com.example.ekpattipoker&hl=en)", screen);
    }

    [Fact]
    public void ProfileShowsGamesCoinsAndName()
    {
        // Lost counts are total minus wins: 5 − 2 = 3 for single play and 4 − 1 = 3 for
        // multiplayer.
        Start("Menu", "SingalPlayingTotal=5 SingalPlayerWin=2 MultiPlayingTotal=4 MultiPlayerWin=1 PlayerTotalCoins=700 PlayerName=Raj");
        string[] texts = { "S_Total", "S_Win", "S_Lost", "M_Total", "M_Win", "M_Lost", "TotalCoins", "PlayerName" };
        Assert.Equal(new[] { "5", "2", "3", "4", "1", "3", "700", "Raj" }, texts.Select(Text));
    }

    [Fact]
    public void JackpotSpinsOnAFirstLaunchAndPaysTheDigits()
    {
        Start("Menu", "PlayerTotalCoins=100");
        Button spin = GameObject.Find("SpinButton").GetComponent<Button>();
        Assert.True(spin.interactable);
        Do("click DailyBounusTimer OnSpinCollect");
        Do("wait 0.2");
        Assert.False(spin.interactable);
        Do("wait 8");
        string number = Text("Slot1") + Text("Slot2") + Text("Slot3");
        // Each slot shows one digit from 0 to 8, and the coins grow by the three digits read as
        // one number. For example, "305" turns 100 coins into 405.
        Assert.Matches("^[0-8]{3}$", number);
        Assert.Equal(100 + int.Parse(number), Coins());
        Assert.StartsWith("Congratulations", Text("StatusText"));
        Assert.Equal("05:", Text("hoursLabel"));
    }

    [Fact]
    public void JackpotKeepsItsTimeOverARestartAndComesBackAtZero()
    {
        // The prefs path is kept so Host.Start can reload the same file after Quit, and the
        // countdown and disabled button must survive the restart.
        string prefs = Start("Menu");
        Do("click DailyBounusTimer OnSpinCollect");
        Do("wait 9");
        Host.Quit();
        Host.Start("Menu", prefs);
        Do("wait 1");
        Assert.Equal("05:", Text("hoursLabel"));
        Assert.Equal("59:", Text("minLabel"));
        Assert.False(GameObject.Find("SpinButton").GetComponent<Button>().interactable);

        // A saved time 25 hours in the past, written with DateTime.ToBinary, must leave the spin
        // available straight away.
        Start("Menu", "BonusReceived=1 time=21600 sysString=" + DateTime.Now.AddHours(-25).ToBinary());
        Do("wait 0.1");
        Assert.True(GameObject.Find("SpinButton").GetComponent<Button>().interactable);

        // A 3-second countdown saved now must enable the spin once 4 seconds have passed.
        Start("Menu", "BonusReceived=1 time=3 sysString=" + DateTime.Now.ToBinary());
        Do("wait 4");
        Assert.True(GameObject.Find("SpinButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void SinglePlayerRoundRaisesAndIsLostToTheAI()
    {
        Start("Menu", "PlayerTotalCoins=5000 PlayerName=Raj", SingleLost);
        Do("click MenuManager OnGameStateclick OnePlayer");
        Assert.True(KeepsACard(GameObject.Find("Single_PlayManager").GetComponent<Single_PlayManager>().cardArray, 0));
        Do("wait 12");
        // Twelve seconds after the start, 500 of the 5000 coins have been taken, leaving 4500.
        Assert.Equal("4500", Text("PlayerCoins"));
        Assert.True(Shows("PotIncreaseUI"));
        Do("click Single_PlayManager PlusMoneyInPot");
        Do("wait 3");
        // One raise brings the pot to 1500, and one call then adds 500 more, giving 2000.
        Assert.Equal("1500", Text("Pot"));
        Do("click Single_PlayManager OnCallClick");
        Do("wait 1.1");
        Assert.Equal("2000", Text("Pot"));
        PlayRound("Single_PlayManager");
        AssertWinner("B", "cap_3");
        Assert.True(Shows("LostScreen"));
        Assert.True(Shows("lostcubeA"));
        Assert.Equal(4000, Coins());
        // The coin texts on the game-over screen begin with a space.
        Assert.Equal(" 4000", Text("PlayerCoinsText1"));
        Assert.StartsWith("== Menu ==", Do("click Game_Over OnClickQuit"));
    }

    [Fact]
    public void GameOverPaysASinglePlayerWinAndPlaysAgain()
    {
        Start("Menu", "PlayerTotalCoins=5000 PlayerName=Raj", SingleWon);
        Do("click MenuManager OnGameStateclick OnePlayer");
        Do("wait 12");
        Do("click Single_PlayManager PlusMoneyInPot");
        PlayRound("Single_PlayManager");
        AssertWinner("A", "cap_1");
        Assert.True(Shows("Congratulationscreen"));
        int pot = int.Parse(Text("Pot"));
        // A win returns the pot on top of the 4000 left after play.
        Assert.Equal(4000 + pot, Coins());
        Assert.Equal(" " + Coins(), Text("PlayerCoinsText0"));
        Assert.Equal("Raj", Text("PlayerName0"));
        Assert.Equal(1, PlayerPrefs.GetInt("SingalPlayingTotal"));
        Assert.Equal(1, PlayerPrefs.GetInt("SingalPlayerWin"));
        // The argument 0 replays the single-player scene.
        Do("click Game_Over OnClickPlayAgain 0");
        Assert.Equal("SinglePlayer", Engine.Scene);
        Assert.False(Shows("Game_Over"));
    }

    [Fact]
    public void WithoutCoinsARaiseAndPlayingAgainDoNothing()
    {
        Start("Menu", "PlayerTotalCoins=500", SingleLost);
        Do("click MenuManager OnGameStateclick OnePlayer");
        Do("wait 12");
        Do("click Single_PlayManager PlusMoneyInPot");
        Do("wait 3");
        // With only 500 coins the raise still makes the pot 1000, and the round ends with 0 coins.
        // Play again then leaves the lost screen up, because nothing is left to pay.
        Assert.Equal("1000", Text("Pot"));
        PlayRound("Single_PlayManager");
        Assert.Equal(0, Coins());
        Do("click Game_Over OnClickPlayAgain 0");
        Assert.True(Shows("LostScreen"));

        Start("Menu", "PlayerTotalCoins=1000", FourLost);
        Do("click MenuManager OnPotCoinSelectClick 1000");
        PlayRound("FourPlayerManager");
        Do("click Game_Over OnClickPlayAgain 1");
        Assert.True(Shows("LostScreen"));
        Assert.Equal(0, Coins());
    }

    [Fact]
    public void FourPlayerRoundGoesRoundUntilTheTargetCard()
    {
        Start("Menu", "PlayerTotalCoins=5000 PlayerName=Raj", FourLost);
        Do("click MenuManager OnPotCoinSelectClick 1000");
        Assert.True(KeepsACard(GameObject.Find("FourPlayerManager").GetComponent<FourPlayerManager>().cardArray, 0));
        Do("wait 9");
        Assert.True(Shows("PlayerUI"));
        PlayRound("FourPlayerManager");
        // Cards fall in turn from A to D, so the counts never rise from A to D, and D trails A by
        // at most one. For example, 5,5,4,4 passes and 5,4,4,5 fails.
        int[] counts = new[] { "A", "B", "C", "D" }.Select(p => Revealed(p).Length).ToArray();
        Assert.True(counts[0] >= counts[1] && counts[1] >= counts[2] && counts[2] >= counts[3] && counts[3] >= counts[0] - 1);
        // Since the player lost, the winner is the first of B, C and D with no lost marker. Its
        // cap number is its place in "ABCD" plus one, so C gives cap_3.
        string winner = "BCD".First(p => Shows("lostcube" + p) == false).ToString();
        AssertWinner(winner, "cap_" + ("ABCD".IndexOf(winner) + 1));
        Assert.True(Shows("LostScreen"));
        Assert.Equal("4000", Text("Pot"));
        Assert.Equal(4000, Coins());
        Assert.Equal(1, PlayerPrefs.GetInt("MultiPlayingTotal"));
        Do("click Game_Over OnClickPlayAgain 1");
        // Playing four-player again takes another 1000 pot, so 4000 becomes 3000.
        Assert.Equal(3000, Coins());
        Assert.False(Shows("Game_Over"));
    }

    [Fact]
    public void AFourPlayerWinPaysThePotTimesFour()
    {
        Start("Menu", "PlayerTotalCoins=5000", FourWon);
        Do("click MenuManager OnPotCoinSelectClick 1000");
        PlayRound("FourPlayerManager");
        AssertWinner("A", "cap_1");
        // Of the 5000 coins, 4000 remain after the 1000 pot, and the win adds 4000 more, giving
        // 8000.
        Assert.Equal(8000, Coins());
        Assert.Equal("8000", Text("PlayerCoinsText0"));
        Assert.Equal(1, PlayerPrefs.GetInt("MultiPlayerWin"));
    }

    [Fact]
    public void PickingACardShowsItAndOpensTheGame()
    {
        Start("Main");
        Do("click 7 OnCardClick 7");
        // The picked card is saved as a string, and the starting points are 500 for the player and
        // 1000 for the PC.
        Assert.Equal("7", PlayerPrefs.GetString("CardIndexNo"));
        Assert.Equal("selected card 7", GameObject.Find("CardImage").GetComponent<Image>().sprite.name);
        Assert.Equal(500, PlayerPrefs.GetInt("_SetPlayerPoint"));
        Assert.Equal(1000, PlayerPrefs.GetInt("_SetPCPoint"));
        Do("click CardSelctionHandle OnClickSelectOther");
        Assert.False(Shows("CardSelctionHandle"));
        // The card is enlarged by hand so the test can show that onFingerExit puts the scale back
        // to 1.
        GameObject.Find("9").transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        Do("click 9 onFingerExit");
        Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("9").transform.localScale);
        Do("click 9 OnCardClick 9");
        Do("click CardSelctionHandle OnClickPlayGame");
        // Manager's deck is named from 1, so the first card counts as in place when it is named
        // "1".
        Assert.True(KeepsACard(GameObject.Find("Manager").GetComponent<Manager>().CardArray, 1));
        Assert.False(Shows("CardSelectPanel"));
        Assert.Equal("card 9", GameObject.Find("CompitveCard").GetComponent<Image>().sprite.name);
        Assert.Equal("500", Text("TotalPlayerPoint"));
    }

    // Throws cards until the chosen one falls; its side wins and the points move by twice the stake.
    static void PlayPlateAndCash(int seed, int raises)
    {
        Start("Main", "", seed);
        Do("click 7 OnCardClick 7");
        Do("click CardSelctionHandle OnClickPlayGame");
        Do("click Manager PotEnable");
        Assert.True(Shows("PotAddedPanle"));
        for (int i = 0; i < raises; i++) Do("click Manager OnclickPotPlus");
        Do("click Manager Potclose");
        Assert.False(Shows("PotAddedPanle"));
        // Each raise adds 10 up to 260. For example, 3 raises stake 30, while 30 raises would make
        // 300 and so stop at 260.
        int stake = Math.Min(10 * raises, 260);
        Assert.Equal("" + (500 - stake), Text("TotalPlayerPoint"));
        // Up to 300 passes, each clicking call when it shows or waiting 0.5 s, until the
        // play-again control appears.
        for (int i = 0; i < 300 && !Shows("playagin"); i++) Do(Shows("Callbutton") ? "click Manager OnCardClickCall" : "wait 0.5");
        Assert.False(Shows("callbtn"));
        // The chosen card 7 ending in the CardWest animator state means the player's side won.
        bool west = GameObject.Find("7").GetComponent<Animator>().state == "CardWest";
        Assert.Equal(west, Enabled("player"));
        Assert.Equal(!west, Enabled("apponet"));
        // The winning side gains twice the stake, counted from the starting points. A stake of 30
        // gives 560 to 940 when the player wins; a stake of 260 gives −20 to 1520 when the PC
        // wins.
        Assert.Equal("" + (west ? 500 + 2 * stake : 500 - 2 * stake), Text("TotalPlayerPoint"));
        Assert.Equal("" + (west ? 1000 - 2 * stake : 1000 + 2 * stake), Text("TotalPcPoint"));
    }

    [Fact]
    public void PlateAndCashRoundIsWonOnThePlayersSide()
    {
        PlayPlateAndCash(PlayerSideWins, 3);
        Assert.True(Enabled("player"));
        // Play again returns to card selection and hides Manager.
        Do("click Manager PlayAgain");
        Assert.True(Shows("CardSelectPanel"));
        Assert.False(Shows("Manager"));
    }

    [Fact]
    public void PlateAndCashStakeStopsAt260AndThePcSideCanWin()
    {
        PlayPlateAndCash(PcSideWins, 30);
        Assert.True(Enabled("apponet"));
    }
}
