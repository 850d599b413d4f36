/*
 * Answers yes or no on whether a user code may run a named process.
 */
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorAcceso
    {
        bool ControlaAccesoUsuario(string pCodUsuario, string pProceso, EVNETECEntities contexto);
    }
}
