/*
 * Maps TestData to one column per property, covering Qtg, Qfrom and Qto with a percent flag,
 * target volume and time, repeats, method, error limits and publish and evaluate flags; each
 * TestRslt references one TestData row.
 */
using Results.Entities;
using FluentNHibernate.Mapping;

namespace Results.Mappings
{
    internal class TestDataMap : ClassMap<TestData>
    {
        public TestDataMap() 
        {
            Id(x => x.Id);
            Map(x => x.Name);
            Map(x => x.Qtg);
            Map(x => x.Qfrom);
            Map(x => x.Qto);
            Map(x => x.IsFromToInPct);
            Map(x => x.TargetVolume);
            Map(x => x.TargetTime);
            Map(x => x.Repeats);
            Map(x => x.Method);
            Map(x => x.ErrLimLo);
            Map(x => x.ErrLimHi);
            Map(x => x.ErrLimMargin);
            Map(x => x.Publish);
            Map(x => x.Evaluate);
        }
    }
}
