/*
 * Holds one voucher's int code, long CodValeQr, and its start and expiry dates.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ValeIndividualDto
    {
        public int CodVale { get; set; }
        public long CodValeQr { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
    }
}
