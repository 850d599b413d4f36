/*
 * Supplier record with code, name, address, phone, notes, CodSap and two flags.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class ProveedoresDto
    {
        public string CodProveedor { get; set; }
        public string NombreProveedor { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public string Observaciones { get; set; }
        public string CodSap { get; set; }
        /// <summary>
        /// Activo and Produccion are nullable, so null is a third state beside true and false.
        /// </summary>
        public bool? Activo { get; set; }
        public bool? Produccion { get; set; }
    }
}
