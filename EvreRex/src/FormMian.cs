/*
 * A borderless WinForms intercom window that places and answers push-to-talk voice calls with a
 * peer over UDP. A thread-pool listener bound to port 2000 parses framed packets, moves the shared
 * state field through free, calling, called, in-call and hang-up states, and feeds received PCM
 * into an NAudio playback buffer. Microphone buffers from WaveIn are copied into a reusable frame
 * and sent only while the local side holds the talk button and the peer is not talking. A 2-second
 * threading timer handles ringing and answer timeouts, and a 1-second WinForms timer runs the
 * hang-up countdown that returns the window to idle. Work that touches controls is marshalled to
 * the UI thread with Invoke.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System.Threading;
using Win = IF8OnlineConfigTool.Get;
using System.Diagnostics;
using System.Media;


namespace EvreRex
{
    public partial class FormMian : Form
    {
        /// <summary>
        /// Keeps ListenerThread's receive loop running; set true once the socket is bound and false
        /// on exit so the loop ends.
        /// </summary>
        private bool RunningFlag = false;
        WaveIn waveIn;          //录制声音
        UdpClient udpListener;  //接收或发送UDP
        IWavePlayer waveOut;    //播放器
        BufferedWaveProvider waveProvider;
        INetworkChatCodec selectedCodec;
        /// <summary>
        /// Set by Connect and cleared by Disconnect, so the audio devices and codec of one Connect
        /// are torn down at most once.
        /// </summary>
        volatile bool connected; //音频是否已经录制并发送
        /// <summary>
        /// Overwritten by every udpListener.Receive with the sender of the latest packet, whatever
        /// its type; handlers compare its address with endPoint to tell the current peer from
        /// others.
        /// </summary>
        public IPEndPoint RemotePoint = null;
        /// <summary>
        /// Peer of the current call: set when dialling or when a request is accepted, used as the
        /// destination of every command and audio frame, and cleared when the hang-up countdown
        /// finishes.
        /// </summary>
        IPEndPoint endPoint = null;
        /// <summary>
        /// True while the local talk button is held and the peer was not talking at the press;
        /// waveIn_DataAvailable sends audio only while it is true.
        /// </summary>
        bool isspeak = false;
        /// <summary>
        /// One-shot flag so TimerUp starts the ringtone and ringing UI only on the first tick of a
        /// call; reset whenever a new call starts.
        /// </summary>
        bool iscall = false;
        /// <summary>
        /// True between the peer's 0xe5 and 0xea packets; while set, nothing is sent and the talk
        /// button only shows a notice.
        /// </summary>
        bool Toisspeak = false;

        /// <summary>
        /// Reusable outgoing audio frame of 648 bytes built once in OnLocal; waveIn_DataAvailable
        /// rewrites only the payload after offset 6.
        /// </summary>
        byte[] enbuffs;
        /// <summary>
        /// Call state shared by the listener thread, the timers and the button handlers; nearly
        /// every handler branches on it.
        /// </summary>
        State state = State.Free_State;
        /// <summary>
        /// Fires TimerUp every 2000 ms while a call rings; Change(-1, 2000) parks it (dueTime -1 is
        /// Timeout.Infinite) and Change(0, 2000) starts it at once.
        /// </summary>
        System.Threading.Timer threadTimer = null;
        SDK sdk;
        /// <summary>
        /// Client-area point where the mouse was pressed, used by FormMian_MouseMove to drag the
        /// borderless window.
        /// </summary>
        Point mPoint;
        /// <summary>
        /// Measures talk time from the moment a call connects; timer_Call_Tick displays it and
        /// every hang-up path stops it.
        /// </summary>
        Stopwatch sw;
        /// <summary>
        /// Caller from the last accepted request: its name from packet bytes 6 to 9 and its end
        /// point; TimerUp shows the name while ringing.
        /// </summary>
        Room room = null;
        /// <summary>
        /// Why the call is ending; timer_HangUp_Tick picks its message from it, while Re_lianjie
        /// means a dialled call is still waiting for a reply.
        /// </summary>
        HangUp_Type HangUp_re;


        /// <summary>
        /// Microphone index passed to WaveIn; replaced in FormMian_Load by the value from room.ini.
        /// </summary>
        int inputDeviceNumber = 0;      //采集声音设备

        //挂断倒计时次数
        int hangUpCount = 1;
        /// <summary>
        /// Ticks already counted by timer_HangUp_Tick. With hangUpCount 1, ticks with second 0 and
        /// 1 show "挂 断(1)" and "挂 断(0)" and raise second to 2, so the third tick, about 3 seconds
        /// in, resets to idle and zeroes second.
        /// </summary>
        int second = 0;

        /// <summary>
        /// Start of the current ringing or dialling period; TimerUp and the Re_lianjie case compare
        /// DateTime.Now against it for their 40 s and 10 s limits. Hang-up cases reset it to
        /// MinValue.
        /// </summary>
        DateTime oldtime = DateTime.MinValue;
        DateTime newtime = DateTime.MinValue;
        /// <summary>
        /// Looping ringtone used by both ringing paths; stopped on answer, hang-up or timeout and
        /// disposed when the countdown ends.
        /// </summary>
        SoundPlayer CallPlayer = null;

        /// <summary>
        /// Single-argument callback so TimerUp, init and Disconnect(object) can re-invoke
        /// themselves on the UI thread.
        /// </summary>
        private delegate void SetTextCallback(object o);

        public FormMian()
        {
            InitializeComponent();
            // Audio capture and playback are released when the form is disposed, including through
            // the exit paths that call this.Dispose().
            this.Disposed += new EventHandler(FormMian_Disposed);
        }

        /// <summary>
        /// 待通话状态
        /// </summary>
        void FormMian_Load(object sender, EventArgs e)
        {
            // Mono 在 ShowInTaskbar 重建窗口时会再次触发 Load, 端口和监听线程只打开一次
            this.Load -= this.FormMian_Load;
            // Assemblies that fail normal loading can then be loaded from byte arrays in the
            // project resources; see CurrentDomain_AssemblyResolve.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            // sdk supplies the prebuilt command packets sent with udpListener.Send.
            sdk = new SDK();

            // Must run before any send or receive: it creates the socket and the outgoing frame
            // and starts the listener.
            OnLocal();
            // Reads key "话筒" of section "本机" in ./room.ini, falling back to device 0.
            inputDeviceNumber = Win.GetPrivateProfileInt("本机", "话筒", 0, ".//room.ini");

            // Created parked; it starts only when a call starts ringing, and its callback runs on
            // a thread-pool thread.
            threadTimer = new System.Threading.Timer(TimerUp, null, -1, 2000);
            this.btn_End.Hide();
            // Centres the status picture horizontally; the labels are kept centred by their Resize
            // handlers.
            this.pict_State.Location = new Point((this.Width - this.pict_State.Width) / 2, this.pict_State.Location.Y);
        }
        void FormMian_Disposed(object sender, EventArgs e)
        {
            // Releases audio devices; does nothing when no call audio is open.
            Disconnect();
        }
        /// <summary>
        /// 连接到对方
        /// </summary>
        /// <param name="inputDeviceNumber"></param>
        void Connect(int inputDeviceNumber)
        {
            /***************** 设置录音设备 *********************/
            waveIn = new WaveIn();
            // Buffer length and format together fix the size of each DataAvailable buffer, which
            // must fit in the payload area of enbuffs after offset 6.
            waveIn.BufferMilliseconds = 20;
            waveIn.DeviceNumber = inputDeviceNumber;
            //音质设置 16000, 16, 1: 每20毫秒640字节, 一个音频数据包
            waveIn.WaveFormat = selectedCodec.RecordFormat;
            // Subscribed before recording starts so no buffer is missed; Disconnect removes it
            // before stopping.
            waveIn.DataAvailable += waveIn_DataAvailable;
            waveIn.StartRecording();

            /***************** 设置播放器 *********************/
            waveOut = new WaveOut();
            // Playback uses the capture format because received payloads are added raw; the
            // listener thread fills this buffer while WaveOut drains it.
            waveProvider = new BufferedWaveProvider(selectedCodec.RecordFormat);
            waveOut.Init(waveProvider);
            waveOut.Play();
            // Set last, after both devices run, so Disconnect only tears down a fully built
            // session.
            connected = true;
        }
        /// <summary>
        /// 停止录制和播放
        /// </summary>
        void Disconnect()
        {
            // Timeouts, remote hang-up, local hang-up and disposal may all call this for the same
            // call; the flag makes the later calls do nothing.
            if (connected)
            {
                connected = false;
                // Stop Listening (recording) and playback.
                waveIn.DataAvailable -= waveIn_DataAvailable;
                waveIn.StopRecording();
                waveOut.Stop();
                waveIn.Dispose();
                waveOut.Dispose();
                // The codec is disposed with the devices, so init creates a fresh one before the
                // next Connect.
                selectedCodec.Dispose();
            }
        }
        /// <summary>
        /// 接收UDP端口
        /// </summary>
        /// <param name="o"></param>
        void ListenerThread(object o)
        {
            // Runs on a thread-pool thread for the program's life; UI changes go through Invoke,
            // while Toisspeak and the playback buffer are updated directly here.
            try
            {
                while (RunningFlag == true)
                {
                    byte[] data;
                    try
                    {
                        // Blocks until a datagram arrives and replaces RemotePoint with its
                        // sender.
                        data = udpListener.Receive(ref RemotePoint);
                    }
                    catch (SocketException)
                    {
                        continue;       //如对方端口已关闭, 继续接收
                    }

                    //判断是否为包头和包尾
                    if (data.Length > 3 && data[0] == 0x02 && data[data.Length - 1] == 0x03)
                    {
                        // Byte 3 is the command code; the check above needs more than 3 bytes plus
                        // the 0x02 first and 0x03 last bytes, so other packets are ignored.
                        switch (data[3])
                        {
                            case 0x01:          //呼叫请求
                                // A call request carries the caller name in bytes 6 to 9, so
                                // shorter packets are dropped.
                                if (data.Length < 10)
                                    break;
                                // Accepted only when idle: open audio, record the caller, reply
                                // with CMD_BEI_JIAO and start the 2 s timer, whose first tick
                                // builds the ringing UI.
                                if (state == State.Free_State)
                                {
                                    byte[] dst = new byte[4];
                                    Array.Copy(data, 6, dst, 0, 4);
                                    room = new Room();
                                    room.Name = ASCIIToGbkEnString(dst,dst.Length);
                                    room.IPendPoint = RemotePoint;
                                    // Opens microphone and speaker now via the UI thread; nothing
                                    // is sent until Call_State and the talk button are both true.
                                    init(null);
                                    endPoint = RemotePoint;
                                    udpListener.Send(sdk.CMD_BEI_JIAO, sdk.CMD_BEI_JIAO.Length, endPoint);
                                    // dueTime 0 runs TimerUp immediately, then every 2 s, to ring
                                    // and enforce the 40 s answer limit measured from oldtime.
                                    threadTimer.Change(0, 2000);
                                    oldtime = DateTime.Now;
                                    state = State.Called_State;
                                    iscall = false;

                                }
                                else
                                {
                                    // Already busy: show a 5 s tray balloon locally and answer the
                                    // caller with CMD_BUSY, leaving the current call untouched.
                                    byte[] dst = new byte[4];
                                    Array.Copy(data, 6, dst, 0, 4);
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        notifyIcon1.ShowBalloonTip(5000, "来电提示", string.Format("{0} 收到 {1} 呼叫", DateTime.Now, ASCIIToGbkEnString(dst, dst.Length)), ToolTipIcon.Info);
                                    }));
                                    udpListener.Send(sdk.CMD_BUSY, sdk.CMD_BUSY.Length, RemotePoint);
                                }
                                break;
                            case 0x02:          //呼叫请求同意
                                // Reply to our request: handled only while dialling and only from
                                // the dialled address; ports are not compared.
                                if (state != State.Calling_State || endPoint.Address.ToString() != RemotePoint.Address.ToString())
                                    break;
                                // Audio opens and ringing starts while waiting for the answer;
                                // disabling timer_HangUp ends the 10 s connect watch, and oldtime
                                // restarts the 40 s wait.
                                init(null);
                                threadTimer.Change(0, 2000);
                                this.Invoke(new EventHandler(delegate
                                {
                                    state = State.Calling_State;
                                    lbe_State.Text = "等待接听";
                                    timer_HangUp.Enabled = false;
                                    oldtime = DateTime.Now;
                                }));

                                break;
                            case 0x03:          //对通知同意
                                if (state != State.Calling_State || endPoint.Address.ToString() != RemotePoint.Address.ToString())
                                    break;
                                // Peer answered: stop the ringback, park the ringing timer,
                                // confirm with CMD_SHOU_DAO_TONG_YI and enter Call_State, which
                                // allows sending; talk time starts here.
                                this.Invoke(new EventHandler(delegate
                                {
                                    if (CallPlayer != null)
                                    {
                                        CallPlayer.Stop();
                                    }
                                    threadTimer.Change(-1, 2000);
                                    // Invoke blocks the listener thread, so RemotePoint still
                                    // holds this packet's sender, port included, and it becomes
                                    // the call's destination.
                                    endPoint = RemotePoint;
                                    udpListener.Send(sdk.CMD_SHOU_DAO_TONG_YI, sdk.CMD_SHOU_DAO_TONG_YI.Length, RemotePoint);
                                    state = State.Call_State;
                                    pict_State.Image = Properties.Resources.huatong;
                                    btn_Start.BackColor = Color.Ivory;
                                    btn_Start.Text = "按住说话(&Z)";
                                    btn_Start.Show();
                                    lbe_State.Text = "正在通话";
                                    sw = new Stopwatch();
                                    sw.Start();
                                    timer_Call.Start();



                                    
                                }));

                                break;
                            case 0x04:
                                break;
                            case 0x05:      //断开         
                                // Remote hang-up is honoured only with a known peer and only when
                                // the sender's address matches it.
                                if (endPoint != null)
                                {
                          
                                    if (endPoint.Address.ToString() == RemotePoint.Address.ToString())
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            // Close audio, then let timer_HangUp_Tick show "对方已挂断"
                                            // and count down to idle.
                                            Disconnect();
                                            state = State.HangUp_State;
                                            HangUp_re = HangUp_Type.Re_dui_fang;
                                            timer_HangUp.Enabled = true;
                                            timer_Call.Enabled = false;
                                        }));


                                    }
                                }
                                break;
                            case 0x06:  //查询状态
                                break;
                            case 0xe5:      //说话
                                Toisspeak = true;
                                break;
                            case 0xea:      //说完
                                Toisspeak = false;
                                break;
                            case 0x68:      //音频数据
                                // The payload is the 640 PCM bytes from offset 6; shorter frames
                                // are dropped, and nothing is buffered before audio is opened.
                                if (waveProvider != null && data.Length >= 6 + 640)
                                    waveProvider.AddSamples(data, 6, 640);
                                break;
                            case 0x10:      //对方忙
                                // Busy reply: close audio and let the countdown show the busy
                                // message.
                                this.Invoke(new EventHandler(delegate
                                {
                                    Disconnect();
                                    state = State.HangUp_State;
                                    HangUp_re = HangUp_Type.Re_busy;
                                    timer_HangUp.Enabled = true;
                                    timer_Call.Enabled = false;
                                }));
                                break;
                            default:
                                break;

                        }
                    }
                }
            }
            catch (SocketException)
            {

            }
        }
        /// <summary>
        /// 通话录制声音并发送
        /// </summary>
        void waveIn_DataAvailable(object sender, WaveInEventArgs e)
        {
            // Every buffer is encoded, but sent only while this side talks, the peer does not, and
            // a call is connected.
            byte[] encoded = selectedCodec.Encode(e.Buffer, 0, e.BytesRecorded);
            if (isspeak == true && Toisspeak == false && state == State.Call_State)
            {

             
              
                // Encoded bytes overwrite the payload area of the shared frame; the header and end
                // marker set in OnLocal stay in place.
                Array.Copy(encoded, 0, enbuffs, 6, encoded.Length);
                udpListener.Send(enbuffs, enbuffs.Length, endPoint);

            }
        }
        /// <summary>
        /// 初始化UDP 端口
        /// </summary>
        void OnLocal()
        {
            try
            {
                // Frame layout: 0x02 start marker at byte 0, command 0x68 at byte 3 (the code the
                // receive side treats as audio), fixed bytes 4 and 5, payload from byte 6 and 0x03
                // end marker at byte 647.
                enbuffs = new byte[648];
                enbuffs[0] = 0x02;
                enbuffs[3] = 0x68;
                enbuffs[4] = 0x02;
                enbuffs[5] = 0x80;
                enbuffs[647] = 0x03;
                udpListener = new UdpClient();
                // Lets the bind succeed even while another socket uses the same address.
                udpListener.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);          //设置可重用
                // This one socket on local port 2000, on every interface, both receives and sends
                // all traffic.
                udpListener.Client.Bind(new IPEndPoint(IPAddress.Any, 2000));

                this.RunningFlag = true;
                // Queued only after RunningFlag is true, otherwise the loop would exit at once.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ListenerThread));
            }
            catch
            {
                // The listener is not started when binding fails.
                MessageBox.Show("初始化失败", "Error");
                RunningFlag = false;
            }
        }
        /// <summary>
        /// 动画震动范围
        /// </summary>
        /// <param name="btnCtrl"></param>
        /// <param name="offst"></param>
        private void btnCtrlShake(Control btnCtrl, int offst)
        {
            // Moves the control to 30 random offsets from -offst to offst-1 on each axis
            // (Random.Next excludes the upper bound), 10 ms apart, then restores it. Sleeping on
            // the UI thread blocks it about 300 ms; TimerUp shakes the whole form this way while
            // ringing.
            Point p = btnCtrl.Location;
            Random rdm = new Random();
            for (int t = 1; t <= 30; t++)//重复贴图30次，形成抖动效果
            {
                btnCtrl.Location = new Point(p.X + rdm.Next(-offst, offst), p.Y + rdm.Next(-offst, offst));
                //强制刷新当前界面
                btnCtrl.Refresh();
                Thread.Sleep(10);

            }
            btnCtrl.Location = p;
        }
        /// <summary>
        /// 按钮动画缩放
        /// </summary>
        /// <param name="btnCtrl"></param>
        /// <param name="intS"></param>
        private void btnCtrlZoom(Button btnCtrl, int intS)
        {
            // Five steps shrink the button to 95%, 90% and down to 75%, shifting both coordinates
            // by s.Width × rat / 2 × i, then five steps grow it back before the saved values are
            // restored. At step 5 a 153-wide button becomes 115 wide and moves 19 px. Sleeps total
            // 30 × intS ms on the UI thread.
            Size s = btnCtrl.Size;
            Point p = btnCtrl.Location;
            Font f = btnCtrl.Font;

            double rat = 0.05;//缩小参数
            for (int i = 1; i <= 5; i++)//只重复5次，匹配Rat值控制
            {
                btnCtrl.Size = new Size(Convert.ToInt32(s.Width * (1 - rat * i)), Convert.ToInt32(s.Height * (1 - rat * i)));
                btnCtrl.Location = new Point((p.X + Convert.ToInt32(s.Width * (rat / 2 * i))), (p.Y + Convert.ToInt32(s.Width * (rat / 2 * i))));
                // rat × 20 × i rounds to i, so the font loses one point per step; the original
                // Font is reassigned at the end.
                btnCtrl.Font = new Font(f.OriginalFontName, f.Size - Convert.ToInt32(rat * 20 * i), f.Style);

                //图片缩小化的回馈时间
                btnCtrl.Refresh();
                Thread.Sleep(intS * i);
            }

            for (int i = 5; i >= 1; i--)
            {
                btnCtrl.Size = new Size(Convert.ToInt32(s.Width * (1 - rat * i)), Convert.ToInt32(s.Height * (1 - rat * i)));
                btnCtrl.Location = new Point((p.X + Convert.ToInt32(s.Width * (rat / 2 * i))), (p.Y + Convert.ToInt32(s.Width * (rat / 2 * i))));

                btnCtrl.Font = new Font(f.OriginalFontName, f.Size - Convert.ToInt32(rat * 20 * i), f.Style);
                //图片恢复化的回馈时间
                btnCtrl.Refresh();
                Thread.Sleep(intS * i);
            }
            //恢复按钮大小
            btnCtrl.Size = s;
            btnCtrl.Location = p;
            btnCtrl.Font = f;
        }
        /// <summary>
        /// 鼠标经过开始按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Start_MouseEnter(object sender, EventArgs e)
        {
            // Blocks the UI for about 300 ms each time the pointer enters.
            btnCtrlZoom(this.btn_Start, 10);
        }
        /// <summary>
        /// 鼠标经过停止按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_End_MouseEnter(object sender, EventArgs e)
        {
            btnCtrlZoom(this.btn_End, 10);
        }
        /// <summary>
        /// 计时器 每2秒一次用于处理断开或超时
        /// </summary>
        /// <param name="value"></param>
        private void TimerUp(object value)
        {
            // threadTimer calls this on a thread-pool thread, so it re-invokes itself
            // synchronously on the UI thread before touching state or controls.
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(TimerUp);
                this.Invoke(d, new object[] { value });
            }
            else
            {
                newtime = DateTime.Now;
                // Elapsed time since oldtime; the checks below compare its Seconds component.
                TimeSpan ts = (newtime - oldtime).Duration();

                // Ringing for over 40 s on either side: tell the peer the call ended, close audio,
                // record which side timed out and start the countdown.
                if (ts.Seconds > 40 && (state == State.Called_State || state == State.Calling_State))
                {
                    udpListener.Send(sdk.CMD_TONG_ZHI_CALL_END, sdk.CMD_TONG_ZHI_CALL_END.Length, endPoint);
                    Disconnect();
                    if (state == State.Calling_State)
                        HangUp_re = HangUp_Type.Re_hujiao_timeout;
                    if (state == State.Called_State)
                        HangUp_re = HangUp_Type.Re_beijiao_timeout;
                    state = State.HangUp_State;
                    timer_HangUp.Enabled = true;

                }
                else if (ts.Seconds > 10 && state == State.Connect_State)
                {
                    Disconnect();
                    HangUp_re = HangUp_Type.Re_lianjie_timeout;
                    state = State.HangUp_State;
                    timer_HangUp.Enabled = true;
                }
                else
                {
                    if (ts.Seconds > 40 && (state == State.Called_State || state == State.Calling_State))
                    {
                        udpListener.Send(sdk.CMD_TONG_ZHI_CALL_END, sdk.CMD_TONG_ZHI_CALL_END.Length, endPoint);
                        Disconnect();
                        if (state == State.Calling_State)
                            HangUp_re = HangUp_Type.Re_hujiao_timeout;
                        if (state == State.Called_State)
                            HangUp_re = HangUp_Type.Re_beijiao_timeout;
                        state = State.HangUp_State;
                        timer_HangUp.Enabled = true;
                    }

                    // The first tick of an incoming call builds the ringing UI; every tick shakes
                    // the window, once per 2 s.
                    if (state == State.Called_State)
                    {
                        if (iscall == false)
                        {
                            this.btn_Start.Text = "接 听(&Z)";
                            this.btn_End.Text = "拒 接(&C)";
                            this.btn_End.Show();
                            this.lbl_Room.Text = this.room.Name;
                            this.lbe_State.Text = "收到呼叫";
                            pict_State.Image = Properties.Resources.bei_jiao;
                            // Shows the window even when hidden to the tray; setting TopMost true
                            // then false brings it to the front without leaving it topmost.
                            this.Visible = true;
                            this.TopMost = true;
                            this.TopMost = false;
                            iscall = true;
                            // The ringtone is the stream resource named "A"; both ringing paths
                            // create a new player.
                            CallPlayer = new SoundPlayer(Properties.Resources.ResourceManager.GetStream("A"));
                          
                            if (CallPlayer != null)
                                CallPlayer.PlayLooping();

                        }

                        btnCtrlShake(this, 3);
                    }
                    if (state == State.Calling_State)
                    {
                        // Dialling side: start the looping ringback once; its UI was already set
                        // by btn_Start_Click.
                        if (iscall == false)
                        {

                            CallPlayer = new SoundPlayer(Properties.Resources.ResourceManager.GetStream("A"));
                            if (CallPlayer != null)
                                CallPlayer.PlayLooping();

                            iscall = true;
                        }
                    }
                }
            }
        }
        private void btn_Start_MouseDown(object sender, MouseEventArgs e)
        {
            // Push-to-talk: pressing sends CMD_DOWN_SPEAK and enables sending; if the peer holds
            // the floor, only a notice is shown.
            if (state == State.Call_State)
            {
                if (Toisspeak == false)
                {
                    udpListener.Send(sdk.CMD_DOWN_SPEAK, sdk.CMD_DOWN_SPEAK.Length, endPoint);
                    isspeak = true;
                    btn_Start.Text = "说完松开";
                }
                else
                {
                    btn_Start.Text = "对方正在说话";
                }
            }
        }
        private void btn_Start_MouseUp(object sender, MouseEventArgs e)
        {
            if (state == State.Call_State)
            {
                // CMD_UP_SPEAK is sent only when the peer is not talking, so a press refused for
                // that reason sends no end message.
                if (Toisspeak == false)
                {
                    isspeak = false;
                    udpListener.Send(sdk.CMD_UP_SPEAK, sdk.CMD_UP_SPEAK.Length, endPoint);
                }
                btn_Start.Text = "按住说话(&Z)";
            }
        }
        /// <summary>
        /// 初始化收音设备
        /// </summary>
        /// <param name="value"></param>
        private void init(object value)
        {
            // The listener thread calls this, so it re-invokes itself on the UI thread; it creates
            // a new PCM codec each time because Disconnect disposes the last one, then opens
            // audio.
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(init);
                this.Invoke(d, new object[] { value });
            }
            else
            {
                selectedCodec = new UncompressedPcmChatCodec();
                Connect(inputDeviceNumber);
            }
        }
        /// <summary>
        /// 断开连接
        /// </summary>
        /// <param name="value"></param>
        private void Disconnect(object value)
        {
            // Clears call labels and parks the ringing timer on the UI thread; unlike the
            // parameterless Disconnect it leaves audio alone.
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(Disconnect);
                this.Invoke(d, new object[] { value });
            }
            else
            {
                threadTimer.Change(-1, 2000);
                if (sw != null)
                {
                    sw.Stop();
                }
                label_Talk_Time.Text = string.Empty;
                lbl_Room.Text = string.Empty;
                lbe_State.Text = string.Empty;
                btn_Start.Text = "呼 叫(&Z)";
            }
        }
        private void btn_End_Click(object sender, EventArgs e)
        {
            // During a call or while ringing, tell the peer and close audio first; in every case
            // stop the ringtone and start the local countdown.
            if (state == State.Calling_State || state == State.Call_State || state == State.Called_State)
            {
                udpListener.Send(sdk.CMD_TONG_ZHI_CALL_END, sdk.CMD_TONG_ZHI_CALL_END.Length, endPoint);
                state = State.HangUp_State;
                Disconnect();
            }
            if (CallPlayer != null)
                CallPlayer.Stop();
            timer_Call.Enabled = false;
            // Replaces any pending reason, Re_lianjie included, so the countdown shows "正在挂断中".
            HangUp_re = HangUp_Type.Re_loac_fang;
            timer_HangUp.Enabled = true;
        }
        private void btn_Start_Click(object sender, EventArgs e)
        {
            // Answering: stop ringing, park the timer, send CMD_TONG_YI_CALL and enter Call_State;
            // audio was opened when the request arrived.
            if (state == State.Called_State)
            {
                if (CallPlayer != null)
                {
                    CallPlayer.Stop();
                }
                threadTimer.Change(-1, 2000);
                udpListener.Send(sdk.CMD_TONG_YI_CALL, sdk.CMD_TONG_YI_CALL.Length, endPoint);
                state = State.Call_State;
                pict_State.Image = Properties.Resources.huatong;
                btn_Start.BackColor = Color.Ivory;
                btn_Start.Text = "按住说话(&Z)";
                btn_End.Text = "挂 断(&C)";
                lbe_State.Text = "正在通话";
                sw = new Stopwatch();
                sw.Start();
                timer_Call.Start();
            }
            // Dialling from idle; the peer is chosen in RoomDialog.
            if (state == State.Free_State)
            {
                RoomDialog d = new RoomDialog();
                d.Location = this.Location;
                d.ShowDialog();
                if (d.DialogResult == DialogResult.OK)
                {
                    Room r = d.room;
                    byte[] value = Encoding.Default.GetBytes(r.LocalName);
                    // The local name's bytes are written into the shared request packet at offset
                    // 6, where the receiver reads a 4-byte caller name.
                    Array.Copy(value, 0, this.sdk.CMD_HU_JIAO, 6, value.Length);
                    endPoint = r.IPendPoint;
                    udpListener.Send(this.sdk.CMD_HU_JIAO, this.sdk.CMD_HU_JIAO.Length, endPoint);
                    state = State.Calling_State;
                    pict_State.Image = Properties.Resources.hu_jiao;
                    // Start stays hidden until the peer answers; timer_HangUp with Re_lianjie
                    // watches for no reply within 10 s.
                    this.btn_Start.Hide();
                    this.btn_End.Text = "挂 断(&C)";
                    this.btn_End.Show();
                    this.lbe_State.Text = "正在连接";
                    this.lbl_Room.Text = r.Name;
                    HangUp_re = HangUp_Type.Re_lianjie;
                    oldtime = DateTime.Now;
                    this.timer_HangUp.Enabled = true;
                    iscall = false;
                }
            }

        }
        /// <summary>
        /// 关闭软件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMian_FormClosing(object sender, FormClosingEventArgs e)
        {
            // On OK, stop the listener loop, close the socket, remove the tray icon and detach
            // this handler so it cannot run again before Environment.Exit ends the process.
            if (DialogResult.OK == MessageBox.Show("你确定要关闭程序吗?", "关闭提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                RunningFlag = false;
                udpListener.Close();
                notifyIcon1.Dispose();
                this.FormClosing -= this.FormMian_FormClosing;
                this.Dispose();
                Environment.Exit(0);
            }
            else
            {
                // Cancelling keeps the window and any call running.
                e.Cancel = true;
            }
        }
        private void btn_Close_Click(object sender, EventArgs e)
        {

            this.Close();
        }

        private void FormMian_MouseDown(object sender, MouseEventArgs e)
        {
            // Stored so MouseMove can compute the drag offset.
            mPoint = new Point(e.X, e.Y);
        }

        private void FormMian_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Pressed at (10,5) and now at (30,8), the window moves 20 right and 3 down; the
                // form has no title bar to drag.
                this.Location = new Point(this.Location.X + e.X - mPoint.X, this.Location.Y + e.Y - mPoint.Y);
            }
        }

        private void btn_Mini_Click(object sender, EventArgs e)
        {
            // Hides to the tray; notifyIcon1_Click restores it.
            this.ShowInTaskbar = false;
            this.Visible = false;
        }

        private void lbl_Room_Resize(object sender, EventArgs e)
        {
            // Keeps the auto-sized label centred: a 60-pixel label on a 236-pixel form gets X =
            // 88.
            lbl_Room.Location = new Point((this.Width - lbl_Room.Width) / 2, lbl_Room.Location.Y);
        }

        private void lbe_State_Resize(object sender, EventArgs e)
        {
            lbe_State.Location = new Point((this.Width - lbe_State.Width) / 2, lbe_State.Location.Y);
        }

        private void label_Talk_Time_Resize(object sender, EventArgs e)
        {
             label_Talk_Time.Location = new Point((this.Width - label_Talk_Time.Width) / 2, label_Talk_Time.Location.Y);
        }


        private void timer_Call_Tick(object sender, EventArgs e)
        {
            if (sw != null)
            {
                // Shows minutes:seconds from the Minutes and Seconds components, so 65 s reads
                // 01:05.
                var time = sw.Elapsed;
                if (sw.IsRunning)
                    label_Talk_Time.Text = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
            }
        }

        /// <summary>
        /// 16进制转换ASCII
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        public static String HexStringToASCII(byte[] bt)
        {
            // Writes each byte as a space-separated decimal number, parses them back into chars of
            // the same code and drops NULs: { 0x41, 0x00 } returns "A". An empty array leaves one
            // empty token, which Convert.ToInt32 rejects with FormatException.
            String digitalString = ""; // 存储十六进制
            // 16进制数值转字符串
            for (int i = 0; i < bt.Length; i++)
            {
                digitalString += bt[i] + " ";
            }

            String[] tempStr = digitalString.Trim().Split(' ');

            char[] tempChar = new char[tempStr.Length];
            int tempInt;
            for (int i = 0; i < tempChar.Length; i++)
            {
                tempInt = Convert.ToInt32(tempStr[i]);

                tempChar[i] = Convert.ToChar(tempInt);
            }
            string val = new string(tempChar);
            val = val.Replace("\0", "");
            return val;
        }

        /// <summary>
        /// 字符串转16进制ASCII
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] StringToASCII(string str)
        {
            // Copies the Encoding.Default bytes into a fixed 10-byte array, zero-padding the rest;
            // the encoded string must not exceed 10 bytes.
            int intValue = 0x0A;
            int value = 0;
            byte[] arrstr = new byte[intValue];
            byte[] byStr = Encoding.Default.GetBytes(str);
            foreach (byte b in byStr)
            {
                arrstr[value] = b;
                value++;
            }
            return arrstr;
        }
        /// <summary>
        /// ASCII 字符串格式转中文等字符串
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string ASCIIToGbkEnString(byte[] Data, int len)
        {
            // Zero bytes are skipped, bytes 2 to 126 decode alone, and any other non-zero byte
            // decodes with the next one as a two-byte character, all with Encoding.Default. {
            // 0x41, 0x42, 0, 0 } returns "AB". If a pair runs past the array, the error is
            // swallowed and the text so far returned.
            var OutputString = "";
            try
            {
                var i = 0;
                while (i < len)
                {
                    if (Data[i] != 0)
                    {
                        if ((Data[i] > 1) && (Data[i] < 127))
                        {
                            OutputString += Encoding.Default.GetString(Data, i, 1);

                            i++;
                        }
                        else
                        {
                            var TemporaryString = new byte[2];
                            TemporaryString[0] = Data[i];
                            TemporaryString[1] = Data[i + 1];
                            OutputString += Encoding.Default.GetString(TemporaryString, 0, 2);
                            i = i + 2;
                        }
                    }
                    else
                        i++;
                }
            }
            catch
            {
            }
            return OutputString;
        }

        private void timer_HangUp_Tick(object sender, EventArgs e)
        {
            // Countdown done: clear the peer, stop all timers, restore the idle UI and buttons,
            // and return to Free_State so new requests are accepted.
            if (state == State.HangUp_State && second > hangUpCount)
            {
                endPoint = null;
                timer_Call.Enabled = false;
                timer_HangUp.Enabled = false;
                threadTimer.Change(-1, 2000);
                label_Talk_Time.Text = string.Empty;
                lbl_Room.Text = string.Empty;
                lbe_State.Text = string.Empty;
                pict_State.Image = Properties.Resources.dian_hua;
                btn_Start.BackColor = Color.LimeGreen;
                btn_End.Hide();
                btn_Start.Show();
                btn_Start.Text = "呼 叫(&Z)";
                btn_Start.Enabled = true;
                btn_End.Enabled = true;
                state = State.Free_State;
                second = 0;
                if (CallPlayer != null)
                    CallPlayer.Dispose();
            }
            else
            {
                // Otherwise each reason disables the buttons, stops timers and ringing, shows its
                // message with the remaining count, and advances second.
                switch (HangUp_re)
                {
                    case HangUp_Type.Re_dui_fang:
                        threadTimer.Change(-1, 2000);
                        pict_State.Image = Properties.Resources.gua_duan;
                        btn_Start.Enabled = false;
                        btn_End.Enabled = false;
                        timer_Call.Stop();
                        if (sw != null)
                        {
                            sw.Stop();
                        }
                        if (CallPlayer != null)
                            CallPlayer.Stop();
                        lbe_State.Text = "对方已挂断";
                        btn_End.Text = string.Format("挂 断({0})", hangUpCount - second);
                        second++;
                        break;
                    case HangUp_Type.Re_loac_fang:
                        threadTimer.Change(-1, 2000);
                        pict_State.Image = Properties.Resources.gua_duan;
                        btn_Start.Enabled = false;
                        btn_End.Enabled = false;
                        timer_Call.Stop();
                        if (sw != null)
                        {
                            sw.Stop();
                        }
                        if (CallPlayer != null)
                            CallPlayer.Stop();
                        lbe_State.Text = "正在挂断中";
                        btn_End.Text = string.Format("挂 断({0})", hangUpCount - second);
                        second++;
                        break;
                    case HangUp_Type.Re_hujiao_timeout:
                        threadTimer.Change(-1, 2000);
                        pict_State.Image = Properties.Resources.gua_duan;
                        btn_Start.Enabled = false;
                        btn_End.Enabled = false;
                        timer_Call.Stop();
                        if (sw != null)
                        {
                            sw.Stop();
                        }
                        if (CallPlayer != null)
                            CallPlayer.Stop();
                        lbe_State.Text = "无人接听,正在挂断";
                        btn_End.Text = string.Format("挂 断({0})", hangUpCount - second);
                        second++;
                        oldtime = DateTime.MinValue;
                        break;
                    case HangUp_Type.Re_beijiao_timeout:
                        threadTimer.Change(-1, 2000);
                        pict_State.Image = Properties.Resources.gua_duan;
                        btn_Start.Enabled = false;
                        btn_End.Enabled = false;
                        timer_Call.Stop();
                        if (sw != null)
                        {
                            sw.Stop();
                        }
                        if (CallPlayer != null)
                            CallPlayer.Stop();
                        lbe_State.Text = "呼叫超时,正在挂断";
                        btn_End.Text = string.Format("挂 断({0})", hangUpCount - second);
                        second++;
                        oldtime = DateTime.MinValue;
                        break;
                    // Waiting for a reply: after 10 s the reason switches, so the next tick shows
                    // the failure.
                    case HangUp_Type.Re_lianjie:
                        newtime = DateTime.Now;
                        TimeSpan ts = (newtime - oldtime).Duration();
                        if (ts.Seconds > 10)
                            HangUp_re = HangUp_Type.Re_lianjie_timeout;
                        break;
                    case HangUp_Type.Re_lianjie_timeout:
                        threadTimer.Change(-1, 2000);
                        pict_State.Image = Properties.Resources.gua_duan;
                        btn_Start.Enabled = false;
                        btn_End.Enabled = false;
                        timer_Call.Stop();
                        if (sw != null)
                        {
                            sw.Stop();
                        }
                        if (CallPlayer != null)
                            CallPlayer.Stop();
                        lbe_State.Text = "找不到设备或对方正忙";
                        btn_End.Text = string.Format("挂 断({0})", hangUpCount - second);
                        second++;
                        // Reached while state is still Calling_State; without this the finishing
                        // branch above would never match.
                        state = State.HangUp_State;
                        oldtime = DateTime.MinValue;
                        break;
                    case HangUp_Type.Re_busy:
                        threadTimer.Change(-1, 2000);
                        pict_State.Image = Properties.Resources.gua_duan;
                        btn_Start.Enabled = false;
                        btn_End.Enabled = false;
                        timer_Call.Stop();
                        if (sw != null)
                        {
                            sw.Stop();
                        }
                        if (CallPlayer != null)
                            CallPlayer.Stop();
                        lbe_State.Text = "对方正在通话中,请稍后再拨";
                        btn_End.Text = string.Format("挂 断({0})", hangUpCount - second);
                        second++;
                        state = State.HangUp_State;
                        oldtime = DateTime.MinValue;
                        break;
                }
            }
        }

        private void btn_Menu_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Opens the context menu at the cursor's screen position.
                menu.Show(Control.MousePosition);  //这样来指定menu的Locaton：鼠标的当前位置
            }
        }

        private void Menu_Set_Click(object sender, EventArgs e)
        {
           // Modal settings dialog placed over the form, disposed after it closes.
           Form_Set d = new  Form_Set();
            d.Location = this.Location;
            d.ShowDialog();
            d.Dispose();
        }

        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            // Raises the restored window to the front without keeping it always on top.
            this.ShowInTaskbar = true;
            this.Visible = true;
            this.TopMost = true;
            this.TopMost = false;
        }

        private void MenuI_Close_Click(object sender, EventArgs e)
        {
             // The same shutdown as a confirmed close, without the prompt.
             RunningFlag = false;
             udpListener.Close();
                notifyIcon1.Dispose();
                this.FormClosing -= this.FormMian_FormClosing;
                this.Dispose();
                Environment.Exit(0);
        }
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Reduces the request to a resource key: "NAudio, Version=..." becomes "NAudio", and
            // dots turn into underscores, so "A.B.dll" becomes "A_B".
            string assemblyName = args.Name.Contains(",") ? args.Name.Substring(0, args.Name.IndexOf(',')) : args.Name.Replace(".dll", "");
            assemblyName = assemblyName.Replace(".", "_");
            // Requests for satellite resource assemblies are declined.
            if (assemblyName.EndsWith("_resources")) return null;

            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(this.GetType().Namespace + ".Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

            // A missing resource gives null, so normal load failure proceeds.
            byte[] bytes = (byte[])rm.GetObject(assemblyName);

            return bytes == null ? null : System.Reflection.Assembly.Load(bytes);
        }
    }
}
