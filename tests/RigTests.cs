using System.Collections.Generic;
using System.Linq;
using Common;
using Config;
using Dirichlet.Numerics;
using MELSAVIA.Rig;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using NHibernate;
using Xunit;
using FlowMeterCfg = MELSAVIA.Rig.Dummy.FlowMeter.FlowMeterCfg;

namespace Tests
{
    [Collection("Database")]
    public class RigTests
    {
        [Fact]
        public void ComponentIsBuiltFromItsStoredRow()
        {
            string connectionString = TestDatabase.Create("melsavia_test_components");
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));
            ISessionFactory factory = FluentCommon.CreateSessionFactory(DBKind.Config, DBType.MySQL, connectionString, false);

            var cfg = (FlowMeterCfg)new MELSAVIA.Rig.Dummy.FlowMeter.Factory().DefaultConfig();
            cfg.NominalFlow = 2.5;
            using (ISession session = factory.OpenSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                session.Save(cfg.CreateDbEntity());
                tx.Commit();
            }

            using (ISession session = factory.OpenSession())
            {
                IComponent component = Assert.Single(MelsaviaComponents.LoadComponentsFromDB(session));
                Assert.IsType<MELSAVIA.Rig.Dummy.FlowMeter.FlowMeter>(component);
                Assert.Equal("FlowMeter", component.Cfg.Name);
                Assert.Equal(2.5, ((FlowMeterCfg)component.Cfg).NominalFlow);
            }
        }

        [Fact]
        public void EveryListedFactoryHasItsOwnClassName()
        {
            var names = MelsaviaComponents.Factories.Select(f => f.ClassName).ToList();
            Assert.Equal(names.Count, names.Distinct().Count());
            Assert.Contains("ControlBoard.Uni", names);
            Assert.Same(MelsaviaComponents.Factories.First(f => f.ClassName == "Dummy.FlowMeter"),
                MelsaviaComponents.CmpntFactoryFromClassName("Dummy.FlowMeter"));
        }

        [Fact]
        public void UniBoardRouteMessageCarriesTheRouteAndItsChecksum()
        {
            byte[] message = OutputMessage.GetMessage(MELSAVIA.Rig.ControlBoard.Uni.Action.ChangeRoute(false, (UInt128)0x0102), 0, 0);
            Assert.Equal(43, message.Length);
            Assert.Equal(new byte[] { 0x10, 0x01, 38, 0x20 }, message.Take(4));
            Assert.Equal(1, message[16]);
            Assert.Equal(0x02, message[17]);
            Assert.Equal(0x01, message[18]);
            int sum = message.Skip(1).Take(40).Sum(b => b);
            Assert.Equal(sum & 0xff, message[41]);
            Assert.Equal(sum >> 8, message[42]);
        }
    }
}
