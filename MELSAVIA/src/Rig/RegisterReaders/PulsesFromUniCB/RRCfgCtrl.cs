/*
 * Editing control for the pulse register reader config. On load it offers as parents the
 * components built by the Uni control-board factory. Alongside name and parent, it edits a numeric
 * Position. The Config setter and Load redraw from the RRCfg. VerifyCfg warns about a parent that
 * is not listed or a position below 1. UpdateCfg then writes the values back. Unlock enables the
 * three inputs.
 */
using System;
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UI.Bench.Components;


namespace MELSAVIA.Rig.RegisterReaders.PulsesFromUniCB
{
	public partial class RRCfgCtrl : UserControl, IComponentCfgCtrl
	{

		/// <summary>
		/// This is assigned only in Load, and stays null outside a ComponentParametersDlg.
		/// </summary>
		ComponentParametersDlg parent;

		RRCfg config;

		public bool ShowMore { get { return false; } }

		public IComponentCfg Config
		{
			get { return config; }
			set
			{
				// Any other config type becomes null, so Redraw leaves the fields as they are.
				config = value as RRCfg;
				Redraw();
			}

		}

		public RRCfgCtrl()
		{
			InitializeComponent();

		}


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
                    // Only control-board components qualify as parents here, unlike the radio
                    // reader, which lists radios.
                    if( factory is MELSAVIA.Rig.ControlBoard.Uni.Factory)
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
			// "---" is shown for an empty parent.
			parentNameComboBox.Text = ( String.IsNullOrEmpty( config.ParentName ) ? "---" : config.ParentName );
			positionTextBox.Text = config.Position.ToString();

		}

		public void Unlock()
		{
			nameTextBox.Enabled = true;
			parentNameComboBox.Enabled = true;
			positionTextBox.Enabled = true;
		}

		public Common.CfgUpdateFlags VerifyCfg( ref String message )
		{
			Common.CfgUpdateFlags flags = Common.CfgUpdateFlags.None;

			// parent component
			if( !parentNameComboBox.Items.Contains( parentNameComboBox.Text ) )
			{
				flags |= Common.CfgUpdateFlags.Warning;
				message += Environment.NewLine + "Invalid 'Parent Name'";
			}

			// position
			int position;
			// Text that does not parse or is below 1 adds a warning. For example "0" or "x" fails,
			// and "1" passes.
			if( !int.TryParse( positionTextBox.Text, out position ) || position < 1 )
			{
				flags |= Common.CfgUpdateFlags.Warning;
				message += Environment.NewLine + "'Position' should be >= 1";
			}

			return flags;
		}

		public Common.CfgUpdateFlags UpdateCfg()
		{
			Common.CfgUpdateFlags flags = Common.CfgUpdateFlags.UiApply;
			if( config == null )
				return Common.CfgUpdateFlags.Warning;


			config.Name = nameTextBox.Text;
			config.ParentName = ( parentNameComboBox.Text.Equals( "---" ) ? String.Empty : parentNameComboBox.Text );
			// int.Parse throws on non-numeric text; VerifyCfg flags that case beforehand.
			config.Position = int.Parse( positionTextBox.Text );
			
            return flags;
		}
	}
}
