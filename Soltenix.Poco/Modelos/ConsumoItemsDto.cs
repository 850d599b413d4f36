/*
 * Plain holder of CodInsumo, Articulo and NombreScursal strings plus a decimal Cantidad.
 */
namespace Soltenix.Poco.Modelos
{
    public class ConsumoItemsDto
    {
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
        public decimal Cantidad { get; set; }
        public string NombreScursal { get; set; }
    }
}
