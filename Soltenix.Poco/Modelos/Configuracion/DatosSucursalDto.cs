/*
 * A branch code with two mail address fields, Correo1 and Correo2.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{
    public class DatosSucursalDto
    {
        public string CodSucursal { get; set; }
        public string Correo1 { get; set; }
        public string Correo2 { get; set; }
    }
}
