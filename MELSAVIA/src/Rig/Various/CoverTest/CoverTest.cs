/*
 * Runs one sequence step that waits on a single bit of the control board route word, while showing
 * an operator dialog that can bypass the wait. Initialize derives the bit mask, the expected
 * value, the message and the bypass groups from the configuration, and it must run before Start or
 * Run. Start clears completion and opens the dialog on the main window's thread. Run is then
 * polled: it reports ConditionMet once the bit matches or the dialog was bypassed, and it closes
 * the dialog. Stop also closes the dialog. The class serves as its own single sequence condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Dirichlet.Numerics;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using StateMachine = MELSAVIA.Rig.StateMachine;
using Program = MELSAVIA.Program;

namespace MELSAVIA.Rig.Various.CoverTest
{
    public class CoverTest: ComponentBase, IOperation, ISequenceCondition
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CoverTest));
        private static readonly ILog bypassLog = LogManager.GetLogger("BypassLog");
        private readonly CoverTestCfg myCfg;
        
        public UInt128 Mask;
        private UInt128 target;
        private string message;
        private Common.GID[] bypassLevel;

        private delegate void CoverTestFormDlgt(CoverTest myRef);

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public int BitPosition
        {
            get
            {
                // Falls back to bit 0 when the constructor's configuration was not a CoverTestCfg
                // and the cast left myCfg null.
                return this.myCfg != null ? this.myCfg.BitNr : 0;
            }
        }

        private CoverTestForm coverTestForm;

        public CoverTest() : base() { }

        public CoverTest(IComponentCfg cfg,
            IList<IComponent> components): base(cfg)
        {
            this.myCfg = cfg as CoverTestCfg;
        }

        public override void Initialize()
        {
            // Example: BitNr 5 gives Mask 0x20. The target is then 0x20, so the bit must be set.
            // When Inverted is true, the target is 0, so the bit must be clear.
            this.Mask = (UInt128)1 << this.BitPosition;
            this.target = this.myCfg.Inverted ? UInt128.Zero : Mask;
            this.message = this.myCfg.Message;

            // Only groups that differ from GID.NULL are kept, in the order 1 to 4, so bypassLevel
            // can be an empty array.
            List<Common.GID> bypassGroups = new List<Common.GID>();
            if(this.myCfg.BypassGroup1 != Common.GID.NULL)
                bypassGroups.Add(this.myCfg.BypassGroup1);
            if (this.myCfg.BypassGroup2 != Common.GID.NULL)
                bypassGroups.Add(this.myCfg.BypassGroup2);
            if (this.myCfg.BypassGroup3 != Common.GID.NULL)
                bypassGroups.Add(this.myCfg.BypassGroup3);
            if (this.myCfg.BypassGroup4 != Common.GID.NULL)
                bypassGroups.Add(this.myCfg.BypassGroup4);
            this.bypassLevel = bypassGroups.ToArray();

            log.FatalFormat("{0} initialized: {1}", this.Name, this.ToString());
        }

        #region ISequenceCondition
        public int ConditionsCount
        {
            get { return 1; }
        }
        public string ConditionName(int i)
        {
            return i == 0 && i >= 0 ? this.Name : String.Empty;
        }
        public IOperation ConditionOp(int i)
        {
            return i == 0 && i >= 0 ? this : null;
        }
        #endregion

        private void OpenFormDlg(CoverTest myRef)
        {
            this.coverTestForm = new CoverTestForm(message, bypassLevel, bypassLog);
            this.coverTestForm.Show();
        }
        
        #region IOperation
        public IOperation CoverTestOp()
        {
            return this;
        }
        private bool completed = false;
        public void Start()
        {
            log.DebugFormat("Start()");
            this.completed = false;
            // Invoke runs OpenFormDlg synchronously on the UI thread, so coverTestForm is assigned
            // before Start returns and before Run reads it.
            Program.MainWnd.Invoke(new CoverTestFormDlgt(OpenFormDlg), new object[] { this });
        }
        public Event Run()
        {            
            bool conditionMet = (StateMachine.ControlBoardMain.Route & Mask) == target;
            // The OR makes completion sticky. Once the bit has matched, later mismatches do not
            // undo it until Start clears the flag again.
            this.completed |= conditionMet;

            if (this.completed || this.coverTestForm.Completed)
            {
                this.completed = true;
                // Closing drops the form reference, so a later Stop finds nothing to close.
                this.CloseModelessDlg();
                log.DebugFormat("Run() ... conditionMet={0} completed={1} ... Event.ConditionMet", conditionMet, this.completed);
                return Event.ConditionMet;
            }
            else
            {
                log.DebugFormat("Run() ... conditionMet={0} completed={1} ... Event.ConditionNotMet", conditionMet, this.completed);
                return Event.ConditionNotMet;
            }            
        }       
        public void Stop()
        {
            log.DebugFormat("Stop()");
            this.CloseModelessDlg();
        }
        private void CloseModelessDlg()
        {
            if (this.coverTestForm != null)
            {
                // OnCloseThisForm marshals the close onto the form's thread, so this call can come
                // from the thread that polls Run.
                this.coverTestForm.OnCloseThisForm(this, null);
                this.coverTestForm = null;
            }
        }
        #endregion
    }
}
