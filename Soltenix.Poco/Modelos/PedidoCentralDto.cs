/*
 * Header of one NumPedido at a CodSucursal with Fecha, Entregado and Confirmado flags, user and
 * proveedor codes, and Referencia.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class PedidoCentralDto
    {
        public string CodSucursal { get; set; }
        public int NumPedido { get; set; }
        public DateTime Fecha { get; set; }
        public bool Entregado { get; set; }
        public string CodUsuario { get; set; }
        public bool Confirmado { get; set; }
        public string CodProveedor { get; set; }
        /// <summary>
        /// FechaConfirmada is nullable, so an unconfirmed order keeps it null while Confirmado
        /// reads false.
        /// </summary>
        public DateTime? FechaConfirmada { get; set; }
        public string Referencia { get; set; }
    }
}
