using MELSAVIA.Rig.TestMethods;
using System.Windows.Forms;
using Config;
using MELSAVIA.Rig.Config;
using MELSAVIA.Rig.Config.CfgComponents;
using MELSAVIA.Rig.Produce;
using NHibernate;
using Dirichlet.Numerics;
using MELSAVIA.UI.Camera;
using CameraControl;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Item;
using MELSAVIA.UiBridge;
using MeasurementType = Config.MeasurementType;
using Microsoft.Win32;
using Config.Managers;
using RestClient_MELSAVIA;

namespace MELSAVIA.UI.Procedures.TestWizard
{
    /// <summary>
    /// Count is a sentinel, not a direction.
    /// </summary>
    public enum TurningDirection { Clockwise, Counterclockwise, Count };
}
