/*
 * Declares two lists of PlantillaInsumosDto, one unfiltered and one filtered by an article string.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Inventarios;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorInsumo
    {
        List<PlantillaInsumosDto> ListaInsumoFiltro(string pArticulo, EVNETECEntities contexto);
        List<PlantillaInsumosDto> ListaInsumos(EVNETECEntities contexto);
    }
}
