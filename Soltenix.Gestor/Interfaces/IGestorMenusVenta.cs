/*
 * Declares a list of menu entries, a single lookup by product code, and a bool member that takes a
 * whole List<MenusVentas> in one call.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorMenusVenta
    {
        List<MenusVentaLista> ObtenerListaMenusVenta(EVNETECEntities contexto);
        bool UpdateInsertMenuVenta(List<MenusVentas> pListaMenuVenta, EVNETECEntities contexto);
        MenusVentaLista ObtenerDatosMenusVentaPorCodigoProducto(string pCodProducto, EVNETECEntities contexto);
    }
}
