using System.IO;

using System.Xml;
using System.Xml.Serialization;

using Common;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig
{
  /// <summary>
  /// Holds a component's settings. The fields marked XmlIgnore are stored in their own entity
  /// columns, and only the rest goes into the XML Parameters.
  /// </summary>
  public class ComponentCfgBase
  {
    #region Properties

		[XmlIgnore()]
    public int Id
    {
      get;
      set;
    }

    [XmlIgnore()]
    public IComponentFactory Factory
    {
      get;
      set;
    }

		[XmlIgnore()]
    public string ClassName
    {
     get
      {
        // Throws when Factory is not set, for example right after deserialization and before
        // CreateFromDbEntity assigns it.
        return Factory.ToString();
      }
    }

		[XmlIgnore()]
    public string Name
    {
      get;
      set;
    }

		[XmlIgnore()]
    public string ParentName
    {
      get;
      set;
    }

		[XmlIgnore()]
    public int ItemNr
    {
      get;
      set;
    }

		[XmlIgnore()]
    public DebugMode DebugLevel
    {
      get;
      set;
    }

		[XmlIgnore()]
    public LogLevel LogLevel
    {
      get;
      set;
    }

    [XmlIgnore()]
    public System.Collections.Generic.IList<Config.Entities.MeasurementCorrection> Corrections
    {
      get;
      set;
    }

    [XmlIgnore()]
    public System.Collections.Generic.IList<Config.Entities.Uncertainty> Uncertainties
    {
      get;
      set;
    }

    #endregion

    #region Constructors/Destructors

    /// <summary>
    /// Конструктор по подразбиране - за сериализация!
    /// Създава нов празен обект, за който се използват параметризираните конструктори
    /// </summary>
    protected ComponentCfgBase()
    {
      // Defaults used when a configuration is deserialized. CreateFromDbEntity then overwrites
      // them from the entity.
      ItemNr = 0;
      DebugLevel = DebugMode.None;
      LogLevel = LogLevel.Off;
    }

    protected ComponentCfgBase(IComponentFactory factory) : this()
    {
      Factory = factory;
    }

    protected ComponentCfgBase(IComponentFactory factory, string name) : this(factory)
    {
      Name = name;
    }

    protected ComponentCfgBase(IComponentFactory factory, string name, string parentName) : this(factory, name)
    {
      ParentName = parentName;
    }

    #endregion

    /// <summary>
    /// Връща XMLSerializer
    /// За съответните устройства, по които е необходмо се получава такъв, който да преопределя серилизацията по подразбиране!
    /// </summary>
    /// <returns>XmlSerializer</returns>
    public virtual XmlSerializer GetSerializer()
    {
      // A new serializer for the runtime type, so the fields of derived classes are written as
      // well.
      return new System.Xml.Serialization.XmlSerializer(GetType());
    }

    /// <summary>
    /// Builds a database entity from this configuration. Factory must be set, because its ClassName
    /// goes into the entity.
    /// </summary>
    public Config.Entities.Component CreateDbEntity()
    {
      // Create the Xml to contain the configuration object.
      using (StringWriter strWr = new StringWriter())
      {
        // Serialise the configuration to the Xml
        GetSerializer().Serialize(strWr, this);

        // Create the entity to add to the database
        return Config.Entities.Component.CreateFromCfg(Name, Factory.ClassName, ParentName, ItemNr, DebugLevel, LogLevel, strWr.ToString());
      }
    }

    /// <summary>
    /// Rebuilds a configuration from the entity's XML. Returns null when the XML does not
    /// deserialize to an IComponentCfg.
    /// </summary>
    public static IComponentCfg CreateFromDbEntity(XmlSerializer s, Config.Entities.Component cmpntEntity, IComponentFactory factory)
    {
      // Create the Xml to contain the configuration object.
      using (StringReader strWr = new StringReader(cmpntEntity.Parameters))
      {
        // Desrialize the configuration form the Xml
        IComponentCfg cfg = s.Deserialize(strWr) as IComponentCfg;

        // Update the distinct component configuration values from the entity
        if (cfg != null)
        {
          // These values are excluded from the XML, so they must be restored here or they would
          // keep their constructor defaults.
          cfg.Id = cmpntEntity.Id;
          cfg.Name = cmpntEntity.Name;
          cfg.ParentName = cmpntEntity.Parent;
          cfg.ItemNr = cmpntEntity.ItemNr;
          cfg.DebugLevel = cmpntEntity.DebugMode;
          cfg.LogLevel = cmpntEntity.LogLevel;          
          cfg.Corrections = cmpntEntity.Corrections;
          cfg.Uncertainties = cmpntEntity.Uncertainties;

          // Copy over the correct factory
          cfg.Factory = factory;
        }

        // Return the configuration
        return cfg;
      }
    }

    /// <summary>
    /// Same as CreateFromDbEntity, typed as the component's own configuration class. Returns null
    /// when the XML does not deserialize to a T.
    /// </summary>
    public static T CreateFromDbEntity<T>(XmlSerializer s, Config.Entities.Component cmpntEntity, IComponentFactory factory) where T : class, IComponentCfg
    {
      return CreateFromDbEntity(s, cmpntEntity, factory) as T;
    }

    /// <summary>
    /// Does nothing for components whose runtime provider is null or does not implement
    /// ITestParams.
    /// </summary>
    public void LoadTestParamsFromDB(Config.Entities.Test test)
    {
      if (GetRuntimeTestParamsProvider() is ITestParams testParams)
      {
        testParams.FromDbEntity(Name, test);
      }
    }

    public void LoadProcedureParamsFromDB(Config.Entities.Procedure procedure)
    {
      if (GetRuntimeProcParamsProvider() is IProcedureParams procedureParams)
      {
        procedureParams.FromDbEntity(Name, procedure);
      }
    }

    /// <summary>
    /// Returns null by default. Components that override GetRuntimeProcParamsProvider are expected
    /// to override this as well, since the UI path casts its result.
    /// </summary>
    public virtual IParamsProvider CreateProcParamsProvider()
    {
      return null;
    }

    /// <summary>
    /// Връща активирания параметри Provider дефиниран от устройстовото развитие
    /// </summary>
    /// <returns>Съответстващия на устройстовото разработване Provider</returns>
    public virtual IParamsProvider GetRuntimeProcParamsProvider()
    {
      return null;
    }

    /// <summary>
    /// Returns the provider already attached to the procedure's entity when there is one. Otherwise
    /// it builds a provider from the stored XML and attaches it, so later calls reuse it. When the
    /// procedure has no entry, a new provider is made, which adds its own entity to the procedure.
    /// </summary>
    public virtual IParamsProvider GetUIProcParamsProvider(Config.Entities.Procedure procedure)
    {
      // see, if there is RUNTIME params provider
      if (GetRuntimeProcParamsProvider() == null)
      {
        return null;
      }

      // see, if the params entity exists in the procedure
      Config.Entities.ComponentProcedure procParams = procedure.GetProcedureParamsEntity(Name);
      if (procParams != null)
      {
        // See if a provider exists already
        if (procParams.GetParamsProvider() != null)
        {
          return procParams.GetParamsProvider();
        }
        else
        {
          // Create a params provider
          IParamsProvider paramsProvider = CreateProcParamsProvider();

          // Load UI from the DB entity xml parameters
          (paramsProvider as IProcedureParams).UpdateFromDbEntity(procParams);

          // set the params provider for the params entity
          procParams.SetParamsProvider(paramsProvider);

          // Return the params provider
          return paramsProvider;
        }
      }
      else
      {
        // this is NEW params provider, create it
        IParamsProvider paramsProvider = CreateProcParamsProvider();

        // load the runtime params
        (paramsProvider as IProcedureParams).FromDbEntity(Name, procedure);

        // paramsProvider is o2new component params provider. The DB entity should be ahooked in the method FromDBEntity!!!
        return paramsProvider;
      }
    }

    /// <summary>
    /// Returns null by default. It is paired with GetRuntimeTestParamsProvider just as the
    /// procedure methods are paired.
    /// </summary>
    public virtual IParamsProvider CreateTestParamsProvider()
    {
      return null;
    }

    /// <summary>
    /// Връща активирания параметри Provider дефиниран от устройстовото развитие
    /// </summary>
    /// <returns>Съответстващия на устройстовото разработване Provider</returns>
    public virtual IParamsProvider GetRuntimeTestParamsProvider()
    {
      return null;
    }

    /// <summary>
    /// Same caching as for procedures: a provider is reused if one is attached, built and attached
    /// from stored XML if not, or made new together with its entity.
    /// </summary>
    public virtual IParamsProvider GetUITestParamsProvider(Config.Entities.Test test)
    {
      // see, if there is RUNTIME params provider
      if (GetRuntimeTestParamsProvider() == null)
      {
        return null;
      }

      // see, if the params entity exists in the procedure
      Config.Entities.ComponentTest testParams = test.GetTestParamsEntity(Name);
      if (testParams != null)
      {
        // See if a provider exists already
        if (testParams.GetParamsProvider() != null)
        {
          return testParams.GetParamsProvider();
        }
        else
        {
          // Create a params provider
          IParamsProvider paramsProvider = CreateTestParamsProvider();

          // Load UI from the DB entity xml parameters
          (paramsProvider as ITestParams).UpdateFromDbEntity(testParams);

          // set the params provider for the params entity
          testParams.SetParamsProvider(paramsProvider);

          // Return the params provider
          return paramsProvider;
        }
      }
      else
      {
        // this is NEW params provider, create it
        IParamsProvider paramsProvider = CreateTestParamsProvider();

        // load the runtime params
        (paramsProvider as ITestParams).FromDbEntity(Name, test);


        // paramsProvider is a new component params provider. The DB entity should be ahooked in the method FromDBEntity!!!
        return paramsProvider;
      }
    }
  }
}
