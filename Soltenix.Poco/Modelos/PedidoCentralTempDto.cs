/*
 * Has exactly the same property names and types as PedidoCentralDto, so values map across one to
 * one, including the nullable FechaConfirmada.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class PedidoCentralTempDto
    {
        public string CodSucursal { get; set; }
        public int NumPedido { get; set; }
        public DateTime Fecha { get; set; }
        public bool Entregado { get; set; }
        public string CodUsuario { get; set; }
        public bool Confirmado { get; set; }
        public string CodProveedor { get; set; }
        public DateTime? FechaConfirmada { get; set; }
        public string Referencia { get; set; }
    }
}
