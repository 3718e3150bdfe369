using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;

using Common;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig
{
  /// <summary>
  /// Абстрактен базов класс, за компоненти, които имат възможност да дефинират индивидуални тестови параметри
  /// 
  /// Паралел е на Valve, FlowMeter, Norias, SPI,... т.е. на компонентите в процеса.
  /// 
  /// Някои компоненти не се нуждаят от индивидуални тестови настройки, т.е. връщат null за GetParamsProvider...
  /// </summary>
  public class TestParamsBase : ITestParams
  {
    /// <summary>
    /// Поддържа Db Entity
    /// </summary>
    protected Config.Entities.ComponentTest testParamsEntity;
    /// <summary>
    /// Like test, this is set only when FromDbEntity creates the entity, so it stays null after
    /// loading existing params.
    /// </summary>
    protected string componentName;
    protected Config.Entities.Test test;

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

    public Config.Entities.Test Test
    {
      get
      {
        return test;
      }
    }

    /// <summary>
    /// Конструктор по подразбиране!
    /// </summary>
    public TestParamsBase()
    {
      // Derived classes set their defaults here, before the deserializer overwrites them with
      // stored values.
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

    public virtual void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
    {
    }

    /// <summary>
    /// Existing params are only loaded, with no entity kept, so UpdateEmbeddedDbEntity will return
    /// false. For a missing entry the defaults are reset first, then serialized into a new entity
    /// that is added to test.MoreParams.
    /// </summary>
    public void FromDbEntity(string cmpntName, Config.Entities.Test test)
    {
      Config.Entities.ComponentTest procParams = test.GetTestParamsEntity(cmpntName);
      if (procParams != null)
      {
        // components-specific params found in the db entity. Simply update it. 
        UpdateFromDbEntity(procParams);
        return;
      }

      // Initialize all default values
      InitializeAll();

      // No specific params for this component in the Test, create a default set of this params
      // the returned db entity params usage should be limited!
      this.testParamsEntity = ToDbEntity(cmpntName, test);
      // Set the provider for this params entity
      this.testParamsEntity.SetParamsProvider(this as IParamsProvider);

      // Must be set for UpdateEmbeddedDbEntity to write the right name and test back into the
      // entity.
      this.test = test;
      this.componentName = cmpntName;

      test.MoreParams.Add(this.testParamsEntity);
    }

    /// <summary>
    /// Връща db entity type for component parameters...
    /// </summary>
    /// <returns>New initailized Db entity type to store the component parameters for test...</returns>
    public Config.Entities.ComponentTest ToDbEntity(string cmpntName, Config.Entities.Test test)
    {
      // Create the Xml to contain the configuration object.
      using (StringWriter strWr = new StringWriter())
      {
        // Serialise the configuration to the Xml
        GetSerializer().Serialize(strWr, this);

        // Create the ComponentTest params entity to add to the database
        return new Config.Entities.ComponentTest(cmpntName, strWr.ToString(), test);
      }
    }

    /// <summary>
    /// Re-serializes the current values into the entity this provider created. Returns false when
    /// it did not create one.
    /// </summary>
    public bool UpdateEmbeddedDbEntity()
    {
      if (testParamsEntity == null)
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
        testParamsEntity.Parameters = strWr.ToString();
        testParamsEntity.CmpntName = componentName;
        testParamsEntity.Test = test;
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
      // Output looks like "A=1; B=2" and is empty when ParamsCount is 0.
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
