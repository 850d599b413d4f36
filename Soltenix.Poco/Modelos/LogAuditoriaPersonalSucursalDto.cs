/*
 * Four strings only: CodUsuario, DatosAntesCambio, DatosDespuesCambio and CodUsuarioModifico; no
 * logic.
 */
namespace Soltenix.Poco.Modelos
{
    public class LogAuditoriaPersonalSucursalDto
    {
        public string CodUsuario { get; set; }
        public string DatosAntesCambio { get; set; }
        public string DatosDespuesCambio { get; set; }
        public string CodUsuarioModifico { get; set; }
    }
}
