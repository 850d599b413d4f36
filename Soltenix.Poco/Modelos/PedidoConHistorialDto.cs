/*
 * Holds every member of ObtieneDatosPedidosEventosPorProveedorDto, with the same names and types,
 * without inheriting from it, plus five decimals: CantidadAjustada and four Consumo values. These
 * five line up with the members of PedidosSugeridosDto, whose names use underscores instead, so
 * nothing maps one type onto the other by name alone.
 */
namespace Soltenix.Poco.Modelos
{
    public class PedidoConHistorialDto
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
        public decimal CantidadAjustada { get; set; }
        public decimal ConsumoSemanaAnt { get; set; }
        public decimal ConsumoMesAnt { get; set; }
        public decimal ConsumoTrimestreAnt { get; set; }
        public decimal ConsumoGestion1 { get; set; }
    }
}
