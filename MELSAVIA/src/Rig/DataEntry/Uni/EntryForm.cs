/*
 * Exposes the inherited entry form as a camera data-entry form and adds no behaviour of its own.
 */
using System.Windows.Forms;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataEntry.Uni
{
    public class EntryForm : EntryFormNoStartEnd, IDataEntryForCamera
    {
        public EntryForm()
        {
        }

        /// <summary>
        /// Passes the configuration unchanged to the base constructor.
        /// </summary>
        public EntryForm(IComponentCfg cfg) : base(cfg)
        {
        }
    }
}
