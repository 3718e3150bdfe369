/*
 * Provides the fixed-start tank-collection test method for compound meters to the rig's component
 * system. Factory builds the Component and its TestMethodCfg, either from defaults or from a
 * stored entity. The config carries a TestParams whose one option, manual level measurement, is
 * entered as localized yes/no text. Component.Execute hands that TestParams to
 * FixedStartTankCollectionSeq as the fifth argument and passes null as the fourth.
 * TestMethodCfgCtrl shows the factory class name and, once unlocked, writes an edited name back to
 * the config.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Config.Entities;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.FixedStartTankCollection.Compound
{
	public class Component : ComponentBase, ITestMethod
	{
		private readonly TestMethodCfg testMethodCfg;

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		public bool CanTest(Common.MetersKind meters)
		{
			return meters == Common.MetersKind.Compound;
		}

		public bool DoTransitions()
		{
			return true;
		}

		public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
		{
			return FixedStartTankCollectionSeq.CheckDeviceCaps(test, devices, out message);
		}

		public Component()
		{
		}

		public Component(IComponentCfg cfg)
			: base(cfg)
		{
			// The cast yields null for any config that is not a TestMethodCfg.
			testMethodCfg = cfg as TestMethodCfg;
			log.Warn(ToString());
		}

		public override void Initialize()
		{
			// DO NOTHING
		}

		public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
		{
			// The compound variant puts its TestParams in the fifth argument and leaves the fourth
			// null; the Single variant does the reverse.
			return new FixedStartTankCollectionSeq().Execute(test, repetNr, isLastRepetition, null, testMethodCfg.TestParams, DebugLevel);
		}

		private static readonly ILog log = LogManager.GetLogger(typeof(Component));
	}

	public class Factory : IComponentFactory
	{
		/// <summary>
		/// Drops "MELSAVIA.Rig.", leaving "TestMethods.FixedStartTankCollection.Compound".
		/// </summary>
		public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent()
		{
			return new Component();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new Component(cfg);
		}

		public IComponentCfg DefaultConfig()
		{
			// Cuts the "MELSAVIA.Rig.TestMethods." prefix, so the default name is
			// "FixedStartTankCollection.Compound". GetUITestParamsProvider later compares this
			// name with Test.Method.
			return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			// Rebuilds the config from a stored entity through the shared TestMethodCfg
			// serializer; TestParams is not part of that XML.
			return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
		}
		
	}

	public class TestMethodCfg : ComponentCfgBase, IComponentCfg
	{
		/// <summary>
		/// Kept out of the config's XML; TestParams has its own serializer.
		/// </summary>
		[XmlIgnore]
		public TestParams TestParams;

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
		{
			return new TestMethodCfgCtrl();
		}

		public override Common.IParamsProvider GetRuntimeTestParamsProvider()
		{
			return TestParams;
		}

		public override Common.IParamsProvider CreateTestParamsProvider()
		{
			return new TestParams(true);
		}

		public override Common.IParamsProvider GetUITestParamsProvider(Test test)
		{
			// Returns null for any test whose Method differs from this config's Name, so renaming
			// the config in TestMethodCfgCtrl changes which tests get parameters here.
			if (test.Method != Name) return null;
			return base.GetUITestParamsProvider(test);
		}

		private TestMethodCfg()
			: base()
		{
			// Every config starts with a TestParams whose flag is false.
			TestParams = new TestParams(true);
		}

		public TestMethodCfg(string name, IComponentFactory factory) :
			this()
		{
			Name = name;
			Factory = factory;
			ParentName = string.Empty;
		}

		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];
		/// <summary>
		/// Ignores its index and returns only "Name=&lt;Name&gt;"; Component.ToString calls it with
		/// -1.
		/// </summary>
		public string ToString(int i)
		{
			return
				$"Name={Name}";
		}

	}

	public class TestMethodCfgCtrl : UserControl, IComponentCfgCtrl
	{
		private TestMethodCfg config;
		private System.ComponentModel.IContainer components;
		private TextBox nameTextBox;
		private Label nameLabel;
		private Label classNameLabel;

		public bool ShowMore { get { return false; } }

		public IComponentCfg Config
		{
			get
			{
				return this.config;
			}
			set
			{
				// A config of any other type is stored as null, and Redraw then leaves the
				// controls unchanged.
				this.config = value as TestMethodCfg;
				Redraw();
			}
		}

		public TestMethodCfgCtrl()
		{
			InitializeComponent();
		}

		private void EntryFormCfgCtrl_Load(object sender, EventArgs e)
		{
			Redraw();
		}

		public void Closing()
		{
		}

		private void Redraw()
		{
			if (config == null) return;
			classNameLabel.Text = this.config.Factory.ClassName;
			nameTextBox.Text = this.config.Name;
		}

		public void Unlock()
		{
			// The name box is created disabled, so the name stays read-only until Unlock is
			// called.
			nameTextBox.Enabled = true;
		}

		public Common.CfgUpdateFlags VerifyCfg(ref string message)
		{
			return Common.CfgUpdateFlags.Ok;
		}

		public Common.CfgUpdateFlags UpdateCfg()
		{
			// A successful update reports UpdFilter; a missing config reports Error and writes
			// nothing.
			var flag = Common.CfgUpdateFlags.UpdFilter;
			if (config == null)
				return Common.CfgUpdateFlags.Error;

			config.Name = nameTextBox.Text;
			return flag;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.nameTextBox = new TextBox();
			this.nameLabel = new Label();
			this.classNameLabel = new Label();
			this.SuspendLayout();
			// 
			// nameTextBox
			// 
			this.nameTextBox.Enabled = false;
			this.nameTextBox.Location = new System.Drawing.Point(137, 57);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(130, 20);
			this.nameTextBox.TabIndex = 5;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(27, 60);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(35, 13);
			this.nameLabel.TabIndex = 4;
			this.nameLabel.Text = "Name";
			// 
			// classNameLabel
			// 
			this.classNameLabel.AutoSize = true;
			this.classNameLabel.Location = new System.Drawing.Point(134, 33);
			this.classNameLabel.Name = "classNameLabel";
			this.classNameLabel.Size = new System.Drawing.Size(83, 13);
			this.classNameLabel.TabIndex = 3;
			this.classNameLabel.Text = "ComonentName";
			// 
			// TestMethodCfgCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.classNameLabel);
			this.Name = "BasicPrinterCfgCtrl";
			this.Size = new System.Drawing.Size(300, 200);
			this.Load += new EventHandler(this.EntryFormCfgCtrl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}

	public class TestParams : TestParamsBase, Common.IParamsProvider, ITestParams
	{
		public bool ManualLevelMsrmnt;

		public TestParams()
		{

		}

		public TestParams(bool initialize)
		{
			if (initialize)
				InitializeAll();
		}

		public TestParams
		(
			Config.Entities.ComponentTest testParamsEntity,
			string componentName,
			Config.Entities.Test test
		)
		{
			this.testParamsEntity = testParamsEntity;
			this.componentName = componentName;
			this.test = test;
		}

		public static System.Xml.Serialization.XmlSerializer Serializer = System.Xml.Serialization.XmlSerializer.FromTypes(new[] { typeof(TestParams) })[0];

		public override System.Xml.Serialization.XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		public override void InitializeAll()
		{
			ManualLevelMsrmnt = false;
		}

		private string[] paramNames = new string[] {
			Resources.Strings.Manual_level_measurement
		};

		public override string ParamName(int i)
		{
			// Indexes paramNames directly, so only index 0 exists and any other index throws
			// IndexOutOfRangeException.
			return paramNames[i];
		}

		public override int ParamsCount()
		{
			return paramNames.Length;
		}

		public override string ToString(int i)
		{
			// Index 0 yields the localized yes/no text that UpdateParam and ValidateParam compare
			// against; any other index gives an empty string.
			if (i == (int)0)
				return (ManualLevelMsrmnt ? Resources.Strings.yes : Resources.Strings.no);
			return String.Empty;
		}


		public Common.CfgUpdateFlags UpdateParam(int i, string strValue)
		{
			if (i == (int)0)
			{
				// Any text other than the exact localized yes, including a mistyped value, sets
				// the flag to false; ValidateParam is what rejects mistyped text.
				ManualLevelMsrmnt = strValue.Equals(Resources.Strings.yes);
				return Common.CfgUpdateFlags.NoFlags;
			}
			return Common.CfgUpdateFlags.NoFlags;
		}


		public bool ValidateParam(int i, string strValue, out string message)
		{
			message = string.Empty;
			if (i == 0)
			{
				// For index 0 only the exact localized yes or no passes; anything else falls
				// through to "<name> is invalid". Other indexes return "Invalid index" before
				// ParamName is reached.
				if (strValue.Equals(Resources.Strings.yes) || strValue.Equals(Resources.Strings.no))
					return true;
			}
			else
			{
				message = "Invalid index";
				return false;
			}
			message = ParamName(i) + " is invalid";
			return false;
		}

		private void CopyContentTo(TestParams prms)
		{
			prms.ManualLevelMsrmnt = ManualLevelMsrmnt;
		}

		public Common.IParamsProvider Clone()
		{
			// Built with the plain constructor and given only the flag, so the entity, component
			// name and test links are not copied.
			TestParams params_ = new TestParams();
			CopyContentTo(params_);
			return params_;
		}

		public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
		{
			if (dbEntity == null)
				return;
			try
			{
				XmlSerializer serializer = Serializer;
				// If Deserialize throws, the empty catch swallows it before the assignments below,
				// leaving this object unchanged. A null result updates the links but keeps the
				// current flag.
				var par = serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as TestParams;
				testParamsEntity = dbEntity;
				componentName = dbEntity.CmpntName;
				test = dbEntity.Test;
				if (par != null)
					par.CopyContentTo(this);
			}
			catch
			{
			}
		}

	}

}
