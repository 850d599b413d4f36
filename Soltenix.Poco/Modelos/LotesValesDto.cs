/*
 * Holds one voucher batch's reference, client, batch number, backing invoice number and its start
 * and expiry dates, all non-nullable.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class LotesValesDto
    {
        public string CodReferencia { get; set; }
        public string CodCliente { get; set; }
        public int NumLiberado { get; set; }
        public DateTime FechaInicio { get; set; }
        public int FacturaRespaldo { get; set; }
        public DateTime FechaExpiracion { get; set; }
    }
}
