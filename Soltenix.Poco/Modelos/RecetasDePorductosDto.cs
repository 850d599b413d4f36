/*
 * Plain holder pairing one product with one insumo: product code and name, an int
 * CantidadReferencia, the insumo's code, name, unit and decimal amount, and CodSapInsumo and
 * CodSap as two separate strings.
 */
namespace Soltenix.Poco.Modelos
{
    public class RecetasDePorductosDto
    {
        public string CodProducto { get; set; }
        public string NombreProducto { get; set; }
        public int CantidadReferencia { get; set; }
        public string CodInsumo { get; set; }
        public string NombreInsumo { get; set; }
        public string Unidad { get; set; }
        public decimal CantidadInsumo { get; set; }
        public string CodSapInsumo { get; set; }
        public string CodSap { get; set; }
    }
}
