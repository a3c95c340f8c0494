using System;
using System.Globalization;

// Builds the example scene and plays it from commands on standard input, one a line:
// look, click NAME, click X Y, drag NAME NAME, drag X Y X Y, wait SECONDS, quit.
// An optional argument, a date such as 2026-12-06, stands in for today's date from the main menu on.
public class Program {

	public static void Main(string[] args) {
		MainNav nav = ExampleScene.Build();
		Player player = new Player();
		player.Frame(false);
		if (args.Length > 0) {
			nav.navInfo.hebrewDateInfo = new HebrewDateInfo(DateTime.Parse(args[0], CultureInfo.InvariantCulture));
		}
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + string.Join(" ", words));
			try {
				switch (words[0] + " " + words.Length) {
					case "quit 1":
						return;
					case "look 1":
						player.Look();
						break;
					case "wait 2":
						player.Wait(Number(words[1]));
						break;
					case "click 2":
						player.Click(words[1]);
						break;
					case "click 3":
						player.Click(Number(words[1]), Number(words[2]));
						break;
					case "drag 3":
						player.Drag(words[1], words[2]);
						break;
					case "drag 5":
						player.Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
						break;
					default:
						Console.WriteLine("commands: look, click NAME, click X Y, drag NAME NAME, drag X Y X Y, wait SECONDS, quit");
						break;
				}
			} catch (ArgumentException e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	static float Number(string word) {
		float value;
		if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
			throw new ArgumentException("not a number: " + word);
		}
		return value;
	}
}
