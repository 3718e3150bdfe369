/*
 * Runs one region-of-interest detection on a networked camera as an operation that is polled
 * through Run. Start clears the progress flags, and the first Run call that finds the telnet
 * client READY builds and queues the detection command. Later calls wait for the prompt handler to
 * store the reply, parse the x, y, width and height it reports into the Roi, and ask the camera to
 * download the detected image. Run and OnPromptReceived share state through the response field.
 * The outcome flags latch, so repeated calls keep returning the same event.
 */
using System;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Network.Telnet;

namespace MELSAVIA.Rig.Network.Camera.Roi
{
    public class RoiDetectionOp : IOperation
    {
        readonly Roi roi;
        readonly RoiCfg roiCfg;
        readonly CLP1611.Camera camera;
        readonly TelnetClient telnet;
        readonly string imgFileNamePrefix;
        string command;
        bool roiDetectionCommandSent;
        bool transferringDetectedImage;
        string response;        // null means don't have it yet
        /// <summary>
        /// These latch the outcome so that later Run calls return the same event without parsing
        /// the reply again; they are reset only when a new command is built.
        /// </summary>
        bool passed, failed, previousFailed;
        IntBox roiX;
        IntBox roiY;
        IntBox roiWid;
        IntBox roiHgh;

        public override string ToString()
        {
            return String.Format("RoiDetectionOp()");
        }

        /// <param name="roi"></param>
        /// <param name="camera"></param>
        /// <param name="imgFileNamePrefix"></param>
        public RoiDetectionOp(Roi roi, CLP1611.Camera camera, string imgFileNamePrefix, IntBox roiX, IntBox roiY, IntBox roiWid, IntBox roiHgh)
        {
            this.roi = roi;
            this.roiCfg = roi.RoiCfg;
            this.camera = camera;
            this.telnet = camera.Telnet;
            this.imgFileNamePrefix = imgFileNamePrefix;
            this.roiX = roiX;
            this.roiY = roiY;
            this.roiWid = roiWid;
            this.roiHgh = roiHgh;
            this.roiDetectionCommandSent = false;
            this.transferringDetectedImage = false;

            // Every prompt this camera's telnet client reports overwrites response, whatever
            // command produced it.
            telnet.promptReceivedHandler +=
                delegate(Object sndr, PromptReceivedEventArgs a) { OnPromptReceived(sndr, a); };
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RoiDetectionOp));

        private void OnPromptReceived(Object sndr, PromptReceivedEventArgs a)
        {
            response = a.Response;
        }

        public void Start()
        {
            this.roiDetectionCommandSent = false;
            this.transferringDetectedImage = false;
        }

