/*
 * Dollar purchase-rate operations: the latest rate and its date, the full history or a date range,
 * inserting one CotizacionDolar and updating a list of them, with each write returning a bool.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorCotizacion
    {
        decimal ObtieneUltimaCotizacionCompra(EVNETECEntities contexto);
        DateTime ObtieneUltimaFechaCotizacionCompra(EVNETECEntities contexto);
        List<CotizacionCompra> ObtieneCotizacionCompraGeneral(EVNETECEntities contexto);
        List<CotizacionCompra> ObtieneCotizacionCompraRango(DateTime pFechaInicio, DateTime pFechaFin, EVNETECEntities contexto);
        bool InsertarCotizacionDolar(CotizacionDolar pDatosCotizacion, EVNETECEntities contexto);
        bool UpdateCotizacionCompra(List<CotizacionDolar> pListaCotizacion, EVNETECEntities contexto);
    }
}
