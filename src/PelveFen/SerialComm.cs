/*
 * Wraps one shared SerialPort for the whole application and configures it from defaults, from a
 * saved file or from list indexes. It opens the port with a device handshake, then sends and
 * receives text. Settings go to and from port_config.bin under the user's Personal folder through
 * FileUtils, as "Port_Name: X\nBaud_Rate: N", which Scanner parses back. The write methods do
 * nothing while the port is closed and send each char as one byte. Timing uses Sleep methods that
 * spin on a Stopwatch and block the caller.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace PelveFen
{
	public static class SerialComm
	{
		/// <summary>
		/// The single port that every method configures and uses; because the class is static,
		/// settings carry over between calls.
		/// </summary>
		private static SerialPort serialPort = new SerialPort();

		/// <summary>
		/// Takes the first port name the system reports, at 57600 bps, 8 data bits, no parity, one
		/// stop bit, no handshake and 500 ms timeouts, then saves the choice. With no ports,
		/// GetPortNames gives an empty array, so [0] throws IndexOutOfRangeException, which the
		/// first catch handles.
		/// </summary>
		public static bool SettingsDefault()
		{
			serialPort.Parity = Parity.None;
			serialPort.DataBits = 8;
			serialPort.StopBits = StopBits.One;
			serialPort.Handshake = Handshake.None;
			serialPort.RtsEnable = false;
			serialPort.DtrEnable = false;
			serialPort.ReadTimeout = 500;
			serialPort.WriteTimeout = 500;
			serialPort.BaudRate = 57600;
			try
			{
				serialPort.PortName = SerialPort.GetPortNames()[0];
			}
			catch (IndexOutOfRangeException)
			{
				MessageBox.Show("No port could be found.\n" +
								 "Please check your hardware to\n"+
								 "make sure it is connected or enabled", "Port Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			catch (Exception except)
			{
                MessageBox.Show(except.Message, "Unknown Port Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// Spaces in the port name become underscores so that Scanner.Next, which splits on
			// spaces, reads the whole name back as one token.
			if (FileUtils.SetWriteBin(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PelveFen\\port_config.bin"))
			{
				FileUtils.writeBin.Write("Port_Name: " + serialPort.PortName.Replace(' ', '_') + "\nBaud_Rate: " + serialPort.BaudRate);
			}

            // CloseWriteBin runs whether or not SetWriteBin succeeded.
            FileUtils.CloseWriteBin();

            return true;
		}

		/// <summary>
		/// Returns false when the file cannot be opened, when its content does not parse, or when
		/// the saved port is not among the present ports. In that last case the port has still been
		/// set to the file's values.
		/// </summary>
		public static bool SettingsFromFile()
		{
			serialPort.Parity = Parity.None;
			serialPort.DataBits = 8;
			serialPort.StopBits = StopBits.One;
			serialPort.Handshake = Handshake.None;
			serialPort.RtsEnable = false;
			serialPort.DtrEnable = false;
			serialPort.ReadTimeout = 500;
			serialPort.WriteTimeout = 500;

			if (FileUtils.SetReadBin(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PelveFen\\port_config.bin"))
			{
				// The reader is closed before parsing because the whole saved string is already in
				// memory.
				Scanner input = new Scanner(FileUtils.readBin.ReadString());
                FileUtils.CloseReadBin();
                try
                {
                    // The first token, the "Port_Name:" label, is discarded. NextInt then skips
                    // "Baud_Rate:" because it fails the digit filter, and reads the number after
                    // it.
                    input.Next();
                    String portName = input.Next();
                    int baudRate = input.NextInt();

                    serialPort.PortName = portName;
                    serialPort.BaudRate = baudRate;

                    if(GetPortNameIndex() == -1)
                    {
                        return false;
                    }

                    return true;
                }
                catch (Exception)
                {
					MessageBox.Show("The port_config.bin file is corrupted.\n" +
									 "Settings may be wrong because of this.", "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Both arguments are indexes into GetPortNames() and GetBaudRates(), not values; index 7
		/// selects 57600. Returns false, changing nothing, when no port is selected (-1).
		/// </summary>
		public static bool SettingsFromIndex(int portName, int baudRate)
		{
			if (portName < 0)
			{
				return false;
			}
			serialPort.Parity = Parity.None;
			serialPort.DataBits = 8;
			serialPort.StopBits = StopBits.One;
			serialPort.Handshake = Handshake.None;
			serialPort.RtsEnable = false;
			serialPort.DtrEnable = false;
			serialPort.ReadTimeout = 500;
			serialPort.WriteTimeout = 500;
			// An index past the end of the current port list throws IndexOutOfRangeException.
			serialPort.PortName = SerialPort.GetPortNames()[portName];

			// Same order as GetBaudRates and GetBaudRateIndex; all three lists must stay in step
			// for the indexes to match.
			int[] baudRates = { 1200, 2400, 4800, 9600, 14400, 19200, 38400, 57600, 115200 };

			serialPort.BaudRate = baudRates[baudRate];

			if(FileUtils.SetWriteBin(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PelveFen\\port_config.bin"))
			{
					FileUtils.writeBin.Write("Port_Name: " + serialPort.PortName.Replace(' ', '_') + "\nBaud_Rate: " + serialPort.BaudRate);
			}

            FileUtils.CloseWriteBin();

            return true;
		}

		/// <summary>
		/// Empty when nothing has arrived: Mono's ReadExisting would wait for the read timeout and
		/// throw instead.
		/// </summary>
		public static String ReadIn()
		{
			return serialPort.BytesToRead > 0 ? serialPort.ReadExisting() : "";
		}

		/// <summary>
		/// Waits timeout milliseconds first so that bytes have time to arrive.
		/// </summary>
		public static String ReadIn(int timeout)
		{
			SerialComm.Sleep(timeout);
			return ReadIn();
		}

		public static void WriteOut(String text)
		{
			if (serialPort.IsOpen)
			{
				for (int i = 0; i < text.Length; i++)
				{
					// Each char is cast to a byte, which keeps only its low 8 bits.
					serialPort.Write(new Byte[] { (Byte)text[i] }, 0, 1);
				}
			}
		}

		public static void WriteOut(String text, int timeout)
		{
			if (serialPort.IsOpen)
			{
				for (int i = 0; i < text.Length; i++)
				{
					// The delay comes before every byte, so a 10-character string with timeout 1
					// takes at least 10 ms.
					SerialComm.Sleep(timeout);
					serialPort.Write(new Byte[] { (Byte)text[i] }, 0, 1);
				}
			}
		}

		public static void WriteOutLine(String text)
		{
			if (serialPort.IsOpen)
			{
				for (int i = 0; i < text.Length; i++)
				{
					serialPort.Write(new Byte[] { (Byte)text[i] }, 0, 1);
				}
				// Lines end with '\r' only, with no '\n'.
				serialPort.Write("\r");
			}
		}

        public static void Sleep(long milliseconds)
        {
            Stopwatch st = new Stopwatch();
            st.Start();
            // Busy-waits, so the calling thread does no other work and keeps a core busy until the
            // time has passed.
            do { } while (st.ElapsedMilliseconds < milliseconds);
            st.Stop();
        }

        public static void SleepTicks(long ticks)
        {
            Stopwatch st = new Stopwatch();
            st.Start();
            // Counts Stopwatch ticks, whose length depends on Stopwatch.Frequency; they are not
            // TimeSpan ticks.
            do { } while (st.ElapsedTicks < ticks);
            st.Stop();
        }
		
		public static void Sleep(TimeSpan timeout)
		{
			Stopwatch st = new Stopwatch();
            st.Start();
            do { } while (st.Elapsed < timeout);
            st.Stop();
		}

		public static void WriteOutLine(String text, int timeout)
		{
			if (serialPort.IsOpen)
			{
				for (int i = 0; i < text.Length; i++)
				{
					SerialComm.Sleep(timeout);
					serialPort.Write(new Byte[] { (Byte)text[i] }, 0, 1);
				}
				SerialComm.Sleep(timeout);
				serialPort.Write("\r");
			}
		}

        /// <summary>
        /// Sends text in blockSize chunks with a delay before each, then the leftover, then '\r'.
        /// Ten characters with blockSize 4 go out as two 4-byte blocks, then the last 2 characters
        /// (Substring from 8). When the length divides evenly, the leftover write has zero bytes,
        /// and a blockSize of 0 throws DivideByZeroException.
        /// </summary>
        public static void WriteOutLine(String text, int timeout, int blockSize)
        {
            if (serialPort.IsOpen)
            {
                for (int i = 0; i < text.Length / blockSize; i++)
                {
                    SerialComm.Sleep(timeout);
                    serialPort.Write(text.Substring(i * blockSize, blockSize).Select(x => (Byte)x).ToArray(), 0, blockSize);
                }
                SerialComm.Sleep(timeout);
                serialPort.Write(text.Substring(text.Length - (text.Length % blockSize)).Select(x => (Byte)x).ToArray(), 0, (text.Length % blockSize));
                SerialComm.Sleep(timeout);
                serialPort.Write("\r");
            }
        }

		public static void WriteOutReturn()
		{
			if (serialPort.IsOpen)
			{
				serialPort.Write("\r");
			}
		}

		public static void WriteOutReturn(int timeout)
		{
			if (serialPort.IsOpen)
			{
                SerialComm.Sleep(timeout);
				serialPort.Write("\r");
			}
		}

		/// <summary>
		/// Opens the port and does a version handshake; the port stays open only when the device
		/// answers with "TALDANO ".
		/// </summary>
		public static bool StartReadWrite()
		{
			try
			{
				serialPort.Open();
			}
			catch (System.IO.IOException)
			{
				MessageBox.Show("Port cannot be found or not set properly.\n" +
								 "Please try to reset the port settings.", "Port Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				MessageBox.Show("Port is currently in use.\n" +
								 "Please terminate anything\n" +
								 "that is using the port.", "Port Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			catch (Exception except)
			{
				MessageBox.Show(except.Message, "Port Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

            // A lone return followed by "V" asks the device for its version. The reply is polled
            // every millisecond for up to 1000 rounds, at least about one second, and polling
            // stops early on either marker.
            SerialComm.WriteOutReturn(1);
            SerialComm.WriteOutLine("V", 1);
            String startup = SerialComm.ReadIn(1);

            for (int i = 0; i < 1000; i++)
            {
                startup += SerialComm.ReadIn(1);
                if (startup.Contains("TALDANO ") || startup.Contains("Ver "))
                {
                    break;
                }
            }

			// A "Ver " reply without "TALDANO " gets up to three "R" resets, each followed by a
			// fresh "V" query.
			if (startup.Contains("Ver "))
			{
				for(int i = 0; i < 3; i++)
				{
					SerialComm.WriteOutLine("R");
					// Reading for 100 ms drops whatever the device sends in answer to the reset.
					SerialComm.ReadIn(100);
                    SerialComm.Sleep(200);
					SerialComm.WriteOutLine("V", 1);
					startup = SerialComm.ReadIn(1);
					for (int j = 0; j < 1000; j++)
					{
						startup += SerialComm.ReadIn(1);
						if (startup.Contains("TALDANO ") || startup.Contains("Ver "))
						{
							break;
						}
					}
					if (startup.Contains("TALDANO "))
					{
						break;
					}
				}
			}

            if (startup.Contains("TALDANO "))
			{
				// After a good reply, reading continues until a '>' appears after the last
				// "TALDANO ", so the prompt is used up before the caller writes. The method
				// returns true even if no '>' appears.
				for(int i = 0; i < 1000; i++)
				{
                    startup += SerialComm.ReadIn(1);
					if (startup.LastIndexOf('>') > startup.LastIndexOf("TALDANO "))
					{
						break;
					}
				}
                return true;
			}
			else
			{
				// The port is closed again, so a failed handshake leaves it closed.
				SerialComm.StopReadWrite();
				MessageBox.Show("Device is not responding correctly.\n" +
								 "Check to make sure the correct port is set,\n" +
								 "and that the device is working correctly.", "Device Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		public static void StopReadWrite()
		{
			serialPort.Close();
		}

		public static bool IsOpen()
		{
			return serialPort.IsOpen;
		}

		public static String[] GetPortNames()
		{
			return SerialPort.GetPortNames();
		}

		public static String[] GetBaudRates()
		{
			return new String[]{"1200 bps", "2400 bps", "4800 bps", "9600 bps", "14400 bps", "19200 bps", "38400 bps", "57600 bps", "115200 bps"};
		}

		/// <summary>
		/// Gives the configured name's position in the current port list, or -1 when it is absent;
		/// the comparison is exact and case-sensitive.
		/// </summary>
		public static int GetPortNameIndex()
		{
			String[] portNames = SerialPort.GetPortNames();

			for(int i = 0; i < portNames.Length; i++)
			{
				if(portNames[i].Equals(serialPort.PortName))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns -1 when the port's rate is not one of the nine listed.
		/// </summary>
		public static int GetBaudRateIndex()
		{
			int[] baudRates = {1200, 2400, 4800, 9600, 14400, 19200, 38400, 57600, 115200};

			for(int i = 0; i < baudRates.Length; i++)
			{
				if(baudRates[i] == serialPort.BaudRate)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
