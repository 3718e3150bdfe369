/*
 * Runs the image-grab test. It queues one grab operation for each still camera among the sensor
 * path's register readers in a single state, and opens a camera valve around the grab. It then
 * polls the state machine until no device reports the camera busy, reporting progress to the UI
 * bridge. The result is a one-element list holding Done, Error or UiCmdStop.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO; // for files and directories
using System.Linq;
using Config.Entities;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.Operations;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.GrabImage
{
    public class GrabImageSeq : SequenceBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(GrabImageSeq));

        /// <summary>
        /// Accepts any test and device set, with an empty message.
        /// </summary>
        public static bool CheckDeviceCaps(Test test, OutputPath devices, out string message) {
            message = string.Empty;
            return true;
        }

        public IList<Event> Execute(Test test, GrabImageCfg cfg) {
            IList<Event> results = new List<Event>();
            Event retVal = Event.Done;
            IControlBoard ControlBoard = StateMachine.ControlBoardMain;
            checkUiOp = new CheckUIOp(true);

            Bridge.OnActivity(this, test.Method);

            State grabImages = State.Create(String.Format("{0}({1}) : Grabbing images",
                test.Method, test.Name)).AddOperation(checkUiOp);

            IValve valve = null;
            bool valveOpened = false;
            // Cameras are asked for a valve until one returns a non-null valve, and only that
            // valve is opened, once.
            for (int i = 0; i < ProcessData.sensPath.RegisterReaders.Length; i++) {
                IRegReaderStillCamera srr = ProcessData.sensPath.RegisterReaders[i] as IRegReaderStillCamera;
                if (srr == null) continue;
                if (!valveOpened) valve = srr.GetValve();

                if ((valve != null) && (!valveOpened)) {
                    OpenValveGrabImage(ControlBoard, null, valve, results,
                        string.Format("{0}({1}) : Grabbing images - valve open",
                            test.Method, test.Name));
                    valveOpened = true;
                }

                // A name without an extension gets ".bmp": "front" becomes "front.bmp", while
                // "front.png" is kept.
                string imgFileName = Path.HasExtension(cfg.ImageFileName) ? cfg.ImageFileName : cfg.ImageFileName + ".bmp";
                log.DebugFormat("GrabImage file name: {0} ", imgFileName);

                // Each camera saves under its batch number and its 1-based index in
                // RegisterReaders, counting non-camera readers too. For example, batch 12 and
                // index 2 give C:\Melsavia\Images\12\3.
                String dir = Path.Combine("C:\\Melsavia\\Images\\", ProcessData.BatchRslts.Batch.BatchNr.ToString(),(i+1).ToString());
                Directory.CreateDirectory(dir);
                grabImages.AddOperation(srr.GrabImageOp(Path.Combine(dir, imgFileName),
                                                        cfg.BlackAndWhite, cfg.LowResolution, cfg.ImageRotation));
            }
            grabImages.EnterState();
            // Polls again while any device reports CameraBusy. An Error or a UI stop ends the loop
            // at once, and the valve is still closed afterwards.
            do {
                results = StateMachine.WaitRunDevsRunOps(false);
                Bridge.OnTestProgress(this, new TestProgressEventArgs(test, 1, Common.Progress.vGrabbingImage));

                if (results.Contains(Event.Error)) {
                    retVal = Event.Error;
                    break;
                }
                if (TestAndLogUiCmdStop(test, results)) {
                    retVal = Event.UiCmdStop;
                    break;
                }
            } while (results.Contains(Event.CameraBusy));

            // close valve
            if (valve != null)
                 CloseValveGrabImage(ControlBoard, null, valve, results, 
                    string.Format("{0}({1}) : Grabbing images - valve close", test.Method, test.Name));

            Bridge.OnTestProgress(this, new TestProgressEventArgs(test, 1, Common.Progress.vGrabbingImageDone));

            // Only the summary event is returned, not the events gathered during the run.
            return new List<Event>() { retVal };
        }
    }
}
