/*
 * Ties a CodProducto and CodInsumo with a decimal Cantidad to an invoice through CodSucursal,
 * IdFactur and NroHabilitacionCajero. VentaDto holds a list of these.
 */
namespace Soltenix.Poco.Modelos
{
    public class MaterialUsoProduccionTemporalDto
    {
        public int NroHabilitacionCajero { get; set; }
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public string CodTipoProduccion { get; set; }
        public decimal Cantidad { get; set; }
    }
}
