/*
 * Row for one product line on a table order. It holds a key, table and comanda numbers, product
 * code and description, and a nullable quantity, unit price and Debe amount. It also has free-text
 * Presa, Soda, Producto and Extras fields, the customer name, and the user code linked through the
 * virtual Personal property.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class AsignacionAtencionMesa
    {
        public int AsignacionAtencionMesaId { get; set; }
        /// <summary>
        /// A short, so table numbers above 32767 cannot be stored.
        /// </summary>
        public short NroMesa { get; set; }
        public int Comanda { get; set; }
        public string CodProducto { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Quantity and the amounts are nullable; code that multiplies them must handle null.
        /// </summary>
        public Nullable<int> Cantidad { get; set; }
        public Nullable<decimal> PrecioUnitario { get; set; }
        public Nullable<decimal> Debe { get; set; }
        public string Presa { get; set; }
        public string Soda { get; set; }
        public string Producto { get; set; }
        public string Extras { get; set; }
        public string NombreCliente { get; set; }
        public string CodUsuario { get; set; }

        public virtual Personal Personal { get; set; }

    }
}
