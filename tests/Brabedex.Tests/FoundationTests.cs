/*
 * Tests non-UI building blocks under the player loop: the update-history chain and version text,
 * process and task wrappers with cancellation, a cancelable queue, collection and value helpers,
 * and line-intersection maths. Asynchronous runs are waited on with PlayerLoop.Wait, and the tests
 * expect it to surface a failure or cancellation as an exception. Shell runs its script through sh
 * -c, so the process tests need a POSIX shell.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Assets.Brabedex.Scripts.Constants;
using Assets.Externals.Telriren.UnityUtils.Collections;
using Assets.Externals.Telriren.UnityUtils.Extensions;
using Assets.Externals.Telriren.UnityUtils.UnityEditor.Utils;
using Assets.Externals.Telriren.UnityUtils.Utils;
using Assets.Telriren.UnityTools.Util;
using Brabedex.Scripts.Database.Updates;
using Brabedex.Scripts.Utils;
using Externals.Telriren.UnityUtils.Extensions;
using Externals.Telriren.UnityUtils.States;
using Externals.Telriren.UnityUtils.Threading;
using geniikw.DataRenderer2D;
using UnityEngine;
using Xunit;

namespace Brabedex.Tests
{
	public class FoundationTests : PlayerTest
	{
		[Fact]
		public void UpdatesListPagesOverVersions()
		{
			// The chain runs from the newest entry, 0.764, which has no Next, back through
			// Previous links to the oldest, 0.668.
			var last = UpdateDetails.LastEntry();
			Assert.Equal(0.764f, last.Version);
			Assert.Null(last.Next);
			Assert.Equal(0.763f, last.Previous.Version);
			Assert.Equal(0.764f, last.Previous.Next.Version);
			var first = last;
			while (first.Previous != null)
				first = first.Previous;
			Assert.Equal(0.668f, first.Version);
		}

		[Fact]
		public void VersionComesFromPlayerSettings()
		{
			Assert.Equal("0.764", BrabedexConstants.VersionString);
			Assert.Equal(0.764f, BrabedexConstants.Version);
			Assert.Equal("0.764", BrabedexUtil.VersionToString(BrabedexConstants.Version));
			// The version is always written with three decimals, so 0.74 becomes "0.740".
			Assert.Equal("0.740", BrabedexUtil.VersionToString(0.74f));
		}

		private static CancelableProcess Shell(string script)
		{
			// The script is wrapped in double quotes, so it cannot contain unescaped double quotes
			// itself. Both streams are redirected so their output can be logged.
			return new CancelableProcess(new ProcessStartInfo("sh", "-c \"" + script + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			});
		}

		[Fact]
		public void ProcessCompletesAndLogsItsOutput()
		{
			var process = Shell("echo hi; echo warn >&2; exit 0");
			// With this set, the stderr line "warn" is expected in the normal log while Errors
			// stays empty.
			process.LogErrorToOutput = true;
			PlayerLoop.Wait(process.Run());
			// Log is locked while it is read, since process output may be appended from another
			// thread.
			lock (Log)
			{
				Assert.Contains(Log, line => line.Trim() == "hi");
				Assert.Contains(Log, line => line.Trim() == "warn");
				Assert.Empty(Errors);
			}
			// Cancelling a process that has already finished throws.
			Assert.ThrowsAny<Exception>(() => process.TryCancel());
			// Streams that are not redirected are not read.
			PlayerLoop.Wait(new CancelableProcess(new ProcessStartInfo("true") { UseShellExecute = false }).Run());
		}

		[Fact]
		public void CancelledProcessEndsCancelled()
		{
			var process = Shell("sleep 5; echo late");
			var task = process.Run();
			var watch = Stopwatch.StartNew();
			// Cancelling right away must end the five-second sleep, and the task must report
			// cancelled well before 4000 ms.
			process.TryCancel();
			Assert.ThrowsAny<OperationCanceledException>(() => PlayerLoop.Wait(task));
			Assert.True(task.IsCanceled);
			Assert.True(watch.ElapsedMilliseconds < 4000);
		}

		[Fact]
		public void QueueRunsInOrderAndCancelSkipsTheRest()
		{
			var done = new List<int>();
			var queue = new CancelableQueue();
			queue.Enqueue(new FakeCancelableTask(() => done.Add(1)));
			queue.Enqueue(new FakeCancelableTask(() => done.Add(2)));
			PlayerLoop.Wait(queue.Run());
			Assert.Equal(new[] { 1, 2 }, done);

			var canceled = new CancelableQueue();
			// The queue is cancelled while its first task sleeps, so the second task never runs
			// and 3 is never added.
			canceled.Enqueue(Shell("sleep 5"));
			canceled.Enqueue(new FakeCancelableTask(() => done.Add(3)));
			var run = canceled.Run();
			canceled.TryCancel();
			Assert.ThrowsAny<OperationCanceledException>(() => PlayerLoop.Wait(run));
			Assert.DoesNotContain(3, done);
		}

		[Fact]
		public void CancelableTaskHandsOnResultFailureAndCancel()
		{
			// The result passes through unchanged, and a failure keeps its own exception type when
			// waited on.
			Assert.Equal(5, PlayerLoop.Wait(new CancelableTask<int>(Task.FromResult(5)).Run()));
			Assert.Throws<InvalidOperationException>(() =>
				PlayerLoop.Wait(new CancelableTask(Task.Run(() => throw new InvalidOperationException())).Run()));

			// A task that never completes still ends as cancelled once TryCancel is called.
			var never = new TaskCompletionSource<int>();
			var wrapped = new CancelableTask<int>(never.Task);
			var run = wrapped.Run();
			wrapped.TryCancel();
			Assert.ThrowsAny<OperationCanceledException>(() => PlayerLoop.Wait(run));
		}

		[Fact]
		public void CollectionHelpers()
		{
			// SortedList normally throws on a duplicate key; this comparer lets equal keys stay
			// side by side.
			var list = new SortedList<int, string>(new DuplicateKeyComparer<int>());
			list.Add(2, "a");
			list.Add(1, "b");
			list.Add(2, "c");
			Assert.Equal(new[] { 1, 2, 2 }, list.Keys);

			var queue = new Queue<int>();
			queue.EnqueueAll(new[] { 4, 5, 6 });
			Assert.Equal(4, queue.Dequeue());

			// A null sequence is treated as empty instead of throwing.
			Assert.Empty(((IEnumerable<int>) null).SafeForEach());
			Assert.Equal(new[] { 3 }, new[] { 3 }.SafeForEach());

			// A null value still becomes a one-item list holding null.
			Assert.Equal(new List<string> { null }, ((string) null).ToOneItemList());
			Assert.True(2.5f.IsNumber());
			Assert.False('c'.IsNumber());
			// A float counts as a number, but a char and an enum value do not.
			Assert.False(DayOfWeek.Monday.IsNumber());

			Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
				Environment.SpecialFolder.UserProfile.GetPath());
		}

		[Fact]
		public void ValueHelpers()
		{
			var a = "a";
			var b = "b";
			ObjectUtil.Swap(ref a, ref b);
			Assert.Equal("ba", a + b);

			NullableEditorFloat none = (float?) null;
			NullableEditorFloat some = 2.5f;
			Assert.Null((float?) none);
			Assert.Equal(2.5f, (float?) some);

			var changes = new List<string>();
			var dispatcher = new StateDispatcher<string>();
			dispatcher.StateChangeEvent += changes.Add;
			// Setting null first raises no event, "on" raises one, and setting "on" again raises
			// none.
			dispatcher.State = null;
			dispatcher.State = "on";
			dispatcher.State = "on";
			Assert.Equal(new[] { "on" }, changes);

			var flag = new Flag();
			// The first Use returns true and the next returns false, until SetOnAction re-arms the
			// flag.
			Assert.True(flag.Use());
			Assert.False(flag.Use());
			flag.SetOnAction();
			Assert.True(flag.Use());

			var value = new PropertyValue<int>();
			// A fresh value clears with true, clearing after assigning 0 returns false, and
			// assigning 3 marks it dirty.
			Assert.True(value.Clear());
			value.Value = 0;
			Assert.False(value.Clear());
			value.Value = 3;
			Assert.True(value.IsDirty);
		}

		[Fact]
		public void LinesIntersectAndMeetClosest()
		{
			// The x-axis and the vertical line through (2, -1) meet at (2, 0); parallel lines
			// return false.
			Assert.True(Intersect.LineLineIntersection(out var point, Vector3.zero, new Vector3(1, 0, 0), new Vector3(2, -1, 0), new Vector3(0, 1, 0)));
			Assert.Equal(new Vector3(2, 0, 0), point);
			Assert.False(Intersect.LineLineIntersection(out point, Vector3.zero, Vector3.right, Vector3.up, Vector3.right));

			// The x-axis and a y-direction line through (0, 1, 1) come closest at the origin and
			// at (0, 0, 1), one unit apart in z. Parallel lines return false.
			Assert.True(Intersect.ClosestPointsOnTwoLines(out var p1, out var p2, Vector3.zero, Vector3.right, new Vector3(0, 1, 1), Vector3.up));
			Assert.Equal(Vector3.zero, p1);
			Assert.Equal(new Vector3(0, 0, 1), p2);
			Assert.False(Intersect.ClosestPointsOnTwoLines(out p1, out p2, Vector3.zero, Vector3.right, Vector3.up, Vector3.right));
		}
	}
}
