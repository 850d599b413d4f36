/*
 * Verification row that links Qr, Estado, Descripcion, Cliente and Documento to an invoice through
 * idfactur and Factura2, with FechaGenera, FechaProceso, Monto and Cajero. Its idfactur is
 * lower-case, unlike IdFactur elsewhere.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ReporteVerifQR_bcpDto
    {
        public string Sucursal { get; set; }
        public string Qr { get; set; }
        public string Estado { get; set; }
        public string Descripcion { get; set; }
        public string Cliente { get; set; }
        public string Documento { get; set; }
        public DateTime FechaGenera { get; set; }
        public DateTime FechaProceso { get; set; }
        public int idfactur { get; set; }
        public decimal Monto { get; set; }
        public int Factura2 { get; set; }
        public string Cajero { get; set; }
    }
}
