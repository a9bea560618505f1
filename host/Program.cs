// Stand-in for the Unity player: registers the scenes and prefabs, loads Splash and plays commands read from stdin.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        // Both registries are filled before LoadScene, so "Splash" and every prefab path can be
        // resolved.
        Scenes.Register();
        Prefabs.Register();
        Engine.LoadScene("Splash");
        string line;
        // Each stdin line is one command, and the loop ends at "quit" or at end of input. A thrown
        // exception is printed using its inner exception when there is one, such as the one a
        // reflected call wraps, so a single bad command does not end the run.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            if (line == "quit") break;
            try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message); }
        }
        Engine.Quit();
    }

    /// <summary>
    /// Commands are dispatched on the first word and the argument count. Anything unmatched,
    /// including a number that fails to parse, is reported as an unknown command. "tap x y" taps
    /// the screen point of board slot [x, y] as the main camera sees it.
    /// </summary>
    static void Run(string[] a)
    {
        int x, y;
        if (a[0] == "frames" && a.Length == 2 && int.TryParse(a[1], out x)) Engine.RunFrames(x);
        else if (a[0] == "seed" && a.Length == 2 && int.TryParse(a[1], out x)) UnityEngine.Random.InitState(x);
        else if (a[0] == "tap" && a.Length == 3 && int.TryParse(a[1], out x) && int.TryParse(a[2], out y))
            Engine.Tap(Camera.main.WorldToScreenPoint(Board.boardInfo.boardSlots[x, y].transform.position));
        else if (a[0] == "tap" && a.Length == 2)
        {
            // A tap by name uses the first active object with exactly that name. A Button is
            // clicked directly and one frame is run; any other object is tapped at its screen
            // position.
            GameObject go = Engine.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name == a[1]);
            if (go == null) { Console.WriteLine("no active object: " + a[1]); return; }
            Button b = go.GetComponent<Button>();
            if (b != null) { b.onClick.Invoke(); Engine.Frame(); }
            else Engine.Tap(Camera.main.WorldToScreenPoint(go.transform.position));
        }
        else if (a[0] == "press" && a.Length >= 2 && a[1].Contains('.')) Press(a[1], a.Length > 2 ? string.Join(" ", a.Skip(2)) : null);
        else if (a[0] == "show" && a.Length == 1) Show();
        else if (a[0] == "pause" && a.Length == 2) { Engine.Pause(a[1] == "on"); Engine.Frame(); }
        else if (a[0] == "notify" && a.Length == 2) { NativeNotificationAgent.Click(new System.Collections.Generic.Dictionary<string, string> { { "id", a[1] } }); Engine.Frame(); }
        else if (a[0] == "ads" && a.Length == 2) AdsorbAds.Available = a[1] == "on";
        else if (a[0] == "key" && a.Length == 2 && Enum.TryParse(a[1], out KeyCode key)) Engine.Key(key);
        else if (a[0] == "type" && a.Length >= 2 && TouchScreenKeyboard.Current != null) { TouchScreenKeyboard.Type(string.Join(" ", a.Skip(1))); Engine.Frame(); }
        else Console.WriteLine("unknown command: " + string.Join(" ", a));
    }

    /// <summary>
    /// Looks for the first component on an active object whose class name matches the type. It then
    /// takes the first public method with that name that has no parameters, or exactly one
    /// parameter when an argument was given. For example, "press MainMenu.OnButtonPressed Zen"
    /// calls OnButtonPressed("Zen"). The argument is converted to the parameter's type with
    /// Convert.ChangeType. If the method returns an IEnumerator, that result is started as a
    /// coroutine on the component.
    /// </summary>
    static void Press(string target, string arg)
    {
        string type = target.Substring(0, target.IndexOf('.')), method = target.Substring(type.Length + 1);
        Component c = Engine.Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>())
            .FirstOrDefault(k => k.GetType().Name == type);
        if (c == null) { Console.WriteLine("no active component: " + type); return; }
        MethodInfo m = c.GetType().GetMethods().FirstOrDefault(k => k.Name == method && k.GetParameters().Length == (arg == null ? 0 : 1));
        if (m == null) { Console.WriteLine("no method: " + target); return; }
        object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType) };
        object r = m.Invoke(c, args);
        if (r is System.Collections.IEnumerator) ((MonoBehaviour)c).StartCoroutine((System.Collections.IEnumerator)r);
    }

    /// <summary>
    /// An empty tile prints ".", and any other tile prints its type name followed by its level, for
    /// example res2.
    /// </summary>
    static string Tile(TILE_TYPE t, int level) { return t == TILE_TYPE.empty ? "." : t.ToString() + level; }

    static void Show()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        if (Board.Instance && Board.boardInfo != null)
        {
            BoardSlot[,] s = Board.boardInfo.boardSlots;
            // Rows are printed from the highest y down to 0. Each cell shows the tile, then U for
            // a UFO or otherwise F for fire, then the cooldown turns when above zero, padded to
            // five characters. For example, res2 with a UFO and 3 turns left prints as "res2U3".
            for (int y = s.GetLength(1) - 1; y >= 0; y--)
                Console.WriteLine(string.Join(" ", Enumerable.Range(0, s.GetLength(0)).Select(x => (Tile(s[x, y].TileType, s[x, y].TileLevel) + (s[x, y].IsUFO ? "U" : s[x, y].IsFire ? "F" : "") + (s[x, y].CooldownTurn > 0 ? "" + s[x, y].CooldownTurn : "")).PadRight(5))).TrimEnd());
            foreach (var d in new[] { ("Normal", DeckSlot.DeckSlotNormal), ("Next", DeckSlot.DeckSlotNext), ("Parking", DeckSlot.DeckSlotParking), ("ParkingExtra", DeckSlot.DeckSlotParkingExtra) })
                if (d.Item2) Console.WriteLine(d.Item1 + ": " + Tile(d.Item2.TileType, d.Item2.TileLevel) + (d.Item2.Unlocked ? "" : " (locked)"));
            Console.WriteLine("powerups: " + string.Join(" ", PowerUpSlot.Slots.Where(p => p).Select(p => p.name + "=" + p.RemainingPowerUps)));
            Console.WriteLine("score " + GameStat.Scores + " turn " + GameStat.Turns + " money " + GameStat.Money + " level " + GameStat.Levels);
            Console.WriteLine("coins: " + string.Join(" ", CoinSpawner.Instance.Actives.Select(c => c.position.x + "," + c.position.y + " until turn " + c.killTurn)));
        }
        // The service summary is printed in every scene, not only when a board exists.
        GooglePlayManager gp = SA_Singleton<GooglePlayManager>.Instance;
        Console.WriteLine("services: ads " + string.Join(",", AdsorbAds.Shown) + "; scores " + string.Join(",", gp.Submissions.Select(k => k.Key + "=" + k.Value))
            + "; achievements " + string.Join(",", gp.Achievements) + "; notifications " + string.Join(",", NativeNotification.Scheduled.Select(n => n.id))
            + "; events " + string.Join(",", Facebook.FB.AppEvents.Logged) + "; shared " + ShareManager.LastSharedImage);
        if (SoundManager.Instance && SoundManager.Instance.BGMSourceMain.clip != null)
            Console.WriteLine("music: " + SoundManager.Instance.BGMSourceMain.clip.name + (SoundManager.Instance.BGMSourceMain.isPlaying ? " playing" : " stopped")
                + "; effects " + Engine.Objects().Count(o => o.name.StartsWith("Audio: ")));
        // Ends with the text of every active object whose Text is not empty, with newlines shown
        // as " | ".
        foreach (GameObject go in Engine.Objects())
        {
            Text t = go.activeInHierarchy ? go.GetComponent<Text>() : null;
            if (t != null && !string.IsNullOrEmpty(t.text)) Console.WriteLine(go.name + ": " + t.text.Replace("\n", " | "));
        }
    }
}
