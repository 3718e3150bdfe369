/*
 * Describes a water meter: product and producer, DN, length and mounting, the Q4 to Q1 flow points
 * with high and low error limits, class, approval and certificate data, pulses per litre, medium
 * and five free texts. Only SerialNr, EndState and Disabled are writable, and ClearData is the one
 * method.
 */
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    /// <summary>
    /// Generic values of water meter
    /// </summary>
    public interface IWaterMeter : IComponent
    {
        void ClearData();

        string ProductName { get; }

        string Producer { get; }

        float DN { get; }

        float L { get; }

        Mounting Mounting { get; }

        FlowNames Qnames { get; }

        double Q4_Qmax { get; }
        
        double Q3_Qn { get; }
        
        double Q2_Qt { get; }
        
        double Q1_Qmin { get; }

        double ErrLimHiQ { get; }

        double ErrLimLoQ { get; }

        string MetrologicalClass { get; }
        
        TemperatureClass TemperatureClass { get; }
        
        PressureLossClass PressureLossClass { get; }
        
        MaxAdmissiblePressure MaxAdmissiblePressure { get; }
        
        FlowProfileSensitivityClass FlowProfileSensitivityClass { get; }

        string ApprovalInfo { get; }

        string Certificate { get; }

        double PulsesPerLtr { get; }

        Medium Medium { get; }

        string Text1 { get; }
        string Text2 { get; }
        string Text3 { get; }
        string Text4 { get; }
        string Text5 { get; }
        string SerialNr { get; set; }
        string EndState { get; set; }
        bool Disabled { get; set; }
    }
}
