/*
 * Only constructs a Roi with its parameterless constructor, so the test passes unless that throws.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MELSAVIA.Rig.Network.Camera.RoiForFixedStartKeyence;

namespace ObneVik.Rig.Network.Camera.RoiForFixedStartKeyence
{
    [TestClass]
    public class RoiTest
    {
        [TestMethod]
        public void Valve()
        {
            Roi roi = new Roi();
        }
    }
}
