// Plain stand-in for the system's file dialogs (a host service): questions asked on the console.
using System;
using System.Threading.Tasks;

namespace Assets.Brabedex.Scripts.UI
{
	/// <summary>
	/// The file dialogs, asked on the console; an empty answer cancels (null).
	/// </summary>
	public static class BrabedexFileDialog
	{
		/// <summary>
		/// When set, answers the next question in place of the console.
		/// </summary>
		public static string Answer;

		public static Task<string> SaveFile(string fileName, string extension)
		{
			return Ask("Save as ." + extension + (fileName != null ? " (e.g. " + fileName + ")" : string.Empty));
		}

		public static Task<string> OpenFolder(string title)
		{
			return Ask(title);
		}

		private static Task<string> Ask(string question)
		{
			var answer = Answer;
			Answer = null;
			if (answer == null)
			{
				Console.Write(question + ": ");
				answer = Console.ReadLine();
			}
			return Task.FromResult(string.IsNullOrEmpty(answer) ? null : answer);
		}
	}
}
