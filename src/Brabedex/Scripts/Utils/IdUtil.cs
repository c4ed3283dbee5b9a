/*
 * Creates a new random GUID string to use as an identifier.
 */
using System;

namespace Brabedex.Scripts.Utils
{
	public static class IdUtil
	{
		public static string NewId()
		{
			return Guid.NewGuid().ToString();	
		}
	}
}
