/*
 * Has the fields of RefrigeriosDetalle plus CodUsuarioAnulo and a required FechaHoraRegistro, and
 * refers to the same Refrigerios and StockProducto records.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class RefrigeriosDetalleAnulado
    {
        public string CodSucursal { get; set; }
        public int NumRefrigerio { get; set; }
        public string CodProducto { get; set; }
        public int Cantidad { get; set; }
        public string CodUsuarioRefrigerio { get; set; }
        /// <summary>
        /// CodUsuarioAnulo is a separate field from CodUsuarioRefrigerio, so both users stay
        /// recorded on the line.
        /// </summary>
        public string CodUsuarioAnulo { get; set; }
        public System.DateTime FechaHoraRegistro { get; set; }

        public virtual Refrigerios Refrigerios { get; set; }
        public virtual StockProducto StockProducto { get; set; }
    }
}
