/*
 * Splits a string into tokens and typed values, reading forward through a StringReader that is
 * used up as it goes. Carriage returns are stripped on construction and on Append, so only spaces
 * and '\n' separate tokens. Methods that look ahead without consuming (Contains, PeekAll) read the
 * rest and rebuild the reader from it, which keeps the read position. The typed readers loop on
 * Next and skip tokens that fail a character filter or a conversion. When the input runs out they
 * stop by letting Next's exception through, and SerialComm uses them to parse the saved port
 * settings.
 */
using System;
using System.IO;
using System.Linq;

namespace PelveFen
{
    public class Scanner
    {
        /// <summary>
        /// Holds only the unread part: each read shortens it, and Append, Contains and PeekAll
        /// replace it with a new reader over the remainder.
        /// </summary>
        StringReader text;

        public Scanner(string s)
        {
            // Removing '\r' turns "\r\n" line ends into '\n', which Next treats as a separator.
            this.text = new StringReader(s.Replace("\r", ""));
        }

        public void Dispose()
        {
            text.Dispose();
        }

        public void Close()
        {
            text.Close();
        }

        public void Append(String s)
        {
            // Puts s after the unread remainder; text that was already consumed is not brought
            // back.
            text = new StringReader(text.ReadToEnd() + s.Replace("\r", ""));
        }

        public bool Contains(String value)
        {
            // ReadToEnd empties the reader, so the reader is rebuilt from the same text to leave
            // the read position where it was.
            String scanText = text.ReadToEnd();
            text = new StringReader(scanText);

            return scanText.Contains(value);
        }

        public bool Contains(Char value)
        {
            String scanText = text.ReadToEnd();
            text = new StringReader(scanText);

            return scanText.Contains(value);
        }

        public String ReadAll()
        {
            // Unlike PeekAll, this consumes the remainder, so later reads see empty input.
            return text.ReadToEnd();
        }

        public String PeekAll()
        {
            String scanText = text.ReadToEnd();

            text = new StringReader(scanText);

            return scanText;
        }

        /// <summary>
        /// Skips index characters, then returns the next length characters; on "abcdef",
        /// NextInterval(2, 3) returns "cde" and leaves "f". Running out while skipping throws
        /// IndexOutOfRangeException, and running out while collecting throws
        /// NullReferenceException, after the characters read so far are already consumed.
        /// </summary>
        public String NextInterval(int index, int length)
        {
            String ret = "";

            for (int i = 0; i < index; i++)
            {
                if (text.Read() == -1)
                {
                    throw new IndexOutOfRangeException();
                }
            }
            for (int i = 0; i < length; i++)
            {
                if (text.Peek() == -1)
                {
                    throw new NullReferenceException();
                }
                ret += ((char)text.Read()).ToString();
            }

            return ret;
        }

        public String NextInterval(int length)
        {
            String ret = "";

            for (int i = 0; i < length; i++)
            {
                ret += ((char)text.Read()).ToString();
            }

            return ret;
        }

        public String Next()
        {
            String ret = "";

            // 32, 10 and 13 are space, '\n' and '\r'; leading separators are skipped before the
            // token starts.
            while (text.Peek() == 32 || text.Peek() == 10 || text.Peek() == 13)
            {
                text.Read();
            }

            // An empty or all-separator remainder throws NullReferenceException, which is how each
            // typed reader below ends once the input is used up.
            if(text.Peek() == -1)
            {
                throw new NullReferenceException();
            }

            // The token stops at a space, '\n' or the end, and that separator stays unread for the
            // next call's skip; other characters such as tabs become part of the token.
            while (text.Peek() != 32 && text.Peek() != -1 && text.Peek() != 10)
            {
                ret += ((char)text.Read()).ToString();
            }

            return ret;
        }

        /// <summary>
        /// Unlike Next, this skips no leading whitespace, and it consumes the divider; "a,,b" split
        /// on ',' gives "a", then "", then "b".
        /// </summary>
        public String Next(Char divider)
        {
            String ret = "";

            if (text.Peek() == -1)
            {
                throw new NullReferenceException();
            }

            while (text.Peek() != divider && text.Peek() != -1)
            {
                ret += ((char)text.Read()).ToString();
            }

            if (text.Peek() == divider)
            {
                text.Read();
            }

            return ret;
        }

        public char NextChar()
        {
            if (text.Peek() == -1)
            {
                throw new NullReferenceException();
            }

            return (char)text.Read();
        }

