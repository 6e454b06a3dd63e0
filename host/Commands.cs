// The host's typed commands: what a player's taps, swipes and tilts would do, and a plain text
// renderer of the UI that is on screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Commands
    {
        public static void Run(string line)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (a[0])
            {
                case "screen": Screen(); break;
                case "click": Click(string.Join(" ", a.Skip(1))); break;
                case "swipe": Swipe(a[1]); break;
                case "slider": Slider(a[1], Number(a[2])); break;
                case "drive": Drive(Number(a[1]), Number(a[2]), a.Length > 3 ? Number(a[3]) : 0); break;
                case "wait": Wait(Number(a[1])); break;
                case "online": Application.internetReachability = a[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
                case "quit": Player.Quit(); break;
                default: throw new ArgumentException("unknown command " + a[0]);
            }
        }

        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>The active scene, then every active object with a Button, Text, filled Image or Slider.</summary>
        static void Screen()
        {
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
            foreach (GameObject root in Player.AllSceneObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
                Print(root.transform, 1);
        }
        static void Print(Transform t, int depth)
        {
            GameObject go = t.gameObject;
            string pad = new string(' ', depth * 2);
            Button b = go.GetComponent<Button>();
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Slider slider = go.GetComponent<Slider>();
            if (b != null) Console.WriteLine(pad + "[" + go.name + "]" + (b.IsInteractable() ? "" : " (off)"));
            if (text != null) Console.WriteLine(pad + go.name + ": " + text.text.Replace("\n", " "));
            if (image != null && image.type == Image.Type.Filled) Console.WriteLine(pad + go.name + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            if (slider != null) Console.WriteLine(pad + go.name + " = " + slider.value.ToString(CultureInfo.InvariantCulture));
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Print(child, b != null || text != null ? depth + 1 : depth);
        }

        /// <summary>The first active object of that name whose T passes the check.</summary>
        static T Find<T>(string name, Func<T, bool> usable, string what) where T : Component
        {
            T found = Player.AllSceneObjects().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>())
                .FirstOrDefault(c => c != null && usable(c));
            if (found == null) throw new ArgumentException("no " + what + " named " + name);
            return found;
        }

        /// <summary>A tap on the button: its onClick, if it is active, interactable and not under a plane, then a frame.</summary>
        static void Click(string name)
        {
            Find<Button>(name, b => b.IsInteractable() && !Covered(b.transform), "active, interactable, uncovered button").OnPointerClick(null);
            Player.Step();
        }

        /// <summary>Whether an active plane (Kit.Plane) hides it: the plane's parent, or in a sibling drawn before the plane.</summary>
        static bool Covered(Transform t)
        {
            return Player.AllSceneObjects().Any(p => p.CompareTag(Kit.Plane) && p.activeInHierarchy && (t == p.transform.parent
                || p.transform.parent.Cast<Transform>().TakeWhile(s => s != p.transform).Any(s => s.gameObject.GetComponentsInChildren<Transform>(true).Contains(t))));
        }

        static void Slider(string name, float value)
        {
            Find<Slider>(name, s => true, "active Slider").value = value;
            Player.Step();
        }

        /// <summary>A finger drawn across the screen over a few frames, for the game's Swype to read.</summary>
        static void Swipe(string direction)
        {
            Vector2 from = new Vector2(960, 540);
            Vector2 move = direction == "up" ? new Vector2(0, 400) : direction == "left" ? new Vector2(-600, 0) : direction == "right" ? new Vector2(600, 0)
                : throw new ArgumentException("swipe up, left or right");
            Input.QueueTouches(
                new[] { new Touch { position = from, phase = TouchPhase.Began } },
                new[] { new Touch { position = from + move * 0.5f, phase = TouchPhase.Moved } },
                new[] { new Touch { position = from + move, phase = TouchPhase.Ended } });
            for (int i = 0; i < 4; i++) Player.Step();
        }

        static float[] sHeldInputs;

        /// <summary>Sets the player car's inputs; they hold until the next drive or until the game changes them.
        /// Typed before the car is there (while a race loads), they are held for it, as a finger on the pedal.</summary>
        static void Drive(float gas, float steer, float brake)
        {
            sHeldInputs = new[] { gas, steer, brake };
            if (!ApplyHeldInputs()) Console.WriteLine("(held for the player car)");
            Player.Step();
        }

        static bool ApplyHeldInputs()
        {
            if (sHeldInputs == null) return false;
            var car = UnityEngine.Object.FindObjectOfType<SetPlayerOnTraffic>();
            if (car == null) return false;
            RCC_CarControllerV3 controller = car.GetComponent<RCC_CarControllerV3>();
            controller.gasInput = sHeldInputs[0];
            controller.steerInput = sHeldInputs[1];
            controller.brakeInput = sHeldInputs[2];
            sHeldInputs = null;
            return true;
        }

        /// <summary>Runs simulated seconds, handing held inputs to the player car once it is there.</summary>
        static void Wait(float seconds)
        {
            Player.Run(seconds, () => ApplyHeldInputs());
        }
    }
}
