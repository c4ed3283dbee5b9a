// The host's part of the start: opens the main window (the Main layout) in the Unity stand-in
// and runs frames at the program's frame rate until Application.Quit() or Ctrl+C.
using System;
using System.Diagnostics;
using System.Threading;
using Assets.Brabedex.Scripts.Constants;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var stop = false;
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				stop = true;
			};

			Application.targetFrameRate = BrabedexConstants.TargetFramerate;
			Debug.Log("Brabedex " + BrabedexConstants.VersionString + ": opening " + BrabedexConstants.MainScene);
			PlayerLoop.Install();
			SceneManager.LoadScene(BrabedexConstants.MainScene);

			var clock = Stopwatch.StartNew();
			long frames = 0;
			while (!stop && !PlayerLoop.QuitRequested)
			{
				var frameRate = Application.targetFrameRate > 0 ? Application.targetFrameRate : BrabedexConstants.TargetFramerate;
				PlayerLoop.RunFrame(1f / frameRate);
				frames++;
				var wait = frames * 1000.0 / frameRate - clock.Elapsed.TotalMilliseconds;
				if (wait > 0)
					Thread.Sleep((int) wait);
			}

			Debug.Log("Brabedex stopped after " + frames + " frames");
			return 0;
		}
	}
}