        /// <summary>
        /// ReadLine consumes the '\n' but leaves it out of the returned line.
        /// </summary>
        public String NextLine()
        {
            if(text.Peek() == -1)
            {
                throw new NullReferenceException();
            }

            return text.ReadLine();
        }

        /// <summary>
        /// Tokens that fail PossibleInt or Convert, such as the out-of-range "99999999999", are
        /// dropped and the next token is tried. The loop ends only by returning a value or by Next
        /// throwing at the end of input.
        /// </summary>
        public int NextInt()
        {
            String val = "";

            while (true)
            {
                val = Next();
                if (PossibleInt(val))
                {
                    try
                    {
                        return Convert.ToInt32(val);
                    }
                    catch {}
                }
            }
        }

        public uint NextUInt()
        {
            String val = "";

            while (true)
            {
                val = Next();
                // A leading minus fails this digit-only filter, so "-5" is skipped rather than
                // causing a conversion error.
                if (PossibleUInt(val))
                {
                    try
                    {
                        return Convert.ToUInt32(val);
                    }
                    catch { }
                }
            }
        }

        public Int16 NextShort()
        {
            String val = "";

            while (true)
            {
                val = Next();
                // Uses the signed filter; a value outside Int16 range, such as "40000", fails the
                // conversion and is skipped.
                if (PossibleInt(val))
                {
                    try
                    {
                        return Convert.ToInt16(val);
                    }
                    catch { }
                }
            }
        }

        public UInt16 NextUShort()
        {
            String val = "";

            while (true)
            {
                val = Next();
                if (PossibleUInt(val))
                {
                    try
                    {
                        return Convert.ToUInt16(val);
                    }
                    catch { }
                }
            }
        }

        public long NextLong()
        {
            String val = "";

            while (true)
            {
                val = Next();
                if (PossibleInt(val))
                {
                    try
                    {
                        return Convert.ToInt64(val);
                    }
                    catch { }
                }
            }
        }

        public ulong NextULong()
        {
            String val = "";

            while (true)
            {
                val = Next();
                if (PossibleUInt(val))
                {
                    try
                    {
                        return Convert.ToUInt64(val);
                    }
                    catch { }
                }
            }
        }

        public double NextDouble()
        {
            String val = "";

            while (true)
            {
                val = Next();
                if (PossibleDec(val))
                {
                    try
                    {
                        return Convert.ToDouble(val);
                    }
                    catch { }
                }
            }
        }

        public float NextFloat()
        {
            String val = "";

            while (true)
            {
                val = Next();
                if (PossibleDec(val))
                {
                    try
                    {
                        return Convert.ToSingle(val);
                    }
                    catch { }
                }
            }
        }

        public Byte NextByte()
        {
            String val = "";

            while (true)
            {
                val = Next();
                // Values above 255, such as "300", pass the digit filter but fail the conversion
                // and are skipped.
                if (PossibleUInt(val))
                {
                    try
                    {
                        return Convert.ToByte(val);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// No character filter is used: any token Convert.ToBoolean accepts, such as "true" or
        /// "False", is returned, and all others are skipped.
        /// </summary>
        public bool NextBoolean()
        {
            String val = "";

            while (true)
            {
                val = Next();
                try
                {
                    return Convert.ToBoolean(val);
                }
                catch { }
            }
        }

        /// <summary>
        /// 48 to 57 are the codes of '0' to '9'.
        /// </summary>
        private bool PossibleUInt(String text)
        {
            foreach (char i in text)
            {
                if (i < 48 || i > 57) // ! [0-9]
                {
                    return false;
                }
            }

            return true;
        }

        private bool PossibleInt(String text)
        {
            // IndexOf('-', 1) finds a minus anywhere after the first character, so only a leading
            // minus passes: "-12" passes, "1-2" fails. A lone "-" passes here and is then dropped
            // when Convert fails.
            if(text.IndexOf('-', 1) > 0)
            {
                return false;
            }

            foreach (char i in text)
            {
                if ((i < 48 || i > 57) && i != '-') // ! [-0-9] 
                {
                    return false;
                }
            }

            return true;
        }

        private bool PossibleDec(String text)
        {
            if (text.IndexOf('-', 1) > 0)
            {
                return false;
            }
            // Searches for a second '.' after the first one; "1.2.3" fails. With no '.', IndexOf
            // gives -1, the search starts at 0, and it also finds nothing.
            if(text.IndexOf('.', text.IndexOf('.') + 1) > 0)
            {
                return false;
            }
            foreach (char i in text)
            {
                if ((i < 48 || i > 57) && i != '.' && i != '-') // ! [-.0-9]
                {
                    return false;
                }
            }

            return true;
        }
    }
}
