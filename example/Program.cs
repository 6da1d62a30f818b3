// The host: plays the engine's part for one script from src/.
// dotnet run --project example -- SCRIPT [field=value | frames=N | screen=WxH | click=TEXT | send=METHOD]...
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	public static int Main (string[] args) {
		MonoBehaviour script = Put(args.FirstOrDefault() ?? "");
		if (!script) {
			Console.WriteLine("unknown script: " + args.FirstOrDefault());
			return 1;
		}
		foreach (string step in args.Skip(1)) {
			if (PlayerLoop.ended) break;
			if (!Step(script, step)) {
				Console.WriteLine("unknown field: " + step);
				return 1;
			}
		}
		foreach ((string what, Rect rect, string text) in PlayerLoop.screen) {
			Console.WriteLine(what + " " + rect + " " + Line(text));
		}
		foreach (GameObject gameObject in GameObject.all) {
			UILabel label = gameObject.GetComponent<UILabel>();
			GUIText guiText = gameObject.GetComponent<GUIText>();
			Console.WriteLine(gameObject.name + (gameObject.active ? " active " : " inactive ") + Line(label ? label.text : guiText ? guiText.text : ""));
		}
		return 0;
	}

	// Puts the script on a new GameObject that carries a GUIText too, and fills its GameObject fields with
	// objects that carry a UILabel (BallLost a LostBall too) and its skin, font and sound fields with assets.
	public static MonoBehaviour Put (string name) {
		Type type = typeof(LostBall).Assembly.GetType(name);
		if (type == null || !type.IsSubclassOf(typeof(MonoBehaviour))) return null;
		GameObject gameObject = new GameObject(name);
		gameObject.AddComponent<GUIText>();
		MonoBehaviour script = (MonoBehaviour)gameObject.AddComponent(type);
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (field.FieldType == typeof(GameObject)) {
				GameObject part = new GameObject(field.Name);
				part.AddComponent<UILabel>();
				if (field.Name == "BallLost") part.AddComponent<LostBall>();
				field.SetValue(script, part);
			} else if (field.FieldType.IsSubclassOf(typeof(Object))) {
				Object asset = (Object)Activator.CreateInstance(field.FieldType);
				asset.name = field.Name;
				field.SetValue(script, asset);
			}
		}
		return script;
	}

	// One step; false for a field the script does not have.
	public static bool Step (MonoBehaviour script, string step) {
		string[] pair = step.Split('=', 2);
		string value = pair.Length > 1 ? pair[1] : "";
		switch (pair[0]) {
			case "frames":
				PlayerLoop.Run(int.Parse(value));
				return true;
			case "screen":
				string[] size = value.Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
				return true;
			case "click":
				PlayerLoop.pressed = value;
				PlayerLoop.Frame();
				return true;
			case "send":
				script.gameObject.SendMessage(value);
				return true;
		}
		FieldInfo field = script.GetType().GetField(pair[0]);
		if (field == null) return false;
		field.SetValue(script, field.FieldType == typeof(string[]) ? value.Split(',') : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
		return true;
	}

	static string Line (string text) {
		return "\"" + text.Replace("\n", "\\n") + "\"";
	}
}
