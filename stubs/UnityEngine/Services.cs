/*
 * Stand-ins for the game engine's services: saved preferences (in the file the setting
 * GAME_PREFS names), the application, the screen, the log, the mouse, resources and the social
 * service (a local store of reported progress and scores, printed by its Show calls).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.UI
{
}

namespace UnityEngine.SocialPlatforms
{
}

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>();
		static string path;

		static PlayerPrefs() => file = Engine.Setting("GAME_PREFS", "playerprefs.txt");

		/// <summary>The file the preferences are kept in; setting it loads that file.</summary>
		public static string file
		{
			get => path;
			set
			{
				path = value;
				values.Clear();
				if (File.Exists(path))
					foreach (var pair in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2))
						values[pair[0]] = pair[1];
			}
		}

		public static IEnumerable<KeyValuePair<string, string>> all => values;

		public static int GetInt(string key) => int.TryParse(GetString(key), out var v) ? v : 0;

		public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";

		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void SetString(string key, string value)
		{
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.LoadLevel(index);

		public static void Quit() => Engine.Quit();

		public static void OpenURL(string url) => Engine.Print("[url] " + url);
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 480;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("[log] " + message);
	}

	public static class Input
	{
		/// <summary>True in the frame a tap goes down.</summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
	}

	public static class Resources
	{
		/// <summary>Finds an image under Resources/ by its path without extension.</summary>
		public static Object Load(string path)
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var found = Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Any();
			return found ? new Texture { name = Path.GetFileName(path) } : null;
		}
	}

	public static class Social
	{
		static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void ReportProgress(string achievementID, double percent, Action<bool> callback)
		{
			progress[achievementID] = Math.Max(percent, progress.GetValueOrDefault(achievementID));
			Engine.Print($"[social] achievement {achievementID} {percent}%");
			callback(true);
		}

		/// <summary>A leaderboard keeps the best score reported to it.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
			Engine.Print($"[social] score {score} on {board}");
			callback(true);
		}

		public static void ShowAchievementsUI() =>
			Engine.Print("[social] achievements: " + string.Join(", ", progress.Select(p => $"{p.Key} {p.Value}%")));

		public static void ShowLeaderboardUI() =>
			Engine.Print("[social] leaderboards: " + string.Join(", ", scores.Select(s => $"{s.Key} {s.Value}")));
	}
}
