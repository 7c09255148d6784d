// Stand-in for the Unity engine's device input and screen: Input, Screen, KeyCode and the
// orientation enums. The host sets what the player does.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool mouseUp;

		/// <summary>The host presses a key: it is down for this frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>The host lifts the finger: the mouse button is up for this frame.</summary>
		public static void ReleaseMouse() { mouseUp = true; }

		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseUp = false;
		}
	}

	public static class Screen
	{
		static ScreenOrientation screenOrientation = ScreenOrientation.LandscapeLeft;

		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;

		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;

		/// <summary>A change prints, as the player sees the screen turn.</summary>
		public static ScreenOrientation orientation
		{
			get { return screenOrientation; }
			set
			{
				if (screenOrientation != value)
					System.Console.WriteLine("[screen] orientation " + value);
				screenOrientation = value;
			}
		}
	}
}
