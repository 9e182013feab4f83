// Stand-in for Unity's engine (UnityEngine): input as the host sets it for the frame.
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None, A, C, D, H, L, P, S, T, V, W, Z, Escape }

	public static class Input
	{
		public static Touch[] touches { get { return Host.Touches.ToArray(); } }
		public static int touchCount { get { return Host.Touches.Length; } }
		public static Touch GetTouch(int index) { return Host.Touches[index]; }
		/// <summary>On a device the mouse follows the first touch.</summary>
		public static Vector3 mousePosition { get { return Host.Touches.Length > 0 ? (Vector3)Host.Touches[0].position : Host.MousePosition; } }
		public static bool GetMouseButtonDown(int button) { return Host.MouseDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return Host.MouseUp.Contains(button); }
		public static bool GetKey(KeyCode key) { return Host.KeysHeld.Contains(key) || Host.KeysDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.KeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Host.KeysUp.Contains(key); }
		public static bool GetButton(string buttonName) { return Host.ButtonsHeld.Contains(buttonName); }
		public static bool anyKey
		{
			get { return Host.KeysHeld.Count > 0 || Host.KeysDown.Count > 0 || Host.MouseHeld.Count > 0 || Host.ButtonsHeld.Count > 0; }
		}
	}

	public enum TouchScreenKeyboardType { Default }

	/// <summary>The on-screen keyboard; the host types into text and sets done.</summary>
	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;
		public bool active = true;

		/// <summary>
		/// Type, autocorrection, multiline, secure and alert are ignored and only the text is kept,
		/// whereas Unity uses them to set up the device keyboard.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			Host.Keyboard = new TouchScreenKeyboard { text = text };
			return Host.Keyboard;
		}
	}
}
