/*
 * Plain holder whose numeric-looking values (Equivalencia, SaldoActual, both stock bounds,
 * CantidadPedido and CantidadRecibida) are all strings, so callers must parse them before
 * comparing or summing. Only Entregado and Confirmado are typed, as bools. Codigo and CodigoInsumo
 * are separate members.
 */
namespace Soltenix.Poco.Modelos
{
    public class ObtieneDetalleDePedidoDto
    {
        public string Codigo { get; set; }
        public string Articulo { get; set; }
        public string Unidad { get; set; }
        public string Unidad2 { get; set; }
        public string Equivalencia { get; set; }
        public string SaldoActual { get; set; }
        public string StockMinimo { get; set; }
        public string StockMaximo { get; set; }
        public string CantidadPedido { get; set; }
        public bool Entregado { get; set; }
        public bool Confirmado { get; set; }
        public string Parcial { get; set; }
        public string CantidadRecibida { get; set; }
        public string Referencia { get; set; }
        public string CodProveedor { get; set; }
        public string CodigoInsumo { get; set; }
    }
}
