using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using log4net;
using MELSAVIA.Rig.Network.Camera;

namespace MELSAVIA.Rig.Network.Port
{
    /// <summary>
    /// A local UDP port on which a camera streams MJPEG over RTP. A listener thread takes the
    /// packets, puts them together into frames (from one marker packet to the next) and hands
    /// every complete picture to ImageReceived. A broken frame is dropped and the port waits for
    /// the next marker packet.
    /// </summary>
    public class RtpPort
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RtpPort));

        private readonly UdpClient udpClient;
        private Thread listenerThread;
        private volatile bool stopFlag;

        /// <summary>
        /// Raised on the listener thread for every complete picture.
        /// </summary>
        public event EventHandler<ImageReceivedEventArgs> ImageReceived;

        /// <summary>
        /// Pictures received since the port was opened.
        /// </summary>
        public int FramesReceived { get; private set; }

        /// <summary>
        /// The local end point the port listens on (port 0 gives a free port).
        /// </summary>
        public IPEndPoint LocalEndPoint { get { return (IPEndPoint)udpClient.Client.LocalEndPoint; } }

        public RtpPort(IPAddress localIP, int localPort)
        {
            udpClient = new UdpClient(new IPEndPoint(localIP, localPort));
            // Receive wakes up now and then, so Stop ends the thread even without packets.
            udpClient.Client.ReceiveTimeout = 200;
        }

        public void Start()
        {
            stopFlag = false;
            listenerThread = new Thread(Listener);
            listenerThread.IsBackground = true;
            listenerThread.Name = "RtpPort_" + LocalEndPoint.Port;
            listenerThread.Start();
        }

        /// <summary>
        /// Ends the listener thread and closes the port.
        /// </summary>
        public void Stop()
        {
            stopFlag = true;
            if (listenerThread != null)
                listenerThread.Join(1000);
            udpClient.Close();
        }

        private void Listener()
        {
            var jpegFrame = new JpegFrame();
            bool firstMarked = false;
            while (!stopFlag)
            {
                byte[] bytes;
                try
                {
                    IPEndPoint remote = null;
                    bytes = udpClient.Receive(ref remote);
                }
                catch (SocketException)
                {
                    continue; // timeout, or the port was closed by Stop
                }
                catch (ObjectDisposedException)
                {
                    break;
                }

                try
                {
                    // An RTP header with a JPEG header and at least one byte of data.
                    if (bytes.Length <= 20)
                        continue;
                    var packet = new RtpPacket(bytes);
                    // Frames start after a marker packet, so a stream joined in the middle of a
                    // picture skips to the next one.
                    if (!firstMarked)
                    {
                        if (packet.Mark)
                        {
                            jpegFrame.Clear();
                            firstMarked = true;
                        }
                        continue;
                    }
                    RtpFrame.STATE state = jpegFrame.AddPacket(packet);
                    if (state == RtpFrame.STATE.Error)
                    {
                        jpegFrame.Clear();
                        firstMarked = packet.Mark;
                        continue;
                    }
                    if (state == RtpFrame.STATE.Complete)
                    {
                        Image image = jpegFrame.ToImage();
                        jpegFrame.Clear();
                        FramesReceived++;
                        var handler = ImageReceived;
                        if (handler != null)
                            handler(this, new ImageReceivedEventArgs(image));
                        else
                            image.Dispose();
                    }
                }
                catch (Exception e)
                {
                    log.ErrorFormat("Exception in the RTP port listener: {0}", e.Message);
                    jpegFrame.Clear();
                    firstMarked = false;
                }
            }
        }
    }

    /// <summary>
    /// A picture received on an RTP port; the receiver owns (and disposes) it.
    /// </summary>
    public class ImageReceivedEventArgs : EventArgs
    {
        public readonly Image Image;

        public ImageReceivedEventArgs(Image image)
        {
            Image = image;
        }
    }
}
