/*
 * Declares the contract for event lookups. Every member takes the caller's EVNETECEntities context
 * as its last argument, so an implementer gets its context from the caller. All but two members
 * are keyed by an int event code. Results come back as typed DTO lists, plain ints or, for the two
 * summaries, untyped DataTables.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorEventos
    {
        List<DatosEventosDto> ObtenerEventosPendientes(EVNETECEntities contexto);
        List<ProductosPorEventoDto> ObtenerPorductosPorEvento(int pCodEvento, EVNETECEntities contexto);
        int ObtieneNumeroEvento(EVNETECEntities contexto);
        List<SucursalLista> ObtenerSucursalesPorEvento(int pCodEvento, EVNETECEntities contexto);
        List<ProductosInsumosporEventoySucursalDto> ObtieneProductosInsumosporEventoySucursal(int pCodEvento, string pCodsucursal, EVNETECEntities contexto);
        List<CorreosSucursalesParaEventoDto> CorreosSucursalesParaEventos(int pCodEvento, EVNETECEntities contexto);
        int ObetenrTotalAsignacionCronograma(int pCodEvento, string pCodProducto, string pCodInsumo, string pCodSucursal, EVNETECEntities contexto);
        int ObetenrTotalEventosAsignacion(int pCodEvento, string pCodProducto, EVNETECEntities contexto);
        /// <summary>
        /// The two summary members return DataTable, so callers read its columns by name with no
        /// compile-time check that those columns exist.
        /// </summary>
        DataTable ObtenerResumenEvento(int pCodEvento, EVNETECEntities contexto);
        DataTable ObtenerResumenProductosEvento(int pCodEvento, EVNETECEntities contexto);
        List<SucursalesResumeneEventoDto> ObtieneSucursalesResumenEvento(int pCodEvento, EVNETECEntities contexto);
        List<CronogramaEventosDto> ObtieneCronogramaCodEvento(int pCodEvento, EVNETECEntities contexto);
        List<CronogramaTotalGeneralDto> ObtieneCronogramaTotalGeneral(int pCodEvento,string pCodSucursal, EVNETECEntities contexto);

    }//Fin
}//Fin
