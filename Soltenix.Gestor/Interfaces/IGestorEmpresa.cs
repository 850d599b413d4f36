/*
 * Company queries: a typed list, or a DataTable selected by pDetalle and pSoloEmpresas.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using System.Data;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorEmpresa
    {
        List<EmpresaDto> ObtenerEmpresas(EVNETECEntities contexto);
        DataTable ObtenerListaEmpresas(bool pDetalle, bool pSoloEmpresas, EVNETECEntities contexto);
    }
}
