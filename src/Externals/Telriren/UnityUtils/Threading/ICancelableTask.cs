using System.Threading.Tasks;

namespace Externals.Telriren.UnityUtils.Threading
{
	/// <summary>
	/// Work that is started once with Run and can be asked to stop.
	/// </summary>
	public interface ICancelableTask
	{
		Task Run();
		void TryCancel();
	}
}
