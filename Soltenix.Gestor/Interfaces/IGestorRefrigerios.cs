/*
 * Declares refrigerio queries for a branch: a reconstruction list from a start date, an annulment
 * check for one record, and a report between two dates.
 */
using System;
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorRefrigerios
    {
        List<ListaRefrigeriosReconstruccionDto> ListaRefrigeriosParaReconstruccion(string pCodSucursal, System.DateTime pFechaDesde, EVNETECEntities contexto);
        /// <summary>
        /// Identifies one refrigerio by its number together with the branch code, and answers with
        /// a bool.
        /// </summary>
        bool VerificaRefrigerioAnulado(int pNumRefrigerio, string pCodSucursal, EVNETECEntities contexto);
        List<Soltenix.Poco.Modelos.ReporteRefrigeriosPorFechaDto> ReporteRefrigeriosPorFecha(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal, EVNETECEntities contexto);
    }
}
