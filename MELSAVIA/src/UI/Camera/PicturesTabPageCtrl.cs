/*
 * Shows one picture control per camera in a flow panel and adds a new one when the bridge first
 * reports info for the next camera index. Bridge image and info events are passed to the UI thread
 * and routed to the control at the camera's index. A 250 ms timer refreshes every control's LED.
 * The plus and minus buttons change the display resolution and rebuild all controls from the
 * existing ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using MELSAVIA.UiBridge;

namespace MELSAVIA.UI.Camera
{
	public partial class PicturesTabPageCtrl : UserControl
	{
		/// <summary>
		/// Logs under the MainWnd logger rather than this control's type.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MainWnd));

		/// <summary>
		/// Keeps the enum's default value if LocalSettings is null at construction.
		/// </summary>
		private CameraDisplayResolution resolution;
		/// <summary>
		/// Position i holds camera i's control, in the same order as picturesFlowLayoutPanel's
		/// children.
		/// </summary>
		private IList<ICameraPicture> cameraPictures;

		public PicturesTabPageCtrl()
		{
			InitializeComponent();

			cameraPictures = new List<ICameraPicture>();

			if (Program.LocalSettings != null)
				resolution = Program.LocalSettings.Resolution;

			// A WinForms timer, so TimerTick runs on the UI thread.
			Timer secondTimer = new Timer();
			secondTimer.Tick += (s, e) => TimerTick();
			secondTimer.Interval = 250; // [ms]
			secondTimer.Start();

			// Subscribe bridge events
			Bridge.ImageHandler += (sender, args) => {
				// Bridge events may arrive on other threads, so Invoke hands the work to the UI
				// thread, the only thread that touches cameraPictures and the controls.
				if (this.InvokeRequired)
					Invoke(new EventHandler<ImageEventArgs>(ShowImage), sender, args);
				else
					ShowImage(sender, args);
			};
			Bridge.CameraInfoHandler += (sender, args) => {
				if (this.InvokeRequired)
					Invoke(new EventHandler<CameraInfoEventArgs>(ShowInfo), sender, args);
				else
					ShowInfo(sender, args);
			};
		}

		private void TimerTick()
		{
			DateTime now = DateTime.Now;

			for (int i = 0; i < cameraPictures.Count; i++)
			{
				if (cameraPictures[i] != null)
					cameraPictures[i].UpdateLed(now);
			}
		}

		private void ShowInfo(Object sender, CameraInfoEventArgs args)
		{
			// A known index only updates its caption. An index equal to Count appends a control,
			// so cameras must be announced in order. For example, with Count 2, index 3 is logged
			// and dropped.
			if (args.CameraIdx < cameraPictures.Count)
			{
				cameraPictures[args.CameraIdx].Caption = args.Info;
			}
			else if (args.CameraIdx == cameraPictures.Count)
			{
				// Width_1376 uses CameraPictureCtrl, Width_256 uses CameraPictureCtrl2, and any
				// other value uses CameraPictureCtrl3.
				UserControl user_control =
					resolution == CameraDisplayResolution.Width_1376 ? (UserControl)new CameraPictureCtrl() :
					resolution == CameraDisplayResolution.Width_256 ? (UserControl)new CameraPictureCtrl2() :
					(UserControl)new CameraPictureCtrl3();

				this.cameraPictures.Add(user_control as ICameraPicture);
				this.picturesFlowLayoutPanel.Controls.Add(user_control);
				(user_control as ICameraPicture).Caption = args.Info;
			}
			else
			{
				log.ErrorFormat("Unexpected camera: Idx={0} Info={1}", args.CameraIdx, args.Info);
			}
		}

		private void ShowImage(Object sender, ImageEventArgs args)
		{
			// Images for cameras not yet announced by ShowInfo are dropped.
			if (args.CameraIdx < cameraPictures.Count && cameraPictures[args.CameraIdx] != null)
				cameraPictures[args.CameraIdx].NewImage = args.Image;
		}

		private void plusButton_Click(object sender, EventArgs e)
		{
			// Steps one enum value up, stopping at Width_1376.
			if(resolution < CameraDisplayResolution.Width_1376)
			{
				Program.LocalSettings.Resolution = resolution = resolution + 1;
				RedrawPictures();
			}
		}

		private void minusButton_Click(object sender, EventArgs e)
		{
			// Steps one enum value down, stopping at Width_256.
			if(resolution > CameraDisplayResolution.Width_256)
			{
				Program.LocalSettings.Resolution = resolution = resolution - 1;
				RedrawPictures();
			}
        }

		private void RedrawPictures()
		{
			int cameraCnt = cameraPictures.Count;
			// Copies the old controls before clearing, because each replacement is built from its
			// predecessor in the same order, which keeps camera indexes stable.
			ICameraPicture[] myCameraPictures = new ICameraPicture[cameraCnt];
			for (int i = 0; i < cameraCnt; i++)
				myCameraPictures[i] = cameraPictures[i];
			cameraPictures.Clear();
			picturesFlowLayoutPanel.Controls.Clear();

			for (int i = 0; i < cameraCnt; i++)
			{
				UserControl user_control =
					resolution == CameraDisplayResolution.Width_1376 ? (UserControl)new CameraPictureCtrl(myCameraPictures[i]) :
					resolution == CameraDisplayResolution.Width_256 ? (UserControl)new CameraPictureCtrl2(myCameraPictures[i]) :
					(UserControl)new CameraPictureCtrl3(myCameraPictures[i]);
				cameraPictures.Add(user_control as ICameraPicture);
				picturesFlowLayoutPanel.Controls.Add(user_control);
			}
		}

		private void grabButton_Click(object sender, EventArgs e)
		{
			Bridge.OnCameraUICmd(this, new CameraUICmdEventArgs(CameraUICmd.Grab, -1)); // "-1" for all cameras
		}

		private void liveButton_Click(object sender, EventArgs e)
		{
			Bridge.OnCameraUICmd(this, new CameraUICmdEventArgs(CameraUICmd.Live, -1)); // "-1" for all cameras
		}

		private void stopButton_Click(object sender, EventArgs e)
		{
			Bridge.OnCameraUICmd(this, new CameraUICmdEventArgs(CameraUICmd.Stop, -1)); // "-1" for all cameras
		}

		private void saveImageButton_Click(object sender, EventArgs e)   
		{
			Bridge.OnCameraUICmd(this, new CameraUICmdEventArgs(CameraUICmd.SaveImage, -1)); // "-1" for all cameras
		}
	}	
}
