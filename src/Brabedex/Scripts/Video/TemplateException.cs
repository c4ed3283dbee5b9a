using System;

namespace Brabedex.Scripts.Video
{
	/// <summary>
	/// A folder that is not a valid template; the message is shown to the user.
	/// </summary>
	public class TemplateException : Exception
	{
		public TemplateException(string message) : base(message)
		{
		}
	}
}
