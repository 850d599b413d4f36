/*
 * Holds one voucher of a series with its validity dates, a long CodValeQr and two independent
 * Canjeado and Anulado flags.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class DatosValesLiberadosSerieDto
    {
        public int CodVale { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public long CodValeQr { get; set; }
        public bool Canjeado { get; set; }
        public bool Anulado { get; set; }
    }
}
