/*
 * Declares two lists by a product code string, a bool member taking the same code, and a bool
 * member taking a whole List<Presas>.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorPresas
    {
        List<PresasDto> ObtienePresaProducto(string codigo, EVNETECEntities contexto);
        List<PresasDisponibles> ObtieneListaPresasDisponibles(string codigo, EVNETECEntities contexto);
        bool BorraPresasProducto(string codigo, EVNETECEntities contexto);
        bool ModificaInsertaPresas(List<Presas> pListaPresas, EVNETECEntities contexto);
    }//Fin
}//Fin
