/*
 * Holds one message field's number, names, length and format, and renders the number and the
 * length as hex text for building frames.
 */
using System;
using System.Linq;
using System.Text;

namespace ServicePOSShared.Models
{
    public class FieldMsg
    {
        public int FieldID { get; set; }
        public string FieldNameEN { get; set; }
        public string FieldNameES { get; set; }
        public int FieldLength { get; set; }
        public string FieldFormat { get; set; }

        /// <summary>
        /// Pads FieldID to at least two decimal digits, then writes each digit's ASCII byte as two
        /// hex characters: 1 gives "01", then "3031".
        /// </summary>
        public string FieldIDHexa
        {
            get
            {
                return BitConverter.ToString(Encoding.ASCII.GetBytes(FieldID.ToString("00"))).Replace("-", "");
            }
        }
        /// <summary>
        /// Writes the length as uppercase hex padded to four characters: 12 gives "000C". PadLeft
        /// never truncates, so values above FFFF come out longer.
        /// </summary>
        public string FieldLenghtHexa
        {
            get
            {
                return FieldLength.ToString("X").PadLeft(4, '0');
            }
        }

        private string HextoString(string InputText)
        {
            byte[] bb = Enumerable.Range(0, InputText.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(InputText.Substring(x, 2), 16)).ToArray();

            string hex = Encoding.ASCII.GetString(bb);
            return hex;
        }
    }
}
