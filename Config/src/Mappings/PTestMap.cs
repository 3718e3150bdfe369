/*
 * Maps PTest to the database with Fluent NHibernate. Id is the key, each listed property becomes a
 * column of the same name, and Profile is stored as a reference to another mapped entity. A
 * property left out of this list is neither saved nor loaded.
 */
using FluentNHibernate.Mapping;
using Config.Entities;

namespace Config.Mappings
{
  class PTestMap : ClassMap<PTest>
  {
    public PTestMap()
    {
      Id(x => x.Id);
      Map(x => x.ItemNr);
      Map(x => x.Name);
      Map(x => x.Part);
      Map(x => x.FlowId);
      Map(x => x.CoefQfrom);
      Map(x => x.CoefQto);
      Map(x => x.ErrLimLo);
      Map(x => x.ErrLimHi);
      Map(x => x.TempLimLo);
      Map(x => x.TempLimHi);
      Map(x => x.PressLimLo);
      Map(x => x.PressLimHi);

      Map(x => x.Publish);
      Map(x => x.Evaluate);
      Map(x => x.Method);

      Map(x => x.E1);
      Map(x => x.E2);
      Map(x => x.E3);
      Map(x => x.E4);
      Map(x => x.E5);
      Map(x => x.E6);
      Map(x => x.E7);
      Map(x => x.E8);
      Map(x => x.E9);
      Map(x => x.E10);
      Map(x => x.E11);
      Map(x => x.E12);
      Map(x => x.E13);
      Map(x => x.E14);
      Map(x => x.E15);
      Map(x => x.E16);
      Map(x => x.E21);

      Map(x => x.Delta_Q_pct);
      Map(x => x.Delta_T);
      Map(x => x.Delta_Tup_Tdn);

      Map(x => x.TestTime_min);
      Map(x => x.TestTime_max);
      Map(x => x.AmbTemp_min);
      Map(x => x.AmbTemp_max);

      Map(x => x.Coef_E9);
      Map(x => x.Coef_E10);
      Map(x => x.Coef_E11);
      Map(x => x.Coef_E12);

      Map(x => x.Offset_E9);
      Map(x => x.Offset_E12);

      // This is a many-to-one link, so the column holds the profile's key rather than the
      // profile's data.
      References(x => x.Profile);
    }
  }
}
