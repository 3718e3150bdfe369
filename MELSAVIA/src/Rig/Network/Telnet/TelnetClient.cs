/*
 * Runs one Telnet connection on its own worker thread, which callers drive by queuing Command
 * objects and then follow through events. The thread loops: NvtWaitLoop waits for a queued
 * command, incoming TCP data or a timeout, and WorkerThread reacts to that event according to
 * nvtState, which holds the connect, login, session, measurement, wait-for-prompt and reboot
 * steps. Incoming bytes have their Telnet negotiation answered and removed by ParseTelnet. They
 * are then echoed to the virtual terminal and gathered into a buffer until a prompt, a bracketed
 * measurement block or the reboot message is seen. cmdStartTime and cmdTimeOut are set by Dequeue,
 * WaitForLoginPrompt and the state handlers, and NvtWaitLoop compares against them to raise
 * timeouts. Commands that need a session are discarded until a CONNECT has been processed and
 * login has succeeded.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Generic;

using log4net;

namespace MELSAVIA.Rig.Network.Telnet
{
    /// simple Telnet client (RFC 854)

    public class TelnetClient
    {
        #region Constants
        // Sequences
        public const string CtrlCCommand    = "\x03";
        /// <summary>
        /// Sent by REBOOT_RECONNECT. The worker then waits for the shutdown message before it
        /// disconnects and logs in again.
        /// </summary>
        public const string RebootCommand   = "sudo shutdown -r now";
        public const string ExitCommand     = "\x04";
        public const string Q_Command       = "Q";
        
        // Sleep times
        private const int DelayAfterRebootMs = 60000;
        /// <summary>
        /// Limit on the wait for each chunk of login text. WaitForLoginPrompt restarts it for every
        /// chunk, so a slow but steady login never times out.
        /// </summary>
        private const int LoginTimeOutMs     = 40000;
        /// <summary>
        /// Pause before the next connect attempt after a socket error or a refused login. Attempts
        /// repeat until connectTimeout passes.
        /// </summary>
        private const int LoginRetryPeriodMs = 45000;
        /// <summary>
        /// Polling granularity. Socket.Poll takes microseconds, so TimeIncrementMs * 1000 is one
        /// second, and Dispose waits five increments (5000 ms) for the thread to end.
        /// </summary>
        private const int TimeIncrementMs    =  1000;

        // Defaults
        private const int DefaultTelnetPortNumber = 23;
        #endregion

        #region Log4Net
        /// <summary>
        /// Log messages are written from the worker thread as well as from caller threads.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("TelnetClient");
        #endregion

        #region Delegates
        /// <summary>
        /// These handler types receive objRef as sender, not this client.
        /// </summary>
        public delegate void VtTextChangedEventHandler    (object sender, VtTextChangedEventArgs     e);
        public delegate void PromptReceivedEventHandler   (object sender, PromptReceivedEventArgs    e);
        public delegate void NotificationEventHandler     (object sender, NotificationEventArgs      e);
        public delegate void FatalEventHandler            (object sender, FatalEventArgs             e);
        public delegate void SummaryEventHandler          (object sender, SummaryEventArgs           e);
        #endregion

        /// <summary>
        ///   Client States.
        /// </summary>
        /// internal states outside Telnet State Machine
        private TelnetState  state    = TelnetState.Inactive;
        /// <summary>
        ///   Telnet States.
        /// </summary>
        /// internal states inside Telnet State Machine
        private NvtState nvtState = NvtState.AwaitingConnect;
        
        /// <summary>
        /// Idle while the session is logged in and has nothing queued or running (and no error
        /// was reported); otherwise the client state.
        /// </summary>
        public TelnetState State
        {
            // Idle is never stored in the state field. Only this getter produces it, and only when
            // the state field holds no error.
            get
            {
                // Example: nvtState Session with an empty queue and state Busy gives Idle. The
                // same queue with state FatalError gives FatalError, so a fatal error stays
                // visible after the session is back.
                if (this.nvtState == NvtState.Session && cmdQueueCount == 0 &&
                    this.state != TelnetState.Error && this.state != TelnetState.FatalError)
                    return TelnetState.Idle;
                return this.state;
            }
        }

        /// <summary>
        ///   NVT Commands.
        /// </summary>
        private enum NvtCommand
        {
            /// <summary>
            /// -1 equals the end-of-stream result of Stream.ReadByte, so casting a failed read
            /// gives NA.
            /// </summary>
            NA   = -1,   /// Not Assigned
            SE   = 240,  /// End of subnegotiation parameters.
            NOP  = 241,  /// No operation.
            DM   = 242,  /// Data mark.  Indicates the position of a Synch event within the data stream.  This should always be accompanied by a TCP urgent notification.
            BRK  = 243,  /// Break.  Indicates that the "break" or "attention" key was hit.
            IP   = 244,  /// Suspend, interrupt or abort the process to which the NVT is connected.
            AO   = 245,  /// Abort output. Allow the current process to run to completion but do not send its output to the user.
            AYT  = 246,  /// Are you there.  Send back to NVT some visible evidence that the AYT was received.
            EC   = 247,  /// Erase character.  The receiver should delete the last preceding undeleted character from the data stream.
            EL   = 248,  /// Erase line.  Delete characters from the data stream back to but not including the previous CRLF.
            GA   = 249,  /// Go ahead.  Under certain circumstances used to tell the other end that it can transmit.
            SB   = 250,  /// Subnegotiation of the indicated option follows. Failure to receive this if expected, mean option not supported.
            WILL = 251,  /// Indicates the desire to begin performing the indicated option.
            WONT = 252,  /// Indicates the rejection of the indicated option.
            DO   = 253,  /// Indicates the request that the other party perform the indicated option.
            DONT = 254,  /// Indicates the demand that the other party stop performing the indicated option.
            /// <summary>
            /// A doubled IAC in the data stands for one literal byte 255 (see ParseTelnet).
            /// </summary>
            IAC  = 255,  /// Interpret as command.  Drops byte in NVT meaning.
        }

        /// <summary>
        ///   NVT Options.
        /// </summary>
        /// SGA - Suppress go ahead, used for linemode interface.
        private enum NvtOption
        {
            NA  = -1,    /// Not Assigned
            /// <summary>
            /// The only option the client agrees to. ParseTelnet refuses every other option.
            /// </summary>
            SGA = 3,     /// Suppress go ahead, used for linemode interface.
        }

        /// <summary>
        /// Worker-thread states. They decide whether the queue and the socket are polled and how
        /// received data is handled.
        /// </summary>
        private enum NvtState
        {
            AwaitingConnect, /// idling until a "Connect" command has been issued
            Login,           /// (re)connecting, no active connection: TCP client connect and log in, no data exchange
            Session,         /// connected after proper login, no data exchange
            Measurement,     /// collecting measurement data
            WaitResponse,    /// waiting for response
            WaitReboot,      /// waiting for reboot
            
            /// <summary>
            /// Count of the states above.
            /// </summary>
            NvtStatesCount
        };

        /// <summary>
        /// Results of NvtWaitLoop, which the worker loop dispatches on.
        /// </summary>
        private enum NvtEvent
        {
            None,            /// nothing happened
            TcpReceived,     /// data received from the telnet server
            CmdReceived,     /// command taken from the command queue
            Timeout,         /// command/TCP timeout elapsed
            ConnectionLost,  /// TCP connection broken
            Terminate        /// worker thread shall terminate
        }

        #region Fields
        /// <summary>
        /// Passed as sender to most events, so handlers see the owner object rather than the
        /// client.
        /// </summary>
        private object       objRef;
        /// <summary>
        /// Chosen once in the constructor. Every text sent or received is also written here for
        /// display.
        /// </summary>
        private readonly IVirtualTerminal vt;

        /// <summary>
        /// Set by ParseHostString from the CONNECT string. It is reused for reconnects and error
        /// texts.
        /// </summary>
        private string       hostname;
        private int          portNr = DefaultTelnetPortNumber;
        /// <summary>
        /// Null until a connect succeeds, and set back to null after a successful DisconnectTcp.
        /// The next login then builds a new TcpClient.
        /// </summary>
        private TcpClient    tcp;
        /// <summary>
        /// Signalled by DisconnectCallback. DisconnectTcp blocks on it until the asynchronous
        /// disconnect has finished.
        /// </summary>
        private AutoResetEvent disconnectDone;

        /// <summary>
        /// A null user name or password makes every Login return LoginRejected.
        /// </summary>
        private readonly string   telnetUserName;
        private readonly string   telnetPassword;
        private readonly string   defaultPrompt;
        private readonly bool     skipFirstLine;
        /// <summary>
        /// Text that ends a command response. It is reset to defaultPrompt on every login and
        /// replaced by SET_PROMPT commands.
        /// </summary>
        private          string   prompt;
        /// <summary>
        /// Last response without its trailing prompt. It is used by the regex checks and the prompt
        /// event.
        /// </summary>
        private          string   completeResponse;

        /// <summary>
        /// Item label added to logged and collected messages. CmdQueueClear empties it.
        /// </summary>
        private string labelStr = string.Empty;

        /// <summary>
        /// Also the lock object for timeDone, so progress figures and queue contents are read
        /// consistently.
        /// </summary>
        private Queue<Command> cmdQueue   = new Queue<Command>();
        private Thread         thread;
        private bool           disposed;
        /// <summary>
        /// Set by Enqueue and Terminate so the idle wait in NvtWaitLoop ends at once.
        /// </summary>
        private AutoResetEvent queueEvent;

        /// <summary>
        /// Last dequeued command. Its Duration is added to timeDone when the next command is
        /// dequeued.
        /// </summary>
        private Command currentCmd = new Command(CmdAction.VOID);
        /// <summary>
        /// Base time for cmdTimeOut. A timeout fires once now &gt;= cmdStartTime + cmdTimeOut, and
        /// TimeSpan.MaxValue means no timeout.
        /// </summary>
        private DateTime cmdStartTime;
        private TimeSpan cmdTimeOut;
        /// <summary>
        /// Absolute deadline for the whole (re)connect and login. It is checked on each Login-state
        /// timeout.
        /// </summary>
        private DateTime connectTimeout;
        /// <summary>
        /// Sum of the Durations of finished commands, reported by ProgressInfo.
        /// </summary>
        private int  timeDone = 0;

        private string notificationText;
        /// fatalErrorText is used to store an error text belonging to failed item of the aux board upgrade process
        private string fatalErrorText;
        /// auxBrdUpgMessages is used to store messages belonging to items of the aux board upgrade process
        private IList<AuxBrdUpgItemMessage> auxBrdUpgMessages = null;
        #endregion

        #region Generic Client Command Queue
        /// <summary>
        /// Drops all queued commands after an error, except that a pending TERMINATE is kept so the
        /// worker still shuts down.
        /// </summary>
        private RetVal CmdQueueClear()
        {
            lock (this.cmdQueue)
            {
                // Only the head is checked, because Terminate leaves TERMINATE as the sole entry.
                if (cmdQueue.Count > 0 && cmdQueue.Peek().Action == CmdAction.TERMINATE)
                {
                    return RetVal.Terminate;
                }
                else
                {
                    this.cmdQueue.Clear();
                    labelStr = string.Empty;
                    return RetVal.OK;
                }
            }
        }

        /// <summary>
        /// The queue is read under its lock because the worker and caller threads use it at the
        /// same time.
        /// </summary>
        private int cmdQueueCount { get { lock (this.cmdQueue) { return cmdQueue.Count; } } }

        /// <summary>
        /// Returns a VOID placeholder for an empty queue, so callers can test Action without a null
        /// check.
        /// </summary>
        private Command CmdQueuePeek()
        {
            lock (this.cmdQueue)
            {
                if (cmdQueue.Count > 0)
                {
                    return cmdQueue.Peek();
                }
                else
                {
                    return new Command(CmdAction.VOID);
                }
            }
        }

        // 'constructor'
        public TelnetClient(object objRef, string threadId, string userName, string password,
                            string defaultPrompt, bool skipFirstLine, bool useVT)
        {
            // All fields are set before the thread starts at the end, so the worker never sees
            // them uninitialised.
            this.objRef           = objRef;

            this.telnetUserName   = userName;
            this.telnetPassword   = password;
            this.defaultPrompt    = defaultPrompt;
            this.skipFirstLine    = skipFirstLine;

            this.state            = TelnetState.Inactive;
            
            // The choice is fixed for the client's lifetime. Vt exposes whichever terminal was
            // made.
            if(useVT)
              this.vt                 = new VirtualTerminal();
            else
              this.vt                 = new DummyVT();

            this.portNr           = DefaultTelnetPortNumber;

            // The event starts unsignalled, so the worker sleeps until the first Enqueue.
            this.queueEvent       = new AutoResetEvent(false);
            this.disconnectDone   = new AutoResetEvent(false);
            
            // The worker starts in AwaitingConnect and does nothing until a CONNECT command is
            // queued.
            this.thread           = new Thread(WorkerThread);
            this.thread.Name      = "Telnet_" + threadId + "_";
            this.thread.Start();
        }
        /// <summary>
        /// Only queues TERMINATE. It does not wait for the worker thread.
        /// </summary>
        ~TelnetClient()
        {
            Terminate();
        }

        /// <summary>
        /// The queue is cleared first so TERMINATE sits at the head, where NvtWaitLoop's Peek finds
        /// it even in states that do not read commands.
        /// </summary>
        public void Terminate()
        {
            lock (this.cmdQueue)
            {
                this.cmdQueue.Clear();
                this.cmdQueue.Enqueue(new Command(CmdAction.TERMINATE));
                queueEvent.Set();
            }
        }
        /// <summary>
        /// Only the first call proceeds, under lock(this). Later calls return without waiting
        /// again.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (this.disposed)
                {
                    return;
                }
                this.disposed = true;
            }

            Terminate();

            // Waits up to 5 × 1000 ms for the worker thread. If it is still running, an exception
            // is thrown after the disposed flag is already set.
            if (!this.thread.Join(TelnetClient.TimeIncrementMs * 5))
            {
                throw new Exception("Fatal error");
            }
        }
        #endregion

        #region Telnet State Machine
        /// <summary>
        /// Thread body. Each pass works out what to poll from nvtState, waits for one event and
        /// handles it. Any exception in the handling is turned into a fatal error and a return to
        /// AwaitingConnect.
        /// </summary>
        private void WorkerThread()
        {
            log.Info("-------------------- Worker thread started --------------------");

            // MaxValue disables the timeout until a dequeued command sets one.
            this.cmdStartTime = DateTime.Now;
            this.cmdTimeOut   = TimeSpan.MaxValue;

            this.nvtState     = NvtState.AwaitingConnect;
            // One buffer serves measurement blocks, command responses and the reboot message. It
            // is cleared whenever the state or the command changes.
            var rcvMsmntData  = new StringBuilder();

            Command cmd       = new Command(CmdAction.VOID);
            string  ds        = null;
            
            while (true)
            {
                // In Login, WaitResponse and WaitReboot the queue is not read, so new commands
                // wait until the prompt, reboot or login step ends. TERMINATE is still seen
                // through the Peek in NvtWaitLoop.
                bool pollCmd  = (this.nvtState == NvtState.AwaitingConnect ||   /// polling is mandatory if reconnecting and logging-in
                                 this.nvtState == NvtState.Session         ||   /// polling is optional in any other case
                                 this.nvtState == NvtState.Measurement);
                
                // The socket is read in every state that has a connection. Login reads it inside
                // Login through its own NvtWaitLoop calls.
                bool pollTcp  = (this.nvtState != NvtState.AwaitingConnect &     /// polling is mandatory in any case except
                                 this.nvtState != NvtState.Login         );      /// when reconnecting and logging-in

                // cmd keeps the last dequeued command across passes. The WaitResponse handling
                // relies on this to find the regexes of the command being answered.
                NvtEvent stat = NvtWaitLoop(pollCmd, pollTcp, ref cmd, ref ds);

                try
                {
                    // Closes the connection before the loop ends, so the thread exits without an
                    // open socket.
                    if (stat == NvtEvent.Terminate)
                    { 
                        DisconnectTcp();
                        break;
                    }
                
                    // NOTIFICATION, LABEL, SET_PROMPT and CLEAR_RESPONSE are handled in every
                    // state that reads the queue. CONNECT is handled only in AwaitingConnect, and
                    // the rest only in Session or Measurement. Any other combination is dequeued
                    // and dropped.
                    if (stat == NvtEvent.CmdReceived)
                    {
                        if (cmd.Action == CmdAction.NOTIFICATION)
                        {
                            OnNotification(cmd.Str);
                        }
                        else if (cmd.Action == CmdAction.LABEL)
                        {
                            labelStr = cmd.Str;
                            log.Info("Starting to process Aux.Board Upgrade Item Nr." + labelStr);
                        }
                        else if (cmd.Action == CmdAction.SET_PROMPT)
                        {
                            this.prompt = cmd.Str;
                        }
                        else if (cmd.Action == CmdAction.CLEAR_RESPONSE)
                        {
                            rcvMsmntData.Clear();
                        }
                        else if (cmd.Action == CmdAction.CONNECT && this.nvtState == NvtState.AwaitingConnect)
                        {
                            // Example: CONNECT "dut:2323" with Timeout 30 is dequeued at time T,
                            // so cmdStartTime is T and cmdTimeOut is 30 s, giving a deadline of
                            // T+30 s. Setting cmdTimeOut to zero makes the next wait return
                            // Timeout at once, which starts the first connect attempt.
                            ParseHostString(cmd.Str);
                            this.connectTimeout = this.cmdStartTime + this.cmdTimeOut;
                            this.cmdTimeOut     = TimeSpan.Zero;
                            this.nvtState       = NvtState.Login;
                        }
                        else if (this.nvtState == NvtState.Session ||
                                 this.nvtState == NvtState.Measurement)
                        {
                            switch (cmd.Action)
                            {
                            case CmdAction.SEND_STRING:
                                // The line is echoed to the terminal locally before it is sent.
                                this.vt.WriteVt(cmd.Str + Environment.NewLine);
                                WriteLineTcp(cmd.Str);
                                OnVtTextChanged();
                                break;

                            // Measurement has no end condition of its own. The worker stays there,
                            // still taking commands, until a command moves it on.
                            case CmdAction.SEND_MSRMNT_CMD:
                                this.vt.WriteVt(cmd.Str + Environment.NewLine);
                                WriteLineTcp(cmd.Str);
                                

                                OnVtTextChanged();
                                rcvMsmntData.Clear();
                                this.nvtState = NvtState.Measurement;
                                break;

                            // Moves to WaitResponse, where the queue is not read until the prompt
                            // arrives or this command's Timeout elapses.
                            case CmdAction.SEND_COMMAND:
                                this.vt.WriteVt(cmd.Str + Environment.NewLine);
                                WriteLineTcp(cmd.Str);
                                OnVtTextChanged();
                                rcvMsmntData.Clear();
                                this.nvtState = NvtState.WaitResponse;
                                break;

                            // If the socket cannot be closed, the session stays usable rather than
                            // losing track of the connection.
                            case CmdAction.DISCONNECT:
                                if (DisconnectTcp() == RetVal.OK)
                                {
                                    this.cmdTimeOut = TimeSpan.MaxValue;
                                    this.nvtState   = NvtState.AwaitingConnect;
                                }
                                else
                                {
                                    this.cmdTimeOut = TimeSpan.MaxValue;
                                    this.nvtState   = NvtState.Session;
                                }
                                break;

                            // connectTimeout is taken from the reboot command's own Timeout and
                            // limits the whole reconnect. The 60 s delay covers the wait for the
                            // shutdown message.
                            case CmdAction.REBOOT_RECONNECT:
                                this.vt.WriteVt(RebootCommand + Environment.NewLine);
                                WriteLineTcp(RebootCommand);

                                OnVtTextChanged();
                                this.connectTimeout = this.cmdStartTime + this.cmdTimeOut;
                                this.cmdTimeOut     = TimeSpan.FromMilliseconds(DelayAfterRebootMs);
                                rcvMsmntData.Clear();
                                this.nvtState       = NvtState.WaitReboot;
                                break;

                            // Disconnects and goes straight to Login. The zero timeout triggers
                            // the first connect attempt on the next pass.
                            case CmdAction.EXIT_RECONNECT:
                                if (DisconnectTcp() == RetVal.OK)
                                {
                                    this.connectTimeout = this.cmdStartTime + this.cmdTimeOut;
                                    this.cmdTimeOut     = TimeSpan.Zero;
                                    this.nvtState       = NvtState.Login;
                                }
                                else
                                {
                                    this.cmdTimeOut     = TimeSpan.MaxValue;
                                    this.nvtState       = NvtState.Session;
                                }
                                break;

                            default:
                                break;
                            }
                        }
                    }

                    else if (stat == NvtEvent.TcpReceived)
                    {
                        // Received data is handled according to nvtState. In states without a case
                        // the data is not shown.
                        switch (this.nvtState)
                        {
                        case NvtState.Session:
                            if (ds.Length > 0)
                            {
                                this.vt.WriteVt(ds);
                                OnVtTextChanged();
                            }
                            break;

                        // Text is appended before parsing, so a block split across several reads
                        // is completed by a later read.
                        case NvtState.Measurement:
                            if (ds.Length > 0)
                            {
                                this.vt.WriteVt(ds);
                                rcvMsmntData.Append(ds);
                                OnVtTextChanged();
                            }
                            {
                                // Every complete bracketed block in the buffer is taken on each
                                // TCP read.
                                int          startPos = rcvMsmntData.ToString().IndexOf('[');
                                while(startPos >= 0)
                                {
                                  int        restLen  = rcvMsmntData.Length - startPos - 1;
                                  // Example: buffer "ab[12.5]x[3" gives startPos 2 and restLen
                                  // 11-2-1 = 8. The search in "12.5]x[3" finds endPos 4, so "12.5"
                                  // is reported.
                                  int          endPos = rcvMsmntData.ToString(startPos + 1, restLen).IndexOf(']');
                                  if (endPos >= 0)
                                  {
                                      OnMeasurementDataReceived(
                                          this, new MeasuredDataEventArgs(
                                              rcvMsmntData.ToString(startPos + 1, endPos)));
                                      // Removes the text before the block and the block with its
                                      // brackets: startPos + endPos + 2 = 8 characters,
                                      // "ab[12.5]". "x[3" stays for the next read.
                                      rcvMsmntData.Remove(0, startPos + endPos + 2);
                                      startPos = rcvMsmntData.ToString().IndexOf('[');
                                  }
                                  else
                                  {
                                      // An unfinished block is kept in the buffer until its ']'
                                      // arrives.
                                      startPos = -1;
                                  }
                                }
                            }
                            break;

                        case NvtState.WaitResponse:
                            if (ds.Length > 0)
                            {
                                this.vt.WriteVt(ds);
                                rcvMsmntData.Append(ds);
                                OnVtTextChanged();
                            }

                            // Example: buffer "ls\r\nfile\r\n$ " with prompt "$ " gives
                            // completeResponse "ls\r\nfile\r\n".
                            if (rcvMsmntData.ToString().EndsWith(prompt))
                            {
                                this.completeResponse = rcvMsmntData.ToString(0, rcvMsmntData.Length - prompt.Length);
                                rcvMsmntData.Clear();
                                // Back in Session, no timeout is active and the queue is read
                                // again.
                                this.cmdStartTime = DateTime.Now;
                                this.cmdTimeOut   = TimeSpan.MaxValue;
                                this.nvtState     = NvtState.Session;

                                // The prompt event fires before any regex check, so handlers see
                                // every response, including one that is then treated as fatal.
                                OnPromptReceived(completeResponse);

                                // The fatal check runs first. On a match the worker disconnects,
                                // the queue is cleared through OnFatalError, and continue skips
                                // the error, warning and success checks.
                                if (cmd.FatalRegex != null)
                                {
                                    Match m = cmd.FatalRegex.Match(completeResponse);

                                    if (m.Success)
                                    {
                                        this.cmdTimeOut   = TimeSpan.MaxValue;
                                        DisconnectTcp();
                                        this.nvtState     = NvtState.AwaitingConnect;
                                        OnFatalError(GetRegexSubstring(m));
                                        continue;
                                    }
                                }

                                // The remaining checks are independent, so one response can add an
                                // error, a warning and a success message together.
                                if (cmd.ErrorRegex != null)
                                {
                                    Match m = cmd.ErrorRegex.Match(completeResponse);

                                    if (m.Success)
                                    {
                                        OnAddMessage(Category.Error, GetRegexSubstring(m));
                                    }
                                }

                                if (cmd.WarningRegex != null)
                                {
                                    Match m = cmd.WarningRegex.Match(completeResponse);

                                    if (m.Success)
                                    {
                                        OnAddMessage(Category.Warning, GetRegexSubstring(m));
                                    }
                                }

                                if (cmd.SuccessRegex != null)
                                {
                                    Match m = cmd.SuccessRegex.Match(completeResponse);

                                    if (m.Success)
                                    {
                                        OnAddMessage(Category.Success, GetRegexSubstring(m));
                                    }
                                }
                            }
                            break;

                        case NvtState.WaitReboot:
                            if (ds.Length > 0)
                            {
                                this.vt.WriteVt(ds);
                                rcvMsmntData.Append(ds);
                                OnVtTextChanged();
                            }
                            // The connection is closed only after the server's text ends with this
                            // shutdown message.
                            if (rcvMsmntData.ToString().EndsWith("Sending SIGTERM to all processes.\r\n"))
                            {
                                rcvMsmntData.Clear();
                                if (DisconnectTcp() == RetVal.OK)
                                {
                                    // Login's first attempt comes 60 s after the current
                                    // cmdStartTime, which is set when the reboot command is
                                    // dequeued or on a later timeout. The deadline set when the
                                    // reboot was sent still applies.
                                    this.cmdTimeOut = TimeSpan.FromMilliseconds(DelayAfterRebootMs);
                                    this.nvtState   = NvtState.Login;
                                }
                                else
                                {
                                    this.cmdTimeOut    = TimeSpan.MaxValue;
                                    this.nvtState      = NvtState.Session;
                                }
                            }
                            break;

                        default:
                            break;
                        }
                    }

                    else if (stat == NvtEvent.ConnectionLost)
                    {
                        // Raised when the socket polls readable with no data or throws. The client
                        // reports it and waits for a new CONNECT.
                        DisconnectTcp();
                        OnFatalError("Lost connection to telnet server " + this.hostname + ":" + this.portNr);
                        this.cmdTimeOut = TimeSpan.MaxValue;
                        this.nvtState   = NvtState.AwaitingConnect;
                    }

                    else if (stat == NvtEvent.Timeout)
                    {
                        // The timeout base is reset here. In states not handled below, such as
                        // Measurement or WaitReboot, a timeout only starts a new waiting period.
                        this.cmdStartTime = DateTime.Now;

                        if (this.nvtState == NvtState.Login)
                        {
                            // The overall deadline comes from connectTimeout. Each attempt before
                            // it waits the retry period after a failure.
                            if (this.cmdStartTime > this.connectTimeout)
                            {
                                DisconnectTcp();
                                OnFatalError("(Re)Connect timeout elapsed");
                                this.cmdTimeOut     = TimeSpan.MaxValue;
                                this.nvtState       = NvtState.AwaitingConnect;
                                continue;
                            }
                            else
                            {
                                try
                                {
                                    // The TcpClient constructor connects synchronously. A
                                    // SocketException schedules another attempt, and any other
                                    // exception reaches the outer catch.
                                    this.tcp        = new TcpClient(this.hostname, this.portNr);
                                    log.Info("TCP client connected to " + this.hostname);
                                    OnConnected();
                                }
                                catch (SocketException) {
                                    
                                    this.cmdTimeOut = TimeSpan.FromMilliseconds(LoginRetryPeriodMs);
                                    continue;
                                }
                                
                                // Each login starts with the default prompt, so a SET_PROMPT from
                                // an earlier session does not carry over.
                                this.prompt = defaultPrompt;
                                // Login runs its own NvtWaitLoop calls, which reset cmdStartTime
                                // and cmdTimeOut. Both are set again on either branch below.
                                if (Login(telnetUserName, telnetPassword) == RetVal.OK)
                                {
                                    this.cmdTimeOut = TimeSpan.MaxValue;
                                    this.nvtState   = NvtState.Session;
                                }
                                else
                                {
                                    log.Info("Telnet login refused " + this.hostname);
                                    DisconnectTcp();
                                    this.cmdTimeOut = TimeSpan.FromMilliseconds(LoginRetryPeriodMs);
                                }
                            }
                            
                        }

                        else if (this.nvtState == NvtState.WaitResponse)
                        {
                            // A command with a Timeout that got no prompt in time ends the session
                            // as a fatal error.
                            DisconnectTcp();
                            OnFatalError("Timeout occurred at Telnet command " + cmd.ToString());
                            this.cmdTimeOut = TimeSpan.MaxValue;
                            this.nvtState   = NvtState.AwaitingConnect;
                        }
                    }
                }

                catch (Exception exceptn)
                {
                    // Stream writes on a broken socket, a bad port number in ParseHostString and
                    // similar exceptions all end up here. The worker then waits for a new CONNECT.
                    string savMsg = exceptn.Message;
                    DisconnectTcp();
                    OnDisconnected();
                    OnFatalError("Lost connection to telnet server " + this.hostname + ":" + this.portNr.ToString() +
                                 " Details: " + savMsg);
                    this.cmdTimeOut = TimeSpan.MaxValue;
                    this.nvtState   = NvtState.AwaitingConnect;
                }
            }
        }

        /// <summary>
        /// Returns OK when no connection exists, so callers can call it in any state. After
        /// Shutdown it blocks until DisconnectCallback signals.
        /// </summary>
        private RetVal DisconnectTcp()
        {
            if (this.tcp == null || !this.tcp.Connected)
            {
                return RetVal.OK;
            }

            this.tcp.Client.Shutdown(SocketShutdown.Both);
            this.tcp.Client.BeginDisconnect(false, new AsyncCallback(DisconnectCallback), this.tcp.Client);
            // There is no time limit. The wait ends only when the callback runs.
            disconnectDone.WaitOne();

            // Error is returned when the socket still reports connected after the disconnect.
            // Callers then keep the Session state.
            if (tcp.Client.Connected)
            {
                OnFatalError("Cannot disconnect from telnet server " + this.hostname + ":" + this.portNr.ToString());
                return RetVal.Error;
            }

            OnDisconnected();
            tcp = null;
            return RetVal.OK;
        }

        /// <summary>
        /// The signal is set in finally, so DisconnectTcp also wakes when EndDisconnect throws.
        /// </summary>
        void DisconnectCallback(IAsyncResult ar)
        {
            var sock = ar.AsyncState as Socket;
            try
            {
                sock.EndDisconnect(ar);
            }
            catch (Exception exceptn)
            {
                log.Info("EndDisconnect failed: " + exceptn.Message);
            }
            finally
            {
                disconnectDone.Set();
            }
        }

        /// <summary>
        /// Checks in order: pending TERMINATE, elapsed timeout, queued command, readable socket,
        /// then sleeps. A terminate request therefore beats everything else, and an elapsed timeout
        /// beats waiting input.
        /// </summary>
        private NvtEvent NvtWaitLoop(bool pollCmd, bool pollTcp, ref Command cmd, ref string ds)
        {
            while (true)
            {
                DateTime t = DateTime.Now;

                // Peek lets TERMINATE stop waits that do not read the queue, such as WaitResponse
                // or login.
                if(CmdQueuePeek().Action == CmdAction.TERMINATE)
                {
                    return NvtEvent.Terminate;
                }

                if (this.cmdTimeOut != TimeSpan.MaxValue && t >= this.cmdStartTime + this.cmdTimeOut)
                {
                    return NvtEvent.Timeout;
                }

                if (pollCmd && cmdQueueCount > 0)
                {
                    cmd = Dequeue();
                    return cmd.Action == CmdAction.TERMINATE ? NvtEvent.Terminate :  NvtEvent.CmdReceived;
                }

                if (pollTcp)
                {
                    try {
                        // Waits up to one second for readable data. A readable socket with nothing
                        // available means the peer has closed the connection.
                        if (this.tcp.Client.Poll(TimeIncrementMs * 1000, System.Net.Sockets.SelectMode.SelectRead))
                        {
                            if (this.tcp.Available == 0)
                            {
                                return NvtEvent.ConnectionLost;
                            }
                            ds = ReadTcp(this.tcp);
                            return NvtEvent.TcpReceived;
                        }
                    }
                    catch (Exception ) {
                        return NvtEvent.ConnectionLost;
                    }
                    // With TCP polling, each pass goes back to the terminate and timeout checks
                    // after at most one second and never reaches the sleeps below.
                    continue;
                }

                // none of command or TCP polling take place .. so put the thread to sleep until responding to command/TCP timeout
                if (!pollCmd)
                {
                    // In the worker loop this is reached only in Login, where cmdTimeOut is always
                    // finite. Example: a timeout due in 300 ms gives delta 300, so the thread
                    // sleeps 300 ms instead of 1000.
                    int delta = (int)(((this.cmdStartTime + this.cmdTimeOut).Ticks - t.Ticks) / TimeSpan.TicksPerMillisecond);
                    if (this.cmdTimeOut != TimeSpan.MaxValue && 0 < delta && delta < TimeIncrementMs)
                    {
                        Thread.Sleep(delta);
                        continue;
                    }
                    else
                    {
                        Thread.Sleep(TimeIncrementMs);
                        continue;
                    }
                }

                // only command polling takes place ..
                // if command queue is empty ( telnet is idle ) .. then put the thread to sleep on queueEvent heavily
                // else sleep one time increment to give chance to commands with relatively short timeout not to suffer tolerance losses
                bool eventOccured = queueEvent.WaitOne(TimeIncrementMs, false);

                // any command coming in makes us stop waiting immediately
                if (eventOccured && cmdQueueCount > 0)
                {
                    // A signal with an empty queue can be left from a command already taken, so
                    // the loop polls again.
                    break;
                }

                // if neither event nor timeout then we should also retry polling
            }
            cmd = Dequeue();
            return cmd.Action == CmdAction.TERMINATE ? NvtEvent.Terminate : NvtEvent.CmdReceived;
        }

        /// <summary>
        /// Example: "dut" gives port 23 and "dut:2323" gives port 2323. Only the first ':' splits
        /// the string.
        /// </summary>
        private void ParseHostString(string hostStr)
        {
            int delimIndex = hostStr.IndexOf(':');
            if (delimIndex == -1)
            {
                this.hostname = hostStr;
                this.portNr   = DefaultTelnetPortNumber;
            }
            else
            {
                this.hostname = hostStr.Substring(0, delimIndex);
                // Convert.ToUInt16 throws for text that is not a number from 0 to 65535. The
                // worker's catch reports that as a fatal error.
                this.portNr   = Convert.ToUInt16(hostStr.Substring(delimIndex + 1));
            }
        }

        #region Telnet Login Sequence
        /// <summary>
        /// Waits for a text ending in ": " (the user name request), sends the user name, waits for
        /// ": " again, sends the password, then waits for the shell prompt.
        /// </summary>
        private RetVal Login(string username, string password)
        {
            // A refused login is retried every retry period until connectTimeout, so null
            // credentials end as a connect timeout.
            if(username == null || password == null)
            {
                return RetVal.LoginRejected;
            }
            
            // Only the first wait may skip a banner line.
            RetVal retVal = WaitForLoginPrompt(": ", this.skipFirstLine);
            if (retVal != RetVal.OK)
            {
                return retVal;
            }

            this.vt.WriteVt(username + Environment.NewLine);
            WriteLineTcp(username);

            retVal = WaitForLoginPrompt(": ", false);
            if (retVal != RetVal.OK)
            {
                return retVal;
            }

            // The password is sent but not echoed to the terminal.
            WriteLineTcp(password);

            retVal = WaitForLoginPrompt(this.prompt, false);
            if (retVal != RetVal.OK)
            {
                return retVal;
            }

            log.Info("Telnet login successfully completed " + this.hostname);
            return RetVal.OK;
        }

        enum RetVal
        {
            OK,
            LoginRejected,
            Timeout,
            NoTcpConnection,
            Terminate,
            Error
        }

        /// <summary>
        /// Each loop waits up to 40 s for the next chunk and appends it. The prompt test runs on
        /// the whole collected text, so a prompt split across reads still matches.
        /// </summary>
        private RetVal WaitForLoginPrompt(string endsWithPattern, bool skipFirstLine)
        {
            var promptResponse = new StringBuilder();
            do
            {
                Command cmd = new Command(CmdAction.VOID);
                string  ds  = null;

                this.cmdStartTime = DateTime.Now;
                this.cmdTimeOut   = TimeSpan.FromMilliseconds(LoginTimeOutMs);

                // The queue is not read here, so a pending TERMINATE comes back as Terminate and
                // is reported as NoTcpConnection.
                NvtEvent evt = NvtWaitLoop(false, true, ref cmd, ref ds);
                if (evt == NvtEvent.Timeout)
                {
                    return RetVal.Timeout;
                }
                else if (evt != NvtEvent.TcpReceived)
                {
                    return RetVal.NoTcpConnection;
                }

                if (ds != null && ds.Length > 0)
                {
                    if (skipFirstLine)
                    {
                        // Example: chunk "Welcome\r\nlogin: " (with Environment.NewLine "\r\n")
                        // keeps "login: ". A chunk without a newline is discarded entirely while
                        // skipping.
                        if(ds.Contains(Environment.NewLine))
                        {
                            skipFirstLine = false;
                            string rest = ds.Substring(ds.IndexOf(Environment.NewLine) + Environment.NewLine.Length);
                            if (rest.Length > 0)
                            {
                                this.vt.WriteVt(rest);
                                promptResponse.Append(rest);
                                OnVtTextChanged();
                            }
                        }

                        // In a do-while, continue still evaluates the condition, so kept text that
                        // already ends with the pattern ends the wait.
                        continue;
                    }

                    this.vt.WriteVt(ds);
                    promptResponse.Append(ds);
                    OnVtTextChanged();
                }
            }
            while (!promptResponse.ToString().EndsWith(endsWithPattern));

            return RetVal.OK;
        }

        /// <summary>
        /// Group 0 is the whole match, so this returns the full matched text for the message.
        /// </summary>
        string GetRegexSubstring(Match match)
        {
            Group g = match.Groups[0];

            return g.Success ? g.Value : match.Value;
        }
        #endregion

        #region TCP utilities
        private void WriteTcp(String str)
        {
            // Text queued while the connection is down is dropped without an error.
            if (!this.tcp.Connected)
            {
                return;
            }

            // Encoding.ASCII turns any character above 0x7F into '?'.
            byte[] byteStr = Encoding.ASCII.GetBytes(str.Replace("\0xFF", "\0xFF\0xFF"));
            this.tcp.GetStream().Write(byteStr, 0, byteStr.Length);
        }

        private void WriteLineTcp(String str)
        {
            // Lines end with a bare LF, not CR LF.
            WriteTcp(str + '\x0A');
        }

        /// <summary>
        /// Returns all bytes available now, with Telnet commands removed. Returns null when the
        /// client is not connected.
        /// </summary>
        private string ReadTcp(TcpClient tcp)
        {
            if (!tcp.Connected)
            {
                return null;
            }

            var strBldr = new StringBuilder();

            ParseTelnet(strBldr);

            return strBldr.ToString();
        }

        /// <summary>
        /// Reads byte by byte while data is available. Bytes become chars one to one, so 0x41
        /// becomes 'A' and values above 127 keep their code.
        /// </summary>
        private void ParseTelnet(StringBuilder strBldr)
        {
            while (this.tcp.Available > 0)
            {
                NvtCommand chr = (NvtCommand)this.tcp.GetStream().ReadByte();
                if (chr == NvtCommand.NA)
                {
                    continue;
                }

                if (chr == NvtCommand.IAC)
                {
                    NvtCommand cmd = (NvtCommand)this.tcp.GetStream().ReadByte();
                    if (cmd == NvtCommand.NA)
                    {
                        continue;
                    }

                    // Every WILL, WONT, DO or DONT gets a reply. Example: IAC DO 24 is answered
                    // IAC WONT 24, and IAC WILL 3 is answered IAC DO 3.
                    if (cmd == NvtCommand.WILL || cmd == NvtCommand.WONT || cmd == NvtCommand.DO || cmd == NvtCommand.DONT)
                    {
                        // Any option byte is accepted. Only a failed read (NA) cuts the reply
                        // short.
                        NvtOption opt = (NvtOption)this.tcp.GetStream().ReadByte();
                        if (opt == NvtOption.NA)
                        {
                            continue;
                        }

                        this.tcp.GetStream().WriteByte((byte)NvtCommand.IAC);
                        if (opt == NvtOption.SGA)
                        {
                            this.tcp.GetStream().WriteByte(cmd == NvtCommand.DO ?
                                (byte)NvtCommand.WILL :
                                (byte)NvtCommand.DO);
                        }
                        else
                        {
                            this.tcp.GetStream().WriteByte(cmd == NvtCommand.DO ?
                                (byte)NvtCommand.WONT :
                                (byte)NvtCommand.DONT);
                        }
                        this.tcp.GetStream().WriteByte((byte)opt);
                        continue;
                    }

                    // An escaped 255 is added to the text once. Other two-byte commands such as
                    // NOP or GA are dropped.
                    if (cmd == NvtCommand.IAC)
                    {
                        strBldr.Append((char)chr);
                    }
                    continue;
                }

                strBldr.Append((char)chr);
            }
        }
        #endregion
        #endregion

        #region Client interconnections
        public IVirtualTerminal Vt { get { return this.vt; } }

        public string Hostname { get { return this.hostname; } }

        public string NotificationText { get { return this.notificationText; } }
        public string ErrorText        { get { return this.fatalErrorText; } }
        public IList<AuxBrdUpgItemMessage> AuxBrdUpgMessages { get { return this.auxBrdUpgMessages; } }
        
        /// <summary>
        /// Counts only queued commands. The command being processed after its dequeue is not
        /// included.
        /// </summary>
        public bool InProgress { get { lock (this.cmdQueue) { return this.cmdQueueCount > 0; } } }

        public void ResetNotificationText()
        {
            this.notificationText = null;
        }

        public void ResetErrorText()
        {
            this.fatalErrorText = null;
        }

        public void ResetCollectedMessages()
        {
            this.auxBrdUpgMessages = null;
        }

        /// <summary>
        /// Taken under the queue lock because Dequeue updates timeDone under the same lock.
        /// </summary>
        public void ResetProgress()
        {
            lock (this.cmdQueue)
            {
                this.timeDone = 0;
            }
        }

        public void ClearScreen()
        {
            this.vt.ClearScreen();
        }

        /// <summary>
        /// Setting the event wakes the idle wait in NvtWaitLoop straight away.
        /// </summary>
        public void Enqueue(Command cmd)
        {
            lock (this.cmdQueue)
            {
                cmdQueue.Enqueue(cmd);
                queueEvent.Set();
            }
        }

        /// <summary>
        /// Takes the next command, starts its timeout, adds the previous command's Duration to
        /// timeDone and raises the summary when this was the last queued command.
        /// </summary>
        private Command Dequeue()
        {
            Command cmd;
            bool firstCmdRequest = false;

            try
            {
                lock (this.cmdQueue)
                {
                    // True when this command empties the queue. IssueSummary is then called.
                    firstCmdRequest = cmdQueue.Count == 1;
                    cmd = cmdQueue.Dequeue();
                }
                log.Info("Command: " + cmd.ToString());
            }
            catch
            {
                // Taking from an empty queue gives VOID instead of failing.
                log.Debug("Debug: Attempt to read a command from an empty queue.");
                cmd = new Command(CmdAction.VOID);
            }

            this.cmdStartTime = DateTime.Now;
            if (cmd.Timeout > 0)
            {
                // Timeout is in seconds: 5 gives 5 s. Zero or less means no limit.
                this.cmdTimeOut = new TimeSpan(0, 0, cmd.Timeout);
            }
            else
            {
                this.cmdTimeOut = TimeSpan.MaxValue;
            }

            lock (this.cmdQueue)
            {
                // Example: previous Duration 10 and timeDone 20 give 30. Negative Durations add
                // nothing.
                if (currentCmd.Duration >= 0)
                {
                    timeDone += currentCmd.Duration;
                }
            }
            // Runs before currentCmd is replaced. A TERMINATE that empties the queue issues no
            // summary.
            if (firstCmdRequest && cmd.Action != CmdAction.TERMINATE)
            {
                IssueSummary();
            }
            currentCmd = cmd;
            return currentCmd;
        }

        /// <summary>
        /// Example: current command Duration 10 with queued Durations 5 and 7 gives timeTodo 22.
        /// The queue is copied under the lock, so the sum uses one snapshot.
        /// </summary>
        public void ProgressInfo(ref int timeDone, ref int timeTodo)
        {
            Command[] cmds;
            lock (this.cmdQueue)
            {
                cmds = this.cmdQueue.ToArray();
                timeDone = this.timeDone;
            }

            timeTodo = currentCmd.Duration;
            for (int i = 0; i < cmds.GetLength(0); i++)
            {
                timeTodo += cmds[i].Duration;
            }
        }
        #endregion

        #region Client's event handling
        #region ConnectedHandler
        public event EventHandler connectedHandler;
        /// <summary>
        /// Raised on the worker thread after each successful TCP connect, before login.
        /// </summary>
        protected virtual void OnConnected()
        {
            log.Warn("Connected");
            if (this.connectedHandler != null)
            {
                try
                {
                    // Handler exceptions are caught here and in every raiser below, so a faulty
                    // subscriber cannot stop the worker thread.
                    this.connectedHandler(this.objRef, EventArgs.Empty);
                }
                catch (Exception exceptn)
                {
                    log.Info("Internal error: ConnectedHandler exception: " + exceptn.Message);
                }
            }
        }
        #endregion

        #region DisconnectedHandler
        public event EventHandler disconnectedHandler;
        protected virtual void OnDisconnected()
        {
            log.Warn("Disconnected");
            if (this.disconnectedHandler != null)
            {
                try
                {
                    this.disconnectedHandler(this.objRef, EventArgs.Empty);
                }
                catch (Exception exceptn)
                {
                    log.Info("Internal error: DisconnectedHandler exception: " + exceptn.Message);
                }
            }
        }
        #endregion

        #region VtTextChangedHandler
        public event VtTextChangedEventHandler vtTextChangedHandler;
        protected virtual void OnVtTextChanged()
        {
            if (this.vtTextChangedHandler != null)
            {
                try
                {
                    // Passes the whole terminal text, not only the new part.
                    this.vtTextChangedHandler(this.objRef, new VtTextChangedEventArgs(this.vt.Text));
                }
                catch (Exception exceptn)
                {
                    log.Info("Internal error: VtTextChangedHandler exception: " + exceptn.Message);
                }
            }
        }
        #endregion

        #region PromptReceivedHandler
        public event PromptReceivedEventHandler promptReceivedHandler;
        protected virtual void OnPromptReceived(string response)
        {
            log.Info("Prompt received, response:" + Environment.NewLine + this.completeResponse);
            if (this.promptReceivedHandler != null)
            {
                try
                {
                    this.promptReceivedHandler(this.objRef, new PromptReceivedEventArgs(response));
                }
                catch (Exception exceptn)
                {
                    log.Info("Internal error: PromptReceivedHandler exception: " + exceptn.Message);
                }
            }
        }
        #endregion

        #region MeasuredDataReceivedHandler
        public event EventHandler<MeasuredDataEventArgs> MeasurementDataReceivedHandler;
        /// <summary>
        /// Unlike the other raisers, the sender comes from the caller. WorkerThread passes the
        /// client itself, not objRef.
        /// </summary>
        public void OnMeasurementDataReceived(object sender, MeasuredDataEventArgs msrmtData)
        {
            if (this.MeasurementDataReceivedHandler == null) return;

            try
            {
                MeasurementDataReceivedHandler(sender, msrmtData);
            }
            catch (Exception e)
            {
                log.Error("MeasurementDataReceivedHandler(...) failed", e);
            }
        }
        #endregion

        #region NotificationHandler
        public event NotificationEventHandler notificationHandler;
        protected virtual void OnNotification(string notificationText)
        {
            log.Info("Notification: " + notificationText);
            // Stored for the NotificationText property until ResetNotificationText.
            this.notificationText = notificationText;
            if (this.notificationHandler != null)
            {
                try
                {
                    this.notificationHandler(this.objRef, new NotificationEventArgs(notificationText));
                }
                catch (Exception exceptn)
                {
                    log.Info("Internal error: NotificationHandler exception: " + exceptn.Message);
                }
            }
        }
        #endregion

        #region FatalErrorHandler
        public event FatalEventHandler fatalErrorHandler;
        /// <summary>
        /// Clears the queue (a pending TERMINATE stays), stores the text for ErrorText and sets
        /// FatalError. That value stays until IssueSummary changes it, which only happens for Busy,
        /// BusyFinal or Inactive.
        /// </summary>
        protected virtual void OnFatalError(string fatalErrorText)
        {
            log.FatalFormat("Fatal: {0}", fatalErrorText);
            CmdQueueClear();
            {
                this.fatalErrorText = fatalErrorText;
                this.state = TelnetState.FatalError;
            }
            if (this.fatalErrorHandler != null)
            {
                try
                {
                    this.fatalErrorHandler(this.objRef, new FatalEventArgs(fatalErrorText));
                }
                catch (Exception exceptn)
                {
                    log.Info("Internal fatal: FatalHandler exception: " + exceptn.Message);
                }
            }
        }
        #endregion

        #region SummaryHandler
        public event SummaryEventHandler showSummaryHandler;
        /// <summary>
        /// Tags the message with the current label. An Error also sets the client state to Error.
        /// </summary>
        protected virtual void OnAddMessage(Category category, string messageText)
        {
            log.WarnFormat("Aux.Board Upgrade Item Nr.{0} {1}({2})", labelStr, category, messageText);
            if (category == Category.Error) this.state = TelnetState.Error;
            {
                /// collect the message:
                /// first make sure auxBrdUpgMessages is initialized
                if (auxBrdUpgMessages == null)
                {
                    // The list is created on first use and is null again after
                    // ResetCollectedMessages.
                    auxBrdUpgMessages = new List<AuxBrdUpgItemMessage>();
                }
                auxBrdUpgMessages.Add(new AuxBrdUpgItemMessage(category, labelStr,messageText));
            }
        }

        /// <summary>
        /// Inactive or BusyFinal end as Inactive without a summary. Busy becomes Success. Error,
        /// FatalError or Success are kept, and the collected messages are sent to the handler.
        /// </summary>
        protected virtual void IssueSummary()
        {
            if (this.state == TelnetState.BusyFinal || this.state == TelnetState.Inactive)
            {
                this.state = TelnetState.Inactive;
                return;
            }

            if (this.state == TelnetState.Busy)
            {
                this.state = TelnetState.Success;
            }
            
            if (this.showSummaryHandler != null)
            {
                try
                {
                    this.showSummaryHandler(this.objRef, new SummaryEventArgs(this.auxBrdUpgMessages));
                }
                catch (Exception exceptn)
                {
                    log.Info("Internal error: SummaryEventHandler exception: " + exceptn.Message);
                }
            }
        }
        #endregion
        #endregion
    }

    public enum TelnetState
    {
        Inactive,   /// Outside aux board upgrade process, idling until a "Connect" command has been issued
        Busy,       /// Aux board upgrade process ongoing
        Success,    /// Aux board upgrade process completed successfully
        Error,      /// Aux board upgrade process completed with errors
        BusyFinal,  /// Aux board upgrade process completed and disconnect is called
        FatalError, /// Aux board upgrade process prematurely aborted
        Idle,       /// Logged in, no command queued or running: a new command is executed at once
        /// <summary>
        /// Aliases with the same value as Idle, so a comparison with any of them gives the same
        /// result.
        /// </summary>
        Idling = Idle,
        READY = Idle,
    }
}
