/*
 * Holds eight 16-bit words of switch state, 128 bits in all, and renders them as lines of hex
 * text. Set and get requests start with a "P" page line followed by "C" lines keyed by even
 * offsets. Reply forms are keyed by addresses counted from PageOffset.
 */
namespace PelveFen
{
	public class Switch
	{
		public const int Length = 8;
		public const int Bits = 16;
		public const int PageOffset = 0x3F0;
		public const int Page = 10;

		public ushort[] Data;

		public Switch()
		{
			Data = new ushort[Length];
		}

		/// <summary>
		/// Uses the given array as it is, and the text methods read Length entries from it.
		/// </summary>
		public Switch(ushort[] Data)
		{
			this.Data = Data;
		}

		public string[] sendSetArray()
		{
			string[] Result = new string[Length+1];
			Result[0] = "P"+Page.ToString("X1");
			for (int i=0; i<Length; i++)
			{
				// For example, i = 1 with Data[1] = 0x00FF gives "C0200FF".
				Result[i+1] = "C"+(2*i).ToString("X2")+Data[i].ToString("X4");
			}
			return (Result);
		}

		public string[] receiveSetArray()
		{
			string[] Result = new string[Length+1];
			Result[0] = PageOffset.ToString("X4");
			for (int i=0; i<Length; i++)
			{
				Result[i+1] = (2*i+PageOffset).ToString("X4")+Data[i].ToString("X4");
			}
			return (Result);
		}

		public string[] sendGetArray()
		{
			string[] Result = new string[Length+1];
			Result[0] = "P"+Page.ToString("X1");
			for (int i=0; i<Length; i++)
			{
				Result[i+1] = "C"+(2*i).ToString("X2")+"*";
			}
			return (Result);
		}

		public string[] receiveGetArray()
		{
			string[] Result = new string[Length+1];
			Result[0] = PageOffset.ToString("X4");
			for (int i=0; i<Length; i++)
			{
				Result[i+1] = Data[i].ToString("X4")+"+";
			}
			return (Result);
		}
	}
}
