/*
 * Runs the live-stream test. It starts one live-stream operation per distinct still camera found
 * among the sensor path's register readers, optionally drawing an overlay rectangle taken from the
 * test parameters. All of these run in a single state that also shows a message box and watches
 * for UI commands. The state machine is then polled until an OK, error or stop event arrives.
 * Finally the overlay is removed from every still camera and the outcome is returned as a
 * one-element event list.
 */
using System.Collections.Generic;
using System.Drawing;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.LiveStream
{
    public class LiveStreamSeq : SequenceBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(LiveStreamSeq));

        public static bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            message = string.Empty;
            return true;
        }
        public IList<Event> Execute(Config.Entities.Test test, LiveStreamCfg cfg)
        {
            IList<Event> retVal = new List<Event>();
            Event retEvent = Event.Done;

            checkUiOp = new Operations.CheckUIOp(true);

            IList<Rig.GenericDevices.ICamera> cameras = new List<Rig.GenericDevices.ICamera>();
            IList<IOperation> liveStreamOps = new List<IOperation>();
            // A camera shared by several readers is added once, so it gets one overlay setup and
            // one live-stream operation.
            foreach (var rr in ProcessData.sensPath.RegisterReaders)
            {
                if (rr is Rig.GenericDevices.IRegReaderStillCamera)
                {
                    var cmr = (rr as Rig.GenericDevices.IRegReaderStillCamera).Camera;
                    if (!cameras.Contains(cmr))
                    {
                        if ((cfg.TestParams != null) && cfg.TestParams.ShowOverlayRect)
                        {
                            cmr.ShowOverlayRect = true;
                            // With the default parameters this is a 380 by 380 rectangle whose
                            // top-left corner is at (130, 50).
                            cmr.OverlayRect = new Rectangle(cfg.TestParams.OverlayLeft, cfg.TestParams.OverlayTop, cfg.TestParams.OverlayWidth, cfg.TestParams.OverlayHeight);
                            cmr.OverlayThickness = cfg.TestParams.OverlayThickness;
                        }
                        cameras.Add(cmr);
                        liveStreamOps.Add(cmr.LiveStreamOp(cfg.HiResolution));
                    }
                }
            }

            UiBridge.Bridge.OnActivity(this, test.Method);
            State.Create(string.Format("{0}({1}) : Live stream", test.Method, test.Name))
                .AddOperation(checkUiOp)
                .AddOperation(new Operations.MessageBoxOp(Resources.Strings.Camera))
                .AddOperations(liveStreamOps)
                .EnterState();

            // Only OK ends the loop normally, leaving retEvent as Done. Error takes priority over
            // a UI stop when both arrive in the same batch.
            do
            {
                retVal = StateMachine.WaitRunDevsRunOps(false);
                UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, 1, Common.Progress.Busy));
                if (retVal.Contains(Event.Error))
                {
                    retEvent = Event.Error;
                    break;
                }
                else if (TestAndLogUiCmdStop(test, retVal))
                {
                    retEvent = Event.UiCmdStop;
                    break;
                }
            } while (!retVal.Contains(Event.OK));

            // Runs on every exit from the loop and clears the overlay flag on each still camera,
            // including ones where it was never set.
            foreach (var rr in ProcessData.sensPath.RegisterReaders)
            {
                if (rr is Rig.GenericDevices.IRegReaderStillCamera)
                {
                    (rr as Rig.GenericDevices.IRegReaderStillCamera).Camera.ShowOverlayRect = false;
                }
            }

            UiBridge.Bridge.OnTestProgress(this, new UiBridge.TestProgressEventArgs(test, 1, Common.Progress.Complete));

            return new List<Event> { retEvent };
        }
    }
}
