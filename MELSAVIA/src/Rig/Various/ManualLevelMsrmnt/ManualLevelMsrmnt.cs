/*
 * Lets an operator type a water level by hand while acting as a level meter operation. One of the
 * three level-op methods arms the component and returns it as the IOperation. Start opens the
 * entry form on the main window's thread. Run reports Busy until the form is completed, then
 * copies the entered millimetres into Level and the caller's box once and reports LevelDone. Stop
 * closes the form and returns the state to None so that a new request can be armed, and arming
 * while a request is pending throws.
 */
namespace MELSAVIA.Rig.Various.ManualLevelMsrmnt
{
    using System;
    using Rig.Configs.NameOnly;
    using Rig.GenericDevices;
    using Boxes;
    using Rig.Generic;
    using Resources;

    public class ManualLevelMsrmnt : ComponentBase, ILevelMeter, IOperation
    {
        private readonly TestMethodCfg myCfg;
        private double level_mm;

        public enum CurrentOp
        {
            None,
            EnterLevel
        }

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        // Accessors
        public double Level
        {
            get
            {
                return level_mm;
            }
        }

        /// <summary>
        /// Keeps the caller's box so Run can write the result into it later.
        /// </summary>
        private DoubleBox levelBox = null;
        private WaterLevelForm waterLevelForm;
        /// <summary>
        /// Stops the form's value from being copied more than once per Start.
        /// </summary>
        private bool resultSaved;
        private CurrentOp currentOp;

        // Constructors
        public ManualLevelMsrmnt() { }
        public ManualLevelMsrmnt(IComponentCfg cfg) : base(cfg)
        {
            myCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        override public void Initialize()
        {
            currentOp = CurrentOp.None;
        }

        public IOperation ReadLevelOp(ref DoubleBox levelBox)
        {
            // Thrown when an earlier request was not ended by Stop; only Stop and Initialize reset
            // the state to None.
            if (CurrentOp.None != currentOp)
                throw new Exception("Sequence error");
            this.levelBox = levelBox;
            currentOp = CurrentOp.EnterLevel;

            return this;
        }

        /// <summary>
        /// sdev is ignored, so this behaves exactly like ReadLevelOp.
        /// </summary>
        public IOperation ReadStableLevelOp(ref DoubleBox levelBox, double sdev)
        {
            if (CurrentOp.None != currentOp)
                throw new Exception("Sequence error");
            this.levelBox = levelBox;
            currentOp = CurrentOp.EnterLevel;

            return this;
        }

        public IOperation ManualReadLevelOp(ref DoubleBox levelBox)
        {
            if (CurrentOp.None != currentOp)
                throw new Exception("Sequence error");
            this.levelBox = levelBox;
            currentOp = CurrentOp.EnterLevel;

            return this;
        }

        private delegate void EntryFormDlgt(ManualLevelMsrmnt myRef);
        private void OpenWaterLevelForm(ManualLevelMsrmnt myRef)
        {
            // Runs on the UI thread. It assigns through myRef but shows this instance's field, and
            // both are the same object because Start passes this.
            myRef.waterLevelForm = new WaterLevelForm();
            waterLevelForm.Show();
        }
        
        // IOperation interface
        public void Start()
        {
            resultSaved = false;
            if (currentOp == CurrentOp.EnterLevel)
            {
                // Control.Invoke waits until the form has been created and shown, so Run
                // afterwards sees a non-null form.
                Program.MainWnd.Invoke(new EntryFormDlgt(OpenWaterLevelForm), this);
            }
        }

        public Event Run()
        {
            
            if (null != waterLevelForm)
            {
                // Completed becomes true only through the OK button, so a form that is still open
                // keeps Run returning Busy.
                if (!waterLevelForm.Completed)
                {
                    return Event.Busy;
                }
                else
                {
                    if (resultSaved)
                        return Event.LevelDone;
                }
            }

            // Reached when the form is completed and no result is saved yet, or when no form
            // exists. In the latter case nothing is copied and LevelDone is still returned.
            if (!resultSaved && (currentOp == CurrentOp.EnterLevel) && (null != waterLevelForm))
            {
                level_mm = waterLevelForm.Level_mm;
                if (null != levelBox)
                    levelBox.Val = level_mm;
                resultSaved = true;
            }

            return Event.LevelDone;
        }

        public void Stop()
        {
            if (null != waterLevelForm)
            {
                // Closes the form through its handler, which switches to the form's thread when
                // needed.
                waterLevelForm.OnCloseThisForm(this, null);
                waterLevelForm = null;
            }

            // Back to None, so the next level-op call is accepted.
            currentOp = CurrentOp.None;
        }

        private static readonly log4net.ILog log =
                          log4net.LogManager.GetLogger(typeof(ManualLevelMsrmnt));
    } // end-of-ManualLevelMsrmnt
}
