// The start: plays Unity's part for the game (settings, scenes, frames, input) and reads typed commands:
// hold <KeyCode> <seconds>, click <control name>, type <control name> <text>, wait <seconds>, quit. Progress is kept in game.prefs
// (or the path given as the first argument or in GAME_PREFS).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The last text printed for each label. Print skips a label whose current text equals its
    /// entry, so each printout lists only labels that are new or changed since the one before.
    /// Entries are never removed.
    /// </summary>
    static readonly Dictionary<dfLabel, string> shownTexts = new Dictionary<dfLabel, string>();
    /// <summary>
    /// How many entries of Host.Errors have already been reported. Print reports only the growth
    /// since the previous printout.
    /// </summary>
    static int shownErrors;

    public static int Main(string[] args)
    {
        // UTF-8 output, so label texts outside ASCII print intact.
        Console.OutputEncoding = Encoding.UTF8;
        // The conditional binds looser than ??, so the order is: the first argument, then
        // GAME_PREFS, then "game.prefs". This is set before any scene is built, because scenes
        // read PlayerPrefs (LevelScene reads "GameCtrl").
        PlayerPrefs.FilePath = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game.prefs";
        // Set before the first LoadLevel, so resource lookups made while the scenes build resolve
        // against the found folder.
        Resources.RootPath = FindResources();
        // The value PaymentServer.Start returns becomes the WWW proxy. Stop is reached only when
        // the command loop ends without an exception.
        WWW.Proxy = PaymentServer.Start();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Screen.width = 1280;
        Screen.height = 720;
        // Scene names only resolve after they are registered, so this must come before the first
        // LoadLevel.
        Scenes.RegisterAll();
        Application.LoadLevel("Logo");
        // One frame runs before the "start" printout, so it reflects the Logo scene after it has
        // stepped once.
        Host.Step();
        Print("start");
        string line;
        // Host.QuitRequested is checked before each read. The loop therefore stops on a quit
        // request from the game, at end of input, or on the quit command.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are neither run nor echoed.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // The split is capped at three parts, so the text of a type command keeps its inner
            // spaces: "type Txt_Phone 1 2 3" gives "type", "Txt_Phone" and "1 2 3".
            string note = Run(line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries));
            // The quit command leaves without a printout.
            if (note == "quit") break;
            // Each printout starts with the trimmed command followed by its note, for example ">
            // click Btn_Help  (not a control)".
            Print(line + note);
        }
        PaymentServer.Stop();
        return 0;
    }

    // One command; returns a note for the printout ("quit" ends).
    static string Run(string[] w)
    {
        // Missing words (such as "wait" alone), unparsable numbers and unknown KeyCode names all
        // turn into the usage note. Any other exception escapes Run and ends Main.
        try
        {
            switch (w[0])
            {
                case "hold":
                    // The parse ignores case, so "hold space 2" and "hold Space 2" press the same
                    // key.
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                    Input.SetKey(key, true);
                    // The key stays down for every frame Host.Run covers. It is released
                    // afterwards, and one more step runs so that a frame follows the release
                    // before the printout.
                    Host.Run(Seconds(w[2]));
                    Input.SetKey(key, false);
                    Host.Step();
                    return "";
                case "click":
                    return Click(w[1]);
                case "type":
                    return Type(w[1], w.Length > 2 ? w[2] : "");
                case "wait":
                    Host.Run(Seconds(w[1]));
                    return "";
                case "quit":
                    return "quit";
            }
            return "  (unknown command)";
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return "  (usage: hold <KeyCode> <seconds> | click <name> | type <name> <text> | wait <seconds> | quit)";
        }
    }

    /// <summary>
    /// The invariant culture makes a dot the decimal mark on any machine, so "wait 0.5" means half
    /// a second everywhere.
    /// </summary>
    static float Seconds(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    // Clicks the named control as a tap would; a name no object has goes to IMGUI (GUI.Button captions).
    static string Click(string name)
    {
        // The lookup is by object name, so a control is addressed by the name its scene builder
        // gave it.
        GameObject go = GameObject.Find(name);
        string note = "";
        if (go == null)
        {
            // The name is recorded for IMGUI as it stands. Nothing here checks whether any
            // GUI.Button has that caption; the note only reports where the click went.
            GUI.Clicked = name;
            note = "  (no such object: sent to GUI.Button)";
        }
        else
        {
            dfControl control = go.GetComponent<dfControl>();
            // Objects without a dfControl, and controls that are hidden or disabled, receive no
            // click. A frame still runs for them.
            if (control == null) note = "  (not a control)";
            else if (!control.IsVisible || !control.IsEnabled) note = "  (hidden or disabled: ignored)";
            else control.DoClick();
        }
        // A frame runs in every branch, so the printout shows the state after the click has been
        // handled.
        Host.Step();
        return note;
    }

    // Types into the named text box, as the on-screen keyboard would.
    static string Type(string name, string text)
    {
        GameObject go = GameObject.Find(name);
        // A missing object and an object without a dfTextbox give the same note, and in that case
        // no frame runs.
        dfTextbox box = go == null ? null : go.GetComponent<dfTextbox>();
        if (box == null) return "  (no such text box)";
        // The whole text replaces the box's content. A type command with no text empties the box.
        box.Text = text;
        Host.Step();
        return "";
    }

    static void Print(string command)
    {
        List<string> panels = new List<string>();
        List<string> texts = new List<string>();
        // Only the roots of the scene built last are walked.
        foreach (GameObject root in Scenes.Roots)
        {
            // Roots that test false, whether null or destroyed, are skipped.
            if (!root) continue;
            foreach (dfPanel panel in root.GetComponentsInChildren<dfPanel>())
                if (panel.IsVisible) panels.Add(panel.name);
            foreach (dfLabel label in root.GetComponentsInChildren<dfLabel>())
            {
                string last;
                // Suppose a label shows "3": it is printed once, then skipped until its text
                // changes to something like "4". An empty text is skipped without updating the
                // entry, so a label going "3", then "", then "3" is not printed again the second
                // time.
                if (!label.IsVisible || string.IsNullOrEmpty(label.Text) || (shownTexts.TryGetValue(label, out last) && last == label.Text)) continue;
                shownTexts[label] = label.Text;
                // Newlines become spaces so each label stays on one line. Quotes inside the text
                // are not escaped.
                texts.Add(label.name + "=\"" + label.Text.Replace("\n", " ") + "\"");
            }
        }
        StringBuilder sb = new StringBuilder();
        sb.Append("> ").Append(command).Append('\n');
        sb.Append("  scene ").Append(Application.loadedLevelName).Append(" | crystals ").Append(xmGameData.currentCrystal);
        // The position appears only while CritterEscape.Player is set.
        if (CritterEscape.Player != null)
        {
            Vector3 p = CritterEscape.Player.transform.position;
            sb.AppendFormat(CultureInfo.InvariantCulture, " | player ({0:0.0}, {1:0.0}, {2:0.0})", p.x, p.y, p.z);
        }
        sb.Append("\n  panels: ").Append(string.Join(" ", panels));
        if (texts.Count > 0)
        {
            // At most 12 labels are listed; 15 new texts print the first 12 and "(+3 more)". The
            // unlisted ones are still recorded in shownTexts, so they reappear only when their
            // text changes.
            sb.Append("\n  labels: ").Append(string.Join(", ", texts.GetRange(0, Math.Min(texts.Count, 12))));
            if (texts.Count > 12) sb.Append(" (+").Append(texts.Count - 12).Append(" more)");
        }
        // Errors are counted as a difference: with 5 known and 7 now, the printout shows "errors:
        // 2". shownErrors then becomes 7.
        if (Host.Errors.Count > shownErrors)
            sb.Append("\n  errors: ").Append(Host.Errors.Count - shownErrors).Append(" (see stderr)");
        shownErrors = Host.Errors.Count;
        Console.WriteLine(sb.ToString());
    }

    // The repo's Resources/ folder, found from the working directory or the program's, walking up.
    static string FindResources()
    {
        // The working directory is tried first, then the program's own directory. Each is walked
        // up to the file system root, looking for a folder that holds Resources/Texts. If none
        // matches, the relative path "Resources" is returned.
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Texts"))) return Path.Combine(d.FullName, "Resources");
        return "Resources";
    }
}
