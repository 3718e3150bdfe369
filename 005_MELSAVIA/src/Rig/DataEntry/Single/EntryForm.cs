using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;

using DSUtil = MELSAVIA.Rig.DataStreamInterface.Util;
using Common;
using Common.Debugging;
using Common.Spc;
using Config.Entities;
using Results;
using MELSAVIA.Rig.DataEntry.SqlQueryResults;
using MELSAVIA.Rig.DataEntry.Exceptions;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Process;
using MELSAVIA.Rig.StationTypes;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Diagnostic;

namespace MELSAVIA.Rig.DataEntry.Single
{
    /// <summary>
    /// Adds nothing to the base form beyond the IHasWMStatesForm marker, so any behaviour change
    /// belongs in EntryFormNoStartEnd.
    /// </summary>
    public class EntryForm : EntryFormNoStartEnd, IHasWMStatesForm
    {
        public EntryForm() : base() { }
        public EntryForm(IComponentCfg cfg) : base(cfg) { }
    }
}
