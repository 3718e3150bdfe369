/*
 * Holds one camera's settings. The hardware address and terminal option are saved to XML through
 * one shared serializer. The test image mode and count are kept out of XML and live only in
 * memory, where Camera copies them on a configuration change.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;
using MELSAVIA.Rig.Network.Telnet;
using Common;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Network.Camera.CLP1611
{
    public class CameraCfg : ComponentCfgBase, IChildComponentCfg
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(CameraCfg) })[0];

        public int HardwareAddress;
        public bool DisplayTerminal;
        [XmlIgnore] public TestImagesMode TestImagesMode;
        [XmlIgnore] public int TestImagesCount;

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new CameraCfgCtrl();
        }

        private CameraCfg() { }

        /// <summary>
        /// Defaults are address 1, no test images with a count of 3000, and parent
        /// "Network.Adapter". The debug mode is TestWithCameras, which Initialize turns into a
        /// debug mode with or without cameras.
        /// </summary>
        public CameraCfg(string name, IComponentFactory factory) : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = "Network.Adapter";
            HardwareAddress = 1;
            TestImagesMode = TestImagesMode.None;
            this.TestImagesCount = 3000;
            this.DebugLevel = DebugMode.TestWithCameras;
        }

        public string ToString(int i)
        {
            return string.Format("Name={0}, s/n={1}, Terminal={2}, TestImagesMode={3}, TestImagesCount={4}, Parent={5}", Name, HardwareAddress, DisplayTerminal ? Strings.yes : Strings.no, TestImagesMode, TestImagesCount, ParentName);
        }

    }
}
