/*
 * Configuration for an event-trigger component, serialized to XML through a shared serializer and
 * edited as four indexed parameters. Indices 0 to 3 stand for EventSource, Culture,
 * EliminateSpaces and PrintCaption, and ParamName, ToString, ValidateParam and UpdateParam all use
 * that numbering.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using log4net;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Output.EventTriggers.Teldafen
{
	public class TriggerCfg : ComponentCfgBase, MELSAVIA.Rig.Generic.IComponentCfg, IParamsProvider
	{
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(TriggerCfg) })[0];

		public string EventSource;
		public Culture Culture;
		public bool EliminateSpaces;
		public bool PrintCaption;

		string[] paramNames = new string[] { "Event source", "Culture", "Eliminate spaces", "Print caption" };

		public override XmlSerializer GetSerializer() { return Serializer; }
		/// <summary>
		/// The control gets this object itself, so edits made through it change this configuration
		/// directly.
		/// </summary>
		public MELSAVIA.Rig.Generic.IComponentCfgCtrl GetControl(IList<Component> cmpntEntities) { return new ComponentCfgCtrl(this, null); }

		private TriggerCfg()
		{ }

		public TriggerCfg(string name, MELSAVIA.Rig.Generic.IComponentFactory factory)
			: this()
		{
			Name = name;
			Factory = factory;
			ParentName = string.Empty;
			// New instances get defaults; instances made by the private constructor or Clone do
			// not.
			InitializeAll();
		}

		public string ComponentName { get { return Name; } }

		public void InitializeAll()
		{
			EventSource = "Výsledky iPERL";
			Culture = Culture.EN;
			EliminateSpaces = false;
			PrintCaption = false;
		}

		public string ParamName(int i)
		{
			// Throws for an index outside 0 to 3.
			return paramNames[i];
		}

		public int ParamsCount()
		{
			return paramNames.Length;
		}

		/// <summary>
		/// Only Culture (the enum names from system up to Count) and EliminateSpaces (yes/no) get a
		/// list of choices. Every other index returns null.
		/// </summary>
		public ICollection<string> ParamValues(int i)
		{
			switch (i)
			{
				case 1:
					IList<string> namesList = new List<string>();
					for (Culture culture = Culture.system; culture < Culture.Count; culture++)
						namesList.Add(culture.ToString());
					return namesList;

				case 2:
					return new[] { Strings.yes, Strings.no };				
			}
			return null;
		}

		public string ToString(int i)
		{
			switch (i)
			{
				// Index -1 gives a one-line summary for logs, and unknown indices give an empty
				// string.
				case -1: return string.Format("Name={0}, FNameFmt={1}, NoSpaces={2}", Name, EventSource, EliminateSpaces);
				case 0: return EventSource;
				case 1: return Culture.ToString();
				case 2: return EliminateSpaces ? Strings.yes : Strings.no;
				case 3: return PrintCaption ? Strings.yes : Strings.no;
				default: return string.Empty;
			}
		}

		public CfgUpdateFlags UpdateParam(int i, string strValue)
		{
			switch (i)
			{
				case 0:
					EventSource = strValue;
					return CfgUpdateFlags.Changed;
				case 1:
					// The value must match an enum name exactly. The same value gives Unchanged,
					// and an unknown name gives Error.
					for (Culture culture = Culture.system; culture < Culture.Count; culture++)
						if (strValue == culture.ToString())
						{
							if (Culture != culture)
							{
								Culture = culture;
								return CfgUpdateFlags.Changed;
							}
							else
								return CfgUpdateFlags.Unchanged;
						}
					return CfgUpdateFlags.Error;
				case 2:
					// Any text other than Strings.yes sets false, and the result is Changed even
					// when the value was the same.
					EliminateSpaces = (strValue == Strings.yes);
					return CfgUpdateFlags.Changed;
				case 3:
					PrintCaption = (strValue == Strings.yes);
					return CfgUpdateFlags.Changed;
			}
			return CfgUpdateFlags.Unchanged;
		}

		public bool ValidateParam(int i, string strValue, out string message)
		{
			message = string.Empty;
			switch (i)
			{
				case 0:
					return true;
				case 1:
					for (Culture culture = Culture.system; culture < Culture.Count; culture++)
						if (strValue == culture.ToString())
							return true;
					break;

				case 2:
				case 3:
					if (strValue == Strings.yes || strValue == Strings.no)
						return true;
					break;

				default:
					message = "Invalid index";
					return false;
			}
			// Known indices that fail validation get a message built from the parameter's name.
			message = ParamName(i) + " is invalid";
			return false;
		}

		void CopyContentTo(TriggerCfg prms)
		{
			prms.EventSource = EventSource;
			prms.Culture = Culture;
			prms.EliminateSpaces = EliminateSpaces;
			prms.PrintCaption = PrintCaption;
		}

		/// <summary>
		/// Only the four parameters are copied. Name, Factory and ParentName stay at their defaults
		/// in the copy.
		/// </summary>
		public IParamsProvider Clone()
		{
			TriggerCfg cfg = new TriggerCfg();
			CopyContentTo(cfg);
			return cfg;
		}

		public bool UpdateEmbeddedDbEntity()
		{
			return true;
		}
	}
}
