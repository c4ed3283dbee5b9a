/*
 * Two fixed English strings named for the test tools' clear and select-all texts.
 */
namespace Assets.UnityTestTools.Telriren
{
	public static class TestingMessages
	{
		public const string Clear = "Clear";
		public const string SelectAll = "Select all";
	}
}
