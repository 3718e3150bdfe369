/*
 * Creates one XML serializer for TestMethodCfg in a static field, set once when the type is first
 * used. Makes the configuration control's ShowMore always return false.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Config.Entities;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl.Compound
{
	public partial class TestMethodCfg
	{
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TestMethodCfg) })[0];
	}

	public partial class TestMethodCfgCtrl
	{
		#region IWrapperComponentCfgCtrl Members
		public bool ShowMore { get { return false; } }
		#endregion
	}
}
