/*
 * Prints what the player would see now when the "show" command is given. Screen gathers the active
 * objects once and passes them to Round and Layout. It prints the scene and the active panels,
 * then each object's visible text, toggle state, playing animation and texture. After that come
 * the buttons, the scroll lists that have items, and the round when a GameManager is active. It
 * ends with the layout values and the ad, sound, alert, mail and sign-in states. Only reads are
 * made; no object is changed.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>The screen as text: what the player would see now.</summary>
	static class Show
	{
		static GameObject[] Visible()
		{
			return Engine.Objects.Where(g => g.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// Gives at most two decimals with a point. For example, 1.5 gives "1.5", 0.333 gives
		/// "0.33" and 2 gives "2".
		/// </summary>
		static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

		public static void Screen()
		{
			GameObject[] visible = Visible();
			Console.WriteLine("scene: " + Application.loadedLevelName);
			Console.WriteLine("panels: " + string.Join(", ", visible.Where(g => g.GetComponent<UIPanelBase>() != null).Select(g => g.name)));
			foreach (GameObject g in visible)
			{
				SpriteText text = g.GetComponent<SpriteText>();
				// A fully transparent text is skipped. A partly transparent one is printed with
				// its alpha.
				if (text != null && text.Text.Length > 0 && text.color.a > 0)
					Console.WriteLine("  " + g.name + ": " + text.Text.Replace("\n", " ") + (text.color.a < 1 ? " (alpha " + F(text.color.a) + ")" : ""));
				UIStateToggleBtn toggle = g.GetComponent<UIStateToggleBtn>();
				if (toggle != null)
					Console.WriteLine("  " + g.name + ": " + toggle.StateName);
				PackedSprite sprite = g.GetComponent<PackedSprite>();
				if (sprite != null && sprite.playing.Length > 0)
					Console.WriteLine("  " + g.name + " [" + sprite.playing + "]");
				Sprite icon = g.GetComponent<Sprite>();
				if (icon != null && icon.texture != null)
					Console.WriteLine("  " + g.name + " [" + icon.texture.name + "]");
			}
			Console.WriteLine("buttons: " + Program.ButtonList());
			// Lists without items are skipped. The snapped item is shown by its object's name, or
			// as "none".
			foreach (UIScrollList list in visible.Select(g => g.GetComponent<UIScrollList>()).Where(l => l != null && l.Count > 0))
				Console.WriteLine("list: " + list.name + " at " + (list.SnappedItem == null ? "none" : list.SnappedItem.gameObject.name) + ", " + list.Count + " items");
			Round(visible);
			// Layout's entries each begin with ", ", so they follow the scale on the same line.
			Console.WriteLine("layout: screen " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + (DallaVo.NPUtility.IsTablet() ? " tablet" : " phone")
				+ ", scale " + F(DallaVo.NPUtility.ScreenScale()) + Layout(visible));
			Console.WriteLine("banner: " + MoPubAndroid.banner + ", sound " + (AudioListener.volume > 0 ? "on" : "off"));
			if (EtceteraAndroid.openAlert != null)
				Console.WriteLine("alert: " + string.Join(" | ", EtceteraAndroid.openAlert));
			if (EtceteraAndroid.mailOpen)
				Console.WriteLine("mail composer open");
			if (SignInDialog.open != null)
				Console.WriteLine("sign-in dialog: " + SignInDialog.open);
		}

		static string Layout(GameObject[] visible)
		{
			string layout = "";
			foreach (GameObject g in visible)
			{
				if (g.GetComponent<SizeSpriteToScreen>() != null)
				{
					PackedSprite s = g.GetComponent<PackedSprite>();
					layout += ", " + g.name + " " + F(s.width) + "x" + F(s.height);
				}
				HUDAlignment hud = g.GetComponent<HUDAlignment>();
				if (hud != null)
					layout += ", HUD left " + F(hud.LeftElements.localPosition.x) + " right " + F(hud.RightElements.localPosition.x);
				if (g.GetComponent<ResizeCamera>() != null)
					layout += ", " + g.name + " size " + F(g.GetComponent<Camera>().orthographicSize);
				if (g.GetComponent<NADSDeviceScale>() != null)
					layout += ", " + g.name + " scale " + F(g.transform.localScale.x);
			}
			return layout;
		}

		/// <summary>A vehicle as the player sees it: the lights that are on, and the wreck's state.</summary>
		static string Vehicle(VehicleController v)
		{
			// Lights are the enabled, active renderers below the vehicle. Renderers on the
			// vehicle's own object and on objects that carry their own VehicleController are left
			// out.
			string text = v.name.Replace("(Clone)", "");
			string[] lights = Renderers(v).Where(r => r.gameObject != v.gameObject && r.enabled && r.gameObject.activeInHierarchy
				&& r.gameObject.GetComponent<VehicleController>() == null).Select(r => r.name).ToArray();
			if (lights.Length > 0)
				text += " lights " + string.Join(", ", lights);
			// Damage is printed only when it is above zero.
			if (v.damage > 0)
				text += " damage " + F(v.damage);
			if (v.isOnFire)
				text += " on fire";
			if (v.hasExploded)
				text += " exploding";
			// A vehicle no longer under lane control is reported as wrecked.
			if (!v.isUnderLaneControl)
				text += " wrecked";
			return text;
		}

		/// <summary>The renderers below the component's object.</summary>
		static Renderer[] Renderers(Component c)
		{
			return Descendants(c.transform).Select(t => t.GetComponent<Renderer>()).Where(r => r != null).ToArray();
		}

		/// <summary>
		/// Walks depth first, giving each child before that child's own children. The starting
		/// transform itself is not included.
		/// </summary>
		static System.Collections.Generic.IEnumerable<Transform> Descendants(Transform t)
		{
			foreach (Transform child in t)
			{
				yield return child;
				foreach (Transform d in Descendants(child))
					yield return d;
			}
		}

		/// <summary>A building or a part of one that the round acts on, and what happened to it.</summary>
		static string Building(GameObject g)
		{
			// The checks run in order and the first match decides. An object that matches none
			// gives null, and Round drops it.
			if (g.name.StartsWith("Default Building"))
				return g.name.Replace("(Clone)", "");
			ExplosiveObject explosive = g.GetComponent<ExplosiveObject>();
			if (explosive != null)
				return g.name.Replace("(Clone)", "") + (explosive.particleParent.active ? " hit" : "");
			PetrolStationExplosion pump = g.GetComponent<PetrolStationExplosion>();
			if (pump != null)
				return g.name + (pump.hit ? " hit" : "");
			if (g.GetComponent<CraneFall>() != null)
				return g.name + (g.rigidbody.isKinematic ? " standing" : " fallen");
			return null;
		}

		/// <summary>The round: lanes, lights, camera and effects.</summary>
		static void Round(GameObject[] visible)
		{
			// Without an active GameManager, nothing about the round is printed.
			GameManager gm = visible.Select(g => g.GetComponent<GameManager>()).FirstOrDefault(m => m != null);
			if (gm == null)
				return;
			// For each lane: its name, whether the player controls it, its vehicle count (0 when
			// the list is null) and whether ShouldStop holds.
			string lanes = string.Join(", ", gm.lanes.Select(l => l.name + (l.playerControlled ? " (player)" : "") + " "
				+ (l.vehicles == null ? 0 : l.vehicles.Count) + (gm.ShouldStop(l) ? " stopping" : " going")));
			// A finished round is described as a traffic jam if TrafficJam is set, otherwise as a
			// crash.
			Console.WriteLine("round: " + (gm.GameOver ? (gm.TrafficJam ? "over, traffic jam" : "over, crash") : "playing")
				+ ", score " + gm.score + ", damage $" + gm.damageScore + ", time x" + F(Time.timeScale));
			Console.WriteLine("lanes: " + lanes);
			// Only root objects are checked, so a VehicleController on a child object is not
			// listed here.
			Console.WriteLine("vehicles: " + string.Join(" | ", visible.Where(g => g.transform.parent == null)
				.Select(g => g.GetComponent<VehicleController>()).Where(v => v != null).Select(Vehicle)));
			Console.WriteLine("buildings: " + string.Join(" | ", visible.Select(Building).Where(b => b != null)));
			Camera camera = CameraManager.Instance.Controller ? CameraManager.Instance.Controller.currentCamera : null;
			if (camera != null)
				Console.WriteLine("camera: " + camera.name + ", main camera " + (gm.mainTrafficCamera.GetComponent<Animation>().isPlaying ? "animating, " : "")
					+ "fov " + F(gm.mainTrafficCamera.fov) + ", light " + gm.mainSceneLight.color);
			string[] kinds = { "Flames", "Smoke", "Big Explosion", "Reward Items", "Firework Trail", "Burst" };
			// Objects are counted by name prefix. An object without a ParticleEmitter always
			// counts, and one with an emitter counts only while it emits. For example, two
			// emitting "Smoke" objects give "2 Smoke", and kinds with a count of 0 are left out.
			var effects = kinds.Select(k => (k, visible.Count(g => g.name.StartsWith(k) && (g.GetComponent<ParticleEmitter>()?.emit ?? true))))
				.Where(e => e.Item2 > 0).Select(e => e.Item2 + " " + e.k);
			Console.WriteLine("effects: " + string.Join(", ", effects));
		}
	}
}
