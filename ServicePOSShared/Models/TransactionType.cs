/*
 * Names a transaction type and keeps its header text next to that text's ASCII bytes and their hex
 * form.
 */
using System;
using System.Text;

namespace ServicePOSShared.Models
{
    public class TransactionType
    {
        public string Code { get; set; }
        public string Name { get; set; }
        private string _headerBits;
        public string HeaderBits
        {
            get
            {
                return _headerBits;
            }
            // Setting HeaderBits recomputes both derived values: "1000  1" gives "31303030202031",
            // with each space becoming 20.
            set
            {
                _headerBits = value;
                HeaderBytes = Encoding.ASCII.GetBytes(HeaderBits);
                HeaderHexa = BitConverter.ToString(HeaderBytes).Replace("-", "");
            }
        }
        public string HeaderHexa { get; set; }
        public byte[] HeaderBytes { get; set; }
    }
}
