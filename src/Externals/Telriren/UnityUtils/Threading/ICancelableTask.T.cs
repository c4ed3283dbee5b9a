using System.Threading.Tasks;

namespace Externals.Telriren.UnityUtils.Threading
{
	/// <summary>
	/// Work with a result that is started once with Run and can be asked to stop.
	/// </summary>
	public interface ICancelableTask<T>
	{
		Task<T> Run();
		void TryCancel();
	}
}
