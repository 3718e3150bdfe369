/*
 * A component configuration that also holds one calibration record: certificate number,
 * certificate path, calibration date and validity date.
 */
using System;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface ICalibInfoCfg : IComponentCfg
    {
        string CalibCertificateNr { get; set; }
        string CertPath { get; set; }
        DateTime CalibDate { get; set; }
        DateTime CalibValidDate { get; set; }
    }
}
