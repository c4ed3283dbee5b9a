/*
 * Two sample tests for the runner: both await Wait(1), then one calls Fail and the other ends
 * normally and passes.
 */
using System.Threading.Tasks;
using Assets.UnityTestTools.Telriren;

namespace Assets.Externals.Telriren.UnityUtils.Testing
{
	public class DefaultTest : TestBehaviour
	{
		[TestMethod]
		public async Task FailTest()
		{
			await Wait(1);
			Fail("Huj");
		}

		[TestMethod]
		public async Task PassTest()
		{
			await Wait(1);
		}

		protected override void Initialize()
		{
		}
	}
}
