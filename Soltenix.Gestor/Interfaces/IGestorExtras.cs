/*
 * Declares two list lookups and two bool-returning members: one takes a product code and the other
 * a whole List<Extras>, all against the caller's context.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorExtras
    {
        List<ExtrasDto> ObtieneExtraProducto(string codigo, EVNETECEntities contexto);
        List<StockProducto> ObtieneListaProductoExtra(EVNETECEntities contexto);
        bool BorraExtraProducto(string codigoProd, EVNETECEntities contexto);
        bool ModificaInsertaExtras(List<Extras> pListaExtra, EVNETECEntities contexto);
    }//Fin
}//Fin
