/*
 * Maps the WaterMeterData entity with Fluent NHibernate. Id is the identifier, and each listed
 * property is stored as a plain column named by convention.
 */
using FluentNHibernate.Mapping;
using Results.Entities;

namespace Results.Mappings
{
    /// <summary>
    /// Nhibernate mapping for Water meter data.
    /// </summary>
    class WaterMeterDataMap : ClassMap<WaterMeterData>
    {
        public WaterMeterDataMap()
        {
            // This entity maps no relations of its own. WaterMeter reaches it through its
            // References mapping.
            Id(x => x.Id);
            Map(x => x.ProductName);
            Map(x => x.Producer);
            Map(x => x.DN);
            Map(x => x.L);
            Map(x => x.Mounting);
            Map(x => x.Qnames);
            // These flow values and the Aux properties below are mapped like every other property
            // here, with no custom type or SQL type.
            Map(x => x.Q4_Qmax);
            Map(x => x.Q3_Qn);
            Map(x => x.Q2_Qt);
            Map(x => x.Q1_Qmin);
            Map(x => x.ErrLimHiQ);
            Map(x => x.ErrLimLoQ);
            Map(x => x.MetrologicalClass);
            Map(x => x.TemperatureClass);
            Map(x => x.PressureLossClass);
            Map(x => x.MaxAdmissiblePressure);
            Map(x => x.FlowProfileSensitivityClass);
            Map(x => x.ApprovalInfo);
            Map(x => x.Certificate);
            Map(x => x.PulsesPerLtr);
            Map(x => x.ProducerAux);
            Map(x => x.Q3_Qn_Aux);
            Map(x => x.MetrologicalClassAux);
            Map(x => x.ApprovalInfoAux);
            Map(x => x.PulsesPerLtrAux);
            Map(x => x.Medium);
            Map(x => x.Text1);
            Map(x => x.Text2);
            Map(x => x.Text3);
            Map(x => x.Text4);
            Map(x => x.Text5);
            Map(x => x.Compound);
        }
    }
}
