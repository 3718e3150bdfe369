using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataEntry.Standard24
{
    /// <summary>
    /// Adds only the IHasWMStatesForm marker, so the sequence also asks it for the test start and
    /// end readings; all form behaviour comes from EntryFormNoStartEnd.
    /// </summary>
    public class EntryForm : EntryFormNoStartEnd, IHasWMStatesForm
    {
        public EntryForm() : base()
        {
        }

        public EntryForm(IComponentCfg cfg) : base(cfg)
        {
        }
    }
}
