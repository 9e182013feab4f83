// Stand-in for Unity's engine (UnityEngine): screen GUI elements, cameras, art, sound and animation.
// Nothing is drawn or heard; these hold the state the scripts set and read, and answer hit tests and rays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object
	{
		public float length { get; set; }
	}
	public class Material : Object
	{
		public Color color = Color.white;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIElement : Behaviour
	{
		/// <summary>The element's rectangle in screen pixels; the object's position is in screen fractions.</summary>
		public virtual Rect GetScreenRect() { return new Rect(); }
		internal Vector2 Anchor() { return new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height); }
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public override Rect GetScreenRect()
		{
			Vector2 a = Anchor();
			return new Rect(a.x + pixelInset.x, a.y + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Vector2 pixelOffset;
		public int fontSize;
		public TextAnchor anchor;
		public Material material = new Material();
		/// <summary>The text's box: half the font size wide per character, the font size high per line, placed by its anchor.</summary>
		public override Rect GetScreenRect()
		{
			float size = fontSize > 0 ? fontSize : 16;
			string[] lines = (text ?? "").Split('\n');
			float w = 0;
			foreach (string l in lines) w = Mathf.Max(w, l.Length * size * 0.5f);
			float h = lines.Length * size;
			Vector2 a = Anchor() + pixelOffset;
			int col = (int)anchor % 3, row = (int)anchor / 3;
			return new Rect(a.x - w * col * 0.5f, a.y - h * (2 - row) * 0.5f, w, h);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material materialField;
		public Material material { get { return materialField ?? (materialField = new Material()); } set { materialField = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play ignores whether a clip is set, and isPlaying stays true until Stop, whereas in
		/// Unity it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	/// <summary>Plays clips by name over game time; a clip plays for its length.</summary>
	public class Animation : Behaviour
	{
		public bool playAutomatically = true;
		public AnimationClip clip;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		float playedAt;

		public void AddClip(AnimationClip added, string newName)
		{
			added.name = newName;
			clips = new Dictionary<string, AnimationClip>(clips) { [newName] = added };
			if (clip == null) clip = added;
		}
		public AnimationClip GetClip(string clipName) { return clips.TryGetValue(clipName, out AnimationClip c) ? c : null; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			if (!clips.ContainsKey(animation)) return false;
			playing = animation;
			playedAt = Time.time;
			return true;
		}
		/// <summary>
		/// All three Blend forms ignore weight and fade and switch to the clip at once, unlike
		/// Unity, which fades weights over time.
		/// </summary>
		public void Blend(string animation) { Play(animation); }
		public void Blend(string animation, float targetWeight) { Play(animation); }
		public void Blend(string animation, float targetWeight, float fadeLength) { Play(animation); }
		public bool IsPlaying(string animation) { return isPlaying && playing == animation; }
		public bool isPlaying { get { return playing != null && Time.time - playedAt < clips[playing].length; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float farClipPlane = 1000f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c && c.enabled) return c;
				}
				return null;
			}
		}
		Rect? pixelRectField;
		/// <summary>The whole screen unless set.</summary>
		public Rect pixelRect { get { return pixelRectField ?? new Rect(0, 0, Screen.width, Screen.height); } set { pixelRectField = value; } }
		public float aspect { get { return pixelRect.width / pixelRect.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			float nx = (position.x - r.x) / r.width * 2f - 1f, ny = (position.y - r.y) / r.height * 2f - 1f;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0), transform.forward);
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Ray(transform.position, transform.rotation * new Vector3(nx * tan * aspect, ny * tan, 1f));
		}
	}
}
