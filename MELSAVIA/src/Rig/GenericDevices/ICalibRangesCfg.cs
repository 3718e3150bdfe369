/*
 * A component configuration with calibration data per range, each range chosen by an integer
 * index. It holds whether the range is enabled, its temperature and pressure bounds, and its
 * certificate data. Only the certificate, path and dates have setters; the enabled state and
 * bounds are read-only here.
 */
using System;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    public interface ICalibRangesCfg : IComponentCfg
    {
        bool RangeEnabled(int rangeIx1);
        double GetTempLo(int rangeIx1);
        double GetTempHi(int rangeIx1);
        double GetPressLo(int rangeIx1);
        double GetPressHi(int rangeIx1);
        string GetCalibCertificate(int rangeIx1);
        string GetCertPath(int rangeIx1);
        DateTime GetCalibDate(int rangeIx1);
        DateTime GetCalibValidDate(int rangeIx1);

        void SetCalibCertificate(int rangeIx1, string certificate);
        void SetCertPath(int rangeIx1, string certPath);
        void SetCalibDate(int rangeIx1, DateTime date);
        void SetCalibValidDate(int rangeIx1, DateTime date);
    }
}
