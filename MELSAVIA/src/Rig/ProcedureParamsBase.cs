using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;

using Common;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig
{
  /// <summary>
  /// Представлява базов провайдър на compnent-specific параметри за провеждане на тест.
  /// 
  /// Паралел е на Valve, FlowMeter, RegValve,... т.е. на компонентите в процеса. Някои компоненти не използват тези параметри,
  /// т.е. връщат null за GetParamsProvider при указател към този интерфейс...
  /// </summary>
  public class ProcedureParamsBase : IProcedureParams
  {
    /// <summary>
    /// Set only when this provider created the entity itself, in FromDbEntity.
    /// UpdateEmbeddedDbEntity writes back only through it.
    /// </summary>
    protected Config.Entities.ComponentProcedure procedureParamsEntity;
    protected string componentName;
    protected Config.Entities.Procedure procedure;

		/// <summary>
		/// Връща XMLSerializer за съответното ParamsProvider за compnent-specific Procedure.
		/// За съответните устройства, по които е необходмо се получава такъв, който да преопределя серилизацията по подразбиране!
		/// </summary>
		/// <returns>XmlSerializer</returns>
		public virtual XmlSerializer GetSerializer()
    {
      return new XmlSerializer(GetType());
    }

		public string ComponentName
    {
      get
      {
        return componentName;
      }
    }

		public Config.Entities.Procedure Procedure
    {
      get
      {
        return procedure;
      }
    }

  /// <summary>
  /// Конструктор по подразбиране!
  /// </summary>
    public ProcedureParamsBase()
    {
      // Lets derived classes set their defaults before the XML deserializer fills in stored
      // values.
      InitializeAll();
    }

    public virtual void InitializeAll()
    {
    }

    /// <summary>
    /// Returns null by default, for providers with no list of choices.
    /// </summary>
    public virtual ICollection<string> ParamValues(int ix)
    {
      return null;
    }

    public virtual void UpdateFromDbEntity(Config.Entities.ComponentProcedure dbEntity)
    {
    }

    /// <summary>
    /// When the procedure already stores params for the component, they are loaded and no entity is
    /// kept here, so procedure and componentName stay unset. Otherwise the current values are
    /// serialized into a new entity, which is added to procedure.MoreParams.
    /// </summary>
    public void FromDbEntity(string cmpntName, Config.Entities.Procedure procedure)
    {
      Config.Entities.ComponentProcedure procParams = procedure.GetProcedureParamsEntity(cmpntName);
      if (procParams != null)
      {
        // components-specific params found in the db entity. Simply update. 
        UpdateFromDbEntity(procParams);
        return;
      }

      // No specific params for this component in the Procedure, create a default set of this params
      // the returned db entity params usage should be limited!
      this.procedureParamsEntity = ToDbEntity(cmpntName, procedure);
      // Set the provider for this params entity
      this.procedureParamsEntity.SetParamsProvider(this as IParamsProvider);

        
      // These must be set before UpdateEmbeddedDbEntity, which copies them back into the entity.
      this.procedure = procedure;
      this.componentName = cmpntName;

      procedure.MoreParams.Add(this.procedureParamsEntity);
    }

    /// <summary>
    /// Serializes the current values only; the entity is not attached to the procedure here.
    /// </summary>
    public Config.Entities.ComponentProcedure ToDbEntity(string cmpntName, Config.Entities.Procedure procedure)
    {
      // Create the Xml to contain the configuration object.
      using (StringWriter strWr = new StringWriter())
      {
        // Serialise the configuration to the Xml
        GetSerializer().Serialize(strWr, this);

        // Create the ComponentProcedure params entity to add to the database
        return new Config.Entities.ComponentProcedure(cmpntName, strWr.ToString(), procedure); 
      }
    }

		/// <summary>
		/// Returns false when this provider has no entity of its own, and nothing is saved then.
		/// </summary>
		public bool UpdateEmbeddedDbEntity()
    {
      if (procedureParamsEntity == null)
      {
        // ?? No embedded params entity
        return false;
      }

      // Create the Xml to contain the configuration object.
      using (StringWriter strWr = new StringWriter())
      {
        // Serialise the configuration to the Xml
        GetSerializer().Serialize(strWr, this);

        // Create the entity to add to the database
        procedureParamsEntity.Parameters = strWr.ToString();
        procedureParamsEntity.CmpntName = componentName;
        procedureParamsEntity.Procedure = procedure;
      }

      // Update is success
      return true;
    }      

    public virtual string ParamName(int i)
    {
      return string.Empty;
    }

    public virtual int ParamsCount()
    {
      return 0;
    }

    public virtual string ToString(int i)
    {
      return string.Empty;
    }


    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      // Builds "name=value" pairs joined by "; ", for example "Lag=5; Mode=1". The result is empty
      // when ParamsCount is 0.
      for (int i = 0; i < ParamsCount(); i++)
      {
        if (i != 0)
        {
          sb.Append(@"; ");
        }
        sb.Append(ParamName(i));
        sb.Append(@"=");
        sb.Append(ToString(i));
      }

      return sb.ToString();
    }

  }
}
