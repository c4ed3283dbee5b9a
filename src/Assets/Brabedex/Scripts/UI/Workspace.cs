using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Brabedex.Scripts.Media;
using Assets.Brabedex.Scripts.Serialization.Symbols;
using Assets.Brabedex.Scripts.UndoRedo;
using Assets.Externals.Telriren.UnityUtils.Dialogs;
using Assets.Externals.Telriren.UnityUtils.Symbols;
using Assets.Telriren.UnityTools.UnityExtensions;
using Brabedex.Scripts.Commands;
using Brabedex.Scripts.SketchImport;
using Assets.Brabedex.Scripts.WorkspaceItems;
using Brabedex.Scripts.WorkspaceParts;
using UnityEngine;

namespace Assets.Brabedex.Scripts.UI
{
	/// <summary>
	/// The editor of the document: its symbols, the current one shown, the selection and the
	/// undo history. A new document has one symbol with one empty artboard.
	/// </summary>
	public class Workspace : WorkspaceBase
	{
		public const string MainSymbolName = "Main";

		[SerializeField] private ScrollableContainer _scrollableContainer;
		[SerializeField] private TopPanel _topPanel;
		[SerializeField] private SymbolPath _symbolPath;
		[SerializeField] private Vector2 _artboardSize = new Vector2(375, 667);

		private readonly CommandsManager _commands = new CommandsManager();

		public event Action<Command> CommandsChangeEvent;
		public event Action CurrentChangeEvent;

		public ScrollableContainer ScrollableContainer => _scrollableContainer;
		public TopPanel TopPanel => _topPanel;
		public SelectionManager Selection { get; } = new SelectionManager();
		public PropertiesChanger PropertiesChanger { get; } = new PropertiesChanger();
		public SymbolsCollection Symbols { get; private set; }
		public SymbolsController SymbolsController { get; private set; }
		public MediaManager MediaManager { get; } = new MediaManager();
		public Symbol Current { get; private set; }
		public WorkspaceCopyPaste CopyPaste => new WorkspaceCopyPaste(this);
		public ModalDialogs Dialogs => transform.root.GetComponentInChildren<ModalDialogs>(true);
		public SketchImport SketchImport => GetComponent<SketchImport>();
		public Preview Preview { get; private set; }
		public FileManager FileManager { get; } = new FileManager();

		public bool CanUndo => _commands.CanUndo;
		public bool CanRedo => _commands.CanRedo;

		/// <summary>
		/// The artboard of the first selected item, else the current symbol's default artboard.
		/// </summary>
		public Artboard SelectedArtboard
		{
			get
			{
				var item = Selection.Items.FirstOrDefault(i => i.IsAlive && i.ParentArtboard != null);
				return item != null ? item.ParentArtboard : Current.DefaultArtboard;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			Symbols = new SymbolsCollection(this);
			Preview = new Preview(this);
			SymbolsController = new SymbolsController(this, _symbolPath);
			_commands.ChangeEvent += command => CommandsChangeEvent.Dispatch(command);
			NewDocument();
		}

		private void NewDocument()
		{
			var main = new SymbolData {Name = MainSymbolName};
			main.Properties.ArtboardSize = _artboardSize;
			Symbols.AddSymbol(main, out _);
			SetCurrent(main);
			SymbolsController.Path.Set(new[] {main});
		}

		/// <summary>
		/// Shows the symbol's artboards in place of the current ones.
		/// </summary>
		public void SetCurrent(SymbolData symbol)
		{
			Current = symbol.GetSymbol();
			Selection.SelectItems(new List<ItemBase>());
			ShowCurrentArtboards();
			CurrentChangeEvent.Dispatch();
		}

		public void ShowCurrentArtboards()
		{
			foreach (var symbol in Symbols.Symbols.Where(s => s.IsInitialized))
			{
				symbol.GetSymbol().Root.IsVisible = symbol.GetSymbol() == Current;
			}
		}

		/// <summary>
		/// Runs the command and keeps it in the undo history (dropping the redo history). A command
		/// that is not persistent only runs.
		/// </summary>
		public void ExecuteCommand(Command command, bool persistentExecute = true)
		{
			if (persistentExecute)
			{
				_commands.ExecuteCommand(command);
			}
			else
			{
				command.Execute();
			}
		}

		public void Undo()
		{
			if (_commands.CanUndo)
			{
				_commands.Undo();
			}
		}

		public void Redo()
		{
			if (_commands.CanRedo)
			{
				_commands.Redo();
			}
		}
	}
}
