using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Brabedex.Scripts.Commands.ArtboardCommands;
using Assets.Brabedex.Scripts.Commands.RectangleCommands;
using Assets.Brabedex.Scripts.Constants;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Assets.Externals.Telriren.UnityUtils.Testing.Extensions;
using StbImageWriteSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one world per process, as Unity is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brabedex.Tests
{
	/// <summary>
	/// Base of tests that run the player loop: each starts from an empty world and keeps the log.
	/// </summary>
	public abstract class PlayerTest : IDisposable
	{
		protected readonly List<string> Log = new List<string>();
		protected readonly List<string> Errors = new List<string>();

		protected PlayerTest()
		{
			PlayerLoop.Reset();
			Application.logMessageReceivedThreaded += OnLog;
		}

		private void OnLog(string condition, string stackTrace, LogType type)
		{
			lock (Log)
			{
				Log.Add(condition);
				if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
					Errors.Add(condition + "\n" + stackTrace);
			}
		}

		public virtual void Dispose()
		{
			Application.logMessageReceivedThreaded -= OnLog;
			PlayerLoop.Reset();
		}

		/// <summary>
		/// Opens the main window as the start does.
		/// </summary>
		protected static Workspace OpenMain()
		{
			SceneManager.LoadScene(BrabedexConstants.MainScene);
			PlayerLoop.RunFrame();
			return UnityEngine.Object.FindObjectOfType<Workspace>();
		}

		protected static void MoveMouseTo(Component target, Vector2 offset = default)
		{
			Input.SetMousePosition(target.gameObject.GetClickPosition() + offset);
			PlayerLoop.RunFrame();
		}

		protected static void Click(Component target, Vector2 offset = default)
		{
			MoveMouseTo(target, offset);
			Input.SetMouseButton(0, true);
			PlayerLoop.RunFrame();
			Input.SetMouseButton(0, false);
			PlayerLoop.RunFrame();
		}

		protected static void Click(Component parent, string path) => Click(parent.transform.Find(path));

		// Each row has its own shade, so the rows' order shows.
		protected static string WritePng(string path, int width, int height)
		{
			var pixels = new byte[width * height * 4];
			for (var i = 0; i < pixels.Length; i++)
			{
				pixels[i] = (byte) (i / (width * 4));
			}
			using (var stream = File.Create(path))
			{
				new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, stream);
			}
			return path;
		}
	}

	/// <summary>
	/// Base of tests on the document of the main window as the start opens it.
	/// </summary>
	public abstract class MainWindowTest : PlayerTest
	{
		protected Workspace _workspace;

		protected MainWindowTest()
		{
			_workspace = OpenMain();
		}

		public override void Dispose()
		{
			Directory.Delete(_workspace.MediaManager.ResourcesPath, true);
			base.Dispose();
		}

		protected Artboard Artboard => _workspace.Current.GetArtboard(0);

		protected Item AddRectangle(Vector2? position = null, Artboard artboard = null)
		{
			var command = new AddRectangleCommand(_workspace, artboard ?? _workspace.SelectedArtboard, position);
			_workspace.ExecuteCommand(command);
			return command.Item;
		}

		protected Artboard AddArtboard()
		{
			var artboard = _workspace.Current.CreateArtboard();
			_workspace.Current.Root.AddChild(artboard, false);
			ArtboardUtil.SetNewArtboardPosition(artboard, _workspace);
			return artboard;
		}

		protected void Select(params ItemBase[] items)
		{
			_workspace.Selection.SelectItems(items.ToList());
		}
	}
}
