/*
 * Invoice result record with a 64-bit id, external id, cuf and cufd codes, emission date and type
 * as strings, an integer invoice number, a QR string, a legend and an integer tipometodopago.
 */
using System;

namespace Soltenix.Poco.Modelos.Sfe
{
    public class FacturaKrakenResponseDto
    {
        /// <summary>
        /// Int64 so that ids beyond the int range of 2147483647 still fit.
        /// </summary>
        public Int64 id { get; set; }
        public string externalId { get; set; }
        public string cuf { get; set; }
        public string emissionDate { get; set; }
        public string emissionType { get; set; }
        public string cufd { get; set; }
        public int invoiceNumber { get; set; }
        public string qrcodeString { get; set; }
        public string legend { get; set; }
        public int tipometodopago { get; set; }
    }
}
