using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorReporte
    {
        /// <summary>
        /// CajeroDto is a type parameter of this method, so the elements are whatever type the
        /// caller passes, not necessarily the model class of that name.
        /// </summary>
        List<CajeroDto> obtieneCajerosEstadistica<CajeroDto>(System.DateTime fechaIni, System.DateTime fechaFin, string sucursal, bool turno, bool pRepFinanciero, EVNETECEntities contexto);
        List<RepFlashHourlyDto> ConsultaEstadisticaVentas<RepFlashHourlyDto>(System.DateTime pfechaIni, System.DateTime pfechaFin, string psucursal, bool pturno, int pminutos, string Tipo, string pcodUsuario, string SucReporte, EVNETECEntities contexto);
        /// <summary>
        /// Takes the same parameters as ConsultaEstadisticaVentas except pcodUsuario.
        /// </summary>
        List<RepFlashHourlyDto> ConsultaEstadisticaVentasTodos<RepFlashHourlyDto>(System.DateTime pfechaIni, System.DateTime pfechaFin, string psucursal, bool pturno, int pminutos, string Tipo, string SucReporte, EVNETECEntities contexto);
        /// <summary>
        /// The date bounds are strings here, unlike the DateTime ranges of the reports around it.
        /// </summary>
        List<CajeroDto> obtieneCajerosProdVendido<CajeroDto>(string pfechaIni, string pfechaFin, string psucursal, EVNETECEntities contexto);
        List<RepFacturaCentralDto> FacturEmitidasCentralReport<RepFacturaCentralDto>(System.DateTime pfechaIni, System.DateTime pfechaFin, string pvalor, string pcajero, string psucursal, EVNETECEntities contexto);

        List<RepVentaTipoTurnoDto> VentasTipoPorTurno<RepVentaTipoTurnoDto>(System.DateTime pfecha, string psucursal, bool pturno, EVNETECEntities contexto);
        List<RepAnulacionAnteriorDto> ObtieneFacturasAnuladasTurnoAnterior<RepAnulacionAnteriorDto>(System.DateTime pfechaIni, System.DateTime pfechaFin, EVNETECEntities contexto);
        /// <summary>
        /// Date bounds are strings, and two int identifiers narrow the result beside branch and
        /// company.
        /// </summary>
        List<RepVentaQR> ReporteEmpresaproductoFacturaQR<RepVentaQR>(string pfechaIni, string pfechaFin, string psucursal, string pempresa, int pintIdtransaccion, int pintId, EVNETECEntities contexto);
        /// <summary>
        /// The Cierreturno form selects by date, turno flag and branch. FacturaMaxMin below swaps
        /// the turno flag for a cashier enabling number.
        /// </summary>
        List<RepFinancieroDto> FacturaMaxMinCierreturno<RepFinancieroDto>(bool Max, System.DateTime Fecha, bool Turno, string Suc, EVNETECEntities contexto);
        List<RepFinancieroDto> FacturaMaxMin<RepFinancieroDto>(bool pMax, System.DateTime pFecha, int pNroHabilitacionCajero, string pSuc, EVNETECEntities contexto);
        /// <summary>
        /// The CierreTurno totals and the Cajero totals below differ in scope: a turno flag here,
        /// and a user with a cashier enabling number there.
        /// </summary>
        List<RepFinancieroDto> TotalTiposVentasCierreTurno<RepFinancieroDto>(System.DateTime pfecha, bool pTurno, string pTipoFactura, string pSuc, string pContado, EVNETECEntities contexto);
        List<RepFinancieroDto> TotalVentasSistemaMonedaCierreTurno<RepFinancieroDto>(System.DateTime pfecha, bool pTurno, bool pTipoFactura, string pSuc, EVNETECEntities contexto);
        List<RepFinancieroDto> TotalTiposVentasCajero<RepFinancieroDto>(System.DateTime pfecha, string pUsuario, int pNroHabilitacionCajero, string pTipoFactura, string pSuc, string pContado, EVNETECEntities contexto);
        /// <summary>
        /// This is the only method with a decimal pCotizacion, which is passed together with the
        /// bool pTipoMoneda.
        /// </summary>
        List<RepFinancieroDto> TotalVentasSistemaMonedaCajero<RepFinancieroDto>(System.DateTime pfecha, string pUsuario, int pNroHabilitacionCajero, bool pTipoMoneda, decimal pCotizacion, string pSuc, EVNETECEntities contexto);
        List<RepDeclaradoDto> ObtieneTotalDeclaradoReport<RepDeclaradoDto>(System.DateTime pfecha1, System.DateTime pfecha2, EVNETECEntities contexto);
        List<RepDiferenciaCajeroDto> ObtieneDiferenciaCajeroReport<RepDiferenciaCajeroDto>(System.DateTime pfecha1, System.DateTime pfecha2, EVNETECEntities contexto);
        /// <summary>
        /// Returns summary rows over string dates. ReportePagosQRDetallado then takes a branch and
        /// an int invoice id to list the detail of one invoice.
        /// </summary>
        List<RepPagoQrDto> ReportePagosQR<RepPagoQrDto>(string pFechaInicio, string pFechaFinal, string pSucursal, string pNumTransaccion, EVNETECEntities contexto);
        List<RepPagoQrDetalleDto> ReportePagosQRDetallado<RepPagoQrDetalleDto>(string pSucursal, int pIdfactura, EVNETECEntities contexto);
        List<RepFacManualDto> BuscaFacturasManuales<RepFacManualDto>(string pNum_Autorizacion, string pFactura, string psuc, System.DateTime pfecha, EVNETECEntities contexto);
        /// <summary>
        /// Looks up by NIT alone and returns the same element type name as BuscaFacturasManuales.
        /// </summary>
        List<RepFacManualDto> ObtienetRazonSocial<RepFacManualDto>(string pNit, EVNETECEntities contexto);
        /// <summary>
        /// Follows the same summary-then-detail pattern as the QR reports. It adds an int payment
        /// type code and a cashier code as filters.
        /// </summary>
        List<RepTipoPagoOnLineDto> ReporteTipoPagoOnLine<RepTipoPagoOnLineDto>(string pFechaInicio, string pFechaFinal, string pSucursal, int pCodTipoPago, string pCodCajero, EVNETECEntities contexto);
        List<RepPagoQrDetalleDto> ReporteTipoPagoOnLineDetallado<RepPagoQrDetalleDto>(string pSucursal, int pIdfactura, EVNETECEntities contexto);
    }
}
