/*
 * Records a product sold under a NroTransaccionBancaria, with NroHabilitacionCajero, origin and
 * destination accounts, CiCliente, branch code, registration time and a Facturado flag.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class ProductoQrTransaccionesTemp
    {
        public string NroTransaccionBancaria { get; set; }
        public string CodProducto { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public string NroCuentaOrigen { get; set; }
        public string NroCuentaDestino { get; set; }
        /// <summary>
        /// Cantidad and Importe are decimal, so quantities and amounts such as 0.10 are stored as
        /// exact base-ten values without floating-point rounding.
        /// </summary>
        public decimal Cantidad { get; set; }
        public decimal Importe { get; set; }
        public string CiCliente { get; set; }
        public System.DateTime FechaHoraRegistro { get; set; }
        public bool Facturado { get; set; }
        public string CodSucursal { get; set; }

        public virtual StockProducto StockProducto { get; set; }
        public virtual Sucursales Sucursales { get; set; }
    }
}
