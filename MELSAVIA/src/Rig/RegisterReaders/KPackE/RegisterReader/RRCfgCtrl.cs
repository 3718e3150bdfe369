/*
 * Editing control for the radio register reader config. When it loads inside the
 * component-parameters dialog, it lists every component built by the radio factory as a possible
 * parent. The Config setter and Load both redraw from the current RRCfg. VerifyCfg checks the
 * chosen parent, and UpdateCfg writes the name and parent back. Fields stay disabled until Unlock
 * is called.
 */
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Bench.Components;


namespace MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader
{

	public partial class RRCfgCtrl : UserControl, IComponentCfgCtrl
	{

		/// <summary>
		/// This is set only in Load, and stays null when the control is not hosted in a
		/// ComponentParametersDlg.
		/// </summary>
		ComponentParametersDlg parent;

		RRCfg config;

		public bool ShowMore { get { return false; } }

		public IComponentCfg Config
		{
			get { return config; }
			set
			{
				// A config that is not an RRCfg becomes null, and Redraw then does nothing.
				config = value as RRCfg;
				Redraw();
            }
		}

		public RRCfgCtrl()
		{
			InitializeComponent();
        }

		/// <summary>
		/// Candidate parents are found by the factory type of each entity's class name, not by the
		/// entity name.
		/// </summary>
		void RegisterReaderCfgCtrl_Load( object sender, EventArgs e )
		{
			parent = ParentForm as ComponentParametersDlg;
			if( parent == null )
				return;

			if( parent.CmpntEntities != null )
			{
				foreach( Config.Entities.Component cmpnt in parent.CmpntEntities )
				{
                    var factory = MelsaviaComponents.CmpntFactoryFromClassName(cmpnt.ClassName);
                    if(factory is KPackE.Radio.Factory)
					{
                        parentNameComboBox.Items.Add( cmpnt.Name );
					}
				}
            }
            Redraw();
        }

        public void Closing()
		{
		}

		private void Redraw()
		{
			if( config == null )
				return;
			componentNameLabel.Text = config.Factory.ClassName;
			nameTextBox.Text = config.Name;
			// "---" stands for "no parent" in the combo box. UpdateCfg turns it back into an empty
			// string.
			parentNameComboBox.Text = (String.IsNullOrEmpty( config.ParentName ) ? "---" : config.ParentName);
		}

		public void Unlock()
		{
			nameTextBox.Enabled = true;
			parentNameComboBox.Enabled = true;
		}

		public Common.CfgUpdateFlags VerifyCfg(ref String message)
		{
           

			Common.CfgUpdateFlags flags = Common.CfgUpdateFlags.None;

            // parent component
            if ( ! parentNameComboBox.Items.Contains(parentNameComboBox.Text))
            {
                // "---" is never added to the items, so an empty parent always raises this
                // warning.
                flags |= Common.CfgUpdateFlags.Warning;
                message += Environment.NewLine + "Invalid 'Parent Name'";
            }

          

            return flags;
		}

		public Common.CfgUpdateFlags UpdateCfg()
		{
			Common.CfgUpdateFlags flags = Common.CfgUpdateFlags.UiApply;
			if( config == null )
				return Common.CfgUpdateFlags.Warning;

            


			config.Name = nameTextBox.Text;
			config.ParentName = (parentNameComboBox.Text.Equals("---") ? String.Empty : parentNameComboBox.Text);
			
            return flags;
		}
		
	}

}
