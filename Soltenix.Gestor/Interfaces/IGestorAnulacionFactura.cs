/*
 * Queries behind invoice voiding. An invoice is located either by authorization number or by date,
 * in both cases together with invoice number and branch code. A manual invoice is validated by
 * number and authorization into a ResultadoDto.
 */
using System;
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorAnulacionFactura
    {
        List<SfeFacturaParaAnularDto> ObtenerDatosFactura(string pNumAutorizacion, int pFactura, string pCodSucursal, EVNETECEntities contexto);
        List<DatosFacturaTurnoAnteriorDto> ObtenerDatosTurnoAnterior(string pNumAutorizacion, int pFactura, string pCodSucursal, EVNETECEntities contexto);
        List<SfeFacturaParaAnularDto> ObtenerDatosFacturaSfe(DateTime pFecha, int pFactura, string pCodSucursal, EVNETECEntities contexto);
        /// <summary>
        /// Takes no filter, only the context.
        /// </summary>
        List<Sfe_FacturasAnuladasKrakenDto> ObtenerSfe_FacturasAnuladasKraken(EVNETECEntities contexto);
        ResultadoDto ValidarFacturaManual(int pFactura,string pNumAutorizacion, EVNETECEntities contexto);
        List<SfeFacturaParaAnularDto> ObtenerDatosFacturaSfeCentral(DateTime pFecha, int pFactura, string pCodSucursal, EVNETECEntities contexto);
    }
}
