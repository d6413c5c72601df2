// The example host's scenes: each scene's objects built in code, as the scene files would hold them in Unity.
// Missing art and sound are blank placeholders named after what they stand for.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code under the name that Engine.Load looks up; "Main" builds the
/// Plate and Cash scene. Engine.Load runs a build while it is loading, so AddComponent sends no
/// OnEnable halfway through, and scripts start only once all their fields are filled. Make, Panel,
/// Labels and Script create objects and fill the fields, and each scene method wires its scripts to
/// them. Register also puts 52 sprites into Resources.
/// </summary>
public static class Scenes
{
    static string[] seats = { "A", "B", "C", "D" };

    public static void Register()
    {
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["SinglePlayer"] = SinglePlayer;
        Engine.Scenes["FourPlayerScene"] = FourPlayerScene;
        Engine.Scenes["Main"] = PlateAndCash;
        // The keys and sprite names run from "0" to "51", for scripts that load a sprite by its
        // number.
        for (int i = 0; i < 52; i++) Resources.Assets["" + i] = new Sprite { name = "" + i };
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // The parent is set before the active flag, and the parent setter keeps the world
        // position. A new object stands at the origin, so its local position stays zero.
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    // An object that shows a picture: a panel, a highlight, a card back.
    static GameObject Panel(string name, Transform parent = null, bool active = false)
    {
        GameObject g = Make(name, parent, active);
        g.AddComponent<Image>().sprite = new Sprite { name = name };
        return g;
    }

    static Text[] Labels(Transform parent, params string[] names)
    {
        // Each label gets its own active child object named after it, in the order the names are
        // given, which the callers rely on when they index the array.
        return names.Select(n => Make(n, parent).AddComponent<Text>()).ToArray();
    }

    // A script on its own object, named after it, with its sounds as placeholders.
    static T Script<T>(GameObject g) where T : MonoBehaviour, new()
    {
        T script = g.AddComponent<T>();
        // Only public fields of type AudioClip are filled, each with a clip named after the field.
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(script, new AudioClip { name = f.Name });
        return script;
    }

    static void Menu()
    {
        MenuManager menu = Script<MenuManager>(Make("MenuManager"));
        // Only MainMenu starts active. RayObject, the profile and the bonus timer are placed under
        // it, so they hide and show with it.
        menu.MainMenu = Panel("MainMenu", null, true);
        menu.HelpMenu = Panel("HelpMenu");
        menu.AboutMenu = Panel("AboutMenu");
        menu.SettingMenu = Panel("SettingMenu");
        menu.GameState = Panel("GameState");
        menu.PotTableSelectionMenu = Panel("PotTableSelectionMenu");
        menu.MessageBox = Panel("MessageBox");
        Transform main = menu.MainMenu.transform;
        menu.RayObject = Panel("RayObject", main, true);

        PlayerProfileData profile = Script<PlayerProfileData>(Make("PlayerProfileData", main));
        Text[] p = Labels(profile.transform, "S_Total", "S_Win", "S_Lost", "M_Total", "M_Win", "M_Lost", "TotalCoins", "PlayerName");
        profile.S_Total = p[0]; profile.S_Win = p[1]; profile.S_Lost = p[2];
        profile.M_Total = p[3]; profile.M_Win = p[4]; profile.M_Lost = p[5];
        profile.TotalCoins = p[6]; profile.PlayerName = p[7];

        DailyBounusTimer timer = Script<DailyBounusTimer>(Make("DailyBounusTimer", main));
        timer.gameObject.AddComponent<AudioSource>();
        Text[] t = Labels(timer.transform, "hoursLabel", "minLabel", "secLabel", "Slot1", "Slot2", "Slot3", "CoinsCount", "StatusText");
        timer.hoursLabel = t[0]; timer.minLabel = t[1]; timer.secLabel = t[2];
        // Labels 3 to 5 (Slot1, Slot2, Slot3) become the three slot texts.
        timer.SlotMachine_text = t.Skip(3).Take(3).ToArray();
        timer.CoinsCount = t[6]; timer.StatusText = t[7];
        timer.SpinButton = Make("SpinButton", timer.transform).AddComponent<Button>();
    }

    // What the single and the four-player rounds share: the table, the deck, the caps and the end.
    static void Table(dynamic play, ShuffleManager deal, int players, int scenecount, params int[] caps)
    {
        // Prefabs is inactive, so the card and card-back templates under it never show or run.
        // Instantiate copies only their own active flag and gives the copy no parent, so the
        // clones show.
        GameObject prefabs = Make("Prefabs", null, false);
        GameObject card = Make("Card", prefabs.transform);
        card.AddComponent<Image>();
        play.PrefebObject = card;
        deal.CenterCubePrefeb = Panel("card back", prefabs.transform, true);
        deal.ObjectParent = Make("ObjectParent");
        deal.CenterCardObject = Panel("CenterCardObject", null, true);
        deal.PotBox = Panel("PotBox");
        Labels(deal.PotBox.transform, "PotLabel", "Pot")[0].text = "POT";
        GameObject[] piles = new GameObject[players], places = new GameObject[players];
        GameObject[] highlights = new GameObject[players], lost = new GameObject[players];
        for (int i = 0; i < players; i++)
        {
            piles[i] = Make(seats[i]);
            // Seat i's markers line up along x: for seat B, Cube_B is at (1,-1,0), Cube2 at
            // (1,-2,0) and its cap at (1,1,0).
            Make("Cube_" + seats[i]).transform.position = new Vector3(i, -1, 0);
            Make("Cube" + (i + 1)).transform.position = new Vector3(i, -2, 0);
            places[i] = Panel("cardplace" + seats[i]);
            highlights[i] = Panel("CapHighlight" + seats[i]);
            lost[i] = Panel("lostcube" + seats[i]);
            Make("cap_" + caps[i]).transform.position = new Vector3(i, 1, 0);
        }
        deal.cardplaces = places;
        play.setofPos = piles;
        play.CapHighlight = highlights;
        play.lostcube = lost;
        play.WinnerImage = Panel("WinnerImage");
        play.PlayerUI = Panel("PlayerUI");
        Make("Call", play.PlayerUI.transform).AddComponent<Button>();
        // This is the template for the final comparison card; it starts inactive and has no
        // sprite.
        GameObject target = Make("FinalComapreCard", null, false);
        target.AddComponent<Image>();
        play.FinalComapreCard = target;
        play.cs = Make("Canvas").AddComponent<Canvas>();

        // Game_Over starts hidden with both result screens under it. Its scenecount is 0 in the
        // single-player scene and 1 in the four-player scene.
        Game_Over over = Script<Game_Over>(Make("Game_Over", null, false));
        over.scenecount = scenecount;
        play.gameoverparent = over.gameObject;
        play.Congratulationscreen = Panel("Congratulationscreen", over.transform);
        play.LostScreen = Panel("LostScreen", over.transform);
        Text[] won = Labels(play.Congratulationscreen.transform, "PlayerName0", "PlayerCoinsText0");
        Text[] lostTexts = Labels(play.LostScreen.transform, "PlayerName1", "PlayerCoinsText1");
        over.PlayerName0 = won[0]; over.PlayerCoinsText0 = won[1];
        over.PlayerName1 = lostTexts[0]; over.PlayerCoinsText1 = lostTexts[1];
    }

    static void SinglePlayer()
    {
        GameObject host = Make("Single_PlayManager");
        host.AddComponent<AudioSource>();
        Single_PlayManager play = Script<Single_PlayManager>(host);
        // All three scripts share one host object and its AudioSource, and each gets its own sound
        // fields filled.
        SingalplayerUI_Manager ui = Script<SingalplayerUI_Manager>(host);
        Singleplayershufful deal = Script<Singleplayershufful>(host);
        play.SUM = ui;
        play.SPS = deal;
        // Two players, scenecount 0, and caps cap_1 and cap_3 for seats A and B.
        Table(play, deal, 2, 0, 1, 3);
        play.PotIncreaseUI = Panel("PotIncreaseUI");
        // Labels with no parent are root objects, so each shows on its own line of the screen.
        ui.Nametext = Labels(null, "PlayerName", "AIName");
        ui.AIplayercoins = Labels(null, "PlayerCoins", "AICoins");
        ui.TextCoinP = Panel("TextCoinP");
        ui.TextCoinAI = Panel("TextCoinAI");
    }

    static void FourPlayerScene()
    {
        GameObject host = Make("FourPlayerManager");
        host.AddComponent<AudioSource>();
        // Four players, scenecount 1, and caps cap_1 to cap_4 in seat order.
        Table(Script<FourPlayerManager>(host), Script<ShuffleManager>(host), 4, 1, 1, 2, 3, 4);
    }

    static Sprite[] Sprites(string name)
    {
        // Index 0 holds name + "1" and index 51 holds name + "52".
        return Enumerable.Range(1, 52).Select(i => new Sprite { name = name + i }).ToArray();
    }

    // Plate and Cash card: the choice of a card, the chosen card, and the game panel.
    static void PlateAndCash()
    {
        GameObject choice = Make("CardSelectPanel");
        // Panel leaves CardSelctionHandle and Manager inactive, so at first only CardSelectPanel
        // and its 52 buttons show.
        CardSelctionHandle handle = Script<CardSelctionHandle>(Panel("CardSelctionHandle"));
        Manager manager = Script<Manager>(Panel("Manager"));
        handle.CardSelectPanel = choice;
        handle.MainGamePanel = manager.gameObject;
        handle.selectedcardsprite = Sprites("selected card ");
        handle.CardImage = Make("CardImage", handle.transform).AddComponent<Image>();

        Transform game = manager.transform;
        manager.CardArray = new GameObject[52];
        for (int i = 1; i <= 52; i++)
        {
            // Buttons and cards share the names "1" to "52". GameObject.Find returns the first
            // active match in creation order, so "click 7 …" reaches the button while the cards
            // are hidden.
            GameObject button = Make("" + i, choice.transform);
            button.AddComponent<Button>();
            Script<CardSelection>(button).SelectedCardPanel = handle.gameObject;
            GameObject card = Make("" + i, game, false);
            card.AddComponent<Image>().sprite = new Sprite { name = "card " + i };
            card.AddComponent<Animator>();
            // CardArray[i - 1] holds card i, so CardArray[0] is card "1".
            manager.CardArray[i - 1] = card;
        }
        manager.CompitveCard = Make("CompitveCard", game).AddComponent<Image>();
        manager.CC_Sprite = Sprites("card ");
        Text[] t = Labels(game, "player", "apponet", "playerPot", "PcPot", "TotalPot", "TotalPcPoint", "TotalPlayerPoint");
        manager.player = t[0]; manager.apponet = t[1];
        manager.playerPot = t[2]; manager.PcPot = t[3]; manager.TotalPot = t[4];
        manager.TotalPcPoint = t[5]; manager.TotalPlayerPoint = t[6];
        t[0].text = "player wins";
        t[1].text = "PC wins";
        // The win texts are set but disabled, so the screen skips them until a script enables
        // them.
        t[0].enabled = t[1].enabled = false;
        // Under Manager only callbtn starts active; playagin and PotAddedPanle stay hidden until
        // shown.
        manager.callbtn = Panel("callbtn", game, true);
        manager.Callbutton = Make("Callbutton", manager.callbtn.transform);
        manager.Callbutton.AddComponent<Button>();
        manager.playagin = Panel("playagin", game);
        manager.PotAddedPanle = Panel("PotAddedPanle", game);
        Make("CardHolderClone", game);
    }
}
