/*
 * Abstract base for rig components that keeps one configuration object and exposes its identity,
 * factory, logging and measurement settings as pass-through properties. Subclasses supply
 * Initialize and may override the empty start and stop change-handler hooks.
 */
using System.Collections.Generic;

using Common;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig
{
  /// <summary>
  /// Представлява базов клас за компонент.
  /// </summary>
  public abstract class ComponentBase : IComponent
  {

    #region Members

    /// <summary>
    /// Readonly, so only a constructor sets it; after the parameterless constructor it stays null
    /// for the object's life, and every property except Cfg then throws NullReferenceException.
    /// </summary>
    private readonly IComponentCfg cfg;

    #endregion

    #region Properties

    public IComponentCfg Cfg
    {
      get
      {
        return cfg;
      }
    }

    public int Id
    {
      get
      {
        return cfg.Id;
      }
    }

    public string Name
    {
      get
      {
        return cfg.Name;
      }
    }

    public string ClassName
    {
      get
      {
        // Reads the class name through the factory, so a configuration without a factory makes
        // this throw.
        return cfg.Factory.ClassName;
      }
    }

    public string ParentName
    {
      get
      {
        return cfg.ParentName;
      }
    }

    public IComponentFactory Factory
    {
      get
      {
        return cfg.Factory;
      }
    }

    public int ItemNr
    {
      get
      {
        return cfg.ItemNr;
      }
    }

    public DebugMode DebugLevel
    {
      get
      {
        return cfg.DebugLevel;
      }
      // Writes straight into the configuration object, so the change is seen by anything else
      // holding that same cfg.
      set
      {
        cfg.DebugLevel = value;
      }
    }

    public LogLevel LogLevel
    {
      get
      {
        return cfg.LogLevel;
      }
    }

    public IList<Config.Entities.MeasurementCorrection> Corrections
    {
      get
      {
        return cfg.Corrections;
      }
      set
      {
        cfg.Corrections = value;
      }
    }

    public IList<Config.Entities.Uncertainty> Uncertainties
    {
      get
      {
        return cfg.Uncertainties;
      }
      set
      {
        cfg.Uncertainties = value;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Runtime инициализация на компонента след зареждане от БД (конструкция/вграждане) и ревизия на конфигурация...
    /// </summary>
    public abstract void Initialize();

    #endregion

    #region Constructors/Destructors

    /// <summary>
    /// Конструктор по подразбиране.
    /// Създава нов празен обект, за който се използва параметризиран конструктор
    /// </summary>
    public ComponentBase()
    {
      cfg = null;
    }

    /// <summary>
    /// Параметризиран конструктор
    /// </summary>
    /// <param name="cfg">Конфигурация на компонента</param>
    public ComponentBase(IComponentCfg cfg)
    {
      if (cfg == null)
      {
        throw new System.ArgumentNullException("cfg");
      }

      this.cfg = cfg;
    }

    #endregion

    #region Change Handlers

    /// <summary>
    /// Empty by default; override to react when a change handler is started or stopped.
    /// </summary>
    public virtual void StartChangeHandler()
    {
    }

    public virtual void StopChangeHandler()
    {
    }

    #endregion
  }

}
