using System;
using System.Xml;
using log4net;
using log4net.Config;
using log4net.Repository;
using System.Reflection;

namespace ObneVik.Rig.Network.Camera.KeyenceIV3G120
{
    public class Log4NetSetup
    {
        /// <summary>
        /// Sends every log level to the console for this assembly's repository, so component
        /// logging shows in test output without an app.config.
        /// </summary>
        public static void ConfigureLog4Net()
        {
            // Define the log4net configuration directly in code
            string log4netConfig = @"
            <log4net>
                <appender name='ConsoleAppender' type='log4net.Appender.ConsoleAppender'>
                    <layout type='log4net.Layout.PatternLayout'>
                        <conversionPattern value='%date %-5level %logger - %message%newline' />
                    </layout>
                </appender>
                <root>
                    <level value='ALL' />
                    <appender-ref ref='ConsoleAppender' />
                </root>
            </log4net>";

            // Convert the string to an XmlElement
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws XmlException if the inline configuration is malformed. Single-quoted
            // attribute values are valid XML.
            xmlDoc.LoadXml(log4netConfig);
            XmlElement log4netElement = xmlDoc.DocumentElement;

            // Get the assembly for the current context
            Assembly executingAssembly = Assembly.GetExecutingAssembly();

            // Configure log4net repository for this assembly
            ILoggerRepository repo = LogManager.GetRepository(executingAssembly);
            XmlConfigurator.Configure(repo, log4netElement);
        }
    }
}
