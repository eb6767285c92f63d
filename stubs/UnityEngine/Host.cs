// Stand-in for the program that hosts the scripts (the Unity player): its frame loop and the
// player's hands. A test or the example steps frames, moves and presses the pointer, taps keys,
// sets touches and clears the scene through this class; everything else is read through the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static HashSet<MonoBehaviour> known = new HashSet<MonoBehaviour>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static GameObject hover, pressed;
		internal static int levelLoaded = -1;

		internal static void Live(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m != null && known.Add(m)) scripts.Add(m);
		}

		// One frame, in the engine's order: triggers, pointer messages, Start, Update, invokes, coroutines
		public static void Frame()
		{
			Time.frameCount++;
			Time.now += Time.step;
			if (levelLoaded >= 0)
			{
				int level = levelLoaded;
				levelLoaded = -1;
				foreach (MonoBehaviour m in Running()) m.Call("OnLevelWasLoaded", level);
			}
			Triggers();
			Pointer();
			MonoBehaviour[] run;
			while ((run = Running().Where(m => !m.started).ToArray()).Length > 0)
				foreach (MonoBehaviour m in run)
				{
					m.started = true;
					m.Call("Start", null);
				}
			foreach (MonoBehaviour m in Running()) m.Call("Update", null);
			foreach (MonoBehaviour m in scripts.ToArray()) Invokes(m);
			foreach (MonoBehaviour m in scripts.ToArray())
				foreach (Coroutine c in m.coroutines.ToArray())
					if (!c.done && !c.atEndOfFrame && (c.waitFor == null || c.waitFor.done) && Time.frameCount >= c.resumeFrame && Time.now + 1e-6 >= c.resumeAt)
						Step(c);
			foreach (MonoBehaviour m in scripts.ToArray())
				foreach (Coroutine c in m.coroutines.ToArray())
					if (!c.done && c.atEndOfFrame) Step(c);
			scripts.RemoveAll(m => m.destroyed && known.Remove(m));
			foreach (MonoBehaviour m in scripts) m.coroutines.RemoveAll(c => c.done);
			Input.down = Input.up = false;
			Input.keysUp.Clear();
		}
		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}
		public static void Run(float seconds)
		{
			Frames((int)Math.Ceiling(seconds / Time.step - 1e-4));
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return scripts.Where(m => !m.destroyed && m.live && m.enabled && m.gameObject.activeInHierarchy).ToArray();
		}

		static void Invokes(MonoBehaviour m)
		{
			foreach (MonoBehaviour.Invocation i in m.invokes.ToArray())
			{
				if (m.destroyed || Time.now + 1e-6 < i.at || !m.invokes.Contains(i)) continue;
				if (i.repeat < 0) m.invokes.Remove(i);
				else i.at += Math.Max(i.repeat, Time.step);
				m.Call(i.method, null);
			}
		}

		// Runs a coroutine up to its next yield and notes what it waits for
		internal static void Step(Coroutine c)
		{
			c.atEndOfFrame = false;
			c.waitFor = null;
			while (!c.done)
			{
				IEnumerator e = c.routine.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					c.done = true;
					return;
				}
				if (!more)
				{
					c.routine.Pop();
					if (c.routine.Count == 0) c.done = true;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator)
				{
					c.routine.Push((IEnumerator)y);
					continue;
				}
				c.resumeFrame = Time.frameCount + 1;
				c.resumeAt = y is WaitForSeconds ? Time.now + ((WaitForSeconds)y).seconds : 0;
				c.atEndOfFrame = y is WaitForEndOfFrame;
				c.waitFor = y as Coroutine;
				return;
			}
		}

		static void Triggers()
		{
			Collider[] live = Physics.colliders.ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider t in live.Where(c => c.isTrigger))
				foreach (Collider o in live)
				{
					if (o == t || (o.isTrigger && o.GetHashCode() < t.GetHashCode()) || !t.bounds.Intersects(o.bounds)) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(t, o);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					t.gameObject.SendMessage("OnTriggerEnter", o, false);
					o.gameObject.SendMessage("OnTriggerEnter", t, false);
				}
			touching = now;
		}

		static GameObject UnderPointer()
		{
			foreach (Camera cam in Camera.active)
			{
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(Input.mouse), out hit, cam.farClipPlane, ~0))
					return hit.collider.gameObject;
			}
			return null;
		}

		// The pointer's messages, as the engine sends them before Update
		static void Pointer()
		{
			GameObject now = UnderPointer();
			if (now != hover)
			{
				if (hover) hover.SendMessage("OnMouseExit", null, false);
				hover = now;
				if (now) now.SendMessage("OnMouseEnter", null, false);
			}
			if (Input.down && now)
			{
				pressed = now;
				now.SendMessage("OnMouseDown", null, false);
			}
			if (Input.up && pressed)
			{
				GameObject p = pressed;
				pressed = null;
				p.SendMessage("OnMouseUp", null, false);
				if (p == now) p.SendMessage("OnMouseUpAsButton", null, false);
			}
		}

		// The player's hands: each runs the one frame in which the engine sees it
		public static void Press(Vector2 screenPoint)
		{
			Input.mouse = screenPoint;
			Input.held = Input.down = true;
			Frame();
		}
		public static void Move(Vector2 screenPoint)
		{
			Input.mouse = screenPoint;
			Frame();
		}
		public static void Release(Vector2 screenPoint)
		{
			Input.mouse = screenPoint;
			Input.held = false;
			Input.up = true;
			Frame();
		}
		public static void Release() { Release(Input.mouse); }

		// Where an object's collider (else its position) is seen on the screen
		public static Vector2 ScreenPoint(GameObject g)
		{
			Collider c = g.GetComponent<Collider>();
			Vector3 p = c != null ? c.bounds.center : g.transform.position;
			foreach (Camera cam in Camera.active)
			{
				Vector3 v = cam.WorldToViewportPoint(p);
				if (v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1) return cam.WorldToScreenPoint(p);
			}
			return Camera.main.WorldToScreenPoint(p);
		}
		// Press and release at the object's screen point: whatever is there gets the click
		public static void Click(GameObject g)
		{
			Vector2 p = ScreenPoint(g);
			Press(p);
			Release(p);
		}
		public static void TapKey(KeyCode key)
		{
			Input.keysUp.Add(key);
			Frame();
		}
		public static void SetTouches(params Touch[] touches)
		{
			Input.touchList = touches;
			Frame();
		}

		// Clears everything between runs: objects, time, input, saved settings and the level
		public static void Reset(int level = 1)
		{
			foreach (GameObject g in GameObject.all)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			GameObject.all.Clear();
			scripts.Clear();
			known.Clear();
			touching.Clear();
			hover = pressed = null;
			Time.now = 0;
			Time.frameCount = 0;
			Input.mouse = Vector3.zero;
			Input.held = Input.down = Input.up = false;
			Input.keysUp.Clear();
			Input.touchList = new Touch[0];
			PlayerPrefs.values.Clear();
			Application.loadedLevel = level;
			Application.openedURL = null;
			levelLoaded = -1;
			Handheld.vibrations = 0;
		}
	}
}