        public Event Run()
        {
            if (!roiDetectionCommandSent)
            {
                if (this.telnet.State == TelnetState.READY)
                {
                    // Clearing the reply here means only a prompt that arrives after this point is
                    // taken as this command's result.
                    response = null;
                    passed = false;
                    failed = false;
                    previousFailed = false;
                    var roiArgs = String.Empty;
                    var r = roi.PreviousRoi;
                    // Walks back from the nearest earlier ROI and stops after three. For a chain
                    // A, B, C, D run on D, the loop takes C, B, then A. An undetected earlier ROI
                    // returns before anything is sent, so roiDetectionCommandSent stays false and
                    // the next Run checks again.
                    for (var i = 0; r != null && i++ < 3; r = r.PreviousRoi)        // 3 is max allowed ROIs on-screen
                    {
                        if (!r.Detected)
                        {
                            previousFailed = true;
                            return Event.RoiDetectionPreviousFailed;
                        }
                        roiArgs += String.Format(" -m {0} {1} {2} {3}", r.RoiX.Val, r.RoiY.Val, r.RoiWid.Val, r.RoiHgh.Val);
                    }
                    // Example: with one earlier ROI at 10 20 30 40, LoadImages off, 5 images,
                    // SaveImages on, periods 100 and 200, and RoiParams "-t", the command is
                    // "clp/RoiDetection -m 10 20 30 40 -n 5 -s -jpg -p1 100 -p2 200 -t".
                    command = String.Format("clp/RoiDetection{0}{1}{2}{3}{4} {5}",
                        roiArgs,
                        String.Format(roiCfg.LoadImages ? " -l {0}" : " -n {0}", roiCfg.DetectionImagesCount),
                        roiCfg.SaveImages ? " -s -jpg" : "",
                        String.Format(" -p1 {0}", roiCfg.DetectionPeriod1),
                        String.Format(" -p2 {0}", roiCfg.DetectionPeriod2),
                        roiCfg.RoiParams
                        );
                    // The clear is queued ahead of the send, so the reply read later belongs to
                    // this command only.
                    telnet.Enqueue(new Command(CmdAction.CLEAR_RESPONSE));
                    telnet.Enqueue(new Command(CmdAction.SEND_COMMAND, command));
                    roiDetectionCommandSent = true;
                    log.WarnFormat("{0}/{1} command={2}", roiCfg.Name, camera.Name, command);
                }
                // CameraBusy is returned both right after sending and while the client is not
                // READY, in which case the next call tries again.
                return Event.CameraBusy;
            }
            else
            {
                if (passed)
                {
                    // Once the download has started, the method keeps reporting success without
                    // requesting the file again.
                    if (transferringDetectedImage)
                        return Event.RoiDetectionPassed;
                    // A return value of 0 is taken as the download having started; any other value
                    // leaves the flag unset, so the next Run asks again.
                    if (camera.DownloadFile("detected.jpg", imgFileNamePrefix + "detected.jpg") == 0)
                    {
                        transferringDetectedImage = true;
                        return Event.RoiDetectionPassed;
                    }
                    return Event.CameraBusy;
                }
                if (failed)
                    return Event.RoiDetectionFailed;
                if (previousFailed)
                    return Event.RoiDetectionPreviousFailed;
                if (response != null)        // have the command returned its result?
                {
                    var i = response.IndexOf('[');
                    var j = response.IndexOf(']');
                    // Success needs the exact "RESULT=0\r\n" line plus a '[' that comes before a
                    // ']'. Any other reply clears the ROI and latches failure.
                    if (!response.Contains("RESULT=0\r\n") || i < 0 || j < 0 || j < i)
                    {
                        roi.ClearRoi();
                        failed = true;
                        log.WarnFormat("{0}/{1} Detection failed: {2}", roiCfg.Name, camera.Name, response);
                        return Event.RoiDetectionFailed;
                    }
                    // For a reply containing "[12,34,100,50,87]", the split gives five items and
                    // the first four become x=12, y=34, w=100, h=50. The fifth item is only
                    // counted, never parsed.
                    var p = response.Substring(i + 1, j - i - 1).Split(',');
                    if (p.Length != 5 || !int.TryParse(p[0], out var x) || !int.TryParse(p[1], out var y) || !int.TryParse(p[2], out var w) || !int.TryParse(p[3], out var h))
                    {
                        roi.ClearRoi();
                        failed = true;
                        log.WarnFormat("{0}/{1} Cannot parse response: {2}", roiCfg.Name, camera.Name, response);
                        return Event.RoiDetectionFailed;
                    }
                    roi.SetRoi(x, y, w, h);
                    log.WarnFormat("{0}/{1} Detection PASSED: x={2} y={3} w={4} h={5}", roiCfg.Name, camera.Name, x, y, w, h);
                    passed = true;
                    // This is the same download request as the one made in the passed branch
                    // above, so a refused download is retried there on the next call.
                    if (camera.DownloadFile("detected.jpg", imgFileNamePrefix + "detected.jpg") == 0)
                    {
                        transferringDetectedImage = true;
                        return Event.RoiDetectionPassed;
                    }
                    return Event.CameraBusy;
                }
            }
            return Event.CameraBusy;
        }

        public void Stop()
        { 
        }
    }
}
