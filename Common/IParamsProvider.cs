using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// A set of parameters that a component keeps for a procedure or a test, edited as a row of
    /// text cells: parameter i has a name, the values it may take and its value as text.
    /// </summary>
    public interface IParamsProvider
    {
        /// <summary>Sets every parameter to its default.</summary>
        void InitializeAll();

        string ParamName(int i);

        int ParamsCount();

        /// <summary>The values parameter i may take, or null when it is free text.</summary>
        ICollection<string> ParamValues(int i);

        string ToString(int i);

        bool ValidateParam(int i, string str, out string message);

        /// <summary>Sets parameter i from its text (validated first) and tells what the change affects.</summary>
        CfgUpdateFlags UpdateParam(int i, string str);

        IParamsProvider Clone();

        /// <summary>The serializer that writes the parameters as the XML stored in the database.</summary>
        System.Xml.Serialization.XmlSerializer GetSerializer();

        /// <summary>Writes the parameters into the database entity they belong to.</summary>
        bool UpdateEmbeddedDbEntity();
    }
}
