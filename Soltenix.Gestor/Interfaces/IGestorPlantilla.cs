/*
 * Declares template lookups, several keyed by an insumo code, plus a bool insert taking a
 * PlantillaStock and a DataTable by template code.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorPlantilla
    {
        List<PlantillaLista> ObtenerListaPlantillasArbol<PlantillaLista>(EVNETECEntities contexto);
        /// <summary>
        /// PlantillaDto is this method's own type parameter, so the element type comes from the
        /// caller.
        /// </summary>
        List<PlantillaDto> FiltrarPlantilla<PlantillaDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);
        string ObtieneCodigoPlantilla(EVNETECEntities contexto);
        List<PlantillaStockLista> ListaPlantillasPorCodInsumo(string pCodInsumo,  EVNETECEntities contexto);
        /// <summary>
        /// Returns bare strings rather than DTOs.
        /// </summary>
        List<string> PlantillaByInsumo(string pCodInsumo, EVNETECEntities contexto);
        List<PlantillaInsumoLista> ObtienePlantillaStockPorInsumo(string pCodInsumo, EVNETECEntities contexto);
        bool InsertarPlanillaStock(PlantillaStock pPlantillaStock, EVNETECEntities contexto);
        DataTable ObtenerInsumosPorPlantilla(string pCodPlantilla, EVNETECEntities contexto);

    }//Fin
}//Fin
