using System;

namespace MELSAVIA.Rig
{
  /// <summary>
  /// Параметри за събитието за потвърждаване на състоянието - CmdAck команда от изпълняващия софтуер
  /// </summary>
  public class CmdResponseArgs : EventArgs
  {
    /// <summary>
    /// Знаме за пускане/спиране/промяна на конфигурацията - за генериране на команда
    /// </summary>
    public CfgChangeCmd Command;
    /// <summary>
    /// Id = на съответния компонент за който има параметри
    /// </summary>
    public int Id;
    /// <summary>
    /// Response = резултата от изпълнението на съответна команда
    /// </summary>
    public short Response;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="command">Кодове - промяна/спиране/стартиране</param>
    /// <param name="id">Номер на конфигурационния клас от генериране на команда</param>
    /// <param name="response">Код - резултат от изпълнение за промяна на състоянията</param>
    public CmdResponseArgs(CfgChangeCmd command, int id, short response)
    {
      // Id ties the response back to the component configuration that the command was generated
      // for. Response holds the result code of that command.
      Command = command;
      Id = id;
      Response = response;
    }
  }
}
