/*
 * Keeps undo and redo history as two stacks of commands. A new command disposes and clears the
 * whole redo stack, then is pushed and run. Undo moves the top command to the redo stack; Redo
 * pops it back and runs it again through the same path. ChangeEvent is raised after each of these.
 */
using System;
using System.Collections.Generic;
using Assets.Brabedex.Scripts.UI;
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.Threading;
using Brabedex.Scripts.Commands;

namespace Assets.Brabedex.Scripts.UndoRedo
{
	public class CommandsManager
	{
		private readonly Stack<Command> _commands = new Stack<Command>();
		private readonly Stack<Command> _undoneCommands = new Stack<Command>();

		public bool CanUndo => _commands.Count > 0;
		public bool CanRedo => _undoneCommands.Count > 0;

		public event Action<Command> ChangeEvent;

		/// <summary>
		/// Counts executed commands on the undo stack: three executes and one undo give 2.
		/// </summary>
		public int Step => _commands.Count;
		public Command LastCommand { get; private set; }

		public void ExecuteCommand(Command command)
		{
			foreach (var undoneCommand in _undoneCommands)
			{
				undoneCommand.Dispose();
			}
			_undoneCommands.Clear();
			DoExecuteCommand(command);
		}

		private void DoExecuteCommand(Command command)
		{
			// Redo also comes through here, so LastCommand follows redone commands and the redo
			// stack is left for further redos.
			LastCommand = command;
			_commands.Push(command);
			command.Execute();
			ChangeEvent.Dispatch(command);
		}

		public void Undo()
		{
			// Stack.Pop throws InvalidOperationException on an empty stack, so callers check
			// CanUndo first.
			var command = _commands.Pop();
			command.Undo();
			_undoneCommands.Push(command);
			ChangeEvent.Dispatch(command);
		}

		public void Redo()
		{
			// Likewise needs CanRedo to be true.
			var command = _undoneCommands.Pop();
			DoExecuteCommand(command);
		}

		public void Clear()
		{
			LastCommand = null;
			_commands.Clear();
			_undoneCommands.Clear();
		}
	}
}
