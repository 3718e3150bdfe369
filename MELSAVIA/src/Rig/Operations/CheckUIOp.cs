/*
 * Polls the UI command queue shared through Bridge and turns one queued command per Run into a
 * state machine event. Start can empty the queue, Run dequeues while holding a lock on the queue
 * and then maps the command, and Stop does nothing. A queued Stop or Shutdown preempts the
 * commands queued ahead of it.
 */
using System;
using log4net;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.Operations
{
	public class CheckUIOp : IOperation
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(CheckUIOp));

		/// <summary>
		/// When true, Start discards the commands that were queued before this operation began.
		/// </summary>
		private bool clearInputQueue = false;

		public override string ToString()
		{
			return "CheckUIOp(" + clearInputQueue.ToString() + ")";
		}

		/// <summary>
		/// Constructor for operation - UI check
		/// </summary>
		/// <param name="clearInputQueue">clear input queue in the StartState</param>
		public CheckUIOp(bool clearInputQueue)
		{
			this.clearInputQueue = clearInputQueue;
		}

		/// <summary>
		/// Constructor for operation - UI check
		/// </summary>
		public CheckUIOp() : this(false) { }

		/// <summary>
		/// UI cmd event handler
		/// </summary>
		/// <param name="cmd"></param>
		private void UiEventHandlerMethod(UI2BenchCmd cmd)
		{
			// Locks the same queue object as Start and Run, so an enqueue never interleaves with a
			// dequeue.
			lock (Bridge.Ui2MachineQueue) { Bridge.Ui2MachineQueue.Enqueue(cmd); }
		}

		public void Start()
		{
			if (clearInputQueue)
			{
				lock (Bridge.Ui2MachineQueue) { Bridge.Ui2MachineQueue.Clear(); }
			}
		}

		public Event Run()
		{
			UI2BenchCmd cmd;

			lock (Bridge.Ui2MachineQueue)
			{
				if (Bridge.Ui2MachineQueue.Count <= 0) return Event.None;

				// Stop is checked before Shutdown, so it wins when both are queued: commands up to
				// and including the first Stop are discarded, and any Shutdown after it stays
				// queued. For [StartTest, Stop, Next] this call removes StartTest and Stop,
				// returns UiCmdStop, and leaves Next.
				if (Bridge.Ui2MachineQueue.Contains(UI2BenchCmd.Stop))
				{
					do
					{
						cmd = Bridge.Ui2MachineQueue.Dequeue();
					} while (cmd != UI2BenchCmd.Stop);
				}
				else if (Bridge.Ui2MachineQueue.Contains(UI2BenchCmd.Shutdown))
				{
					do
					{
						cmd = Bridge.Ui2MachineQueue.Dequeue();
					} while (cmd != UI2BenchCmd.Shutdown);
				}
				else
				{
					cmd = Bridge.Ui2MachineQueue.Dequeue();
				}
			}

			// Mapping happens after the lock is released, so the queue is held only while the
			// command is removed.
			switch (cmd)
			{
				case UI2BenchCmd.ReloadBatch: return Event.UiCmdReloadBatch;
				case UI2BenchCmd.ReloadAndFixBatch: return Event.UiCmdReloadAndFixBatch;
				case UI2BenchCmd.StartTest: return Event.UiCmdStartTest;
				case UI2BenchCmd.StartQ1: return Event.UiCmdStartQ1;
				case UI2BenchCmd.StartQ2: return Event.UiCmdStartQ2;
				case UI2BenchCmd.StartQ3: return Event.UiCmdStartQ3;
				case UI2BenchCmd.StartCycle: return Event.UiCmdStartCycle;
				case UI2BenchCmd.Stop: return Event.UiCmdStop;
				case UI2BenchCmd.PurgeBegin: return Event.UiCmdPurgeBegin;
				case UI2BenchCmd.PurgeEnd: return Event.UiCmdPurgeEnd;
				case UI2BenchCmd.DrainTank1: return Event.UiCmdDrainTank1;
				case UI2BenchCmd.DrainTank2: return Event.UiCmdDrainTank2;
				case UI2BenchCmd.DrainTank3: return Event.UiCmdDrainTank3;
				case UI2BenchCmd.StopDrainingTank1: return Event.UiCmdStopDrainingTank1;
				case UI2BenchCmd.StopDrainingTank2: return Event.UiCmdStopDrainingTank2;
				case UI2BenchCmd.StopDrainingTank3: return Event.UiCmdStopDrainingTank3;
				case UI2BenchCmd.Break: return Event.UiCmdBreak;
				case UI2BenchCmd.RestoreSession: return Event.UiCmdRestoreSession;
				case UI2BenchCmd.ResetResults: return Event.UiCmdResetResults;
				case UI2BenchCmd.AcceptResults: return Event.UiCmdAcceptResults;
				case UI2BenchCmd.Shutdown: return Event.UiCmdShutdown;
				case UI2BenchCmd.CameraTest: return Event.UiCmdCameraTest;
				case UI2BenchCmd.SensitivityTest: return Event.UiCmdSensitivityTest;
				case UI2BenchCmd.Custom: return Event.UiCmdCustom;
				case UI2BenchCmd.Next: return Event.Next;
				case UI2BenchCmd.B1: return Event.UiCmdB1;
				case UI2BenchCmd.B2: return Event.UiCmdB2;
				case UI2BenchCmd.B3: return Event.UiCmdB3;
				// Any other command is still consumed from the queue but produces no event.
				default: return Event.None;
			}
		}

		public void Stop()
		{
		}
	}
}
