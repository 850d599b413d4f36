/*
 * Plain holder of one insumo row together with its CodProveedor and CodEvento. Every quantity
 * (Equivalencia, Saldo, CantidadEvento, Adicional, CantidadPedido and both stock bounds) is a
 * non-nullable decimal defaulting to 0. The class does not compute CantidadPedido from the others
 * and does not keep StockMinimo at or below StockMaximo.
 */
namespace Soltenix.Poco.Modelos
{
    public class ObtieneDatosPedidosEventosPorProveedorDto
    {
        public string CodProveedor { get; set; }
        public int CodEvento { get; set; }
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
        public string Empaque { get; set; }
        public string Manipuleo { get; set; }
        public decimal Equivalencia { get; set; }
        public decimal Saldo { get; set; }
        public decimal CantidadEvento { get; set; }
        public decimal Adicional { get; set; }
        public decimal CantidadPedido { get; set; }
        public decimal StockMinimo { get; set; }
        public decimal StockMaximo { get; set; }
        public string CodSap { get; set; }
        public string CodInsumoPadre { get; set; }
        public bool Activo { get; set; }
        public string Familia { get; set; }
    }
}
