// Stand-in for the game engine, which no registry serves: the immediate-mode GUI that the scripts
// call. Nothing is rendered; what a frame draws is kept so that the start can show it as text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
		public Vector2 contentOffset;
	}

	public static class GUI
	{
		// One drawing: its kind, its rectangle in screen pixels from the top left, its text or the
		// name of its texture.
		public struct Drawn
		{
			public string kind;
			public Rect position;
			public string content;
		}

		// What OnGUI drew in the last frame.
		public static List<Drawn> drawn = new List<Drawn>();
		public static Color contentColor = Color.white;
		private static Stack<Vector2> s_Groups = new Stack<Vector2>();
		private static Vector2 s_Offset = Vector2.zero;

		internal static void ResetGroups()
		{
			s_Groups.Clear();
			s_Offset = Vector2.zero;
		}

		public static void BeginGroup(Rect _position)
		{
			s_Groups.Push(s_Offset);
			s_Offset = s_Offset + new Vector2(_position.x, _position.y);
		}

		public static void EndGroup()
		{
			s_Offset = s_Groups.Pop();
		}

		public static void DrawTexture(Rect _position, Texture2D _image)
		{
			Draw("Texture", _position, _image.name);
		}

		public static void Box(Rect _position, Texture2D _image, GUIStyle _style)
		{
			Draw("Box", _position, _image.name);
		}

		public static void Box(Rect _position, string _text, GUIStyle _style)
		{
			Draw("Box", _position, _text);
		}

		public static string TextArea(Rect _position, string _text, GUIStyle _style)
		{
			Draw("TextArea", _position, _text);
			return _text;
		}

		// True in the frame the left button goes down inside it.
		public static bool Button(Rect _position, string _text, GUIStyle _style)
		{
			Rect onScreen = Draw("Button", _position, _text);
			return Input.GetMouseButtonDown(0) && onScreen.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}

		private static Rect Draw(string _kind, Rect _position, string _content)
		{
			Drawn drawing = new Drawn();
			drawing.kind = _kind;
			drawing.position = new Rect(_position.x + s_Offset.x, _position.y + s_Offset.y, _position.width, _position.height);
			drawing.content = _content;
			drawn.Add(drawing);
			return drawing.position;
		}
	}
}
