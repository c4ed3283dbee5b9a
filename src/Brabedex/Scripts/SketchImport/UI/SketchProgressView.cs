/*
 * Shows progress while a Sketch import runs and hides the dialogs when it finishes. Sync gives the
 * context a fresh temp folder, remembers it as the current context and awaits the import. Update
 * polls a progress file in that folder and shows its text whenever the file's write time changes.
 * Disabling the view cancels the token source, which the import checks after the plugin returns.
 * Subclasses can change the folder, the program name shown and the import routine.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Assets.Brabedex.Scripts.Texts;
using Assets.Brabedex.Scripts.UI;
using Assets.Brabedex.Scripts.UI.Controls;
using Assets.Telriren.UnityTools.Behaviour;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using Assets.Telriren.UnityUtils.UnityExtensions;
using UnityEngine;
using UnityEngine.UI;
using Utils;

using Messages = Assets.Brabedex.Scripts.Texts.Messages;

namespace Brabedex.Scripts.SketchImport.UI
{
    public class SketchProgressView : BehaviourBase
	{
		ModalDialogs _dialogs;
		LoadingBar _loadingBar;
		DateTime? _progressFileWriteTime;
		Text _text;
		SketchContext _context;

		/// <summary>
		/// The workspace is reached through the root of the parent ModalDialogs found in Awake.
		/// </summary>
		protected Workspace Workspace => _dialogs.Root.Workspace;
		protected CancellationTokenSource Cancellation { get; private set; }

		protected override void Awake()
		{
			base.Awake();
			_dialogs = GetComponentInParent<ModalDialogs>();

			_loadingBar = this.GetComponent<LoadingBar>("LoadingBar");
			_text = this.GetComponent<Text>("Text");
		}

		protected virtual string ImportFolder => SketchConstants.SketchImportFolder;
		protected virtual string ProgramName => Messages.SyncImport.Sketch;

		/// <summary>
		/// Because the method is async void, an exception is shown as an error dialog and then
		/// rethrown to the synchronization context rather than to the caller.
		/// </summary>
		async public void Sync(SketchContext context)
		{
			try
			{
				// The write time is cleared so the first progress file of this run is always
				// shown.
				_progressFileWriteTime = null;
				Cancellation = new CancellationTokenSource();

				_loadingBar.IsVisible = true;
				_loadingBar.IsInfinite = true;
				_text.text = Messages.SyncImport.ProcessingXDocument.FormatThis(ProgramName);

				var path = Workspace.MediaManager.CreateUniqueTempPath();
				// The path is set before _context is assigned, so once Update sees the new context
				// it polls the new folder.
				context.SetPath(path);

				_context = context;

				await ProcessImport(context);
				// The dialogs are hidden only if no newer Sync replaced _context and the view is
				// still active; after OnDisable, isActiveAndEnabled is false, so a closed dialog
				// is not hidden again.
				if (_context == context && isActiveAndEnabled)
					Workspace.Dialogs.Hide();
			}
			catch(Exception)
			{
				Workspace.Dialogs.ErrorDialog.Show(Messages.Dialogs.UnknownErrorWhileSyncingWithSketch);
				throw;
			}
		}

		protected virtual async Task ProcessImport(SketchContext context)
		{
			await Workspace.SketchImport.Import(context, Cancellation);
		}

		protected void Update()
		{
			// A new FileInfo is created each frame, so Exists and LastWriteTime reflect the file
			// as it is now.
			var progressFile = new FileInfo(Path.Combine(_context.Path, SketchConstants.ProgressFile));

			if (!progressFile.Exists) 
				return;

			// The file is re-read only when it is new to this run or when its write time has moved
			// since the last read.
			if (_progressFileWriteTime == null || progressFile.LastWriteTime != _progressFileWriteTime)
			{
				var progress = File.ReadAllText(progressFile.FullName);
				_text.text = Messages.SyncImport.ProcessingXItemY.FormatThis(ProgramName, progress);
				_progressFileWriteTime = progressFile.LastWriteTime;
			}
		}

		protected override void OnDisable()
		{
			base.OnDisable();
		    // Cancels the current run; clearing the source stops a later disable from cancelling
		    // again, and the next Sync creates a new one.
		    Cancellation?.Cancel();
		    Cancellation = null;
		}
	}
}
