/*
 * Reads the Nit and Razon data of an eventual customer as a DataTable, either by pCi alone or by
 * pCi and pNit together.
 */
using System.Data;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorClientesEventual
    {
        DataTable ObtieneNitRazonClienteEventualPorCi(string pCi, EVNETECEntities contexto);
        DataTable ObtieneNitRazonClienteEventualPorCiNit(string pCi,string pNit, EVNETECEntities contexto);
    }
}
