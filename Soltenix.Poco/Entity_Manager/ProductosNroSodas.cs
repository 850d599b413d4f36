/*
 * Stores an optional NroSodas count per CodProducto in a byte, so 0 to 255, plus a nullable Activo
 * flag.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class ProductosNroSodas
    {
        public string CodProducto { get; set; }
        public Nullable<byte> NroSodas { get; set; }
        public Nullable<bool> Activo { get; set; }

        public virtual StockProducto StockProducto { get; set; }
    }
}
