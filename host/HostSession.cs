/*
 * Drives the game headlessly from text commands. Start resets the engine, sends the engine's
 * printed lines through Print, loads the Init scene and runs one frame. After that, each Run call
 * parses one command line and either renders the screen as text or turns a click, key or wait into
 * fixed 1/30 s engine frames. Print and Flush share _last and _repeat, so a run of identical lines
 * comes out once with a count. Quit sets Ended, which stops Wait and tells the caller to stop
 * reading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using valvador.ui.controls.carousel;
using valvador.ui.controls.progressBar;
using valvador.ui.controls.toggle;
using valvador.ui.popup;

namespace Host
{
    public class HostOptions
    {
        /// <summary>
        /// The default is a BatakIhale folder under the user's local application data; Start hands
        /// it to Application.persistentDataPath.
        /// </summary>
        public string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BatakIhale");
        /// <summary>
        /// Null seeds UnityEngine.Random from Environment.TickCount; a given number passes that
        /// same seed to every run.
        /// </summary>
        public int? Seed;
        /// <summary>
        /// When true, Start marks Play Games sign-in as unavailable.
        /// </summary>
        public bool Offline;
    }

    /// <summary>
    /// One run of the game: the engine's frames, the typed commands and the screen.
    /// </summary>
    public class HostSession
    {
        /// <summary>
        /// Each Frame call advances the engine by this fixed step, so waits are counted in frames
        /// rather than clock time.
        /// </summary>
        public const float FRAME = 1f / 30f;

        readonly Action<string> _output;

        public bool Ended { get; private set; }

        /// <summary>
        /// The line Print is holding back and how many times in a row it arrived; null means
        /// nothing is pending.
        /// </summary>
        string _last;
        int _repeat;

        public HostSession(Action<string> output)
        {
            _output = output;
        }

        /// <summary>
        /// What the engine prints, with a run of the same line shown once with its count.
        /// </summary>
        void Print(string line)
        {
            // A repeat is only counted. For example 'saved', 'saved', 'saved', 'done' writes
            // 'saved (x3)' when 'done' arrives, then holds 'done'.
            if (line == _last)
            {
                _repeat++;
                return;
            }
            Flush();
            _last = line;
            _repeat = 1;
        }

        void Flush()
        {
            // A held line gets ' (xN)' only when it came more than once; clearing _last makes a
            // second Flush write nothing.
            if (_last != null) _output(_repeat > 1 ? _last + " (x" + _repeat + ")" : _last);
            _last = null;
        }

        public void Start(HostOptions options)
        {
            // The output hook, data path, version, sign-in flag and seed are all in place before
            // Init is loaded and framed.
            Engine.Reset();
            Engine.Output = Print;
            Application.persistentDataPath = options.DataPath;
            Application.version = "1.0";
            PlayGamesPlatform.SignInAvailable = !options.Offline;
            UnityEngine.Random.InitState(options.Seed ?? Environment.TickCount);
            Scenes.Register();
            Engine.LoadScene("Init");
            // One frame lets Init's scripts run; Flush then shows their last line at once instead
            // of holding it until the first command.
            Engine.Frame(FRAME);
            Flush();
        }

        public void Run(string line)
        {
            // Splits once into the command word and the rest, so 'click Btn Play' gives 'click'
            // and 'Btn Play'. A blank line gives no parts and is ignored; the rest is trimmed
            // again because extra spaces after the word stay in it.
            var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return;
            string arg = parts.Length > 1 ? parts[1].Trim() : "";

            switch (parts[0])
            {
                // Flush comes first so pending engine lines print before the screen dump.
                case "look": Flush(); _output(Look()); break;
                case "click": Click(arg); break;
                case "key": Key(arg); break;
                // Invariant culture, so '0.5' means half a second whatever the machine's locale.
                case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "quit": Quit(); break;
                default: _output("unknown command: " + parts[0]); break;
            }
            Flush();
        }

        void Frame()
        {
            Engine.Frame(FRAME);
            // A quit the game asked for during a frame ends the session like the quit command; the
            // Ended check keeps it from running twice.
            if (Engine.QuitRequested && !Ended) Quit();
        }

        public void Wait(float seconds)
        {
            // Runs frames until their total reaches the seconds: 1 gives 30 frames, and 0.05 gives
            // 2 (t = 0, then 0.033 is still below 0.05). The 0.0001 margin keeps rounding in the
            // summed t from adding one frame past an exact multiple. Zero or less runs none, and a
            // quit stops the loop early.
            for (float t = 0; t < seconds - 0.0001f && !Ended; t += FRAME) Frame();
        }

        void Key(string name)
        {
            KeyCode key;
            // Names must match a KeyCode member in case, such as Escape or Return.
            if (!Enum.TryParse(name, out key))
            {
                _output("unknown key: " + name);
                return;
            }
            Input.Press(key);
            Frame();
        }

        void Click(string name)
        {
            // Matches the shown key exactly, or the end of the key or object path after a '/', so
            // 'Panel/Btn' finds '/Canvas/Panel/Btn'. When several match, the last one in the walk
            // wins; a miss gives a default pair whose Value is null.
            var target = Clickables().LastOrDefault(c => c.Key == name || c.Key.EndsWith("/" + name) || Path(c.Value.gameObject).EndsWith("/" + name));
            if (target.Value == null)
            {
                _output("nothing to click: " + name);
                return;
            }
            // Clickables holds only Buttons and Cards, so anything that isn't a card is a Button;
            // a false Click result is reported as disabled.
            if (target.Value is Card card) Engine.Send(card, "OnMouseDown");
            else if (!((Button)target.Value).Click()) _output(target.Key + " is disabled");
            Frame();
        }

        void Quit()
        {
            // Quit hooks run first; held lines are flushed so 'bye' is the last line out.
            Engine.Broadcast("OnApplicationQuit");
            Ended = true;
            Flush();
            _output("bye");
        }

        static string Path(GameObject go)
        {
            // Prefixes each parent's name, for example '/Canvas/PopupManager/InfoPopup'.
            var t = go.transform;
            string path = t.name;
            for (t = t.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return "/" + path;
        }

        static IEnumerable<GameObject> Active(GameObject go)
        {
            // Pre-order, depth first. An inactive object ends its whole branch, so objects under
            // an inactive parent are skipped even when their own flag is on.
            if (!go.activeSelf) yield break;
            yield return go;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                foreach (var child in Active(go.transform.GetChild(i).gameObject)) yield return child;
            }
        }

        static IEnumerable<GameObject> AllActive()
        {
            return Engine.Roots.ToList().SelectMany(Active);
        }

        /// <summary>
        /// Active buttons and cards by the name the screen shows: a name that several share gets #N.
        /// </summary>
        static List<KeyValuePair<string, Component>> Clickables()
        {
            // An object with both a Button and a Card gives two entries.
            var items = new List<Component>();
            foreach (var go in AllActive())
            {
                var button = go.GetComponent<Button>();
                if (button != null) items.Add(button);
                var card = go.GetComponent<Card>();
                if (card != null) items.Add(card);
            }
            var result = new List<KeyValuePair<string, Component>>();
            foreach (var c in items)
            {
                // Counts same-named items in walk order: two buttons named Btn become Btn#1 and
                // Btn#2, while a lone name stays bare. Each item rescans the list, so the cost
                // grows with the square of the count.
                var same = items.Where(x => x.name == c.name).ToList();
                string key = same.Count > 1 ? c.name + "#" + (same.IndexOf(c) + 1) : c.name;
                result.Add(new KeyValuePair<string, Component>(key, c));
            }
            return result;
        }

        /// <summary>
        /// The screen: scene, open popups, what every active object shows, then the cards.
        /// </summary>
        public string Look()
        {
            var lines = new List<string> { "== " + Engine.ActiveScene + " ==" };
            var popups = AllActive().Select(go => go.GetComponent<NPopup>()).Where(p => p != null).Select(p => p.name).ToList();
            if (popups.Count > 0) lines.Add("popups: " + string.Join(", ", popups));

            var clickNames = Clickables().ToDictionary(c => c.Value, c => c.Key);
            // The walk reaches a button before its children, so a caption is recorded here before
            // its own object comes up and is not printed twice.
            var captions = new HashSet<Text>();
            var done = new HashSet<GameObject>();
            foreach (var go in AllActive())
            {
                // Objects already printed inside a row are skipped, and so are cards, which are
                // listed by holder at the end.
                if (done.Contains(go) || go.GetComponent<Card>() != null) continue;
                if (IsRow(go))
                {
                    // A list item or a seat's board: its whole subtree on one line.
                    var parts = Active(go).Skip(1).Select(x => { done.Add(x); return Describe(x, clickNames, captions, false); }).Where(x => x != null);
                    lines.Add("- " + string.Join("  ", parts));
                    continue;
                }
                string line = Describe(go, clickNames, captions, true);
                if (line != null) lines.Add(line);
            }

            var holders = CardHolders.Instance;
            if (holders)
            {
                // Where(c => c) drops missing or destroyed cards; 'x' marks a hand card whose
                // NonPlayable object is active.
                lines.Add("hand: " + string.Join(" ", holders.Player_1.Cards.Where(c => c).Select(c => (c.NonPlayable.gameObject.activeSelf ? "x" : "") + c.name)));
                lines.Add("center: " + string.Join(" ", holders.Center.Cards.Where(c => c).Select(c => c.name)));
                lines.Add("cards: Two " + holders.Player_2.GetCount() + ", Three " + holders.Player_3.GetCount() + ", Four " + holders.Player_4.GetCount() + ", deck " + holders.Deck.GetCount());
            }
            return string.Join("\n", lines);
        }

        static bool IsRow(GameObject go)
        {
            return go.GetComponent<NCarouselItem>() != null || go.GetComponent<GameEndPopupPlayerResultItem>() != null || go.GetComponent<BoardView>() != null;
        }

        static string Describe(GameObject go, Dictionary<Component, string> clickNames, HashSet<Text> captions, bool withParent)
        {
            var popup = go.GetComponent<NPopup>();
            // The first kind found decides, in this order: popup, button, text, image, progress
            // bar. Anything else returns null and is left out of the screen.
            if (popup != null) return "<" + go.name + ">";
            var button = go.GetComponent<Button>();
            if (button != null)
            {
                var caption = button.GetComponentsInChildren<Text>().FirstOrDefault(t => t.enabled && t.text != "");
                if (caption != null) captions.Add(caption);
                var toggle = go.GetComponent<NToggle>();
                string state = toggle != null ? (toggle.Selected ? " (on)" : " (off)") : "";
                // A button shows (disabled) when its component is off or it is not interactable.
                string disabled = button.enabled && button.interactable ? "" : " (disabled)";
                return "[" + clickNames[button] + (caption != null ? ": " + caption.text : "") + "]" + state + disabled;
            }
            var text = go.GetComponent<Text>();
            // Outside rows, the parent's name comes first, for example 'Panel/TxtScore: 12'.
            if (text != null && text.enabled && text.text != "" && !captions.Contains(text))
            {
                return (withParent ? go.transform.parent.name + "/" : "") + go.name + ": " + text.text;
            }
            var image = go.GetComponent<Image>();
            if (image != null && image.enabled)
            {
                // Only the part of the sprite name after its last slash or backslash is shown.
                return "(" + go.name + (image.sprite != null ? " " + image.sprite.name.Replace('\\', '/').Split('/').Last() : "") + ")";
            }
            var bar = go.GetComponent<NProgressBar>();
            if (bar != null)
            {
                // Progress is shown as a whole percent: 0.5 gives 50%.
                return go.name + ": " + Math.Round(bar.Progress * 100) + "%";
            }
            return null;
        }
    }

}
