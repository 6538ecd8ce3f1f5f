// The host's part, as Unity would do it: builds the scenes, loads "Title" and runs frames on typed
// input, one command a line (wait S, tap NAME, touch X Y, release, head P Y R).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadSceneAsync("Title", LoadSceneMode.Single);
		string line;
		while (!Application.isQuitted && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0).ToArray();
		switch (words.FirstOrDefault()) {
		case "wait":
			for (int frame = 0; frame < Math.Round(numbers[0] * 15) && !Application.isQuitted; frame++) {
				PlayerLoop.Step();
			}
			break;
		case "tap":
			Tap(words[1]);
			break;
		case "touch":
			Input.SetTouch(new Vector2(numbers[0], numbers[1]));
			break;
		case "release":
			Input.SetTouch(null);
			break;
		case "head":
			CardboardHead.Attitude = Quaternion.Euler(numbers[0], numbers[1], numbers[2]);
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	private static void Tap(string name)
	{
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
		if (button == null) {
			Console.WriteLine("no shown button: " + name);
		} else if (!button.enabled) {
			Console.WriteLine("button disabled: " + name);
		} else {
			button.onClick.Invoke();
		}
	}
}
