/*
 * Runs the game from standard input. Main starts it with a prefs file, then reads one action per
 * line until input ends or a line reads "quit", and then quits the engine. act splits the line,
 * finds its target among the active objects, imitates the input and then runs one frame so the
 * scripts can react. An exception thrown by an action is logged and the next line is read, but
 * that action's frame is skipped.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game on "splash" and passes the player's actions to the scripts, one a line; after
/// each action one frame runs.
/// </summary>
public static class Player
{
	public static void Main(string[] args)
	{
		start(args.Length > 0 ? args[0] : "player.prefs");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				act(line);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}
		Engine.quit();
	}

	/// <summary>
	/// Starts the game with the player prefs kept in the given file.
	/// </summary>
	public static void start(string prefsPath)
	{
		// Quitting first destroys every object, the kept ones too, so a second start does not
		// leave an earlier run's objects beside the new splash scene.
		Engine.quit();
		PlayerPrefs.open(prefsPath);
		Scenes.register();
		Engine.loadScene("splash");
		Engine.run(0.2f);
	}

	public static T find<T>()
	{
		// Objects are searched in Engine.objects order, each root followed by its children depth
		// first. The first active object with a T wins, and the result is null when none has one.
		return Engine.objects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public static GameObject find(string name)
	{
		return Engine.objects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
	}

	public static void act(string line)
	{
		// Splitting into at most three parts keeps the text for "type" whole: "type email a b"
		// gives "type", "email" and "a b".
		string[] words = line.Trim().Split(' ', 3);
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			case "tap":
				EggController egg = find<EggController>();
				// "tap 5" makes five down/up pairs and a bare "tap" makes one. A count that is not
				// a number throws, and Main logs it.
				for (int i = 0; i < (arg == null ? 1 : int.Parse(arg)); i++)
				{
					egg.down();
					egg.up();
				}
				break;
			case "click":
				Button button = find(arg) == null ? null : find(arg).GetComponent<Button>();
				if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
				else Console.WriteLine(arg + " can't be clicked now");
				break;
			case "type":
				find(arg).GetComponent<InputField>().text = words.Length > 2 ? words[2] : string.Empty;
				break;
			case "swipe":
				find<Swype>().FirstCklick();
				find<Swype>().LastCklick();
				break;
			case "key":
				Engine.releaseKey(Enum.Parse<KeyCode>(arg));
				break;
			case "wait":
				Engine.run(float.Parse(arg));
				break;
			case "pause":
			case "resume":
				Engine.pause(words[0] == "pause");
				break;
			case "offline":
			case "online":
				Application.internetReachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				break;
			case "novideo":
			case "video":
				AdNetworks.videoReady = words[0] == "video";
				break;
			case "credit":
				AdNetworks.credit(int.Parse(arg));
				break;
			case "screen":
				screen();
				break;
			default:
				Console.WriteLine("Actions: tap [N], click NAME, type NAME TEXT, swipe, key KEYCODE, wait SECONDS, pause, resume, offline, online, novideo, video, credit N, screen, quit");
				break;
		}
		Engine.frame();
	}

	static void screen()
	{
		foreach (GameObject go in Engine.objects().Where(o => o.activeInHierarchy))
		{
			string shown = string.Join(" ", go.GetComponents<Text>().Select(t => "\"" + t.text.Replace("\n", " ") + "\"")
				.Concat(go.GetComponents<Image>().Where(i => i.enabled && (i.overrideSprite ?? i.sprite) != null).Select(i => "[" + (i.overrideSprite ?? i.sprite).name + "]"))
				.Concat(go.GetComponents<Button>().Select(b => b.enabled && b.interactable ? "(button)" : "(button, disabled)")));
			Console.WriteLine(go.name + " " + shown);
		}
	}
}
