// The start: does the engine's part and no more. It loads the office level, then reads commands
// from standard input, one a line, until input ends or the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	private const string Usage = "commands: click NAME | click X Y (pixels from the top left) | key Keypad0..Keypad5 | wait SECONDS | look";

	public static void Main()
	{
		Office.Load();
		string line;
		while(!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			Execute(line);
		}
	}

	// A malformed or unknown command prints the usage and changes nothing.
	public static void Execute(string _line)
	{
		string[] words = _line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : string.Empty;
		GameObject named = words.Length == 2 ? GameObject.Find(words[1]) : null;
		float x, y;
		if(command == "click" && words.Length == 3 && Number(words[1], out x) && Number(words[2], out y))
		{
			Click(new Vector3(x, Screen.height - y, 0));
		}
		else if(command == "click" && named != null && Camera.main != null)
		{
			Click(ScreenPoint(named.transform.position));
		}
		else if(command == "key" && words.Length == 2 && Enum.IsDefined(typeof(KeyCode), words[1]))
		{
			Input.PressKey((KeyCode) Enum.Parse(typeof(KeyCode), words[1]));
			Application.RunFrame();
		}
		else if(command == "wait" && words.Length == 2 && Number(words[1], out x) && x >= 0)
		{
			int frames = Mathf.CeilToInt(x / Time.deltaTime);
			for(int frame = 0; frame < frames && !Application.hasQuit; frame++)
			{
				Application.RunFrame();
			}
		}
		else if(command == "look" && words.Length == 1)
		{
			Look();
		}
		else
		{
			Console.WriteLine(Usage);
		}
	}

	private static bool Number(string _word, out float _value)
	{
		return float.TryParse(_word, NumberStyles.Float, CultureInfo.InvariantCulture, out _value);
	}

	// The mouse goes over the point, then the left button goes down and up, a frame each.
	private static void Click(Vector3 _screenPoint)
	{
		Input.mousePosition = _screenPoint;
		Application.RunFrame();
		Input.leftButtonHeld = true;
		Application.RunFrame();
		Input.leftButtonHeld = false;
		Application.RunFrame();
	}

	// Where the main camera shows a world point, in pixels from the bottom left.
	public static Vector3 ScreenPoint(Vector3 _world)
	{
		Camera camera = Camera.main;
		float pixelsPerUnit = Screen.height / (2f * camera.orthographicSize);
		Vector3 centre = camera.transform.position;
		return new Vector3((_world.x - centre.x) * pixelsPerUnit + Screen.width / 2f, (_world.y - centre.y) * pixelsPerUnit + Screen.height / 2f, 0);
	}

	private static void Look()
	{
		foreach(GUI.Drawn drawing in GUI.drawn)
		{
			Console.WriteLine("{0} ({1:0},{2:0},{3:0},{4:0}) {5}", drawing.kind, drawing.position.x, drawing.position.y, drawing.position.width, drawing.position.height, drawing.content);
		}
		foreach(SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType(typeof(SpriteRenderer)))
		{
			if(sprite.enabled)
			{
				Console.WriteLine("{0} at {1}: sprite {2}, colour {3}", sprite.gameObject.name, sprite.transform.position, sprite.sprite, sprite.color);
			}
		}
		foreach(TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
		{
			Console.WriteLine("{0} at {1}: text \"{2}\"", text.gameObject.name, text.transform.position, text.text);
		}
	}
}
