/*
 * Process-wide periodic refresh through the static Instance. StartAutoUpdate waits TimerDelay,
 * then awaits the OnAutoUpdate subscribers, and repeats until the CancellationTokenSource is
 * cancelled. That source must be assigned before starting, because its token is read on each pass.
 * However the loop ends, every subscriber is then detached, so each must subscribe again before a
 * new start.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace VelraTra.Core.Services
{
	public class MobileAutoUpdate
	{
		public CancellationTokenSource CancellationTokenSource { get; set; }
		public static MobileAutoUpdate Instance { get; private set; }
		public Task AutoUpdateTask { get; set; }
		static MobileAutoUpdate()
		{
			Instance = new MobileAutoUpdate();
		}
		/// <summary>
		/// 30 * 1000 ms gives 30 seconds; it is read on each pass, so a change applies from the
		/// next wait.
		/// </summary>
		public int TimerDelay { get; set; } = 30 * 1000;
		public DateTime LastFullRefresh { get; set; } = DateTime.MinValue;
		public async Task StartAutoUpdate()
		{
			try
			{
				while (true)
				{
					// Cancelling during the wait throws TaskCanceledException, which the empty
					// catch below treats as a normal stop.
					await Task.Delay(TimerDelay, CancellationTokenSource.Token);
					await OnAutoUpdate?.Invoke();
				}
			}
			catch (TaskCanceledException)
			{

			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
			finally
			{
				// Get the list of delegates.
				Delegate[] clientList = OnAutoUpdate?.GetInvocationList() ?? Array.Empty<Delegate>();
				// Clean up delegates.
				foreach (Delegate d in clientList)
					OnAutoUpdate -= d as AutoUpdateDelegate;
			}
		}

		public delegate Task AutoUpdateDelegate();
		public event AutoUpdateDelegate OnAutoUpdate;

	}
}
