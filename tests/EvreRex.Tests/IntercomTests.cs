/*
 * Tests the intercom form end to end over loopback UDP. A Peer acts as the called room or as a
 * caller, sending frames to port 2000 and checking the frames that come back. Each frame is 0x02,
 * two zero bytes, a command byte, a big-endian payload length, the payload and then 0x03. The
 * Intercom fixture starts the form once for the whole class, in a fresh temporary folder with its
 * own room.ini and microphone WAV, so every test shares one form and one room socket. Each test
 * starts from the idle state checked in the IntercomTests constructor and ends by hanging up or by
 * reaching idle again, which gives the next test the same start.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using EvreRex;
using NAudio.Wave;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A UDP peer on this machine: the room the intercom calls, or a caller.</summary>
    public class Peer : IDisposable
    {
        /// <summary>
        /// Every frame goes to this address, and Expect accepts frames only from this port, so the
        /// form under test must hold loopback port 2000.
        /// </summary>
        static readonly IPEndPoint Intercom = new IPEndPoint(IPAddress.Loopback, 2000);
        public readonly UdpClient Udp;

        public Peer(string address = "127.0.0.1")
        {
            Udp = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 0));
        }

        public int Port => ((IPEndPoint)Udp.Client.LocalEndPoint).Port;

        public void Send(byte command, byte[] payload = null)
        {
            payload = payload ?? new byte[0];
            // Seven bytes of framing surround the payload. For a 4-byte name the frame is 11
            // bytes: bytes 4 and 5 hold 0 and 4, and the name sits at bytes 6 to 9. Bytes 1 and 2
            // stay zero.
            byte[] frame = new byte[7 + payload.Length];
            frame[0] = 0x02;
            frame[3] = command;
            frame[4] = (byte)(payload.Length >> 8);
            frame[5] = (byte)payload.Length;
            payload.CopyTo(frame, 6);
            frame[frame.Length - 1] = 0x03;
            Udp.Send(frame, frame.Length, Intercom);
        }

        /// <summary>Receives until a frame with this command comes, passing over the others.</summary>
        public byte[] Expect(byte command, int milliseconds = 5000)
        {
            // One deadline covers all the frames passed over, so a stream of other commands cannot
            // stretch the wait beyond the given milliseconds.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (true)
            {
                int left = (int)(end - DateTime.Now).TotalMilliseconds;
                if (left <= 0)
                    throw new TimeoutException(string.Format("no 0x{0:x2} from the intercom", command));
                // The receive timeout is set to what is left of the deadline before each receive.
                // When it runs out, the SocketException leads back to the check above, which
                // throws the TimeoutException.
                Udp.Client.ReceiveTimeout = left;
                IPEndPoint from = null;
                byte[] data;
                try
                {
                    data = Udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                // Every frame received must come from port 2000, whether or not it is the one
                // wanted.
                Assert.Equal(Intercom.Port, from.Port);
                // Frames with another command, or without the 0x02 and 0x03 ends, are dropped, and
                // the loop receives again.
                if (data[0] == 0x02 && data[data.Length - 1] == 0x03 && data[3] == command)
                    return data;
            }
        }

        /// <summary>The frames that come within the time, all of them.</summary>
        public byte[][] Drain(int milliseconds)
        {
            var frames = new System.Collections.Generic.List<byte[]>();
            // The timeout applies to each receive, so collecting stops only after a gap of this
            // length with nothing arriving; a steady stream keeps it receiving.
            Udp.Client.ReceiveTimeout = milliseconds;
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    frames.Add(Udp.Receive(ref from));
                }
            }
            catch (SocketException)
            {
            }
            return frames.ToArray();
        }

        public void Dispose()
        {
            Udp.Close();
        }
    }

    /// <summary>
    /// The intercom as Program starts it, in a folder of its own whose room.ini lists the room 0102
    /// at a peer on this machine; the microphone plays a WAV of counting samples.
    /// </summary>
    public class Intercom : IDisposable
    {
        public readonly FormMian Form;
        public readonly Peer Room = new Peer();
        public readonly byte[] Microphone = new byte[32000];
        public readonly string Speaker;

        public Intercom()
        {
            // A fresh folder is made the current directory, so the relative room.ini the program
            // reads is the one written below.
            string dir = Path.Combine(Path.GetTempPath(), "EvreRex.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            // The local name 0101 and microphone 0 go under 本机, and room 1, named 0102, points at
            // the Room peer's port.
            File.WriteAllText("room.ini", "[本机]\n名称=0101\n话筒=0\n\n[房间]\n房间1名称=0102\n房间1地址=127.0.0.1\n房间1端口=" + Room.Port + "\n");
            // Sample i holds the value i, so any stretch of audio tells its own offset. 16000
            // samples fill the 32000 bytes, which is one second at 16 kHz, and the largest value,
            // 15999, fits in a short.
            for (int i = 0; i < Microphone.Length / 2; i++)
                BitConverter.GetBytes((short)i).CopyTo(Microphone, i * 2);
            using (var writer = new WaveFileWriter(Path.Combine(dir, "mic.wav"), new WaveFormat(16000, 16, 1)))
                writer.Write(Microphone, 0, Microphone.Length);
            Speaker = Path.Combine(dir, "speaker.raw");
            // Both variables are set before the form starts. The WaveOut stub reads WAVEOUT_FILE
            // each time playback begins and appends what it plays to Speaker.
            Environment.SetEnvironmentVariable("WAVEIN_FILE", Path.Combine(dir, "mic.wav"));
            Environment.SetEnvironmentVariable("WAVEOUT_FILE", Speaker);
            Form = Ui.Start<FormMian>(typeof(FormMian).Assembly);
        }

        public void Dispose()
        {
            Room.Dispose();
        }
    }

    public class IntercomTests : IClassFixture<Intercom>
    {
        readonly Intercom intercom;
        readonly FormMian form;
        readonly Peer room;

        public IntercomTests(Intercom intercom)
        {
            this.intercom = intercom;
            form = intercom.Form;
            room = intercom.Room;
            // The fixture is shared, so each test first checks for the state the previous test
            // left: idle, with the call button showing 呼 叫. The 10 ms drain then drops leftover
            // frames so that Expect does not meet them.
            Idle();
            room.Drain(10);
        }

        Button Button(string name) => Ui.Field<Button>(form, name);
        string StateText => Ui.Text(Ui.Field<Label>(form, "lbe_State"));

        void Idle()
        {
            // Idle needs both conditions: the state field at Free_State and the start button back
            // to 呼 叫(&Z).
            Ui.Until(() => Ui.On(form, () => Ui.Field<State>(form, "state")) == State.Free_State && Ui.Text(Button("btn_Start")) == "呼 叫(&Z)", 20);
        }

        void Click(string button)
        {
            Button b = Button(button);
            Ui.On(form, () => b.PerformClick());
        }

        void CallTheRoom()
        {
            Button start = Button("btn_Start");
            // The click opens RoomDialog, which stays open until its OK button is clicked below.
            // The first entry of its list is room 0102, the only room in room.ini.
            Ui.Post(form, () => start.PerformClick());
            RoomDialog dialog = (RoomDialog)Ui.WaitFor(() => Ui.Find(f => f is RoomDialog && f.Visible));
            Ui.On(dialog, () =>
            {
                Ui.Field<ListBox>(dialog, "list_Room").SelectedIndex = 0;
                Ui.Field<Button>(dialog, "btn_OK").PerformClick();
            });
        }

        /// <summary>
        /// Sets up a call in progress: the form sends 0x01, the room answers with 0x02 and then
        /// 0x03, and the form confirms with 0x04 before it shows 正在通话.
        /// </summary>
        void Talking()
        {
            CallTheRoom();
            room.Expect(0x01);
            room.Send(0x02);
            room.Send(0x03);
            room.Expect(0x04);
            Ui.Until(() => StateText == "正在通话");
        }

        /// <summary>
        /// Ending the call from the form sends 0x05 to the room. The form must then be idle again
        /// for the next test.
        /// </summary>
        void HangUp()
        {
            Click("btn_End");
            room.Expect(0x05);
            Idle();
        }

        /// <summary>
        /// The caller's name is the 4-byte payload at offset 6 of a call frame.
        /// </summary>
        static string Name(byte[] frame) => Encoding.ASCII.GetString(frame, 6, 4);

        [Fact]
        public void Start_ShowsTheCallButtonAndTrayIconAndHoldsUdpPort2000()
        {
            Assert.True(Ui.On(form, () => form.Visible));
            Assert.Equal("呼 叫(&Z)", Ui.Text(Button("btn_Start")));
            NotifyIcon tray = Ui.Field<NotifyIcon>(form, "notifyIcon1");
            Assert.True(tray.Visible);
            Assert.NotNull(tray.Icon);
            Assert.Equal(2000, ((IPEndPoint)Ui.Field<UdpClient>(form, "udpListener").Client.LocalEndPoint).Port);
            // an assembly that the program doesn't carry is not found, as without its resolver
            Assert.Throws<FileNotFoundException>(() => System.Reflection.Assembly.Load("Missing.Assembly"));
        }

        [Fact]
        public void CallingARoom_SendsTheLocalNameAndTalksOnceAnswered()
        {
            // answers to no call of this intercom's, or from another host, are not taken
            room.Send(0x02);
            room.Send(0x03);
            // No 0x04 reply comes within 500 ms and the state is still Free_State, so the stray
            // answers were ignored.
            Assert.DoesNotContain(room.Drain(500), f => f[3] == 0x04);
            Assert.Equal(State.Free_State, Ui.On(form, () => Ui.Field<State>(form, "state")));
            CallTheRoom();
            byte[] call = room.Expect(0x01);
            // The 11 bytes are 7 bytes of framing plus the 4-byte name 0101.
            Assert.Equal(11, call.Length);
            Assert.Equal("0101", Name(call));
            Ui.Until(() => StateText == "正在连接");
            room.Send(0x02);
            Ui.Until(() => StateText == "等待接听");
            using (Peer stranger = new Peer("127.0.0.2"))
            {
                stranger.Send(0x03);
                Assert.Empty(stranger.Drain(500));
            }
            Assert.Equal("等待接听", StateText);
            room.Send(0x03);
            room.Expect(0x04);
            Ui.Until(() => StateText == "正在通话");
            // The talk timer label reaches 00:01 about a second into the call.
            Ui.Until(() => Ui.Text(Ui.Field<Label>(form, "label_Talk_Time")) == "00:01", 5);
            HangUp();
        }

        [Fact]
        public void CallingARoomThatNeverAnswers_GivesUpAfterTenSeconds()
        {
            CallTheRoom();
            room.Expect(0x01);
            // The room never sends 0x02 or 0x03, so the only way forward is the form giving up by
            // itself, shown as 找不到设备或对方正忙.
            Ui.Until(() => StateText == "找不到设备或对方正忙", 15);
            Idle();
        }

        [Fact]
        public void ReceivingACall_RingsWithTheCallersNameAndAnswers()
        {
            room.Send(0x01, Encoding.ASCII.GetBytes("0102"));
            room.Expect(0x02);
            Ui.Until(() => StateText == "收到呼叫");
            // The name shown is the 0102 payload of the 0x01 frame, and the start button has
            // become the answer button.
            Assert.Equal("0102", Ui.Text(Ui.Field<Label>(form, "lbl_Room")));
            Assert.Equal("接 听(&Z)", Ui.Text(Button("btn_Start")));
            Click("btn_Start");
            // Answering sends 0x03, the same frame the room sends when the form is the caller.
            room.Expect(0x03);
            Ui.Until(() => StateText == "正在通话");
            HangUp();
        }

        [Fact]
        public void PushToTalk_SendsTheMicrophoneWhileHeldAndPlaysThePeer()
        {
            Talking();
            Button talk = Button("btn_Start");
            // OnMouseDown is raised on the button directly, so the press needs no real mouse. The
            // form announces that it is talking with 0xe5 before any audio.
            Ui.Raise(talk, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            room.Expect(0xe5);
            for (int i = 0; i < 5; i++)
            {
                byte[] audio = room.Expect(0x68);
                // Each 0x68 frame is 648 bytes long, while its length field in bytes 4 and 5 reads
                // 0x0280, which is 640.
                Assert.Equal(648, audio.Length);
                Assert.Equal(new byte[] { 0x02, 0x80 }, audio.Skip(4).Take(2));
                // The payload's first sample gives its place in the counting WAV. For example, a
                // first sample of 160 gives offset 320, and the 640 bytes must then equal
                // Microphone bytes 320 to 959.
                int offset = BitConverter.ToInt16(audio, 6) * 2;
                Assert.Equal(intercom.Microphone.Skip(offset).Take(640), audio.Skip(6).Take(640));
            }
            Ui.Raise(talk, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            // Releasing the button ends the talk spurt with 0xea.
            room.Expect(0xea);

            // The values run from 1 to 251 and are never 0, so silence in the speaker file cannot
            // match them. The file is searched as a whole because the stub appends everything
            // played since the fixture started.
            byte[] voice = Enumerable.Range(0, 640).Select(i => (byte)(i % 251 + 1)).ToArray();
            room.Send(0xe5);
            for (int i = 0; i < 3; i++)
                room.Send(0x68, voice);
            room.Send(0xea);
            Ui.Until(() => Contains(File.ReadAllBytes(intercom.Speaker), voice), 5);
            HangUp();
        }

        [Fact]
        public void PushToTalk_SendsNothingWhileThePeerTalks()
        {
            Talking();
            room.Send(0xe5);
            // Toisspeak turns true once the room's 0xe5 arrives. Pressing only after that makes
            // the press happen while the peer is talking.
            Ui.Until(() => Ui.Field<bool>(form, "Toisspeak"));
            Button talk = Button("btn_Start");
            Ui.Raise(talk, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Ui.Until(() => Ui.Text(talk) == "对方正在说话");
            // While the button shows 对方正在说话, neither a talk start nor audio may reach the room
            // within 500 ms.
            Assert.DoesNotContain(room.Drain(500), f => f[3] == 0xe5 || f[3] == 0x68);
            Ui.Raise(talk, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            HangUp();
        }

        static bool Contains(byte[] data, byte[] part)
        {
            // Slides part over data one offset at a time, checking the first byte before the full
            // compare. It gives false when data is shorter than part.
            for (int i = 0; i + part.Length <= data.Length; i++)
                if (data[i] == part[0] && data.Skip(i).Take(part.Length).SequenceEqual(part))
                    return true;
            return false;
        }

        [Fact]
        public void HangingUp_TellsThePeerAndReturnsToIdle()
        {
            Talking();
            // Unlike HangUp, this also checks for the passing state 正在挂断中 between the 0x05 and
            // idle.
            Click("btn_End");
            room.Expect(0x05);
            Ui.Until(() => StateText == "正在挂断中");
            Idle();
        }

        [Fact]
        public void ThePeerHangingUp_IsShown()
        {
            Talking();
            // A 0x05 from the room ends the call from the room's side.
            room.Send(0x05);
            Ui.Until(() => StateText == "对方已挂断");
            Idle();
        }

        [Fact]
        public void RejectingACall_SendsCallEnd()
        {
            room.Send(0x01, Encoding.ASCII.GetBytes("0102"));
            room.Expect(0x02);
            // While the call is ringing, the end button reads 拒 接, and pressing it answers the
            // call with 0x05.
            Ui.Until(() => Ui.Text(Button("btn_End")) == "拒 接(&C)");
            Click("btn_End");
            room.Expect(0x05);
            Idle();
        }

        [Fact]
        public void ACallDuringACall_GetsBusy()
        {
            Talking();
            using (Peer caller = new Peer())
            {
                // The second caller uses a new loopback port and the name 0103. During a call, the
                // form replies to it with 0x10.
                caller.Send(0x01, Encoding.ASCII.GetBytes("0103"));
                caller.Expect(0x10);
            }
            // the balloon is drawn by the form's own thread, so it closes by itself
            Func<Form, bool> balloon = f => f.Text.EndsWith("收到 0103 呼叫");
            Ui.WaitFor(() => Ui.Find(f => balloon(f) && f.Visible));
            // The balloon must appear and then close without any action from the test, and the
            // call must go on meanwhile.
            Ui.Until(() => Ui.Find(balloon) == null, 10);
            Assert.Equal("正在通话", StateText);
            HangUp();
        }

        [Fact]
        public void CallingABusyRoom_SaysItIsBusy()
        {
            CallTheRoom();
            room.Expect(0x01);
            // 0x10 in reply to the call frame is the busy answer; the form shows it and then
            // returns to idle.
            room.Send(0x10);
            Ui.Until(() => StateText == "对方正在通话中,请稍后再拨");
            Idle();
        }

        [Fact]
        public void Settings_AreSavedForTheNextCallAndTheNextStart()
        {
            // The later tests share room.ini, so its text is put back in the finally block even if
            // an assertion fails.
            string saved = File.ReadAllText("room.ini");
            try
            {
                ToolStripMenuItem set = Ui.Field<ToolStripMenuItem>(form, "Menu_Set");
                Ui.Post(form, () => set.PerformClick());
                Form_Set dialog = (Form_Set)Ui.WaitFor(() => Ui.Find(f => f is Form_Set && f.Visible));
                Assert.Equal("0101", Ui.Text(Ui.Field<TextBox>(dialog, "txt_Name")));
                Ui.On(dialog, () =>
                {
                    Ui.Field<TextBox>(dialog, "txt_Name").Text = "0199";
                    Ui.Field<TextBox>(dialog, "txt_Mic").Text = "1";
                    Ui.Field<Button>(dialog, "btn_Save").PerformClick();
                });
                Ui.Until(() => Ui.Find(f => f is Form_Set) == null);
                // The saved microphone value is read back from room.ini with the program's own INI
                // reader.
                Assert.Equal(1, IF8OnlineConfigTool.Get.GetPrivateProfileInt("本机", "话筒", 0, ".//room.ini"));

                CallTheRoom();
                // The next call carries the new name 0199, so the saved name takes effect without
                // a restart.
                Assert.Equal("0199", Name(room.Expect(0x01)));
                Click("btn_End");
                Idle();
            }
            finally
            {
                File.WriteAllText("room.ini", saved);
            }
        }

        /// <summary>Whether the form's X window is on screen, whatever its Visible says.</summary>
        static bool Mapped(Form form)
        {
            // Hwnd is an internal type of Mono's System.Windows.Forms. It is reached by reflection
            // to turn the form's handle into its window object and read that window's own Visible.
            Type hwnd = typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd");
            object window = hwnd.GetMethod("ObjectFromHandle").Invoke(null, new object[] { form.Handle });
            return (bool)hwnd.GetProperty("Visible").GetValue(window);
        }

        [Fact]
        public void MinimizingGoesToTheTrayAndClosingAsksFirst()
        {
            object before = Ui.Field<UdpClient>(form, "udpListener");
            Click("btn_Mini");
            // After btn_Mini the form must be hidden in every sense: not Visible, not in the
            // taskbar, and its window not mapped.
            Assert.False(Ui.On(form, () => form.Visible || form.ShowInTaskbar || Mapped(form)));
            NotifyIcon tray = Ui.Field<NotifyIcon>(form, "notifyIcon1");
            // NotifyIcon.OnClick is not public, so it is invoked by reflection to stand in for a
            // click on the tray icon.
            Ui.On(form, () => tray.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tray, new object[] { EventArgs.Empty }));
            Assert.True(Ui.On(form, () => form.Visible && form.ShowInTaskbar));
            // Restoring the form keeps the same UdpClient, so port 2000 stays held the whole time.
            Assert.Same(before, Ui.Field<UdpClient>(form, "udpListener"));

            Ui.Post(form, () => form.Close());
            // Close asks 你确定要关闭程序吗?, and answering Cancel leaves the form open.
            Assert.Equal("你确定要关闭程序吗?", Ui.Answer(DialogResult.Cancel));
            Assert.True(Ui.On(form, () => form.Visible));
        }
    }
}
