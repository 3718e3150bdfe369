/*
 * Checks MeasurementCorrection.GetCorrection against a two-point table that maps measurement 0.04
 * to correction 0 and 0.22 to correction 2. Both endpoints must come back exactly, and two values
 * between them are checked within a tolerance. Each case prints its input and result to the
 * console before asserting.
 */
using Config.Entities;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;

namespace ObneVik.Entities
{
    [TestClass]
    public class MeasurementCorrectionTest
    {

        [TestMethod]
        public void GetCorrection()
        {

            double corrVal;
            double rawValue;
            IList<MeasurementCorrection> correctionList = new List<MeasurementCorrection>(2);

            // 1
            MeasurementCorrection item1Corr = new MeasurementCorrection(1);
            item1Corr.Measurement = 0.04;
            item1Corr.Correction = 0;
            correctionList.Add(item1Corr);

            // 2
            MeasurementCorrection item2Corr = new MeasurementCorrection(2);
            // The F suffix stores the float-rounded 0.22, about 0.2199999988 as a double. The
            // top-limit case reads this stored value back, so the lookup gets the very same
            // number.
            item2Corr.Measurement = 0.22F;
            item2Corr.Correction = 2;
            correctionList.Add(item2Corr);

            // test lower limit correction
            corrVal = item1Corr.Correction;
            rawValue = item1Corr.Measurement;
            double correctionVal = MeasurementCorrection.GetCorrection(rawValue, correctionList);
            Console.WriteLine("{0} Correction - rawValue: {1} CorrectionVal: {2}", "TEST " + rawValue.ToString(), rawValue, correctionVal);
            // Exact equality is used here, so a table point must return its own correction with no
            // rounding.
            Assert.IsTrue(corrVal == correctionVal);

            // test Top limit correction
            corrVal = item2Corr.Correction;
            rawValue = item2Corr.Measurement;
            correctionVal = MeasurementCorrection.GetCorrection(rawValue, correctionList);
            Console.WriteLine("{0} Correction - rawValue: {1} CorrectionVal: {2}", "TEST " + rawValue.ToString(), rawValue, correctionVal);
            Assert.IsTrue(corrVal == correctionVal);

            // test Between limit correction
            double maxDiference = 0.3;
            corrVal = 1.24;
            rawValue = (0.152);
            correctionVal = MeasurementCorrection.GetCorrection(rawValue, correctionList);
            Console.WriteLine("{0} Correction - rawValue: {1} CorrectionVal: {2}", "TEST " + rawValue.ToString(), rawValue, correctionVal);
            // A straight line between the two points gives (0.152 − 0.04) / 0.18 × 2 ≈ 1.244,
            // which lies inside the accepted band of 0.94 to 1.54.
            Assert.IsTrue(corrVal + maxDiference >= correctionVal && corrVal - maxDiference <= correctionVal);

            // test Between limit middle correction
            maxDiference = 0.0001;
            corrVal = 1;
            // This is halfway between the two measurements, about 0.13, so the expected correction
            // is 1, halfway between 0 and 2, within 0.0001.
            rawValue = item1Corr.Measurement + ((item2Corr.Measurement - item1Corr.Measurement) / 2);
            correctionVal = MeasurementCorrection.GetCorrection(rawValue, correctionList);
            Console.WriteLine("{0} Correction - rawValue: {1} CorrectionVal: {2}", "TEST " + rawValue.ToString(), rawValue, correctionVal);
            Assert.IsTrue(corrVal + maxDiference >= correctionVal && corrVal - maxDiference <= correctionVal);


        }
    }
}
