using System.Collections.Generic;

namespace Brabedex.Scripts.Serialization
{
	/// <summary>
	/// An item's property values by ItemProperty name.
	/// </summary>
	public class Properties : Dictionary<string, object>
	{
	}
}
