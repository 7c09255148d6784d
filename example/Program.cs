/*
 * Runs the game without a screen and drives it from text commands. Main reads the options,
 * registers three levels, starts the engine and runs frames until level 0 has been left. It then
 * reads commands from standard input or a script file until the input ends or "quit" is read, and
 * saves PlayerPrefs at the end. Each command advances time through Frames, which calls Watch after
 * every frame. Watch prints level changes, texts that appear or change, and camera switches. Its
 * memory is lastLevelLoad, lastCamera and shownTexts, and all of it is reset on each level load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>The device and the engine's scene loader: starts the game at level 0, runs 30 frames a
	/// second of game time and does what the player types, one command a line.</summary>
	public static class Program
	{
		/// <summary>
		/// Each Frames step advances this much game time. "wait" converts seconds to frames with
		/// it.
		/// </summary>
		const float FrameTime = 1f / 30f;
		/// <summary>
		/// The Engine.levelLoads count that Watch last saw. Any difference means a new level has
		/// loaded.
		/// </summary>
		static int lastLevelLoad;
		/// <summary>
		/// This is null after a level load, so the first camera of a level is recorded but not
		/// printed.
		/// </summary>
		static string lastCamera;
		/// <summary>
		/// Holds the text last printed for each visible SpriteText, so only new or changed texts
		/// are printed again.
		/// </summary>
		static readonly Dictionary<SpriteText, string> shownTexts = new Dictionary<SpriteText, string>();

		public static int Main(string[] args)
		{
			TextReader input = Console.In;
			// Echo is on when input is redirected, so the output shows each command beside its
			// effects.
			bool echo = Console.IsInputRedirected;
			for (int i = 0; i < args.Length; i++)
			{
				// Any argument other than the two options is opened as a command script in place
				// of standard input. If several are given, the last one is used.
				if (args[i] == "--seed" && i + 1 < args.Length)
					UnityEngine.Random.seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--screen" && i + 1 < args.Length)
				{
					// For example, "1280x720" gives a width of 1280 and a height of 720.
					string[] size = args[++i].Split('x');
					Screen.width = int.Parse(size[0], CultureInfo.InvariantCulture);
					Screen.height = int.Parse(size[1], CultureInfo.InvariantCulture);
				}
				else
				{
					input = new StreamReader(args[i]);
					echo = true;
				}
			}

			Engine.AddLevel("Loading", MenuLevels.Loading);
			Engine.AddLevel("Menu", MenuLevels.Menu);
			Engine.AddLevel("Game", GameLevel.Game);
			GameLevel.Prefabs();
			Engine.Start();
			// The app gains focus as it comes up, and shows the Loading level until the next has loaded.
			Engine.Post(() => Engine.Broadcast("OnApplicationFocus", true));
			// Called once before any frame runs, so a level already loaded by Start is reported.
			Watch();
			// Level 0 is the Loading level, so frames run until another level has loaded.
			while (Application.loadedLevel == 0)
				Frames(1);

			string line;
			// Blank lines and lines starting with "#" are skipped. A "quit" command and the end of
			// input both lead to the save below.
			while ((line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				if (echo)
					Console.WriteLine("> " + line);
				if (!Command(line))
					break;
			}
			PlayerPrefs.Save();
			return 0;
		}

		static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				// If a level loads during a frame, one more frame is added. So "wait 0.1" runs 3
				// frames normally, or 4 if a load happens among them.
				int loads = Engine.levelLoads;
				Engine.Frame(FrameTime);
				Watch();
				// A new level starts on the frame after it loads.
				if (Engine.levelLoads != loads)
					count++;
			}
		}

		/// <summary>What changes on the screen: the level, the texts that appear or change and, in a
		/// round, the camera.</summary>
		static void Watch()
		{
			// On a level change, this call only resets and prints the scene name. The next call
			// then reports every text as new.
			if (Engine.levelLoads != lastLevelLoad)
			{
				lastLevelLoad = Engine.levelLoads;
				lastCamera = null;
				shownTexts.Clear();
				Console.WriteLine("[scene] " + Application.loadedLevelName);
				return;
			}
			var visible = new HashSet<SpriteText>();
			foreach (GameObject g in Engine.Objects)
			{
				// Inactive objects and empty texts count as not shown. They drop out of shownTexts
				// below, so a text that shows again is printed again.
				SpriteText text = g.activeInHierarchy ? g.GetComponent<SpriteText>() : null;
				if (text == null || text.Text.Length == 0)
					continue;
				visible.Add(text);
				if (!shownTexts.TryGetValue(text, out string shown) || shown != text.Text)
					Console.WriteLine("[text] " + g.name + ": " + text.Text.Replace("\n", " "));
				shownTexts[text] = text.Text;
			}
			// ToArray copies the keys first, because removing from the dictionary while
			// enumerating it would throw.
			foreach (SpriteText gone in shownTexts.Keys.Where(t => !visible.Contains(t)).ToArray())
				shownTexts.Remove(gone);
			string camera = CameraManager.Instance.Controller ? CameraManager.Instance.Controller.currentCamera?.name : null;
			if (camera != null && camera != lastCamera)
			{
				if (lastCamera != null)
					Console.WriteLine("[camera] " + camera);
				lastCamera = camera;
			}
		}

		static bool Command(string line)
		{
			// For example, "press Play Button" splits into "press" and "Play Button".
			string[] words = line.Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			// While an alert is open, "tap" and "press" are refused, and the alert's buttons are
			// listed from index 2 on.
			if ((words[0] == "press" || words[0] == "tap") && EtceteraAndroid.openAlert != null)
			{
				Console.WriteLine("the alert '" + EtceteraAndroid.openAlert[0] + "' is open: " + string.Join(" / ", EtceteraAndroid.openAlert.Skip(2)));
				return true;
			}
			switch (words[0])
			{
				case "wait":
					// For example, 0.5 seconds is 15 frames. 0.01 seconds rounds to 0 frames, and
					// Max raises that to 1. An argument that is not a number throws.
					Frames(Math.Max(1, (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / FrameTime)));
					break;
				case "tap":
					// The tap runs two frames so that the button reaches its released state within
					// this command.
					Input.ReleaseMouse();
					Buttons().FirstOrDefault(b => b.name == "Main Button")?.Tap();
					Frames(2);
					break;
				case "press":
					// Names match without regard to case. If several match, the first in scene
					// order wins.
					UIButton button = Buttons().FirstOrDefault(b => b.name.Equals(argument, StringComparison.OrdinalIgnoreCase));
					if (button == null)
						Console.WriteLine("no button '" + argument + "' here; buttons: " + ButtonList());
					else
					{
						// The press is posted, so it runs inside the next frame instead of between
						// frames.
						Engine.Post(button.Press);
						Frames(1);
					}
					break;
				case "buttons":
					Console.WriteLine("buttons: " + ButtonList());
					break;
				case "alert":
					if (!EtceteraAndroid.PressAlertButton(argument))
						Console.WriteLine("no alert button '" + argument + "'");
					Frames(1);
					break;
				case "login":
					if (!SignInDialog.Complete())
						Console.WriteLine("no sign-in dialog is open");
					Frames(1);
					break;
				case "close":
					if (!EtceteraAndroid.CloseMailComposer())
						Console.WriteLine("no mail composer is open");
					Frames(1);
					break;
				case "back":
					Input.PressKey(KeyCode.Escape);
					Frames(1);
					break;
				case "focus":
					// "on" gives focus. Any other argument takes it away.
					Engine.Broadcast("OnApplicationFocus", argument == "on");
					Frames(1);
					break;
				case "orient":
					// Case is ignored. An unknown orientation name throws.
					Input.deviceOrientation = Enum.Parse<DeviceOrientation>(argument, true);
					Frames(1);
					break;
				case "network":
					// "off" makes the network unreachable, and any other word makes it reachable.
					// No frame runs.
					Application.internetReachability = argument == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
					Console.WriteLine("[network] " + argument);
					break;
				case "show":
					Show.Screen();
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
			return true;
		}

		/// <summary>The buttons' names; a button whose renderer is off is hidden.</summary>
		internal static string ButtonList()
		{
			return string.Join(", ", Buttons().Select(b => b.name + (b.renderer != null && !b.renderer.enabled ? " (hidden)" : "")));
		}

		/// <summary>The buttons on the screen now, in scene order.</summary>
		internal static List<UIButton> Buttons()
		{
			return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<UIButton>()).Where(b => b != null).ToList();
		}
	}
}
