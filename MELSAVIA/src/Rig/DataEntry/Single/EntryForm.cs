/*
 * Form that adds no members to EntryFormNoStartEnd beyond the IHasWMStatesForm interface; both
 * constructors pass straight to the base.
 */
using System;
using System.Windows.Forms;

using Common;
using Config.Entities;
using Results;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.DataEntry.Single
{
    public class EntryForm : EntryFormNoStartEnd, IHasWMStatesForm
    {
        public EntryForm() : base() { }
        public EntryForm(IComponentCfg cfg) : base(cfg) { }
    }
}
