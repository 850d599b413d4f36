/*
 * One product line of a delivery order: product code, quantity, description and option texts, an
 * optional invoice link, branch, extra text and registration time.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ProductosClientesDeliveryDto
    {
        public string CodDelivery { get; set; }
        public string CodProducto { get; set; }
        public int Delivery { get; set; }
        public int Cantidad { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Precio and Debe are strings, so any numeric use needs parsing first.
        /// </summary>
        public string Precio { get; set; }
        public string Debe { get; set; }
        public string Presa { get; set; }
        public string Soda { get; set; }
        public string Producto { get; set; }
        public string LocalLlevar { get; set; }
        /// <summary>
        /// IdFactur is nullable and stays null until an invoice id is set.
        /// </summary>
        public Nullable<int> IdFactur { get; set; }
        public string CodSucursal { get; set; }
        public string TextoExtra { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
    }
}
