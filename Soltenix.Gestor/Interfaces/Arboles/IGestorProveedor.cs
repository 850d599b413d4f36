/*
 * Declares the supplier operations: a full list, a list filtered by a description and a listing
 * flag, and a query for a string code, each on a caller-supplied context.
 */
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces.Arboles
{
    public interface IGestorProveedor
    {
        List<ProveedoresLista> ObtenerListaProveedores<ProveedoresLista>(EVNETECEntities contexto);

        List<ProveedoresDto> FiltrarProveedores<ProveedoresDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);

        /// <summary>
        /// Takes no input besides the context, so the returned code is derived from stored data
        /// alone.
        /// </summary>
        string ObtieneCodigoProveedor(EVNETECEntities contexto);
    }
}
