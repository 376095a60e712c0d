// Stand-in for the TALDANO suspension controller, a device these machines lack (see README).
// It opens a pseudo-terminal, links it where SerialPort.GetPortNames finds it (by default
// /dev/ttyUSB0) and answers the controller's serial protocol as the tuner uses it. It keeps its
// state while it runs: the words of the three table sets, the travel calibration and the data
// log selection. Data log readings are simulated as it runs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace ControllerStandIn
{
    /// <summary>
    /// Main reads the pseudo-terminal's master side in a loop, sleeping 10 ms whenever a read
    /// returns nothing, and hands each byte to Controller.Receive, whose replies go back through a
    /// callback that writes to the master under its own lock. Controller is a single state machine
    /// guarded by one lock: in command mode it echoes and collects characters until a carriage
    /// return, then dispatches on the first character, while each dialog mode takes single keys
    /// until it ends with the prompt. The "j" command starts a background thread that sends frames
    /// under the same lock until a return puts the machine back in command mode. Stored words sit
    /// in three dictionaries, one per table set chosen with "O", each keyed by page base plus
    /// offset.
    /// </summary>
    static class Program
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100;

        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int symlink(string target, string link);
        [DllImport("libc")] static extern int unlink(string path);

        static void Main(string[] args)
        {
            string link = args.Length > 0 ? args[0] : "/dev/ttyUSB0";
            int master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            {
                Console.Error.WriteLine("No pseudo-terminal could be opened.");
                Environment.Exit(1);
            }
            string slave = Marshal.PtrToStringAnsi(ptsname(master));
            // Holding the slave side open keeps the line up between the tuner's sessions, and raw
            // mode stops the line discipline from echoing or translating anything itself.
            int hold = open(slave, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(hold, termios);
            cfmakeraw(termios);
            tcsetattr(hold, 0, termios);
            unlink(link);
            if (symlink(slave, link) != 0)
            {
                Console.Error.WriteLine("Cannot create " + link + " (it needs write access to its folder).");
                Environment.Exit(1);
            }
            Console.CancelKeyPress += (sender, e) => unlink(link);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => unlink(link);
            Console.WriteLine("Stand-in controller on " + link + " (" + slave + ")");

            object writing = new object();
            Controller controller = new Controller(text =>
            {
                byte[] bytes = Encoding.ASCII.GetBytes(text);
                lock (writing)
                {
                    write(master, bytes, (IntPtr)bytes.Length);
                }
            });
            byte[] buffer = new byte[256];
            while (true)
            {
                int count = (int)read(master, buffer, (IntPtr)buffer.Length);
                if (count <= 0)
                {
                    Thread.Sleep(10);
                    continue;
                }
                for (int i = 0; i < count; i++)
                {
                    controller.Receive((char)buffer[i]);
                }
            }
        }
    }

    /// <summary>
    /// The controller's console: commands end with a carriage return and are echoed; '>' is the
    /// prompt. Some commands open a dialog that takes bare Y or N keys, framed replies (*text*)
    /// and a return to end it.
    /// </summary>
    class Controller
    {
        enum Mode { Command, ZeroTravel, Calibrate, TotalTravel, TotalValue, Stream }

        const string BANNER = "TALDANO Suspension Controller (stand-in) 1.0";
        const int SWITCH_OFFSET = 0x3F0;
        static readonly string[] CORNERS = { "Left-Front", "Right-Front", "Left-Rear", "Right-Rear" };
        static readonly Dictionary<char, int> PAGES = new Dictionary<char, int>
        {
            { '0', 0 }, { '1', 80 }, { '2', 160 }, { '3', 240 }, { '4', 320 }, { '5', 368 }, { '6', 416 },
            { '7', 464 }, { '8', 512 }, { '9', 768 }, { 'A', SWITCH_OFFSET }, { 'E', 3088 }, { 'F', 3168 },
            { 'G', 3248 }, { 'H', 3328 }, { 'I', 72 }, { 'J', 152 }, { 'K', 232 }, { 'L', 312 }, { 'N', 3056 }
        };

        /// <summary>
        /// Loggable channels: name, minimum, maximum and grid intervals, as the tuner's graphs take
        /// them.
        /// </summary>
        static readonly (string Name, int Min, int Max, int Intervals)[] CHANNELS =
        {
            ("Vehicle_Speed", 0, 250, 10), ("Lateral_G", -15, 15, 6), ("Longitudinal_G", -15, 15, 6),
            ("Steering_Angle", -540, 540, 12), ("Throttle", 0, 100, 10), ("Brake_Pressure", 0, 150, 10),
            ("LF_Travel", -512, 512, 8), ("RF_Travel", -512, 512, 8), ("LR_Travel", -512, 512, 8), ("RR_Travel", -512, 512, 8),
            ("LF_Current", 0, 2000, 10), ("RF_Current", 0, 2000, 10), ("LR_Current", 0, 2000, 10), ("RR_Current", 0, 2000, 10),
            ("Supply_Voltage", 0, 16, 8)
        };
        static readonly (string Name, int[] Members)[] GROUPS =
        {
            ("Vehicle", new[] { 0, 3, 4, 5 }), ("Chassis", new[] { 1, 2 }),
            ("Travel", new[] { 6, 7, 8, 9 }), ("Dampers", new[] { 10, 11, 12, 13 })
        };

        private readonly Action<string> send;
        private readonly object state = new object();
        private readonly Dictionary<int, ushort>[] memory = { new Dictionary<int, ushort>(), new Dictionary<int, ushort>(), new Dictionary<int, ushort>() };
        private readonly StringBuilder line = new StringBuilder();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly Random noise = new Random();
        private readonly int[] zero = { 512, 512, 512, 512 };
        private readonly int[] droop = new int[4], compression = new int[4], totalTravel = new int[4];
        private Mode mode = Mode.Command;
        private int set = 0;
        private int page = -1;
        private int corner;
        private int step;
        private string digits;

        public Controller(Action<string> send)
        {
            this.send = send;
            // A new controller logs the first three channels.
            memory[0][SWITCH_OFFSET] = 0x0007;
        }

        public void Receive(char c)
        {
            lock (state)
            {
                switch (mode)
                {
                    case Mode.Stream:
                        if (c == '\r')
                        {
                            mode = Mode.Command;
                            send("\r\n>");
                        }
                        break;
                    case Mode.ZeroTravel:
                        answerZeroTravel(c);
                        break;
                    case Mode.Calibrate:
                        answerCalibrate(c);
                        break;
                    case Mode.TotalTravel:
                        answerTotalTravel(c);
                        break;
                    case Mode.TotalValue:
                        send(c.ToString());
                        digits += c;
                        if (digits.Length == 4)
                        {
                            totalTravel[corner] = Convert.ToInt32(digits, 16);
                            end("*" + CORNERS[corner] + " total travel set to " + (totalTravel[corner] / 1000m).ToString("0.000") + ".*");
                        }
                        break;
                    default:
                        if (c == '\r')
                        {
                            send("\r\n");
                            string command = line.ToString();
                            line.Clear();
                            execute(command);
                        }
                        else if (c != '\n')
                        {
                            send(c.ToString());
                            line.Append(c);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Ends a dialog or a command: its reply, then the prompt.
        /// </summary>
        private void end(string reply)
        {
            mode = Mode.Command;
            send(reply + "\r\n>");
        }

        private void execute(string command)
        {
            string name = command.Length > 0 ? command.Substring(0, 1) : "";
            string argument = command.Length > 1 ? command.Substring(1) : "";
            switch (name)
            {
                case "":
                    end("");
                    break;
                case "V":
                    end(BANNER);
                    break;
                case "R":
                    set = 0;
                    page = -1;
                    end(BANNER);
                    break;
                case "O":
                    if (argument == "1" || argument == "2" || argument == "3")
                    {
                        set = argument[0] - '1';
                        end((set * 0x400).ToString("X4"));
                    }
                    else
                    {
                        end("?");
                    }
                    break;
                case "P":
                    page = argument.Length == 1 && PAGES.ContainsKey(argument[0]) ? PAGES[argument[0]] : -1;
                    end(page < 0 ? "?" : page.ToString("X4"));
                    break;
                case "C":
                    end(word(argument));
                    break;
                case "Y":
                    mode = Mode.ZeroTravel;
                    send("*Zero the travel sensors at the present ride height?*");
                    break;
                case "A":
                    int number = argument.Length == 1 ? argument[0] - '1' : -1;
                    if (number >= 0 && number < 4)
                    {
                        corner = number;
                        step = 1;
                        mode = Mode.Calibrate;
                        send("*" + calibrationQuestion() + "*");
                    }
                    else if (number >= 4 && number < 8)
                    {
                        corner = number - 4;
                        mode = Mode.TotalTravel;
                        send("*Set the total travel of " + CORNERS[corner] + "?*");
                    }
                    else
                    {
                        end("?");
                    }
                    break;
                case "k":
                    end(channelList(Enumerable.Range(0, CHANNELS.Length)));
                    break;
                case "l":
                    end(channelList(selected()));
                    break;
                case "d":
                    end("*" + GROUPS.Length + "\r\n" + string.Join("\r\n", GROUPS.Select(g =>
                        "*" + g.Name + " " + string.Join(" ", Enumerable.Range(0, 8).Select(w =>
                            g.Members.Where(m => m / 16 == w).Aggregate(0, (bits, m) => bits | 1 << m % 16).ToString("X4")))))); 
                    break;
                case "t":
                    end(string.Join(" ", Enumerable.Range(0, 8).Select(w => selection(w).ToString("X4"))));
                    break;
                case "j":
                    mode = Mode.Stream;
                    new Thread(stream) { IsBackground = true }.Start();
                    break;
                default:
                    end("?");
                    break;
            }
        }

        /// <summary>
        /// "Cxx" and four hex digits store a word at offset xx of the selected page and answer its
        /// address and the word; "Cxx*" answers the stored word and '+'.
        /// </summary>
        private string word(string argument)
        {
            int offset;
            if (page < 0 || argument.Length < 3 || !int.TryParse(argument.Substring(0, 2), System.Globalization.NumberStyles.HexNumber, null, out offset))
            {
                return "?";
            }
            int address = page + offset;
            string value = argument.Substring(2);
            if (value == "*")
            {
                ushort stored;
                memory[set].TryGetValue(address, out stored);
                return stored.ToString("X4") + "+";
            }
            ushort parsed;
            if (value.Length != 4 || !ushort.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out parsed))
            {
                return "?";
            }
            memory[set][address] = parsed;
            return address.ToString("X4") + parsed.ToString("X4");
        }

        private void answerZeroTravel(char c)
        {
            if (c == 'Y')
            {
                send("Y");
                for (int i = 0; i < 4; i++)
                {
                    zero[i] = sensor(i);
                }
                end("*Travel zeroed at " + string.Join(", ", Enumerable.Range(0, 4).Select(i => CORNERS[i] + " " + zero[i])) + ".*");
            }
            else if (c == 'N')
            {
                send("N");
                end("*Zero travel cancelled; the zero points stay as they were.*");
            }
            else if (c == '\r')
            {
                end("");
            }
        }

        private string calibrationQuestion()
        {
            switch (step)
            {
                case 1:
                    return "Step 1 of 3: raise the " + CORNERS[corner] + " wheel to full droop. Record droop now?";
                case 2:
                    return "Step 2 of 3: lower the " + CORNERS[corner] + " wheel to full compression. Record compression now?";
                default:
                    return "Step 3 of 3: store the " + CORNERS[corner] + " calibration (droop " + droop[corner] + ", compression " + compression[corner] + ")?";
            }
        }

        /// <summary>
        /// Yes in the first two steps records a reading and answers it with the next question; No
        /// answers the next question alone. Yes in the last step confirms the recorded readings.
        /// </summary>
        private void answerCalibrate(char c)
        {
            if (c == '\r')
            {
                end("");
                return;
            }
            if (c != 'Y' && c != 'N')
            {
                return;
            }
            send(c.ToString());
            if (step == 3)
            {
                if (c == 'Y')
                {
                    end("*" + CORNERS[corner] + " calibration stored.*");
                }
                else
                {
                    end("");
                }
                return;
            }
            string result = "";
            if (c == 'Y')
            {
                int reading = sensor(corner);
                if (step == 1)
                {
                    droop[corner] = reading;
                    result = "*" + CORNERS[corner] + " droop recorded at " + reading + ".*";
                }
                else
                {
                    compression[corner] = reading;
                    result = "*" + CORNERS[corner] + " compression recorded at " + reading + ".*";
                }
            }
            step++;
            send(result + "*" + calibrationQuestion() + "*");
        }

        private void answerTotalTravel(char c)
        {
            if (c == 'Y')
            {
                send("Y");
                digits = "";
                mode = Mode.TotalValue;
            }
            else if (c == 'N')
            {
                send("N");
                end("*" + CORNERS[corner] + " total travel left at " + (totalTravel[corner] / 1000m).ToString("0.000") + ".*");
            }
            else if (c == '\r')
            {
                end("");
            }
        }

        /// <summary>
        /// The data log selection: the eight words of page A in the first table set.
        /// </summary>
        private ushort selection(int w)
        {
            ushort bits;
            memory[0].TryGetValue(SWITCH_OFFSET + 2 * w, out bits);
            return bits;
        }

        private IEnumerable<int> selected()
        {
            return Enumerable.Range(0, CHANNELS.Length).Where(i => (selection(i / 16) & 1 << i % 16) != 0);
        }

        private static string channelList(IEnumerable<int> channels)
        {
            return "*" + channels.Count() + "\r\n" + string.Join("\r\n", channels.Select(i =>
                CHANNELS[i].Min + " " + CHANNELS[i].Max + " " + CHANNELS[i].Intervals + " " + CHANNELS[i].Name));
        }

        /// <summary>
        /// Sends a frame of the selected channels' readings every 100 ms until a return ends it.
        /// </summary>
        private void stream()
        {
            int[] channels = selected().ToArray();
            while (true)
            {
                lock (state)
                {
                    if (mode != Mode.Stream)
                    {
                        return;
                    }
                    send(string.Join(" ", channels.Select(reading)) + " *\r\n");
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// A raw travel sensor reading of a corner: the body rolling and pitching over the zero
        /// point of a level car, with some noise.
        /// </summary>
        private int sensor(int i)
        {
            double t = clock.Elapsed.TotalSeconds;
            double roll = 120 * Math.Sin(t / 2) * (i % 2 == 0 ? 1 : -1);
            double pitch = 80 * Math.Sin(t / 3) * (i < 2 ? 1 : -1);
            return (int)(512 + roll + pitch) + noise.Next(-5, 6);
        }

        private int reading(int channel)
        {
            double t = clock.Elapsed.TotalSeconds;
            double lateral = 12 * Math.Sin(t / 2), longitudinal = 10 * Math.Sin(t / 3);
            int value;
            switch (channel)
            {
                case 0: value = (int)(120 + 80 * Math.Sin(t / 5)); break;
                case 1: value = (int)lateral; break;
                case 2: value = (int)longitudinal; break;
                case 3: value = (int)(-45 * lateral); break;
                case 4: value = (int)Math.Max(0, 8 * longitudinal); break;
                case 5: value = (int)Math.Max(0, -12 * longitudinal); break;
                case 6: case 7: case 8: case 9: value = sensor(channel - 6) - zero[channel - 6]; break;
                case 14: return 13 + noise.Next(0, 2);
                default: value = (int)(800 + 40 * Math.Abs(lateral + longitudinal) * (channel % 2 == 0 ? 1 : 0.8)); break;
            }
            value += noise.Next(-2, 3);
            return Math.Max(CHANNELS[channel].Min, Math.Min(CHANNELS[channel].Max, value));
        }
    }
}
