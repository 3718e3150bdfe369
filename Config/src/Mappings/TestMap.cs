/*
 * Maps Test with Fluent NHibernate. Its flow, timing, limit, path and transition properties become
 * columns of the same name, MoreParams is a child collection and Procedure is a many-to-one
 * reference.
 */
using System.Linq;
using FluentNHibernate.Mapping;
using Config.Entities;

namespace Config.Mappings
{
  class TestMap : ClassMap<Test>
  {
    public TestMap()
    {
      Id(x => x.Id);
      Map(x => x.ItemNr);
      Map(x => x.Name);
      Map(x => x.Part);
      // Profile is a plain column here, not a reference to another entity.
      Map(x => x.Profile);
      Map(x => x.Publish);
      Map(x => x.DoEvaluate);

      Map(x => x.Qtg);
      Map(x => x.Qfrom);
      Map(x => x.Qto);
      Map(x => x.IsFromToInPct);

      Map(x => x.Volume);
      Map(x => x.TestTime);
      Map(x => x.Repeats);
      Map(x => x.DoDraining);
      Map(x => x.DoDrainingAfter);

      Map(x => x.TempLimLo);
      Map(x => x.TempLimHi);
      Map(x => x.TempControl);
      Map(x => x.PumpPower);

      Map(x => x.MassRepeats);
      Map(x => x.MassSpread);
      // MassMethod is stored as a byte column.
      Map(x => x.MassMethod).CustomType<byte>();

      Map(x => x.TimeBeforeFlow);
      Map(x => x.TimeFlow2Mass);
      Map(x => x.TimePump2StartV);
      Map(x => x.TimeStop2Mass);

      Map(x => x.Method);
      Map(x => x.ErrLimLo);
      Map(x => x.ErrLimHi);

      Map(x => x.Uncertainty);
      Map(x => x.ShortPulses);

      Map(x => x.FeedingPath);
      Map(x => x.BenchPath);
      Map(x => x.OutputPath);
      Map(x => x.MetersPath);

      Map(x => x.TransBefore);
      Map(x => x.TransBetween);
      Map(x => x.TransAfter);

      // Cascade all means that saving or deleting a test also saves or deletes its extra
      // parameters.
      HasMany(x => x.MoreParams).Cascade.All();
      
      References(x => x.Procedure);
    }
  }
}
