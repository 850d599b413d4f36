/*
 * Declares voucher-series queries: a list and a filter, both typed by the caller, and a list of
 * current series that can be narrowed to product vouchers.
 */
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorValesSeries
    {
        List<ValesSeriesLista> ObtenerListaValesSeries<ValesSeriesLista>(EVNETECEntities contexto);

        List<ValesSeriesDto> FiltrarValesSeries<ValesSeriesDto>(string pDescripcion, bool pListado, EVNETECEntities contexto);

        /// <summary>
        /// pfiltroProd mirrors the filtroProd flag of IGestorVales.ObtenerListaClientesVigente, and
        /// both return ValesLiberadoVigenteDto lists.
        /// </summary>
        List<ValesLiberadoVigenteDto> FiltrarValesSeriesVigente<ValesLiberadoVigenteDto>(bool pfiltroProd, EVNETECEntities contexto);
    }
}
