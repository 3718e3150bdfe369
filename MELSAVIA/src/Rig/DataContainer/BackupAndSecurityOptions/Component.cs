/*
 * Exposes the backup and security settings as a rig component and, in Initialize, copies its
 * minimum password length and password expiration period in days into the static CurrentUser
 * settings. Both properties and Initialize read the ComponentCfg given to the constructor, and the
 * parameterless constructor leaves that field null.
 */
using Common;
using log4net;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Users;

namespace MELSAVIA.Rig.DataContainer.BackupAndSecurityOptions
{
	public class Component : ComponentBase
	{
        readonly ComponentCfg myCfg;

        static readonly ILog log = LogManager.GetLogger(typeof(Component));
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(SysDef.AllProperties));
        }
        public int MinPasswdLength
        {
            get { return myCfg.MinPasswdLength; }
        }
        public int PasswdExpirationPeriodDays
        {
            get { return myCfg.PasswdExpirationPeriodDays; }
        }

        public Component()
		{
		}

        public Component(IComponentCfg cfg) : base(cfg)
        {
            // A config of any other type leaves myCfg null through the as cast.
            myCfg = cfg as ComponentCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
            CurrentUser.MinPasswdLength = myCfg.MinPasswdLength;
            CurrentUser.PasswdExpirationPeriodDays = myCfg.PasswdExpirationPeriodDays;
        }
    }
}
