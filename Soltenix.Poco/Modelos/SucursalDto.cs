/*
 * Describes one CodSucursal with name, server, address, phone, SucII and CodTipoRest strings;
 * Activo, IdRegion and NroSillas are nullable, so unset values stay null.
 */
namespace Soltenix.Poco.Modelos
{
    public class SucursalDto
    {
        public string CodSucursal { get; set; }
        public string NombreSucursal { get; set; }
        public bool? Activo { get; set; }
        public string Servidor { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public string SucII { get; set; }
        public string CodTipoRest { get; set; }
        public byte? IdRegion { get; set; }
        public int? NroSillas { get; set; }
    }
}
