/*
 * Holds the settings of four boards (variant, Modbus address, output offset and input offset) and
 * exposes them to ComponentCfgCtrl as sixteen indexed parameters. Index i addresses board i / 4 +
 * 1 and field i % 4, in the order variant, address, output offset, input offset, so index 9 is
 * Board 3's Modbus address. ParamName, ParamValues, ToString, ValidateParam and UpdateParam all
 * use that same index, and the editor calls ValidateParam before UpdateParam on each edit. The
 * object is stored through its own static XmlSerializer, and GetControl offers components of class
 * Modbus.Common as parents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.ControlBoard.Papouch
{
    public class PapouchCBCfg : ComponentCfgBase, IChildComponentCfg, IParamsProvider
    {
        /// <summary>
        /// Public fields, so XmlSerializer stores them; board N uses the four fields ending in N.
        /// </summary>
        public QuidoVariant Variant1;
        public int ModbusAddress1;
        public int OffsetOutputs1;
        public int OffsetInputs1;
        public QuidoVariant Variant2;
        public int ModbusAddress2;
        public int OffsetOutputs2;
        public int OffsetInputs2;
        public QuidoVariant Variant3;
        public int ModbusAddress3;
        public int OffsetOutputs3;
        public int OffsetInputs3;
        public QuidoVariant Variant4;
        public int ModbusAddress4;
        public int OffsetOutputs4;
        public int OffsetInputs4;

        /** ****************************
         * Serialization under protected ancestors is not really supported... (autodetection requires all field and method references
         * to reside within the same class). Support is here much better and is working now.
         * It only requires separate loop of serialized class creation in Versions.cs, like:
         * foreach (var indivialSerializer in XmlSerializer.FromTypes(new[] { typeof(DerivedClass)}))
         * 
         * *************************/
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(PapouchCBCfg) })[0];
        //We cannot base class as long as xmldeserializer does not support sibling classes (as of 10/2015)...
        public override XmlSerializer GetSerializer()
        {
            // Returns the shared static instance, the same one Factory uses to deserialize stored
            // entities.
            return Serializer;
        }
        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            //Modbus.Common parent should be linked up.
            var modbus = cmpntEntities.Where(x => x.ClassName == "Modbus.Common");
            // The filtered entities become the parent choices, and VerifyCfg in the control then
            // accepts only one of their names.
            return new ComponentCfgCtrl(this, modbus);
        }

        #region Factory properties and methods
        // IParamsProvider methods

        private string[] paramNames =
        {
            "Board 1: Variant",
            "Board 1: Modbus address",
            "Board 1: Offset outputs",
            "Board 1: Offset inputs",
            "Board 2: Variant",
            "Board 2: Modbus address",
            "Board 2: Offset outputs",
            "Board 2: Offset inputs",
            "Board 3: Variant",
            "Board 3: Modbus address",
            "Board 3: Offset outputs",
            "Board 3: Offset inputs",
            "Board 4: Variant",
            "Board 4: Modbus address",
            "Board 4: Offset outputs",
            "Board 4: Offset inputs",
        };
        #endregion
        /// <summary>
        /// Sets nothing, so every field keeps its type default; Clone relies on CopyContentTo to
        /// fill it afterwards.
        /// </summary>
        private PapouchCBCfg()
        {
        }
        public PapouchCBCfg(IComponentFactory factory) : this()
        {
            // A new configuration is named CB, has parent Modbus and takes its board values from
            // InitializeAll.
            Factory = factory; Name = "CB"; ParentName = "Modbus"; InitializeAll();
        }
        #region IComponentCfg methods

        public string ComponentName
        { get { return Name; } }

        #endregion

        #region Parameter providing methods

        /// <summary>
        /// Board 1 starts as a QuidoRS_8_8 at address 1, with outputs from 0 and inputs from 0x40.
        /// Boards 2 to 4 start as None with every number at zero.
        /// </summary>
        public void InitializeAll()
        {
            Variant1 = QuidoVariant.QuidoRS_8_8;
            ModbusAddress1 = 1;
            OffsetOutputs1 = 0;
            OffsetInputs1 = 0x40;  // inputs labeled as 64 .. 

            Variant2 = QuidoVariant.None;
            ModbusAddress2 = 0;
            OffsetOutputs2 = 0;
            OffsetInputs2 = 0;

            Variant3 = QuidoVariant.None;
            ModbusAddress3 = 0;
            OffsetOutputs3 = 0;
            OffsetInputs3 = 0;

            Variant4 = QuidoVariant.None;
            ModbusAddress4 = 0;
            OffsetOutputs4 = 0;
            OffsetInputs4 = 0;
        }


        /// <summary>
        /// Throws IndexOutOfRangeException outside 0..15. The order of the name array must match
        /// the index cases in every switch below.
        /// </summary>
        public string ParamName(int i)
        {
            return paramNames[i];
        }

        /// <summary>
        /// Always 16, which sets how many rows and editors ComponentCfgCtrl creates.
        /// </summary>
        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int i)
        {
            // Only the four variant indices have a fixed choice list, which turns their editor
            // into a combo box; null for the others gives a text box.
            switch (i)
            {
                case 0:
                case 4:
                case 8:
                case 12:
                    return new string[] { QuidoVariant.None.ToString(), QuidoVariant.QuidoRS_4_4.ToString(), QuidoVariant.QuidoRS_8_8.ToString(), QuidoVariant.QuidoRS_2_16.ToString(), QuidoVariant.QuidoRS_2_32.ToString() };
                default:
                    return null;
            }
        }

        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return Variant1.ToString();
                case 1: return ModbusAddress1.ToString();
                case 2: return OffsetOutputs1.ToString();
                case 3: return OffsetInputs1.ToString();
                case 4: return Variant2.ToString();
                case 5: return ModbusAddress2.ToString();
                case 6: return OffsetOutputs2.ToString();
                case 7: return OffsetInputs2.ToString();
                case 8: return Variant3.ToString();
                case 9: return ModbusAddress3.ToString();
                case 10: return OffsetOutputs3.ToString();
                case 11: return OffsetInputs3.ToString();
                case 12: return Variant4.ToString();
                case 13: return ModbusAddress4.ToString();
                case 14: return OffsetOutputs4.ToString();
                case 15: return OffsetInputs4.ToString();
                // Any index outside 0..15 gives a one-line summary instead. With the public
                // constructor's defaults it begins "name=CB(Modbus) QuidoRS_8_8/a1/o0/i64", and an
                // empty ParentName shows as "-".
                default: return $"name={Name}({(string.IsNullOrEmpty(ParentName) ? "-" : ParentName)}) " +
                    $"{Variant1}/a{ModbusAddress1}/o{OffsetOutputs1}/i{OffsetInputs1}  " +
                    $"{Variant2}/a{ModbusAddress2}/o{OffsetOutputs2}/i{OffsetInputs2}  " +
                    $"{Variant3}/a{ModbusAddress3}/o{OffsetOutputs3}/i{OffsetInputs3}  " +
                    $"{Variant4}/a{ModbusAddress4}/o{OffsetOutputs4}/i{OffsetInputs4}";
            }
        }

        /// <summary>
        /// Writes without comparing, so every index in 0..15 reports CfgChanged even when the value
        /// is unchanged; other indices change nothing and return Nothing.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                // "None" and any unknown text both switch the board off and report CfgChanged.
                case 0:
                    foreach (var enm in new[] { QuidoVariant.QuidoRS_4_4, QuidoVariant.QuidoRS_8_8, QuidoVariant.QuidoRS_2_16, QuidoVariant.QuidoRS_2_32 })
                    {
                        if (str == enm.ToString())
                        {
                            Variant1 = enm;
                            return CfgUpdateFlags.CfgChanged;
                        }
                    }
                    Variant1 = QuidoVariant.None;
                    return CfgUpdateFlags.CfgChanged;
                // int.Parse throws on non-numeric text, so the text must already have passed
                // ValidateParam. Within the validated ranges the byte cast keeps the value, e.g.
                // "200" stays 200.
                case 1: ModbusAddress1 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;
                case 2: OffsetOutputs1 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;
                case 3: OffsetInputs1 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;

                case 4:
                    foreach (var enm in new[] { QuidoVariant.QuidoRS_4_4, QuidoVariant.QuidoRS_8_8, QuidoVariant.QuidoRS_2_16, QuidoVariant.QuidoRS_2_32 })
                    {
                        if (str == enm.ToString())
                        {
                            Variant2 = enm;
                            return CfgUpdateFlags.CfgChanged;
                        }
                    }
                    Variant2 = QuidoVariant.None;
                    return CfgUpdateFlags.CfgChanged;
                case 5: ModbusAddress2 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;
                case 6: OffsetOutputs2 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;
                case 7: OffsetInputs2 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;

                case 8:
                    foreach (var enm in new[] { QuidoVariant.QuidoRS_4_4, QuidoVariant.QuidoRS_8_8, QuidoVariant.QuidoRS_2_16, QuidoVariant.QuidoRS_2_32 })
                    {
                        if (str == enm.ToString())
                        {
                            Variant3 = enm;
                            return CfgUpdateFlags.CfgChanged;
                        }
                    }
                    Variant3 = QuidoVariant.None;
                    return CfgUpdateFlags.CfgChanged;
                case 9: ModbusAddress3 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;
                case 10: OffsetOutputs3 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;
                case 11: OffsetInputs3 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;


                case 12:
                    foreach (var enm in new[] { QuidoVariant.QuidoRS_4_4, QuidoVariant.QuidoRS_8_8, QuidoVariant.QuidoRS_2_16, QuidoVariant.QuidoRS_2_32 })
                    {
                        if (str == enm.ToString())
                        {
                            Variant4 = enm;
                            return CfgUpdateFlags.CfgChanged;
                        }
                    }
                    Variant4 = QuidoVariant.None;
                    return CfgUpdateFlags.CfgChanged;
                case 13: ModbusAddress4 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;
                case 14: OffsetOutputs4 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;
                case 15: OffsetInputs4 = (byte)int.Parse(str); return CfgUpdateFlags.CfgChanged;
                default: return CfgUpdateFlags.Nothing;
            }
        }

        /// <summary>
        /// Variant text must be one of the ParamValues names, an address must be 1 to 254 (0xfe),
        /// and an offset must be 0 to 127 (0x7F). For example, "255" at index 1 fails and sets
        /// message to "Board 1: Modbus address is invalid".
        /// </summary>
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            int n;
            switch (i)
            {
                case 0:
                case 4:
                case 8:
                case 12:
                    if (ParamValues(i).Contains(str))
                        return true;
                    break;
                case 1:
                case 5:
                case 9:
                case 13:
                    if (int.TryParse(str, out n) && n >= 1 && n <= 0xfe)
                        return true;
                    break;
                case 2:
                case 3:
                case 6:
                case 7:
                case 10:
                case 11:
                case 14:
                case 15:
                    if (int.TryParse(str, out n) && n >= 0 && n <= 0x7F)
                        return true;
                    break;

                // Out-of-range indices return here with their own message, before the ParamName
                // call below could index outside the name array.
                default:
                    message = "Invalid index";
                    return false;
            }
            message = $"{ParamName(i)} is invalid";
            return false;
        }

        /// <summary>
        /// Copies ParentName and all sixteen board fields; Name and Factory are not copied.
        /// </summary>
        private void CopyContentTo(PapouchCBCfg prms)
        {
            prms.ParentName = ParentName;
            prms.Variant1 = Variant1;
            prms.ModbusAddress1 = ModbusAddress1;
            prms.OffsetOutputs1 = OffsetOutputs1;
            prms.OffsetInputs1 = OffsetInputs1;

            prms.Variant2 = Variant2;
            prms.ModbusAddress2 = ModbusAddress2;
            prms.OffsetOutputs2 = OffsetOutputs2;
            prms.OffsetInputs2 = OffsetInputs2;

            prms.Variant3 = Variant3;
            prms.ModbusAddress3 = ModbusAddress3;
            prms.OffsetOutputs3 = OffsetOutputs3;
            prms.OffsetInputs3 = OffsetInputs3;

            prms.Variant4 = Variant4;
            prms.ModbusAddress4 = ModbusAddress4;
            prms.OffsetOutputs4 = OffsetOutputs4;
            prms.OffsetInputs4 = OffsetInputs4;
        }

        /// <summary>
        /// Because the private constructor sets nothing, the clone carries only what CopyContentTo
        /// copies into it.
        /// </summary>
        public IParamsProvider Clone()
        {
            var prms = new PapouchCBCfg();
            CopyContentTo(prms);
            return prms;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
        #endregion
    }
}
