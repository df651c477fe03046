// Stand-in for Unity's sound, animation, camera and UI components: no Unity on these machines.
// Nothing is drawn or heard; each keeps the state the game sets and the host shows.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Clips have no length here: one plays until it is stopped or another is played.</summary>
	public class Animation : Behaviour
	{
		public string playing { get; private set; }
		public bool Play(string clip) { playing = clip; return true; }
		public void Stop(string clip) { if (playing == clip) playing = null; }
		public bool IsPlaying(string clip) { return playing == clip; }
	}

	public class Animator : Behaviour
	{
		readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public IEnumerable<KeyValuePair<string, int>> parameters { get { return values; } }
		public void SetInteger(string name, int value) { values[name] = value; }
		public int GetInteger(string name) { int v; return values.TryGetValue(name, out v) ? v : 0; }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;

		/// <summary>A canvas with no parent fills the screen.</summary>
		public Rect rect
		{
			get
			{
				if (transform.parent == null && GetComponent<UI.Canvas>() != null) return new Rect(0, 0, Screen.width, Screen.height);
				return new Rect(0, 0, sizeDelta.x, sizeDelta.y);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Canvas : Behaviour { }

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Scrollbar : Behaviour
	{
		float current = 1;
		public float size { get { return current; } set { current = Mathf.Clamp(value, 0, 1); } }
	}
}
