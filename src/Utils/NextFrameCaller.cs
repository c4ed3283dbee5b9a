using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Hands out tasks that complete in the Update of a later frame than the one they were asked in.
	/// </summary>
	public class NextFrameCaller : MonoBehaviour
	{
		private readonly List<KeyValuePair<int, TaskCompletionSource<bool>>> _waiting = new List<KeyValuePair<int, TaskCompletionSource<bool>>>();

		public Task NextFrame()
		{
			var completion = new TaskCompletionSource<bool>();
			lock (_waiting)
			{
				_waiting.Add(new KeyValuePair<int, TaskCompletionSource<bool>>(Time.frameCount, completion));
			}
			return completion.Task;
		}

		private void Update()
		{
			var due = new List<TaskCompletionSource<bool>>();
			lock (_waiting)
			{
				for (var i = _waiting.Count - 1; i >= 0; i--)
				{
					if (_waiting[i].Key < Time.frameCount)
					{
						due.Add(_waiting[i].Value);
						_waiting.RemoveAt(i);
					}
				}
			}
			for (var i = due.Count - 1; i >= 0; i--)
			{
				due[i].SetResult(true);
			}
		}
	}
}
