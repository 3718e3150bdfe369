using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Results.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.RegisterReaders.KPackE.DataEntryForRadio
{
    /// <summary>
    /// Start and end readings form of the radio entry: the readings form of the Single entry, one
    /// row per meter position, in which a reading that the radio receives for a meter (matched by
    /// its serial number) is written into that meter's box. The operator can still type or correct
    /// a reading before pressing OK.
    /// </summary>
    public class TestStartEndForm : DataEntry.Single.TestStartEndForm, IReceivesDataFromRadio
    {
        private readonly IList<WaterMeter> waterMeters;
        private readonly bool endStates;

        /// <summary>
        /// Start readings.
        /// </summary>
        public TestStartEndForm(IList<WaterMeter> waterMeters, IRegReader[] regReaders, bool[] disabled)
            : base(ProcessData.WMsCount, LineSize, regReaders, disabled)
        {
            this.waterMeters = waterMeters;
            endStates = false;
        }

        /// <summary>
        /// End readings, with the start readings shown from wmStartStateStr.
        /// </summary>
        public TestStartEndForm(IList<WaterMeter> waterMeters, IRegReader[] regReaders, string[] wmStartStateStr, bool[] disabled,
            double refVolume, double errLimLo, double errLimHi)
            : base(ProcessData.WMsCount, LineSize, regReaders, wmStartStateStr, disabled, refVolume, errLimLo, errLimHi)
        {
            this.waterMeters = waterMeters;
            endStates = true;
        }

        /// <summary>
        /// Meter positions of one bench line, which the form puts in one column.
        /// </summary>
        private static int LineSize
        {
            get { return Math.Max(1, (ProcessData.WMsCount + Data.LinesCount - 1) / Math.Max(1, Data.LinesCount)); }
        }

        private delegate void WMStateReceivedDlgt(string serialNr, double wmState);

        /// <summary>
        /// Called from the radio thread; the reading goes to the box of the first position whose
        /// meter has this serial number, if that box is open for input.
        /// </summary>
        public void WMStateReceived(string serialNr, double wmState)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new WMStateReceivedDlgt(WMStateReceived), serialNr, wmState);
                return;
            }
            if (waterMeters == null || string.IsNullOrEmpty(serialNr))
                return;
            for (int i = 0; i < Math.Min(waterMeters.Count, WaterMetersCount); i++)
            {
                if (waterMeters[i] != null && waterMeters[i].SerialNr == serialNr)
                {
                    Control[] boxes = Controls.Find((endStates ? "endTextBox" : "startTextBox") + (i + 1), true);
                    if (boxes.Length > 0 && boxes[0].Enabled)
                        boxes[0].Text = wmState.ToString();
                    return;
                }
            }
        }
    }
}
