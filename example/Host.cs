/*
 * Drives the game from typed commands, standing in for the device. Run splits a line into a verb
 * and numbers and sends it to Wait, Click, Tap or Drag, to a SendMessage on the LorbetraPay
 * object, or to Show. Time moves only when Wait steps the scene in fixed frames, so each input
 * command is followed by one frame for the game to react. Tap and Drag build one PointerEventData
 * and hand it to every pointer handler found, while Click calls a button's listeners directly.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace WoS.Example
{
    /// <summary>
    /// Plays the device's part: the frame loop, the screen (taps, drags, button clicks), Android's messages to
    /// the game, and a look at what the open forms show.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Length of one simulated frame in seconds; 50 steps make one second.
        /// </summary>
        public const float Frame = 0.02f;

        public void Wait(float seconds)
        {
            // Rounds to a whole count of frames: 1 s gives 50 steps, while zero or a negative time
            // gives none.
            for (int i = 0; i < Math.Round(seconds / Frame); i++)
            {
                SceneManager.Step(Frame);
            }
        }

        /// <summary>
        /// Runs one typed command; false on quit.
        /// </summary>
        public bool Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Every word after the first is read as an invariant-culture number, and one that does
            // not parse counts as 0, so "tap a 5" taps at (0, 5); only the count of numbers picks
            // a case below.
            float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f).ToArray();
            // An empty or all-space line has no words, so FirstOrDefault gives null and nothing
            // happens; a known verb with the wrong count of arguments falls to the help text.
            switch (words.FirstOrDefault())
            {
                case null:
                    return true;
                case "quit":
                    return false;
                // Returns at once: waiting adds no frame beyond the ones asked for.
                case "wait" when numbers.Length == 1:
                    Wait(numbers[0]);
                    return true;
                case "click" when words.Length == 2:
                    Click(words[1]);
                    break;
                case "tap" when numbers.Length == 2:
                    Tap(numbers[0], numbers[1]);
                    break;
                case "drag" when numbers.Length == 4:
                    Drag(numbers[0], numbers[1], numbers[2], numbers[3]);
                    break;
                case "android" when words.Length >= 2:
                    // Calls the named method on the object called LorbetraPay with the third word,
                    // or with an empty string when there is none; any further words are dropped.
                    GameObject.Find("LorbetraPay").SendMessage(words[1], words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "show":
                    Console.Write(Show());
                    return true;
                default:
                    Console.WriteLine("Commands: wait S | click NAME | tap X Y | drag X1 Y1 X2 Y2 | android METHOD [ARG] | show | quit");
                    return true;
            }
            // Click, tap, drag and android get one frame so their effects show before the next
            // command is read.
            Wait(Frame);
            return true;
        }

        /// <summary>
        /// Clicks the active button of that name; a disabled one ignores the click.
        /// </summary>
        public void Click(string name)
        {
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
            if (button == null)
            {
                Console.WriteLine("No active button " + name + ".");
            }
            else if (!button.interactable)
            {
                Console.WriteLine(name + " is disabled.");
            }
            else
            {
                button.onClick.Invoke();
            }
        }

        /// <summary>
        /// A tap on the screen: OnMouseDown to what it hits, then pointer down and up to the input layers.
        /// </summary>
        public void Tap(float x, float y)
        {
            // A ray from the main camera through the screen point; only the nearest collider it
            // meets gets OnMouseDown, and a hit object with no such method raises no error.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(x, y)), out RaycastHit hit))
            {
                hit.collider.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            }
            PointerEventData data = new PointerEventData { position = new Vector2(x, y) };
            // Every handler found gets the same event wherever it sits, so any check of the
            // position is left to the handler.
            UnityEngine.Object.FindObjectsOfType<IPointerDownHandler>().ToList().ForEach(h => h.OnPointerDown(data));
            UnityEngine.Object.FindObjectsOfType<IPointerUpHandler>().ToList().ForEach(h => h.OnPointerUp(data));
        }

        public void Drag(float x1, float y1, float x2, float y2)
        {
            PointerEventData data = new PointerEventData { position = new Vector2(x1, y1) };
            UnityEngine.Object.FindObjectsOfType<IPointerDownHandler>().ToList().ForEach(h => h.OnPointerDown(data));
            // Eleven drag events, at i tenths of the way from start to end with both ends
            // included: drag 0 0 100 0 moves through x = 0, 10, ... 100.
            for (int i = 0; i <= 10; i++)
            {
                data.position = new Vector2(x1 + (x2 - x1) * i / 10f, y1 + (y2 - y1) * i / 10f);
                UnityEngine.Object.FindObjectsOfType<IDragHandler>().ToList().ForEach(h => h.OnDrag(data));
            }
            UnityEngine.Object.FindObjectsOfType<IPointerUpHandler>().ToList().ForEach(h => h.OnPointerUp(data));
        }

        /// <summary>
        /// Each open form's active texts, sliders, buttons and images; the sound groups; the camera; the entities, with
        /// where each soldier stands and its HP.
        /// </summary>
        public string Show()
        {
            StringBuilder s = new StringBuilder();
            foreach (UIForm form in GameEntry.UI.GetAllLoadedUIForms())
            {
                s.AppendLine("[" + form.name + "]");
                foreach (Component c in form.GetComponentsInChildren<Component>())
                {
                    // Only an x scale other than 1 is printed; sliders and images never show it.
                    string scale = c.transform.localScale.x == 1f ? string.Empty : string.Format(" (scale {0:0.00})", c.transform.localScale.x);
                    switch (c)
                    {
                        case Text text:
                            s.AppendLine("  " + c.name + ": " + text.text + scale);
                            break;
                        case Slider slider:
                            s.AppendFormat("  {0}: slider {1:0.00}\n", c.name, slider.value);
                            break;
                        case Button button:
                            s.AppendLine("  [" + c.name + "]" + (button.interactable ? string.Empty : " disabled") + scale);
                            break;
                        case Image image:
                            s.AppendFormat("  {0}: fill {1:0.00}\n", c.name, image.fillAmount);
                            break;
                    }
                }
            }
            s.AppendLine("Sound: " + string.Join(", ", GameEntry.Sound.GetAllSoundGroups().Cast<SoundGroup>()
                .Select(g => g.Name + (g.Mute ? " muted" : " on") + (g.Playing == null ? string.Empty : " (" + g.Playing + ")"))));
            s.AppendFormat("Camera x: {0:0.00}\n", Camera.main.transform.position.x);
            s.AppendLine("Entities: " + string.Join(", ", new[] { "Slots", "Arrows", "Spell" }
                .Select(g => g + " " + GameEntry.Entity.GetEntityGroup(g).GetAllEntities().Length)));
            foreach (string group in new[] { "PlayerStickman", "BotStickman" })
            {
                // Each soldier's entity handle must be a GameObject carrying SoldierLogic; x and z
                // give its place on the ground seen from above.
                s.AppendLine(group + ": " + string.Join(", ", GameEntry.Entity.GetEntityGroup(group).GetAllEntities()
                    .Select(e => ((GameObject)e.Handle).GetComponent<SoldierLogic>())
                    .Select(l => string.Format("({0:0.0}, {1:0.0}) hp {2}", l.transform.position.x, l.transform.position.z, l.Data.Hp))));
            }
            return s.ToString();
        }
    }
}
