/*
 * Holds one product line for a CodDelivery and Delivery number, with quantity, description and the
 * Presa, Soda, Producto, LocalLlevar and TextoExtra text fields.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class ProductosClientesDelivery
    {
        public string CodDelivery { get; set; }
        public string CodProducto { get; set; }
        public int Delivery { get; set; }
        public int Cantidad { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Precio and Debe are strings, so any arithmetic on them has to parse the text first.
        /// </summary>
        public string Precio { get; set; }
        public string Debe { get; set; }
        public string Presa { get; set; }
        public string Soda { get; set; }
        public string Producto { get; set; }
        public string LocalLlevar { get; set; }
        /// <summary>
        /// IdFactur is nullable, so a line can exist with no Factur id.
        /// </summary>
        public Nullable<int> IdFactur { get; set; }
        public string CodSucursal { get; set; }
        public string TextoExtra { get; set; }
        public System.DateTime FechaHoraRegistro { get; set; }

        public virtual StockProducto StockProducto { get; set; }
    }
}
