/*
 * One CodProducto with an int Cantidad, an Activo flag and a FechaRegistro.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ProductosPromocionOnlineDto
    {
        public string CodProducto { get; set; }
        public int Cantidad { get; set; }
        public bool Activo { get; set; }
        public DateTime FechaRegistro { get; set; }
    }
}
