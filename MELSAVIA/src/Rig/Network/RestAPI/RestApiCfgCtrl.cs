/*
 * Editor control for a RestAPIadapterCfg. Assigning Config fills the name and URL boxes, Unlock
 * makes them editable, VerifyCfg checks the URL text against urlPattern, and UpdateCfg copies the
 * boxes back into the config.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Network.RestAPI;

namespace MELSAVIA.Rig.Network.RestAPI
{
    public partial class RestApiCfgCtrl : UserControl, IComponentCfgCtrl
    {
        static string urlPattern = "^(http|https):\\/\\/([a-zA-Z0-9\\.-]+)(:[0-9]+)?(\\/[a-zA-Z0-9\\._\\-~]+)*\\/?$";
        private RestAPIadapterCfg config;

        public bool ShowMore
        {
            get { return false; }
        }

        public IComponentCfg Config
        {
            get { return config; }
            set
            {
                config = value as RestAPIadapterCfg;
                // Redraw reads config.Factory, so the value must be a RestAPIadapterCfg with a
                // factory set.
                Redraw();
            }
        }

        public RestApiCfgCtrl()
        {
            InitializeComponent();

            nameTextBox.Enabled = false;
            textBoxFtpDir.Enabled = false;
        }

        void RestApiCfgCtrl_Load(object sender, EventArgs e)
        {
            if (this.ParentForm == null)
                return;

            if (config == null)
                return;
            Localize();
            Redraw();
        }

        private void Redraw()
        {
            classNameLabel.Text = config.Factory.ClassName;
            nameTextBox.Text = config.Name;
            textBoxFtpDir.Text = config.Path;
        }

        private void Localize()
        {

        }

        public void Closing()
        {
           
        }

        public void Unlock()
        {
            nameTextBox.Enabled = true;
            textBoxFtpDir.Enabled = true;
        }

        public Common.CfgUpdateFlags VerifyCfg(ref string message)
        {
            Common.CfgUpdateFlags retval = Common.CfgUpdateFlags.NoUpdate;
            Regex regex = new Regex(urlPattern);

            // On a match the result stays NoUpdate rather than Updated.
            if (!regex.IsMatch(textBoxFtpDir.Text))
            {
                retval = Common.CfgUpdateFlags.NotAcceptable;
                message += Environment.NewLine + "Invalid 'URL'";
            }

            return retval;
        }

        public Common.CfgUpdateFlags UpdateCfg()
        {
            Common.CfgUpdateFlags retval = Common.CfgUpdateFlags.Updated;

            if (config == null)
                return Common.CfgUpdateFlags.NotAcceptable;
            
            config.Name = nameTextBox.Text;

            string txt = textBoxFtpDir.Text;
            int i = txt.IndexOf(" - ");
            config.Description = (i < 0) ? "" : txt.Substring(i + 3);

            config.Path = textBoxFtpDir.Text;

            return retval;
        }
    }
}
