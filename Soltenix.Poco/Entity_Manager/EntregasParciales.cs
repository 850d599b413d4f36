/*
 * Row recording a decimal Cantidad of one CodInsumo under a NumPedido, with a reference to
 * PedidosCentral; Anulado is nullable, so unset differs from false.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class EntregasParciales
    {
        public int EntregasParcialesId { get;set; }
        public int NumEntregaParcial { get;set; }
        public int NumPedido { get;set; }
        public string CodInsumo { get;set; }
        public System.DateTime Fecha { get;set; }
        public string CodSucursal { get;set; }
        public decimal Cantidad { get;set; }
        public string CodUsuario { get;set; }
        public Nullable<bool> Anulado { get;set; }

        public virtual PedidosCentral PedidosCentral { get;set; }
    }
}
