/*
 * Drives one networked camera. Initialize finds it by broadcasting UDP requests on the parent
 * adapter, then starts two local UDP listeners and queues a Telnet login followed by a checksum
 * command. One listener rebuilds JPEG frames from RTP packets for the UI; the other parses
 * bracketed measurement records into the ROI results table. The first Telnet response lets
 * RunDeviceBefore start an SCP worker thread, which then serves the single pending download or
 * upload request posted by DownloadFile or UploadFile. Measurements are started, kept alive and
 * stopped through the camera's own IOperation members over Telnet. StopDevice raises the stop
 * flags, and StopDevice2 must follow it to wait briefly for the threads and close the sockets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Common;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Network.Telnet;
using ExecutionState = MELSAVIA.Rig.Network.Telnet.TelnetState;
using log4net;
using Renci.SshNet;

namespace MELSAVIA.Rig.Network.Camera.CLP1611
{
    /// <summary>
    /// Also the measurement operation returned by MeasurementOp, so Start, Run and Stop below act
    /// on this camera's Telnet session.
    /// </summary>
    public class Camera : ComponentBase, ICamera, IOperation
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Camera));
        /// <summary>
        /// Used both for the Telnet login and for the SCP and SSH connections.
        /// </summary>
        private const string ClpPassword = "<camera-password>";

        public override string ToString()
        {
            // Removing the prefix leaves the namespace tail, here "Network.Camera.CLP1611". In
            // simulated mode every detected value is shown as "simulated", whether or not it was
            // set.
            return string.Format("{0}: Name={1}, Addr={2}, IP={3}, s/n={4}, SD={5}", GetType().Namespace.Substring("MELSAVIA.Rig.".Length),
                CameraCfg.Name, CameraCfg.HardwareAddress,
                CameraCfg.DebugLevel == DebugMode.Simulated ? "simulated" : (ipAddress == null ? "not detected" : ipAddress.ToString()),
                CameraCfg.DebugLevel == DebugMode.Simulated ? "simulated" : (string.IsNullOrEmpty(cpuSerialNr) ? "not detected" : cpuSerialNr),
                CameraCfg.DebugLevel == DebugMode.Simulated ? "simulated" : (string.IsNullOrEmpty(sdCardVer) ? "not detected" : sdCardVer));
        }

        public readonly CameraCfg CameraCfg;
        public readonly INetworkAdapter NetAdapter;
        /// <summary>
        /// Filled by DetectCamera from the sender of the info reply. It stays null until a camera
        /// answers and is reset to null when detection fails.
        /// </summary>
        private IPAddress ipAddress;
        public IPAddress IPAddress { get { return ipAddress; } }

        private string cpuHardware;
        private string cpuRevision;
        private string cpuSerialNr;
        /// <summary>
        /// Last token of the info reply, or empty when the reply had no Image pair. Its first
        /// character picks the login user and the local binary folder.
        /// </summary>
        private string sdCardVer;

        public string CpuHardware { get { return cpuHardware; } }
        public string CpuRevision { get { return cpuRevision; } }
        public string CpuSerialNr { get { return cpuSerialNr; } }
        public string SDCardVer { get { return sdCardVer; } }

        /// <summary>
        /// True only while the SCP worker's request loop runs; StopDevice also clears it.
        /// </summary>
        private bool running;
        public bool Running { get { return running; } }

        /// <summary>
        /// Written from outside and read by RtpListener for each completed frame. A thickness of 0
        /// or less turns the overlay off even when this flag is true.
        /// </summary>
        private bool showOverlayRect;
        public bool ShowOverlayRect { set { showOverlayRect = value; } }

        private Rectangle overlayRect;
        public Rectangle OverlayRect { set { overlayRect = value; } }

        private int overlayThickness;
        public int OverlayThickness {set { overlayThickness = value; } }

        private int cameraIdx;
        public int CameraIdx { get { return cameraIdx; } }
        /// <summary>
        /// Shared by all cameras. Each Initialize call takes the next index, so a camera
        /// initialized twice gets a new index and new UDP ports.
        /// </summary>
        private static int nextCameraIdx = 0;
        private static int GetCameraIdx()
        {
            return nextCameraIdx++;
        }

        /// <summary>
        /// Chosen in Initialize from the SD card version; stays empty when detection fails.
        /// </summary>
        private string ClpUserName = string.Empty;

        private const string TelnetPrompt = "$ ";
        private const bool TelnetSkipFirstLine = true;
        public TelnetClient Telnet;
        private TerminalDlg terminalDlg;

        /// <summary>
        /// Set to the first response delivered by the Telnet prompt event. RunDeviceBefore only
        /// tests it for null, and the flag below makes the worker start happen once.
        /// </summary>
        private string sha1sumResponse;
        private bool sha1sumResponseProcessed;

        private Thread scpThread;
        private PasswordConnectionInfo connectionInfo;
        /// <summary>
        /// Connection state as last checked by ScpWorker; DownloadFile and UploadFile refuse
        /// requests while it is false.
        /// </summary>
        private bool scpConnected;

        /// <summary>
        /// Leaves CameraCfg and NetAdapter null; only the configured constructor below sets them.
        /// </summary>
        public Camera()
        {
        }

        /// <summary>
        /// Polled by ScpWorker between requests, so the thread ends after at most one 250 ms sleep
        /// or after the transfer in progress.
        /// </summary>
        private bool stopScpThreadFlag;
        private string scpRemoteFileName;
        private string scpLocalFileName;
        /// <summary>
        /// One-slot request mailbox between the callers of DownloadFile/UploadFile and the SCP
        /// thread; None means the slot is free.
        /// </summary>
        private ScpCommand scpCommand;
        private enum ScpCommand {None, Get, Put}
        private static object fileUploadLock = new object();

        public Camera(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            CameraCfg = cfg as CameraCfg;
            // The adapter is looked up by the configuration's parent name among the components
            // already created. Without it the camera has no address to broadcast from or listen
            // on, so construction fails.
            NetAdapter = MelsaviaComponents.FindComponent(cfg.ParentName, components) as INetworkAdapter;

            if(NetAdapter == null)
            {
                throw new ArgumentNullException("no network adapter");
            }
        }

        public override void Initialize()
        {
            cameraIdx = GetCameraIdx();
            running = false;
            Telnet = null;
            terminalDlg = null;
            // A fresh ROI table for each initialization, shared by the measurement listener and
            // the ROI commands below.
            roisAndResults = new RoisAndResults();

            // Simulated cameras only report to the UI: no detection, listeners, Telnet or SCP.
            // This is why the stop and run methods skip this mode.
            if(CameraCfg.DebugLevel == DebugMode.Simulated)
            {
                UiBridge.Bridge.OnCameraInfo(cameraIdx, string.Format("{0}  s/n {1}  si simulated", Name, CameraCfg.HardwareAddress));
                return;
            }
            // Only the last two decimal digits of the configured address go into the info request;
            // for example 1205 becomes 5. The date and time are broadcast before each attempt.
            bool detected = DetectCamera(CameraCfg.HardwareAddress % 100, ref ipAddress, true, out cpuHardware, out cpuRevision, out cpuSerialNr, out sdCardVer);

            // TestWithCameras is resolved once into DebugWithCameras or DebugWithoutCameras. Every
            // other non-simulated mode treats a missing camera as an error.
            if(CameraCfg.DebugLevel == DebugMode.TestWithCameras)
            {
                CameraCfg.DebugLevel = detected ? DebugMode.DebugWithCameras : DebugMode.DebugWithoutCameras;
            }
            else if(!detected)
            {
                throw new Exception(string.Format("{0}={1}", Strings.Address,CameraCfg.HardwareAddress));
            }

            if(detected == true)
            {
                UiBridge.Bridge.OnCameraInfo(cameraIdx, string.Format("{0}  ver.{1}  {2}  s/n {3}", Name, sdCardVer, ipAddress, CameraCfg.HardwareAddress));

                // A version starting with '1' selects one login; any other version, including an
                // empty one, selects the other.
                ClpUserName = (sdCardVer.Length > 0 && sdCardVer[0] == '1') ? "melsavia" : "pi";

                // Each camera gets a block of four ports from 20000. Camera index 2 uses 20008 for
                // RTP, 20009 for RTCP and 20010 for measurements, each bound on the adapter's own
                // address.
                rtpUdpLocalPort = UdpPortBase + (4 * cameraIdx) + 0;
                rtcpUdpLocalPort = UdpPortBase + (4 * cameraIdx) + 1;
                msrmntUdpLocalPort = UdpPortBase + (4 * cameraIdx) + 2;
                // Both listener threads run from here until StopDevice sets their flags; a bind
                // failure here propagates out of Initialize.
                StartRtpListener(NetAdapter.IPAddress, rtpUdpLocalPort);
                StartMsrmntListener(NetAdapter.IPAddress, msrmntUdpLocalPort);

                // Reused by ScpWorker for both the SCP client and the SSH client.
                connectionInfo = new PasswordConnectionInfo(IPAddress.ToString(), ClpUserName, ClpPassword);

                Telnet = new TelnetClient(this, CameraCfg.Name, ClpUserName, ClpPassword, TelnetPrompt, TelnetSkipFirstLine, CameraCfg.DisplayTerminal);
                Telnet.promptReceivedHandler += new TelnetClient.PromptReceivedEventHandler((sndr,a) => { OnPromptReceived(sndr,a); });
                if(CameraCfg.DisplayTerminal)
                {
                    terminalDlg = new TerminalDlg(CameraCfg.Name,Telnet);
                    terminalDlg.Show();
                }

                // The client's queue runs these in order: connect, discard earlier output, then
                // the checksum command, so the response OnPromptReceived keeps comes after the
                // login.
                Telnet.Enqueue(new Command(CmdAction.CONNECT, ipAddress.ToString(), 10, 30));
                Telnet.Enqueue(new Command(CmdAction.CLEAR_RESPONSE));
                Telnet.Enqueue(new Command(CmdAction.SEND_COMMAND, "sha1sum clp/*"));  // to compute clp executables hash
                                                                                       // the result is in the 'sha1sumResponse' member

                log.FatalFormat("'{0}' detected: Id={1} addr={2} IP={3} SD={4}", Name, CameraIdx, CameraCfg.HardwareAddress, ipAddress, sdCardVer);
            }
            else
            {
                UiBridge.Bridge.OnCameraInfo(cameraIdx, string.Format("{0}  s/n {1}  was not detected", Name, CameraCfg.HardwareAddress));
                log.FatalFormat("'{0}' NOT detected: Id={1} addr={2}", Name, CameraIdx, CameraCfg.HardwareAddress);
            }
        }

        /// <summary>
        /// Only signals the threads. The listener loops and the SCP loop read these flags, but they
        /// may still be blocked in Receive or in a transfer; StopDevice2 then waits and closes the
        /// sockets.
        /// </summary>
        public void StopDevice()
        {
            if((CameraCfg.DebugLevel != DebugMode.Simulated) &&
               (CameraCfg.DebugLevel != DebugMode.DebugWithoutCameras))
            {
                running = false;
                // this is somewhat better than .Abort()
                stopScpThreadFlag = true;
                // These flags belong to this camera, so only its own RTP and measurement
                // listeners stop.
                stopRtpListenerFlag = true;
                stopMsrmntListenerFlag = true;
                if(Telnet != null)
                {
                    Telnet.Dispose();
                    Telnet = null;
                }
            }
        }

        /// <summary>
        /// Each thread gets at most 50 ms. Closing the UDP clients afterwards makes a Receive that
        /// is still blocked throw, after which the listener loop finds its stop flag set. This
        /// relies on StopDevice having set the flags first.
        /// </summary>
        public void StopDevice2()
        {
            // wait for termination of 'RtpListener()'
            if((CameraCfg.DebugLevel != DebugMode.Simulated) && (CameraCfg.DebugLevel != DebugMode.DebugWithoutCameras))
            {
                if(scpThread != null)
                {
                    if(scpThread.IsAlive)
                    {
                        scpThread.Join(50);
                    }
                }

                if(rtpListenerThread != null)
                {
                    rtpListenerThread.Join(50);
                }
                if(msrmntListenerThread != null)
                {
                    msrmntListenerThread.Join(50);
                }

                // close RTP listener
                if(rtpUdpClient != null)
                {
                    rtpUdpClient.Close();
                    rtpUdpClient = null;
                }
                // close measurement listener
                if(msrmntUdpClient != null)
                {
                    msrmntUdpClient.Close();
                    msrmntUdpClient = null;
                }
            }
        }

        /// <summary>
        /// Starts the SCP worker on the first call after the Telnet response has arrived. Earlier
        /// calls do nothing, and later calls do nothing because of the processed flag.
        /// </summary>
        public void RunDeviceBefore()
        {
            if((CameraCfg.DebugLevel != DebugMode.Simulated) && (CameraCfg.DebugLevel != DebugMode.DebugWithoutCameras))
            {
                if((sha1sumResponse != null) && (sha1sumResponseProcessed == false))
                {
                    scpThread = new Thread(ScpWorker);
                    scpThread.Start();
                    sha1sumResponseProcessed = true;
                }
            }
        }

        public void RunDeviceAfter()
        {
        }

        /// <summary>
        /// Only a null field is filled, so every response after the first is ignored.
        /// </summary>
        private void OnPromptReceived(object sndr, PromptReceivedEventArgs a)
        {
            if(sha1sumResponse == null)
            {
                sha1sumResponse = a.Response;
            }
        }

        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        /// <summary>
        /// The event is static, so one event serves every camera, and each subscriber filters by
        /// configuration name. A throwing subscriber is logged; as with any multicast invoke,
        /// subscribers after it are not called for that change.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if(CfgChangeHandler == null)
            {
                return;
            }
            try
            {
                CfgChangeHandler.Invoke(sender, args);
            }
            catch(Exception  e)
            {
                log.Error("CfgChangeHandler(...) failed", e);
            }
        }
        public override void StartChangeHandler()
        {
            CfgChangeHandler += (sender, args) =>
            {
                // Only the test image settings are taken over from a changed configuration that
                // has this camera's name; other fields keep their loaded values.
                CameraCfg cfg = args.Cfg as CameraCfg;
                if(cfg != null && cfg.Name.Equals(Name))
                {
                    if(args.Command == CfgChangeCmd.CfgChange)
                    {
                        this.CameraCfg.TestImagesMode = cfg.TestImagesMode;
                        this.CameraCfg.TestImagesCount = cfg.TestImagesCount;
                    }
                }
            };
            // The Pictures tab's Live and Stop, for all cameras (-1) or this one, start and stop the
            // camera's live stream; like MeasurementOp, only with a terminal. Grab and Save image are
            // not taken: the camera has no member for them outside a run.
            UiBridge.Bridge.CameraUICmdHandler += (sender, args) =>
            {
                // Index -1 addresses all cameras. An undetected camera, which has no Telnet
                // client, ignores the command.
                if(Telnet == null || (args.CameraIdx != -1 && args.CameraIdx != cameraIdx))
                {
                    return;
                }
                if(args.CameraUICmd == UiBridge.CameraUICmd.Live)
                {
                    // Each Live builds a new low-resolution operation. Only the latest one is
                    // kept, so Stop acts on it.
                    liveStreamOp = LiveStreamOp(false);
                    liveStreamOp.Start();
                    liveStreamOp.Run();
                }
                else if(args.CameraUICmd == UiBridge.CameraUICmd.Stop && liveStreamOp != null)
                {
                    liveStreamOp.Stop();
                }
            };
        }
        private IOperation liveStreamOp;

        /// <summary>
        /// Makes up to three attempts, each broadcasting to port 1852 and waiting 500 ms for one
        /// reply. A reply is accepted when splitting it at spaces and '=' gives the pairs Address,
        /// Hardware, Revision, Serial and optionally Image; "Address=5 Hardware=H Revision=R
        /// Serial=S Image=I" yields 10 tokens. Any other reply, or a timeout, moves on to the next
        /// attempt. After three failures all outputs are null and the method returns false.
        /// </summary>
        private bool DetectCamera(int hwAddress, ref IPAddress ipAddress, bool setDateTime, out string hardware, out string revision, out string serial, out string sdCardVer)
        {
            for(int i = 1; i <= 3; ++i)
            {
                UdpClient udpClient = new UdpClient();
                try
                {
                    if(setDateTime)
                    {
                        SetDateTime(udpClient, DateTime.Now);
                    }
                    DateTime thisNow = DateTime.Now;
                    CameraInfoRequest(udpClient, hwAddress);
                    IAsyncResult result = udpClient.BeginReceive(null, null);
                    // The wait handle gives the receive a 500 ms limit; on timeout nothing is read
                    // and the attempt ends.
                    if(result.AsyncWaitHandle.WaitOne(500))
                    {
                        IPEndPoint iPEndPoint = new IPEndPoint(IPAddress.Any, 1852);
                        byte[] bytes  = udpClient.EndReceive(result, ref iPEndPoint);
                        double measuredTime = (DateTime.Now - thisNow).TotalMilliseconds;
                        // The camera's IP is taken from the sender of the reply, not from its
                        // text.
                        ipAddress = iPEndPoint.Address;
                        udpClient.Close();
                        string response = Encoding.ASCII.GetString(bytes, 0, bytes.Length);
                        string[] tokens = response.Split(new char[] { ' ', '=' });
                        if(tokens.Length == 10 &&
                           tokens[0] == "Address" &&
                           tokens[2] == "Hardware" &&
                           tokens[4] == "Revision" &&
                           tokens[6] == "Serial" &&
                           tokens[8] == "Image")
                        {
                            hardware = tokens[3];
                            revision = tokens[5];
                            serial = tokens[7];
                            sdCardVer = tokens[9];
                        }
                        else if(tokens.Length == 8 &&
                                tokens[0] == "Address" &&
                                tokens[2] == "Hardware" &&
                                tokens[4] == "Revision" &&
                                tokens[6] == "Serial")
                        {
                            hardware = tokens[3];
                            revision = tokens[5];
                            serial = tokens[7];
                            sdCardVer = string.Empty;
                        }
                        else
                        {
                            // The client was already closed above; continue goes straight to the
                            // next attempt.
                            continue;
                        }
                        string message = string.Format("Camera {0} detected in {1} ms: HWAddress={2} IPAddress={3} {4}", CameraCfg.Name, measuredTime, CameraCfg.HardwareAddress, ipAddress == null ? "not detected" : ipAddress.ToString(), response);
                        log.Debug(message);
                        Console.WriteLine(message);
                        return true;
                    }
                }
                catch(System.Exception e)
                {
                    log.ErrorFormat("Camera {0} with HWAddress={1} not detected : {2}", CameraCfg.Name, CameraCfg.HardwareAddress, e.Message);
                }
                udpClient.Close();
            }
            // Every path that returns false clears all outputs, so the field Initialize passes by
            // reference is reset too.
            ipAddress = null;
            hardware = null;
            revision = null;
            serial = null;
            sdCardVer = null;
            return false;
        }

        private void CameraInfoRequest(UdpClient udpClient, int hardwareAddress)
        {
            string strRequest = string.Format("getinfo {0}", hardwareAddress);
            Byte[] bytes = System.Text.Encoding.ASCII.GetBytes(strRequest);
            // Send request to all devices
            udpClient.Send(bytes, bytes.Length, new IPEndPoint(NetAdapter.BroadcastAddress, 1852));
        }

        private void SetDateTime(UdpClient udpClient, DateTime dateTime)
        {
            // The time is sent as two digits each for year, month, day, hour, minute and second.
            string strRequest = string.Format("setdatetime {0:yyMMddHHmmss}", dateTime);
            Byte[] bytes = System.Text.Encoding.ASCII.GetBytes(strRequest);
            // Send request to all devices
            udpClient.Send(bytes, bytes.Length, new IPEndPoint(NetAdapter.BroadcastAddress, 1852));
        }

        /// <summary>
        /// Connects once, then serves the request slot until stopped or disconnected, sleeping 250
        /// ms whenever no request is posted. The first character of sdCardVer selects the local
        /// binary folder for '1' or '2'; when one is selected, an SSH session is opened and the
        /// folder's files are listed. Any exception outside a single transfer ends the thread and
        /// marks SCP as disconnected, while a failed transfer is only logged.
        /// </summary>
        private void ScpWorker()
        {
            try
            {
                using(ScpClient scpClient = new ScpClient(connectionInfo))
                {
                    scpClient.Connect();

                    DirectoryInfo clpDirectory = null;
                    switch(sdCardVer.Length > 0 ? sdCardVer[0] : '?')
                    {
                    case '1': clpDirectory = new DirectoryInfo(Path.Combine(Application.StartupPath, "CameraBinaryFiles" ));
                              break;
                    case '2': clpDirectory = new DirectoryInfo(Path.Combine(Application.StartupPath, "CameraBinaryFiles2"));
                              break;
                    default:
                        break;
                    }

                    if(clpDirectory != null)
                    {
                        using(SshClient sshClient = new SshClient(connectionInfo))
                        {
                            sshClient.Connect();

                            FileInfo[] clpFileInfos = clpDirectory.GetFiles();
                        }
                    }

                    // From here on DownloadFile and UploadFile can post requests, because they
                    // check this flag.
                    scpConnected = scpClient.IsConnected;
                    running = true;

                    while(scpConnected && (! stopScpThreadFlag))
                    {
                        switch(scpCommand)
                        {
                            case ScpCommand.Get:
                            {
                                // The slot is freed before the transfer, so a new request can be
                                // posted while this one runs; it is served on the next pass.
                                scpCommand = ScpCommand.None;
                                try
                                {
                                    scpClient.Download(scpRemoteFileName, new FileInfo(scpLocalFileName));
                                }
                                catch(Exception ex)
                                {
                                    log.ErrorFormat("{0} download of '{1}' failed: {2}", Name, scpRemoteFileName, ex.Message);
                                }
                            }
                            break;

                            case ScpCommand.Put:
                            {
                                scpCommand = ScpCommand.None;
                                try
                                {
                                    scpClient.Upload(new FileInfo(scpLocalFileName), scpRemoteFileName);
                                }
                                catch(Exception ex)
                                {
                                    log.ErrorFormat("{0} upload of '{1}' failed: {2}", Name, scpLocalFileName, ex.Message);
                                }
                            }
                            break;
                            default:
                            {
                                Thread.Sleep(250);
                            }
                            break;
                        }
                        // A dropped connection ends the loop at this check.
                        scpConnected = scpClient.IsConnected;
                    }
                    running = false;
                    scpClient.Disconnect();
                    scpConnected = false;
                }
            }
            catch(Exception e)
            {
                log.ErrorFormat("Exception in {0} ScpWorker(): {1}", Name, e.Message);
                if ( e.InnerException != null )
                {
                    log.ErrorFormat("             Inner exception: {0}",  e.InnerException.Message);
                }
                scpConnected = false;
            }
        }

        /// <summary>
        /// Only posts the request. It returns -2 when SCP is not connected, -1 while an earlier
        /// request still waits in the slot, and 0 when posted. A 0 does not mean the copy
        /// succeeded; ScpWorker only logs failures.
        /// </summary>
        public int DownloadFile(string srcFileName, string dstFileName)
        {
            if(! scpConnected)
            {
                return(-2);
            }

            if(scpCommand != ScpCommand.None)
            {
                return(-1);
            }
            scpRemoteFileName = srcFileName;
            scpLocalFileName = dstFileName;
            scpCommand = ScpCommand.Get;
            return(0);
        }

        /// <summary>
        /// Same contract as DownloadFile, with the local file as source and the camera path as
        /// destination.
        /// </summary>
        public int UploadFile(string srcFileName, string dstFileName)
        {
            if ( ! scpConnected )
            {
                return(-2);
            }

            if ( scpCommand != ScpCommand.None )
            {
                return(-1);
            }
            scpLocalFileName = srcFileName;
            scpRemoteFileName = dstFileName;
            scpCommand = ScpCommand.Put;
            return(0);
        }

        #region rtp
        private const int UdpPortBase = 20000;
        private int rtpUdpLocalPort;
        UdpClient rtpUdpClient;
        private Thread rtpListenerThread;
        private bool stopRtpListenerFlag = false;
        /// <summary>
        /// Binds to the adapter's address and this camera's port before the thread starts, so the
        /// thread always finds a client.
        /// </summary>
        private void StartRtpListener(IPAddress localIP, int localPort)
        {
            stopRtpListenerFlag = false;
            rtpUdpClient = new UdpClient(new IPEndPoint(localIP, localPort));

            rtpListenerThread = new Thread(RtpListener);
            rtpListenerThread.Start();
        }

        /// <summary>
        /// Reassembles JPEG frames from RTP packets. Packets are ignored until the first one with
        /// the marker bit, which ends a frame, so assembly starts on a frame boundary. An assembly
        /// error drops the partial frame and waits for the next marker again. Each completed frame
        /// becomes an image, optionally overlaid with a green rectangle, and goes to the UI with
        /// this camera's index.
        /// </summary>
        private void RtpListener()
        {
            JpegFrame jpegFrame = new JpegFrame();
            bool bFirstMarked = false;

            int pw = 1;
            Pen pen = new Pen(Color.Green, pw);

            while(stopRtpListenerFlag == false)
            {
                try
                {
                    IPEndPoint remote = null;
                    byte[] bytes = rtpUdpClient.Receive(ref remote);

                    // Packets of 20 bytes or fewer are dropped without parsing.
                    if ( bytes.Length <= 20 )
                    {
                        continue;
                    }
                    RtpPacket rtpPacket = new RtpPacket(bytes);

                    if(! bFirstMarked)
                    {
                        if(rtpPacket.Mark == true)
                        {
                            jpegFrame.Clear();
                            bFirstMarked = true;
                        }
                        continue;
                    }

                    RtpFrame.STATE state = jpegFrame.AddPacket(rtpPacket);
                    if(state == RtpFrame.STATE.Error)
                    {
                        jpegFrame.Clear();
                        bFirstMarked = false;
                        continue;
                    }
                    if(state == RtpFrame.STATE.Complete)
                    {
                        Image image = jpegFrame.ToImage();
                        if ( showOverlayRect == true )
                        {
                            if(overlayThickness > 0)
                            {
                                using(Graphics g = Graphics.FromImage(image))
                                {
                                    // The pen is rebuilt only when the thickness changes; setting
                                    // 3 after 1 replaces the 1-pixel pen once.
                                    if(pw != overlayThickness)
                                    {
                                        pw = overlayThickness;
                                        pen = new Pen(Color.Green, pw);
                                    }
                                    g.DrawRectangle(pen, overlayRect);
                                }
                            }
                        }
                        // The UI receives this image object, and the frame buffer is cleared for
                        // the next frame.
                        UiBridge.Bridge.OnImage(cameraIdx, image);
                        jpegFrame.Clear();
                    }
                }
                catch(Exception e)
                {
                    // Errors here are logged and the loop goes back to its stop flag; this
                    // includes the error from a socket closed by StopDevice2.
                    string message = string.Format("Exception in MJpeg RTP listener thread: {0}", e.Message);
                    log.Error(message);
                }
            }
        }


        #endregion rtp

        #region measurement
        int rtcpUdpLocalPort;
        private int msrmntUdpLocalPort;
        UdpClient msrmntUdpClient;
        private Thread msrmntListenerThread;
        private bool stopMsrmntListenerFlag;
        /// <summary>
        /// Written by the measurement thread through SetResults and read by callers of GetResult.
        /// </summary>
        private RoisAndResults roisAndResults;

        private void StartMsrmntListener(IPAddress localIP, int localPort)
        {
            stopMsrmntListenerFlag = false;
            msrmntUdpClient = new UdpClient(new IPEndPoint(localIP, localPort));
            msrmntListenerThread = new Thread(MsrmntListener);
            msrmntListenerThread.Start();
        }

        /// <summary>
        /// Datagrams are appended to one buffer, so a record split across packets is completed by
        /// the next packet. A record is '[' frame number ';' one to four intensities ']', and
        /// intensities are stored as absolute values; "[42;100;-7]" stores frame 42 with 100 and 7
        /// in the first two slots. The slot array is reused, so slots beyond a record's count keep
        /// earlier values.
        /// </summary>
        private void MsrmntListener()
        {
            StringBuilder recvdText = new StringBuilder();
            int[] sumRoiIntensities = new int[4];

            while(!stopMsrmntListenerFlag)
            {
                try
                {
                    IPEndPoint remote = null;
                    byte[] bytes = msrmntUdpClient.Receive(ref remote);
                    recvdText.Append(Encoding.ASCII.GetString(bytes, 0, bytes.Length));
                    log.DebugFormat("MeasurementUdpListener() ... toBeProcessed = {0}", recvdText);
                    // process all complete results enclosed in '[' and ']'
                    while(true)
                    {
                        int iStart = recvdText.ToString().IndexOf('[');
                        if(iStart < 0)
                        {
                            break;
                        }
                        // iEnd is counted from the character after '[', so ']' sits at iStart + 1
                        // + iEnd.
                        int iEnd = recvdText.ToString(iStart + 1, recvdText.Length - iStart - 1).IndexOf(']');
                        if(iEnd < 0)
                        {
                            break;
                        }

                        string[] tokens = recvdText.ToString(iStart + 1, iEnd).Split(new char[] { ';' });
                        bool intensitiesCorrect = false;
                        // Records outside this count, or with an unparsable frame number, are not
                        // stored but are still removed from the buffer below.
                        if(tokens.Length >= 2 && tokens.Length <= 5 )
                        {
                            long frameNumber;
                            if(long.TryParse(tokens[0], out frameNumber))
                            {
                                for(int k = 1; k < tokens.Length; ++k)
                                {
                                    int intensity;
                                    if(int.TryParse(tokens[k], out intensity))
                                    {
                                        sumRoiIntensities[k-1] = Math.Abs(intensity);
                                    }
                                    else
                                    {
                                        // Set when an intensity fails to parse; the record is then
                                        // not stored.
                                        intensitiesCorrect = true;
                                    }
                                }

                                // don't store corrupted results
                                if(!intensitiesCorrect)
                                {
                                    roisAndResults.SetResults(frameNumber, sumRoiIntensities);
                                }
                            }
                        }
                        // Removes everything up to and including ']'. For the buffer "xx[1;5]",
                        // iStart is 2 and iEnd is 3, so 7 characters go; text before '[' is
                        // discarded with it.
                        recvdText.Remove(0, iStart + iEnd + 2);
                    }
                }
                catch(Exception e)
                {
                    string message = string.Format("Exception in the measurement listener thread: {0}", e.Message);
                    log.Error(message);
                }
            }
        }
        #endregion measurement

        /// <summary>
        /// Builds the camera-side shell pipeline that captures MJPEG at 640x480, or 1280x960 with
        /// hiRes, at 30 fps. It sends the stream as RTP to the adapter's address and this camera's
        /// RTP port, where RtpListener decodes it. The returned operation runs the command over
        /// Telnet.
        /// </summary>
        public IOperation LiveStreamOp(bool hiRes)
        {
            int width = (hiRes == true) ? 1280 : 640;
            int height = (hiRes == true) ? 960 : 480;

            // example: "raspivid -t 0 -cd MJPEG -w 640 -h 480 -fps 25 -b 5000000 -o - | gst-launch-1.0 fdsrc ! \"image/jpeg,framerate=25/1\" ! jpegparse ! rtpjpegpay ! udpsink host=192.168.1.102 port=49620"
            string command =
                string.Format("/opt/vc/bin/raspivid -t 0 -cd MJPEG -w {0} -h {1} -fps 30 -b 8000000 -o - | gst-launch-1.0 fdsrc ! \"image/jpeg,framerate=30/1\" ! jpegparse ! rtpjpegpay ! udpsink host={2} port={3}",
                    width, height, NetAdapter.IPAddress, rtpUdpLocalPort);
            return new LiveStreamOp(this, Telnet, command);
        }

        public IOperation GrabImagesOp(string[] imgFileNames, bool blackAndWhite, bool lowResolution, ImageRotation imageRotation)
        {
            // Only packages the arguments; the returned operation does the work.
            return new GrabImagesOp(this, imgFileNames, blackAndWhite, lowResolution, imageRotation);
        }

        #region measurement commands
        /// <summary>
        /// These ROI members pass straight through to the table created in Initialize, so they need
        /// Initialize to have run.
        /// </summary>
        public void ClearRoiParams()
        {
            roisAndResults.ClearRoiParams();
        }

        public int RegisterRoi(string roiParams)
        {
            return roisAndResults.RegisterRoi(roiParams);
        }

        public int GetResult(int roiHandle, out long timeMs)
        {
            return roisAndResults.GetResult(roiHandle, out timeMs);
        }

        /// <summary>
        /// Built by Start and sent by Run when Start found Telnet busy.
        /// </summary>
        private string command;
        private bool measurementCommandSent;

        /// <summary>
        /// Returns the camera itself as the operation, or null for a camera without a Telnet
        /// session.
        /// </summary>
        public IOperation MeasurementOp()
        {
            if(Telnet == null)
                return null;

            return this;
        }

        /// <summary>
        /// Builds the measurement command from every registered ROI, handles 1 to
        /// RegisteredRoisCount, and from the test image settings. It sends the command only if
        /// Telnet is idle; otherwise Run retries.
        /// </summary>
        public void Start()
        {
            StringBuilder sb = new StringBuilder();
            for(int i = 1; i <= roisAndResults.RegisteredRoisCount; ++i)
            {
                sb.Append(" ");
                sb.Append(roisAndResults.GetRoiParams(i));
            }

            // Gives the trailing argument: +count for SaveFirstImages, -count for SaveLastImages,
            // 0 otherwise. SaveLastImages with the default 3000 gives -3000, while LoadImages
            // instead adds "-l 3000" after the port.
            int testImageModifier =
                (CameraCfg.TestImagesMode == TestImagesMode.None) ? 0 :
                (CameraCfg.TestImagesMode == TestImagesMode.SaveFirstImages) ? CameraCfg.TestImagesCount :
                (CameraCfg.TestImagesMode == TestImagesMode.SaveLastImages) ? -CameraCfg.TestImagesCount :
                (CameraCfg.TestImagesMode == TestImagesMode.LoadImages) ? 0 : 0;

            command = string.Format("clp/Measurement -udp {0} {1}{2}{3} 1 7 0 0 {4}",
                NetAdapter.IPAddress, msrmntUdpLocalPort,
                CameraCfg.TestImagesMode == TestImagesMode.LoadImages ? " -l " + CameraCfg.TestImagesCount : string.Empty,
                sb, testImageModifier);
            
            measurementCommandSent = false;
            if(Telnet.State == ExecutionState.Idling)
            {
                log.WarnFormat("{0} SEND_MSRMNT_CMD: {1}", Name, command);
                Telnet.Enqueue(new Command(CmdAction.SEND_MSRMNT_CMD, command));
                measurementCommandSent = true;
            }
        }

        /// <summary>
        /// Called repeatedly. It sends the pending command as soon as Telnet becomes idle and
        /// always returns Event.None.
        /// </summary>
        public Event Run()
        {
            if(!measurementCommandSent && Telnet.State == ExecutionState.Idling)
            {
                log.WarnFormat("{0} SEND_MSRMNT_CMD: {1}", Name, command);
                Telnet.Enqueue(new Command(CmdAction.SEND_MSRMNT_CMD, command));
                measurementCommandSent = true;
            }
            return Event.None;
        }

        public void Stop()
        {
            // "Q" is sent only when the command was actually sent; otherwise Stop sends nothing.
            if(measurementCommandSent)
            {
                log.WarnFormat("{0} SEND_COMMAND: CTRL-Q", Name);
                Telnet.Enqueue(new Command(CmdAction.SEND_COMMAND, "Q"));
            }
        }

        #endregion measurement commands

    } // Camera
}
