/*
 * Holds the settings of a manual-entry test component: a culture, a prompt text and an array of
 * item strings, which are written to XML through one shared serializer. GetControl returns a new
 * editing control that reads and writes these public fields. The public constructor fills in the
 * name, factory, an empty parent name, English culture and a default prompt, and leaves Items
 * null.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;

using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output;
using Results;
using Results.Entities;
using Results.Forms;

namespace MELSAVIA.Rig.TestMethods.ManualEntry
{
  public class ManualEntryCfg : ComponentCfgBase, IComponentCfg
  {
    #region Member variables and default serializer

    public Culture Culture;
    public string Prompt;
    public string[] Items;

    /// <summary>
    /// Built once for the type and returned by every GetSerializer call, so instances do not each
    /// create their own serializer.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new System.Type[] { typeof(ManualEntryCfg) })[0];

    public override XmlSerializer GetSerializer()
    {
      return ManualEntryCfg.Serializer;
    }

    #endregion


    #region IComponentCfg Members

    /// <summary>
    /// The component list is not read; each call returns a new, empty control that only shows
    /// values once its Config is assigned.
    /// </summary>
    public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
    {
      return new ManualEntryCfgCtrl();
    }

    #endregion


    #region Constructors and converters

    private ManualEntryCfg() : base()
    {
    }

    public ManualEntryCfg(string name, IComponentFactory factory) : this()
    {
      this.Name = name;
      this.Factory = factory;
      this.ParentName = string.Empty;
      Culture = Culture.EN;
      Prompt = "Prompt";

    }

    /// <summary>
    /// The index argument is ignored, and Items is not part of the text.
    /// </summary>
    public string ToString(int i)
    {
      return string.Format("Name={0}, Culture={1}, Prompt={2}", Name, Culture, Prompt);
    }

    #endregion

  } // end of class ManualEntryCfg : ComponentCfgBase, IComponentCfg
}
