/*
 * Holds a CodSucursal with two mail strings, Correo1 and Correo2, either of which may be null.
 */
namespace Soltenix.Poco.Modelos
{
    public class CorreosSucursalesParaEventoDto
    {
        public string CodSucursal { get; set; }
        public string Correo1 { get; set; }
        public string Correo2 { get; set; }       
    }
}
