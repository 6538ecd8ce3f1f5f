using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes on typed input, as the start command does, with the version file and
/// the bundle in a folder of the test's own, and reads what the game prints.
/// </summary>
public sealed class Game : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
	public readonly GlobalSettings Settings = Resources.Load<GlobalSettings>("GlobalSettings");

	public Game()
	{
		Directory.CreateDirectory(Folder);
		File.Copy(Path.Combine(AppContext.BaseDirectory, "bundle.zip"), Bundle);
		Version = "20261213";
		Application.persistentDataPath = Path.Combine(Folder, "data");
		Application.isQuitted = false;
		// TitleManager sets it before the main scene; a test may load that scene alone.
		Application.targetFrameRate = 15;
		TitleManager.SkipStart = false;
		CardboardHead.Attitude = Quaternion.identity;
		Input.SetTouch(null);
		Settings.VersionURLReleaseAndroid = "file://" + Path.Combine(Folder, "version.txt");
		Settings.AssetBundleURLReleaseAndroid = "file://" + Bundle;
		Scenes.Register();
		Console.SetOut(output);
	}

	public string Bundle { get { return Path.Combine(Folder, "bundle.zip"); } }

	/// <summary>The version file on the server; null takes it away.</summary>
	public string Version
	{
		set {
			File.Delete(Path.Combine(Folder, "version.txt"));
			if (value != null) {
				File.WriteAllText(Path.Combine(Folder, "version.txt"), value);
			}
		}
	}

	public void Load(string scene)
	{
		SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);
	}

	/// <summary>Typed input, commands split by ';'; what the game printed meanwhile.</summary>
	public string Run(string input)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in input.Split(';')) {
			Program.Command(line.Trim());
		}
		return output.ToString().Substring(from);
	}

	/// <summary>Runs frames until the game prints the text; what it printed meanwhile.</summary>
	public string Until(string text)
	{
		string printed = "";
		for (int frame = 0; frame < 900 && !printed.Contains(text); frame++) {
			printed += Run("wait 0.067");
		}
		Assert.Contains(text, printed);
		return printed;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(Folder, true);
	}

	/// <summary>Each of these appears, in this order.</summary>
	public static void InOrder(string printed, params string[] lines)
	{
		int at = 0;
		foreach (string line in lines) {
			int found = printed.IndexOf(line, at, StringComparison.Ordinal);
			Assert.True(found >= 0, "missing, or out of order: " + line + "\n" + printed);
			at = found + line.Length;
		}
	}
}
