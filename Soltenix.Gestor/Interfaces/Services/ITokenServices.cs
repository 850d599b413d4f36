/*
 * Declares token generation against a URL, returning a ResultadoDto; pActivaTryCatch defaults to
 * true when omitted.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces.Services
{
    public interface ITokenServices
    {
        ResultadoDto GenerarToken(string pUrl, bool pActivaTryCatch = true);
    }
}
