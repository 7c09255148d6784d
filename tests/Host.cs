using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
	/// <summary>Runs the example's host in a process of its own, with its own PlayerPrefs file, as a
	/// player would start it, and gives back what it printed.</summary>
	static class Host
	{
		public sealed class Run
		{
			public string Output;
			public string Prefs;

			/// <summary>A value of the saved game, as its JSON text.</summary>
			public string Saved(string key)
			{
				using var json = System.Text.Json.JsonDocument.Parse(Prefs);
				return json.RootElement.TryGetProperty(key, out var value) ? value.ToString() : null;
			}

			/// <summary>The output from the first line holding the text on.</summary>
			public string After(string text)
			{
				int at = Output.IndexOf(text, StringComparison.Ordinal);
				Xunit.Assert.True(at >= 0, "never printed: " + text + "\n" + Output);
				return Output.Substring(at);
			}

			/// <summary>Asserts the texts were printed in this order.</summary>
			public void InOrder(params string[] texts)
			{
				string rest = Output;
				foreach (string text in texts)
				{
					int at = rest.IndexOf(text, StringComparison.Ordinal);
					Xunit.Assert.True(at >= 0, "not printed in order: " + text + "\n" + Output);
					rest = rest.Substring(at + text.Length);
				}
			}
		}

		public static Run Play(string commands, string savedGame = null, params string[] args)
		{
			return Start("example.dll", commands, savedGame, args);
		}

		public static Run Start(string program, string commands, string savedGame, params string[] args)
		{
			string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
			if (savedGame != null)
				File.WriteAllText(prefs, savedGame);
			var start = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				UseShellExecute = false,
				WorkingDirectory = AppContext.BaseDirectory
			};
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, program));
			// The same commands play the same round: a run names its seed or takes 1.
			if (System.Array.IndexOf(args, "--seed") < 0)
				args = [.. args, "--seed", "1"];
			foreach (string arg in args)
				start.ArgumentList.Add(arg);
			start.Environment["PLAYERPREFS_PATH"] = prefs;
			using Process process = Process.Start(start);
			process.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			if (!process.WaitForExit(120000))
				process.Kill();
			string saved = File.Exists(prefs) ? File.ReadAllText(prefs) : "";
			File.Delete(prefs);
			return new Run { Output = output, Prefs = saved };
		}
	}
}
