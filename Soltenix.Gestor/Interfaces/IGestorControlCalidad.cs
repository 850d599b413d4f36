/*
 * Quality-control tables: a report for one user over a date range, and the list for one date and
 * branch.
 */
using System;
using System.Data;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorControlCalidad
    {
        DataTable ReporteControlDeCalidad(string pCodUsuario, DateTime pFechaInicio, DateTime pFechaFin, EVNETECEntities contexto);
        DataTable ControlCalidadList(DateTime pFecha, string pCodSucursal, EVNETECEntities contexto);
    }
}
