/*
 * Starts a camera live stream by sending a given command string once through the telnet client,
 * and stops it with CTRL-C. Run is polled repeatedly and always returns Event.None. It sends the
 * command on the first call where the camera is running and telnet is idle, and it does nothing in
 * component-testing mode.
 */
using log4net;
using MELSAVIA.Rig.Network.Telnet;
using Common;

namespace MELSAVIA.Rig.Network.Camera.CLP1611
{
	public class LiveStreamOp : IOperation
	{
		public LiveStreamOp(
			Camera camera,
			TelnetClient telnet,
			string command)
		{
			this.camera = camera;
			this.telnet = telnet;
			this.command = command;
		}


		public void Start()
		{
			// Clearing the flag makes each Start send the command again.
			this.liveStreamCommandSent = false;
		}


		public Event Run()
		{
			if (camera.CameraCfg.DebugLevel == DebugMode.ComponentTesting)
			{
				return Event.None;
			}

			log.DebugFormat("Run(): telnet.State = {0}, liveStreamCommandSent = {1}", telnet.State, liveStreamCommandSent);
			if (!liveStreamCommandSent && camera.Running && telnet.State == TelnetState.Idle)
			{
				telnet.Enqueue(new Command(CmdAction.SEND_STRING, command));
				liveStreamCommandSent = true;
				log.WarnFormat("{0} IP={1} command={2}", camera.Name, camera.IPAddress, command);
			}

			return Event.None;
		}


		public void Stop()
		{
			if (camera.CameraCfg.DebugLevel == DebugMode.ComponentTesting)
			{
				return;
			}

			log.DebugFormat("Stop(): telnet.State = {0}, liveStreamCommandSent = {1}", telnet.State, liveStreamCommandSent);
			// If Run never managed to send the command, Stop queues nothing.
			if (liveStreamCommandSent)
			{
				telnet.Enqueue(new Command(CmdAction.SEND_COMMAND, "\u0003"));
				log.WarnFormat("{0} IP={1} command=CTRL-C", camera.Name, camera.IPAddress);
			}
		}


		private readonly Camera camera;
		private readonly TelnetClient telnet;
		private readonly string command;
		private bool liveStreamCommandSent;
		private static readonly ILog log = LogManager.GetLogger(typeof(LiveStreamOp));
	}
}
