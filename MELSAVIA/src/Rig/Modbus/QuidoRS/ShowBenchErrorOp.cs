using System;
using System.Drawing;
using log4net;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    /// <summary>
    /// Lights the error lamp of a signal tower on the board and shows a red confirmation form;
    /// done (OK) once the operator has confirmed it. Stop puts the lamp out and closes the form.
    /// </summary>
    public class ShowBenchErrorOp : IOperation
    {
        /// <summary>
        /// Output of the tower lamp that shows an error on the bench.
        /// </summary>
        public const UInt32 ErrorLampBit = 0x0004;

        private static readonly ILog log = LogManager.GetLogger(typeof(ShowBenchErrorOp));
        private readonly QuidoRS quidoRS;
        private ConfirmationForm confirmationForm;
        private bool completed;

        public override string ToString()
        {
            return string.Format("ShowBenchErrorOp({0})", quidoRS.Name);
        }

        public ShowBenchErrorOp(QuidoRS quidoRS)
        {
            if (quidoRS == null)
            {
                throw new ArgumentNullException("quidoRS");
            }
            this.quidoRS = quidoRS;
            log.Debug(ToString());
        }

        private delegate void ConfirmationFormDlgt(ShowBenchErrorOp myRef);
        private void OpenFormDlg(ShowBenchErrorOp myRef)
        {
            myRef.confirmationForm = new ConfirmationForm(Strings.Error, Color.Red);
            myRef.confirmationForm.Show();
        }

        #region IOperation Members

        public void Start()
        {
            completed = false;
            quidoRS.SetBit(ErrorLampBit);
            // Invoke runs on the main window's thread, so the form exists before Run polls it.
            Program.MainWnd.Invoke(new ConfirmationFormDlgt(OpenFormDlg), new object[] { this });
        }

        public Event Run()
        {
            if (completed || confirmationForm == null || confirmationForm.Completed)
            {
                completed = true;
                confirmationForm = null;
                return Event.OK;
            }
            return Event.None;
        }

        public void Stop()
        {
            quidoRS.ResetBit(ErrorLampBit);
            if (confirmationForm != null)
            {
                // The form moves the close onto its own UI thread.
                confirmationForm.OnCloseThisForm(this, null);
                confirmationForm = null;
            }
        }

        #endregion
    }
}
