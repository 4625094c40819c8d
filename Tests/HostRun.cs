using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
	/// <summary>Runs the built Host as its own process with a script and a data folder, and keeps what it printed.</summary>
	public sealed class HostRun
	{
		public string Output { get; private set; }
		public string DataPath { get; private set; }

		public static string NewDataFolder()
		{
			string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>The environment's pairs (name, value) are set for the Host besides GAME_DATA_PATH.</summary>
		public static HostRun Start(string script, string dataPath = null, params (string Name, string Value)[] environment)
		{
			var run = new HostRun { DataPath = dataPath ?? NewDataFolder() };
			var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				UseShellExecute = false,
				WorkingDirectory = AppContext.BaseDirectory,
			};
			info.Environment["GAME_DATA_PATH"] = run.DataPath;
			foreach (var variable in environment) info.Environment[variable.Name] = variable.Value;
			using (var process = Process.Start(info))
			{
				process.StandardInput.Write(script);
				process.StandardInput.Close();
				run.Output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
			}
			return run;
		}
	}
}
