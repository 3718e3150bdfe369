/*
 * Builds a RegValve from its configuration and attaches it to the UniCB component named as its
 * parent, throwing if that parent is missing. Initialize derives the ADC channel, creates an empty
 * position dictionary and subscribes to UI setpoint steps for this valve's name. RunDeviceBefore
 * reads the valve's analog input on each call and publishes the reading through Handlers.
 */
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.UiBridge;
using log4net;
using System;
using System.Collections.Generic;

namespace MELSAVIA.Rig.Uni.RegValve {

  public partial class RegValve {
    public RegValve() { }

    public RegValve(IComponentCfg cfg, IList<IComponent> components) : base(cfg) {
      regValveCfg = cfg as RegValveCfg;
      UniCB = MelsaviaComponents.FindComponent(cfg.ParentName, components) as UniCB;

      if (UniCB == null) {
        throw new Exception($"Cannot find {cfg.ParentName} (a parent of {Name})");
      }
    }

    public override void Initialize() {
      // Idx1 is 1-based and ADC channels are 0-based, so valve 1 reads channel 0.
      adcChannel = regValveCfg.Idx1 - 1;

      dict = new Dictionary<double, double>();

      // SetpointChanged handler
      Bridge.SetpointChangeHandler += new EventHandler<SetpointChangeArgs>(
        (s, a) => {
          if (a.Name == Name) {
            if (a.Increase) { IncreaseSetpoint(); } else { DecreaseSetpoint(); }
          }
        });

      log.FatalFormat("{0} initialized: {1}", Name, this); // FATAL level to always see in log file
    }

    public void RunDeviceBefore() {
      short val = UniCB.AnalogInput(adcChannel);
      Handlers.OnAdcChanged(this, new CmdResponseArgs(CfgChangeCmd.GetAdc, Idx1, val));
    }

    public void RunDeviceAfter() { }

    public void StopDevice() { }
    public void StopDevice2() { }
  }
}
