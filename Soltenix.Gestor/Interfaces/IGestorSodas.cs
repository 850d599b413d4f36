/*
 * Declares per-product soda handling: assigned and available sodas by product code, deletion of a
 * product's sodas, a bool-reporting save of a list, and a per-product soda count table.
 */
using System.Collections.Generic;
using System.Data;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorSodas
    {
        List<SodasDto> ObtieneListaSodasProducto(string codigo, EVNETECEntities contexto);
        List<SodasDisponibles> ObtieneListaSodasDisponibles(string codigo, EVNETECEntities contexto);
        bool BorraSodasProducto(string codigo, EVNETECEntities contexto);
        bool ModificaInsertaSodas(List<Sodas> pListaSodas, EVNETECEntities contexto);
        DataTable ObtenerProductosNumeroSodas(EVNETECEntities contexto);
    }
}
