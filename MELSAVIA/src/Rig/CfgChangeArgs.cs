using System;

using Common;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig
{
  /// <summary>
  /// Параметри за събитието за промяна на конфигурацията
  /// </summary>
  public class CfgChangeArgs : EventArgs
  {
    /// <summary>
    /// Знаме за пускане/спиране/промяна на конфигурацията - за генериране на команда
    /// </summary>
    public CfgChangeCmd Command;
    /// <summary>
    /// Съответния клас за конфигурация на устройството
    /// </summary>
    public IComponentCfg Cfg;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="command">Кодове - промяна/спиране/стартиране</param>
    /// <param name="cfg">Съответния клас за конфигурация, за който да се генерира команда</param>
    public CfgChangeArgs(CfgChangeCmd command, IComponentCfg cfg)
    {
      // The command says what to do with the configuration, and Cfg is the configuration it
      // applies to.
      Command = command;
      Cfg = cfg;
    }
  }
}
