using System;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Network.Camera.Display
{
    /// <summary>
    /// Shows the pictures of the cameras in a modeless form. The form lets the operator tick the
    /// pictures to work on again and close it with Retry, Continue or Abort; the display is itself
    /// the operation that waits for that choice.
    /// </summary>
    public class CameraDisplay : ComponentBase, ICameraDisplay, IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CameraDisplay));

        private string[] imageFileNames;
        private string title;
        private bool liveStream;
        private ImagesForm form;
        private bool[] selectedImages = new bool[0];
        private Event result;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Name);
        }

        public CameraDisplay()
        {
        }

        public CameraDisplay(IComponentCfg cfg) : base(cfg)
        {
        }

        public override void Initialize()
        {
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        /// <summary>
        /// One flag per picture of the last form, true where the operator ticked it.
        /// </summary>
        public bool[] SelectedImages { get { return selectedImages; } }

        public IOperation ShowStaticImageOp(string[] imageFileNames, string title)
        {
            this.imageFileNames = imageFileNames ?? new string[0];
            this.title = title;
            liveStream = false;
            return this;
        }

        /// <summary>
        /// Like the static display, but the pictures are read again from their files while the
        /// form is open, so a camera writing to them shows a moving image.
        /// </summary>
        public IOperation ShowLiveStreamOp(string[] imageFileNames, string title)
        {
            this.imageFileNames = imageFileNames ?? new string[0];
            this.title = title;
            liveStream = true;
            return this;
        }

        private delegate void ImagesFormDlgt(CameraDisplay myRef);
        private void OpenForm(CameraDisplay myRef)
        {
            myRef.form = new ImagesForm(myRef.imageFileNames, myRef.title, myRef.liveStream);
            myRef.form.Show();
        }

        #region IOperation

        public void Start()
        {
            result = Event.None;
            selectedImages = new bool[imageFileNames == null ? 0 : imageFileNames.Length];
            // The form is made on the main window's thread; Invoke returns once it is shown.
            Program.MainWnd.Invoke(new ImagesFormDlgt(OpenForm), new object[] { this });
        }

        /// <summary>
        /// ModelessFormIsOpen while the operator looks at the pictures, then the button he
        /// pressed: Retry, OK (Continue) or Abort. Closing the form otherwise counts as OK.
        /// </summary>
        public Event Run()
        {
            if (result != Event.None)
                return result;
            if (form != null && !form.Completed)
                return Event.ModelessFormIsOpen;
            if (form != null)
            {
                selectedImages = form.Selected;
                result = form.Result;
                form = null;
            }
            else
            {
                result = Event.OK;
            }
            log.DebugFormat("{0}: {1}", Name, result);
            return result;
        }

        public void Stop()
        {
            if (form != null)
            {
                selectedImages = form.Selected;
                // The form moves the close onto its own UI thread.
                form.OnCloseThisForm(this, null);
                form = null;
            }
        }

        #endregion
    }
}
