using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;
using Users;
using Users.Forms;
using ComponentEntity = Config.Entities.Component;

namespace MELSAVIA.UI.Bench.Components
{
    /// <summary>
    /// Edits the configuration of one component in the component's own control
    /// (ComponentCfgCtrl, from IComponentCfg.GetControl). The control reads the other components
    /// of the bench from CmpntEntities (e.g. for its parent). OK verifies the entries
    /// (VerifyCfg), tells the message if there is one and stays open on an error; otherwise it
    /// applies them (UpdateCfg): Config is then the edited configuration and Flags tells what
    /// changed. The control is unlocked at once with UnlockAfterStart, otherwise by the Unlock
    /// button (a login of a member of the required group, if any).
    /// </summary>
    public class ComponentParametersDlg : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ComponentParametersDlg));

        /// <summary>
        /// The components of the bench configuration.
        /// </summary>
        public IList<ComponentEntity> CmpntEntities;

        /// <summary>
        /// Unlock the control as soon as the dialog opens (a new component).
        /// </summary>
        public bool UnlockAfterStart;

        /// <summary>
        /// What the edit changed (after OK).
        /// </summary>
        public CfgUpdateFlags Flags;

        /// <summary>
        /// Id of the component's entity (0 for a new component).
        /// </summary>
        public readonly int CmpntId;

        private readonly GID[] requiredGroupMembership;
        private IComponentCfgCtrl componentCfgCtrl;
        private readonly Panel ctrlPanel;
        private readonly Panel buttonsPanel;
        private readonly Button unlockButton;
        private readonly Button okButton;
        private readonly Button cancelButton;
        private bool unlocked;

        /// <param name="owner">The dialog the component is edited from.</param>
        /// <param name="cmpntId">Id of the component's entity; 0 for a new one.</param>
        public ComponentParametersDlg(Form owner, int cmpntId)
            : this(owner, cmpntId, new GID[] { GID.ADMINISTRATOR, GID.MAINTENANCE })
        {
        }

        /// <param name="owner">The dialog the component is edited from.</param>
        /// <param name="requiredGroup">The group whose members may unlock (GID.None: anybody).</param>
        public ComponentParametersDlg(Form owner, GID requiredGroup)
            : this(owner, 0, requiredGroup == GID.None ? null : new GID[] { requiredGroup })
        {
        }

        private ComponentParametersDlg(Form owner, int cmpntId, GID[] requiredGroupMembership)
        {
            CmpntId = cmpntId;
            this.requiredGroupMembership = requiredGroupMembership;
            Flags = CfgUpdateFlags.None;

            SuspendLayout();

            ctrlPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, Name = "ctrlPanel" };
            buttonsPanel = new Panel { Dock = DockStyle.Bottom, Height = 40, Name = "buttonsPanel" };

            unlockButton = new Button { Size = new Size(90, 26), Location = new Point(8, 7), UseVisualStyleBackColor = true };
            unlockButton.Click += unlockButton_Click;
            okButton = new Button { Size = new Size(90, 26), UseVisualStyleBackColor = true, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            okButton.Click += okButton_Click;
            cancelButton = new Button { Size = new Size(90, 26), DialogResult = DialogResult.Cancel, UseVisualStyleBackColor = true, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            buttonsPanel.Controls.Add(unlockButton);
            buttonsPanel.Controls.Add(okButton);
            buttonsPanel.Controls.Add(cancelButton);

            Controls.Add(ctrlPanel);
            Controls.Add(buttonsPanel);

            Name = "ComponentParametersDlg";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            CancelButton = cancelButton;
            ClientSize = new Size(500, 400);

            Load += ComponentParametersDlg_Load;
            FormClosing += ComponentParametersDlg_FormClosing;

            ResumeLayout(false);
        }

        /// <summary>
        /// The component's configuration control (a UserControl implementing IComponentCfgCtrl).
        /// </summary>
        public IComponentCfgCtrl ComponentCfgCtrl
        {
            get { return componentCfgCtrl; }
            set
            {
                componentCfgCtrl = value;
                ctrlPanel.Controls.Clear();
                Control control = value as Control;
                if (control != null)
                {
                    control.Location = new Point(0, 0);
                    ctrlPanel.Controls.Add(control);
                }
            }
        }

        /// <summary>
        /// The configuration shown and edited by the control.
        /// </summary>
        public IComponentCfg Config
        {
            get { return componentCfgCtrl != null ? componentCfgCtrl.Config : null; }
        }

        private void ComponentParametersDlg_Load(object sender, EventArgs e)
        {
            unlockButton.Text = Strings.UnlockBtnText;
            okButton.Text = Strings.OkBtnText;
            cancelButton.Text = Strings.CancelBtnText;

            IComponentCfg cfg = Config;
            Text = cfg != null && !string.IsNullOrEmpty(cfg.Name)
                ? string.Format("{0} - {1}", Strings.Component, cfg.Name)
                : Strings.Component;

            // The dialog takes the size of the control, within the screen.
            Control control = componentCfgCtrl as Control;
            if (control != null)
            {
                Rectangle screen = Screen.FromControl(this).WorkingArea;
                int width = Math.Min(screen.Width - 40, Math.Max(420, control.Width + 20));
                int height = Math.Min(screen.Height - 40, control.Height + buttonsPanel.Height + 20);
                ClientSize = new Size(width, height);
            }
            cancelButton.Location = new Point(buttonsPanel.Width - cancelButton.Width - 8, 7);
            okButton.Location = new Point(cancelButton.Left - okButton.Width - 6, 7);

            if (UnlockAfterStart)
            {
                Unlock();
            }
            else
            {
                okButton.Enabled = false;
            }
        }

        private void Unlock()
        {
            unlocked = true;
            unlockButton.Enabled = false;
            okButton.Enabled = true;
            if (componentCfgCtrl != null)
            {
                componentCfgCtrl.Unlock();
            }
        }

        private void unlockButton_Click(object sender, EventArgs e)
        {
            if (requiredGroupMembership != null && !CurrentUser.IsMemberOf(requiredGroupMembership))
            {
                LoginDlg dlg = new LoginDlg(requiredGroupMembership, this);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            Unlock();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (!unlocked || componentCfgCtrl == null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            string message = string.Empty;
            CfgUpdateFlags verified = componentCfgCtrl.VerifyCfg(ref message);
            if ((verified & CfgUpdateFlags.Error) != 0)
            {
                MessageBox.Show(string.IsNullOrEmpty(message) ? Strings.Error : message, Strings.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }
            if (!string.IsNullOrEmpty(message)
                && MessageBox.Show(message + Environment.NewLine + Strings.Do_you_want_to_proceed, Strings.Warning,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                DialogResult = DialogResult.None;
                return;
            }

            Flags = componentCfgCtrl.UpdateCfg() | verified;
            if ((Flags & CfgUpdateFlags.Error) != 0)
            {
                log.ErrorFormat("The configuration of component {0} was not applied", Config != null ? Config.Name : string.Empty);
                MessageBox.Show(Strings.Error, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }
            // The edited configuration replaces the component's entity, which the components dialog saves on COMP.
            Flags |= CfgUpdateFlags.COMP;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void ComponentParametersDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }
            if (componentCfgCtrl != null)
            {
                componentCfgCtrl.Closing();
            }
            if (CurrentUser.Restore(this) && Program.MainWnd != null)
            {
                Program.MainWnd.UpdateUser();
            }
        }
    }
}
