/*
 * Marks the no-start-end entry form with IHasWMStatesForm without adding members; both
 * constructors simply forward to the base.
 */
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataEntry.Standard6
{
    public class EntryForm : EntryFormNoStartEnd, IHasWMStatesForm
    {
        #region Construction
        public EntryForm() : base()
        {
        }

        public EntryForm(IComponentCfg cfg) : base(cfg)
        {
        }
        #endregion
    }
}
