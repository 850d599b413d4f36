/*
 * Declares one member returning a NumeroDocumento for a variable name string.
 */
using Soltenix.Poco.Entity_Manager;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorNumeroDocumento
    {
       NumeroDocumento ObtenerNumeroDocumentoActualMasUno(string pVariable, EVNETECEntities contexto);
    }
}
