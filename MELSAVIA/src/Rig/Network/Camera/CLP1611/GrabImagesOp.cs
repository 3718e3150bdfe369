/*
 * Drives one image grab on the camera through its telnet session as a polled state machine. Start
 * resets the flags and removes any old file at the first target path. Each Run call then does one
 * of three things: it sends the grab command once the camera is running and telnet is idle, it
 * checks the prompt response captured by OnPromptReceived, or it downloads the image. Run returns
 * CameraBusy until it reaches GrabPassed or GrabFailed, and Stop sends CTRL-C if a command was
 * sent.
 */
using System;
using System.IO;
using log4net;
using MELSAVIA.Rig.Network.Telnet;
using Common;

namespace MELSAVIA.Rig.Network.Camera.CLP1611
{
	public class GrabImagesOp : IOperation
	{
		public override string ToString()
		{
			return String.Format("GrabImageOp()");
		}


		public GrabImagesOp(
			Camera camera,
			string[] imgFileNames,
			bool blackAndWhite,
			bool lowResolution,
			ImageRotation imageRotation)
		{
		    this.camera = camera;
			this.telnet = camera.Telnet;
			this.imgFileNames = imgFileNames;
			this.blackAndWhite = blackAndWhite;
			this.lowResolution = lowResolution;
			this.imageRotation = imageRotation;
			this.grabImageCommandSent = false;
			transferringGrabbedImage = false;

			// The prompt response is captured only in the None and Custom debug levels, and this
			// subscription is not removed in this class.
			if ((camera.DebugLevel == DebugMode.None) || (camera.DebugLevel == DebugMode.Custom))
			{
			    telnet.promptReceivedHandler +=
			        (sndr, a) => OnPromptReceived(sndr, a);
			}
		}


		private void OnPromptReceived(object sndr, PromptReceivedEventArgs a)
		{
		    response = a.Response;
		}


		public void Start()
		{
			this.grabImageCommandSent = false;
			transferringGrabbedImage = false;
			grabPassed = false;
			grabFailed = false;

			// An old image at the first path is deleted, so it cannot be mistaken for the new
			// grab. In component testing and simulation, and only when a file already existed
			// there, the sample picture from the executable's Pictures folder takes its place.
			if ((imgFileNames != null) &&
				(imgFileNames.Length > 0) &&
				File.Exists(imgFileNames[0]))
			{
				File.Delete(imgFileNames[0]);
				if ((camera.CameraCfg.DebugLevel == DebugMode.ComponentTesting) || (camera.CameraCfg.DebugLevel == DebugMode.Simulation))
				{
					File.Copy(String.Format("{0}\\Pictures\\sample.jpg", Program.ExecutableDir), imgFileNames[0]);
				}
			}
		}


		public Event Run()
		{
			// With no target file there is nothing to grab, so success is reported at once.
			if ((imgFileNames == null) ||
				(imgFileNames.Length < 1) ||
				(imgFileNames[0] == null))
			{
				return Event.GrabPassed;
			}

			// Test modes succeed without talking to the camera.
			if ((camera.CameraCfg.DebugLevel == DebugMode.ComponentTesting) || (camera.CameraCfg.DebugLevel == DebugMode.Simulation))
			{
				return Event.GrabPassed;
			}

			if (!grabImageCommandSent)
			{
				// Until the camera is running and telnet is idle, each call returns CameraBusy and
				// tries again on the next call.
				if (camera.Running && telnet.State == TelnetState.Idle)
				{
					response = null;

					// Example: Right gives 90, so a colour, low-resolution grab sends
					// "clp/GrabImage -bmp -rgb -r 90 -lr -n 1 grabbed.bmp".
					int angle = 0;
					if (imageRotation == ImageRotation.Right) { angle = 90; }
					else if (imageRotation == ImageRotation.UpsideDown) { angle = 180; }
					else if (imageRotation == ImageRotation.Left) { angle = 270; }

					command = String.Format(
						"clp/GrabImage {0} {1} -r {2} {3} -n 1 {4}",
						blackAndWhite ? "-bmp" : "-bmp",
						blackAndWhite ? "-y8" : "-rgb",
						angle.ToString(),
						lowResolution ? "-lr" : "-hr",
						"grabbed.bmp");
					// The response buffer is cleared before the command is queued, so that the
					// next prompt response belongs to this grab.
					telnet.Enqueue(new Command(CmdAction.CLEAR_RESPONSE));
					telnet.Enqueue(new Command(CmdAction.SEND_COMMAND, command));
					grabImageCommandSent = true;
					log.WarnFormat("{0} IP={1} command={2}", camera.Name, camera.IPAddress, command);
				}
				return Event.CameraBusy;
			}

			// After a completed grab, the download of grabbed.bmp is retried on each call until
			// DownloadFile returns 0. Later calls then report GrabPassed without downloading
			// again.
			if (grabPassed)
			{
				if (transferringGrabbedImage)
				{
					return Event.GrabPassed;
				}

				if (camera.DownloadFile("grabbed.bmp", imgFileNames[0]) == 0)
				{
					transferringGrabbedImage = true;
					return Event.GrabPassed;
				}

				return Event.CameraBusy;
			}

			if (grabFailed)
			{
				return Event.GrabFailed;
			}

			// Any prompt response lacking "completed" sets grabFailed, and every later call
			// reports failure.
			if (response != null)
			{
				if (response.Contains("completed"))
				{
					grabPassed = true;

					if (camera.DownloadFile("grabbed.bmp", imgFileNames[0]) == 0)
					{
						transferringGrabbedImage = true;
						return Event.GrabPassed;
					}

					return Event.CameraBusy;
				}

				grabFailed = true;
                return Event.GrabFailed;
			}

			return Event.CameraBusy;
		}


		public void Stop()
		{
			if (camera.CameraCfg.DebugLevel == DebugMode.ComponentTesting)
			{
				return;
			}

			if (grabImageCommandSent)
			{
				telnet.Enqueue(new Command(CmdAction.SEND_COMMAND, "\u0003"));
				log.WarnFormat("{0} IP={1} command=CTRL-C", camera.Name, camera.IPAddress);
			}
		}


		private readonly Camera camera;
		private readonly TelnetClient telnet;
		private readonly string[] imgFileNames;
		private readonly bool blackAndWhite;
		private readonly bool lowResolution;
		private readonly ImageRotation imageRotation;
		private string command;
		private bool grabImageCommandSent;
		private string response;
		private bool grabPassed;
		private bool grabFailed;
		private bool transferringGrabbedImage;
		private static readonly ILog log = LogManager.GetLogger(typeof(GrabImagesOp));
	}
}
