/*
 * Editing control for the compound config. It shows the factory's class name and the config name,
 * and the name box stays disabled until Unlock is called. UpdateCfg copies the edited name back
 * into the config.
 */
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using Common;

namespace MELSAVIA.Rig.TestMethods.FlyingStartTankCollection.Compound
{
 public partial class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
    {
        private TestMethodCfg config;

#region IComponentCfgCtrl Members
        public bool ShowMore
        {
            get
            {
                return false;
            }
        }
        public IComponentCfg Config
        {
            get
            {
                return config;
            }
            set
            {
                // Any value that is not this namespace's TestMethodCfg becomes null, and Redraw
                // then leaves the fields as they were.
                config = value as TestMethodCfg;
                Redraw();
            }
        }

#endregion IComponentCfgCtrl Members

 #region Constructors
        public TestMethodCfgCtrl()
        {
            InitializeComponent();
        }

#endregion Constructors

#region Event Handlers
        private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
        {
            // Redrawing here and in the Config setter shows the config whether it is assigned
            // before or after the control loads.
            Redraw();
        }

#endregion Event handlers

#region Utility Methods

        #region IComponentCfgCtrl Members

        public void Closing()
        {
        }
        private void Redraw()
        {
            if (config == null)
            {
                return;
            }

            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
        }

        public void Unlock()
        {
            // The designer creates the name box disabled, so the name can be edited only after
            // this call.
            nameTextBox.Enabled = true;
        }

/// <summary>
/// Performs no checks, so any name passes, including an empty one.
/// </summary>
public CfgUpdateFlags VerifyCfg(ref string message)
{
 return CfgUpdateFlags.Ok;
}


        public CfgUpdateFlags UpdateCfg()
        {
            // Returns CompCfgCurrent after the name is copied, or CompCfgUninitialized when no
            // config is set.
            CfgUpdateFlags result = CfgUpdateFlags.CompCfgCurrent;

            if (config == null)
            {
                return CfgUpdateFlags.CompCfgUninitialized;
            }

            config.Name = nameTextBox.Text;

            return result;
        }

        #endregion IComponentCfgCtrl Members

#endregion Methods

    }
}
