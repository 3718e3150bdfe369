/*
 * Holds the serializable settings for the basic file writer: target folders, folder and file
 * naming, culture, layout switches and the lists of item specs. The public fields are written and
 * read through one shared XmlSerializer. MetersKind is excluded from the XML and set by the
 * factory instead.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;

using MELSAVIA.Rig.Generic;

using Common;

namespace MELSAVIA.Rig.Output.FileWriters.Basic
{
	public class WriterCfg : ComponentCfgBase, IComponentCfg
	{
		public static XmlSerializer Serializer =
			XmlSerializer.FromTypes(new Type[] { typeof(WriterCfg) })[0];

		public string DestinationPath;
		public string DestinationPath2;
		public YearFolders YearFolders;
		public MonthFolders MonthFolders;
		public DayFolders DayFolders;
		public string FileNameFormat;
		public Culture Culture;
		public Separator Separator;
		public bool EliminateSpaces;
		public bool PrintCaption;
		public bool SaveGoodOnly;
		public string Header;
		public string[] CommonItems, SelectedItems;
		public string Footer;

		[XmlIgnore]
		public MetersKind MetersKind;

		public override XmlSerializer GetSerializer() { return Serializer; }

		public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
		{ return new WriterCfgCtrl(); }

		private WriterCfg() { }	// Needed by the serializer

		/// <summary>
		/// Gives the defaults used for a new writer: four-digit year and one-digit month and day
		/// folders, a .csv name per minute, no separator and no second path.
		/// </summary>
		public WriterCfg(string name, IComponentFactory factory, MetersKind metersKind)
			: this()
		{
			Name = name;
			Factory = factory;
			MetersKind = metersKind;
			ParentName = string.Empty;
			DestinationPath = @"C:\Melsavia\Results\";
			DestinationPath2 = string.Empty;
			YearFolders = YearFolders.FourDigit;
			MonthFolders = MonthFolders.Digit;
			DayFolders = DayFolders.Digit;
			FileNameFormat = @"{0:yyMMdd-HHmm}.csv";
			Separator = Separator.None;
			EliminateSpaces = false;
			PrintCaption = false;
			SaveGoodOnly = false;
			Header = string.Empty;
			Footer = string.Empty;
		}

		/// <summary>
		/// The argument is not used; the text lists the main settings for log output.
		/// </summary>
		public string ToString(int i)
		{
			return string.Format(@"{0}, Path={1}, Y={2}, M={3}, D={4}, FNameFmt={5}, Separator={6}, NoSpaces={7}, GoodOnly={8}",
				Name, DestinationPath, YearFolders, MonthFolders, DayFolders, FileNameFormat, Separator,
				EliminateSpaces, SaveGoodOnly);
		}
	}
}
