/*
 * Holds invoice-identifying values with no behavior: Fecha, Factura, NumAutorizacion, CodControl,
 * Nit, Nombre, and the CodSucursal and IdFactur pair.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class BuscaFacturaDto
    {

        public DateTime Fecha { get; set; }
        public int Factura { get; set; }
        public string NumAutorizacion { get; set; }
        public string CodControl { get; set; }
        public string Nit { get; set; }
        public string Nombre { get; set; }
        public int IdFactur { get; set; }
        public string CodSucursal { get; set; }
    }
}
