/*
 * Keeps at most one open binary writer, binary reader, text writer and text reader in shared
 * static fields, and converts strings to and from a compressed Base64 form. Each Set method opens
 * its stream only when that stream's flag shows none is open. Callers then use the public field
 * directly and must call the matching Close method before opening another file of that kind. Open
 * failures and already-open cases are shown in a message box and returned as false instead of
 * being thrown. Compress and Decompress are inverses: UTF-8 bytes, a four-byte length prefix,
 * GZip, then Base64.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

namespace PelveFen
{
  internal static class FileUtils
  {
    /// <summary>
    /// Each public stream field is meaningful only while its paired flag is true; the flags, not
    /// null checks, decide whether the Set and Close methods act.
    /// </summary>
    public static BinaryWriter writeBin;
    private static bool writeBinOpen;
    public static BinaryReader readBin;
    private static bool readBinOpen;
    public static TextWriter writeTxt;
    private static bool writeTxtOpen;
    public static TextReader readTxt;
    private static bool readTxtOpen;

    /// <summary>
    /// Creates the file's folder if needed, then opens the file with FileMode.Create, which
    /// truncates any existing content. The filename must contain a slash or backslash: with
    /// neither, LastIndexOfAny gives -1 and Substring throws ArgumentOutOfRangeException before any
    /// message is shown.
    /// </summary>
    public static bool SetWriteBin(string filename)
    {
      // The folder ends at the last separator, a backslash or a slash.
      if (!Directory.Exists(filename.Substring(0, filename.LastIndexOfAny(new char[] { '\\', '/' }))))
      {
        Directory.CreateDirectory(filename.Substring(0, filename.LastIndexOfAny(new char[] { '\\', '/' })));
      }
      bool result;
      if (!writeBinOpen)
      {
        try
        {
          writeBin = new BinaryWriter(new FileStream(filename, FileMode.Create));
          writeBinOpen = true;
          result = true;
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
          // Only IO and access exceptions are caught here, so other exception types reach the
          // caller and leave the flag false.
          MessageBox.Show("This program does not have\npermission to access this directory.\nPlease either change the directory or\nallow use to that directory.", "Write Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          writeBinOpen = false;
          result = false;
        }
      }
      else
      {
        // A second Set while the writer is open is refused rather than replacing the writer, so
        // the existing stream stays usable until CloseWriteBin.
        MessageBox.Show("The BinaryWriter is currently open.\nPlease have it close before setting\na new writer or directory.", "Write Open Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }
      return result;
    }
    /// <summary>
    /// Does nothing when the flag is clear, so a second call has no further effect.
    /// </summary>
    public static void CloseWriteBin()
    {
      if (writeBinOpen)
      {
        writeBin.Close();
        writeBin.Dispose();
        writeBinOpen = false;
      }
    }
    public static bool IsOpenWriteBin()
    {
      return writeBinOpen;
    }

    /// <summary>
    /// Unlike the writers, a missing file returns false without a message, and no folder is
    /// created; an existing file is opened with FileMode.Open and read from the start.
    /// </summary>
    public static bool SetReadBin(string filename)
    {
      bool result;
      if (File.Exists(filename))
      {
        if (!readBinOpen)
        {
          try
          {
            readBin = new BinaryReader(new FileStream(filename, FileMode.Open));
            readBinOpen = true;
            result = true;
          }
          catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
          {
            MessageBox.Show("This program does not have\npermission to access this directory.\nPlease either change the directory or\nallow use to that directory.", "Read Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            readBinOpen = false;
            result = false;
          }
        }
        else
        {
          MessageBox.Show("The BinaryReader is currently open.\nPlease have it close before setting\na new reader or directory.", "Read Open Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return false;
        }
      }
      else
      {
        return false;
      }
      return result;
    }
    public static void CloseReadBin()
    {
      if (readBinOpen)
      {
        readBin.Close();
        readBin.Dispose();
        readBinOpen = false;
      }
    }
    public static bool IsOpenReadBin()
    {
      return readBinOpen;
    }

    /// <summary>
    /// Same flow as SetWriteBin, but wraps the stream in a StreamWriter, which writes UTF-8 by
    /// default and may hold text in its buffer until CloseWriteTxt closes it.
    /// </summary>
    public static bool SetWriteTxt(string filename)
    {
      if (!Directory.Exists(filename.Substring(0, filename.LastIndexOfAny(new char[] { '\\', '/' }))))
      {
        Directory.CreateDirectory(filename.Substring(0, filename.LastIndexOfAny(new char[] { '\\', '/' })));
      }
      bool result;
      if (!writeTxtOpen)
      {
        try
        {
          writeTxt = new StreamWriter(new FileStream(filename, FileMode.Create));
          writeTxtOpen = true;
          result = true;
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
          MessageBox.Show("This program does not have\npermission to access this directory.\nPlease either change the directory or\nallow use to that directory.", "Write Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          writeTxtOpen = false;
          result = false;
        }
      }
      else
      {
        MessageBox.Show("The TextWriter is currently open.\nPlease have it close before setting\na new writer or directory.", "Write Open Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }
      return result;
    }
    public static void CloseWriteTxt()
    {
      if (writeTxtOpen)
      {
        writeTxt.Close();
        writeTxt.Dispose();
        writeTxtOpen = false;
      }
    }
    public static bool IsOpenWriteTxt()
    {
      return writeTxtOpen;
    }

    /// <summary>
    /// Same flow as SetReadBin: returns false silently when the file is missing, and otherwise
    /// opens a StreamReader on it.
    /// </summary>
    public static bool SetReadTxt(string filename)
    {
      bool result;
      if (File.Exists(filename))
      {
        if (!readTxtOpen)
        {
          try
          {
            readTxt = new StreamReader(new FileStream(filename, FileMode.Open));
            readTxtOpen = true;
            result = true;
          }
          catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
          {
            MessageBox.Show("This program does not have\npermission to access this directory.\nPlease either change the directory or\nallow use to that directory.", "Read Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            readTxtOpen = false;
            result = false;
          }
        }
        else
        {
          MessageBox.Show("The BinaryReader is currently open.\nPlease have it close before setting\na new reader or directory.", "Read Open Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return false;
        }
      }
      else
      {
        return false;
      }
      return result;
    }
    public static void CloseReadTxt()
    {
      if (readTxtOpen)
      {
        readTxt.Close();
        readTxt.Dispose();
        readTxtOpen = false;
      }
    }
    public static bool IsOpenReadTxt()
    {
      return readTxtOpen;
    }

    /// <summary>
    /// String Compression Functionality
    /// </summary>
    public static string Decompress(string input)
    {
      // The input must be Base64 produced by Compress; malformed Base64 makes
      // Convert.FromBase64String throw FormatException. The recovered bytes are decoded as UTF-8,
      // which returns the original string.
      byte[] bytes = DecompressBytes(Convert.FromBase64String(input));
      return Encoding.UTF8.GetString(bytes);
    }
    /// <summary>
    /// Example: "abc" gives three UTF-8 bytes, so the result starts with the length 3 in
    /// BitConverter's machine byte order (03 00 00 00 on little-endian), then the GZip data, all
    /// Base64-encoded.
    /// </summary>
    public static string Compress(string input)
    {
      return Convert.ToBase64String(CompressBytes(Encoding.UTF8.GetBytes(input)));
    }
    /// <summary>
    /// Reads the length prefix written by CompressBytes, allocates exactly that many bytes and
    /// decompresses into them. If the GZip data ends early, the loop stops on a zero count and the
    /// unfilled tail of the buffer stays zero.
    /// </summary>
    private static byte[] DecompressBytes(byte[] input)
    {
      using (MemoryStream stream = new MemoryStream(input))
      {
        //get back the UNCOMPRESSED data length, value is saved in a four byte chunk at stream beginning
        byte[] intBytes = new byte[4];
        stream.Read(intBytes, 0, 4);
        // Uses the same machine byte order that BitConverter.GetBytes used when CompressBytes
        // wrote the prefix.
        int dataLength = BitConverter.ToInt32(intBytes, 0);
        using (GZipStream zip = new GZipStream(stream, CompressionMode.Decompress))
        {
          //prepare a buffer for UNCOMPRESSED data 
          byte[] buffer = new Byte[dataLength];
          // A single GZipStream.Read may return fewer bytes than requested, so it reads until the
          // buffer is full or the data ends.
          for (int read = 0, count = 1; read < dataLength && count > 0; read += count)
          {
            count = zip.Read(buffer, read, dataLength - read);
          }
          return buffer;
        }
      }
    }
    private static byte[] CompressBytes(byte[] input)
    {
      using (MemoryStream stream = new MemoryStream())
      {
        // Get the UNCOMPRESSED data length and put this value in a four byte chunck at stream beginning
        byte[] intBytes = BitConverter.GetBytes(input.Length);
        // The prefix goes straight into the MemoryStream before the GZipStream wraps it, so it
        // stays uncompressed and DecompressBytes can read it directly.
        stream.Write(intBytes, 0, 4);
        using (GZipStream zip = new GZipStream(stream, CompressionMode.Compress))
        {
          zip.Write(input, 0, input.Length);
          zip.Flush();
        }
        // ToArray runs after the GZipStream is disposed, which writes the GZip footer;
        // MemoryStream.ToArray still works after that dispose has closed the stream.
        return stream.ToArray();
      }
    }
  };
}
