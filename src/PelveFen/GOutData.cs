/*
 * Holds one GOut of five unsigned 16-bit values (four corner values and a duration), set to zeros,
 * from arguments, from a Scanner, or from a "PN"-tagged row of hex strings.
 */
using System;

namespace PelveFen
{
    public class GOutData
    {
        //Fields
        public GOut Values;

        //Constructor
        public GOutData() //Empty constructor
        {
            Values = new GOut(0x0, 0x0, 0x0, 0x0, 0x0);
        }

        public GOutData(Scanner inFile)
        {
            Values = new GOut(0x0, 0x0, 0x0, 0x0, 0x0);
            // Values are read in the order right front, left front, right rear, left rear,
            // duration, so the input must store them in that order.
            Values.RightFront = inFile.NextUShort();
            Values.LeftFront  = inFile.NextUShort();
            Values.RightRear  = inFile.NextUShort();
            Values.LeftRear   = inFile.NextUShort();
            Values.Duration   = inFile.NextUShort();
        }

        public GOutData(ushort rf, ushort lf, ushort rr, ushort lr, ushort dur)
        {
            Values = new GOut(rf, lf, rr, lr, dur);
        }

        public GOutData(GOut values)
        {
            Values = values;
        }

        //@pre Input array uses "PN" as it's start symbol.
        //@post Overwrites the values with the hexadecimal data from the array.
        public void overwriteValues(String[] array)
        {
            // Element 0 is the tag and elements 1 to 5 hold the values. Any other tag throws
            // before a value changes.
            if (!array[0].Equals("PN"))
            {
                throw new TypeLoadException("Array does not match the method's specifications.");
            }
            // Each entry is parsed as base 16, so "1F4" becomes 500. Text that is not hex, or is
            // above FFFF, throws, and fields assigned before it keep their new values.
            Values.RightFront = Convert.ToUInt16(array[1], 16);
            Values.LeftFront  = Convert.ToUInt16(array[2], 16);
            Values.RightRear  = Convert.ToUInt16(array[3], 16);
            Values.LeftRear   = Convert.ToUInt16(array[4], 16);
            Values.Duration   = Convert.ToUInt16(array[5], 16);
        }

        public string ToStringSaveData()
        {
            return Values.ToStringSaveData();
        }
    }
}
