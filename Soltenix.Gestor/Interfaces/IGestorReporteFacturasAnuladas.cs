/*
 * Declares one report of annulled invoices between two DateTime bounds, read through the caller's
 * context.
 */
using System;
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorReporteFacturasAnuladas
    {
        List<FacturasAnuladasDto> ReporteFacturasAnuladas(DateTime pFechaDesde, DateTime pFechaHasta, EVNETECEntities contexto);
    }
}
