/*
 * Declares two lookups by a single code string, one returning staff rows and one returning client
 * rows for balance handling.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorSaldosPersonalCliente
    {
        List<PersonalParaSaldosDto> ObtenerPersonalParaSaldos(string pCodigo, EVNETECEntities contexto);
        List<ClienteParaSaldosDto> ObtenerClienteParaSaldos(string pCodigo, EVNETECEntities contexto);
    }
}
