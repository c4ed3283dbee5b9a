namespace Telriren.Utils
{
	public static class Maths
	{
		private static readonly System.Random Generator = new System.Random();

		/// <summary>
		/// A random whole number from 0 to n - 1.
		/// </summary>
		public static int Random(int n)
		{
			lock (Generator)
			{
				return Generator.Next(n);
			}
		}
	}
}
