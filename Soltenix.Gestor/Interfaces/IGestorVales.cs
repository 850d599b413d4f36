/*
 * Declares the voucher operations, grouped into several kinds of call. Existence checks and
 * last-released numbers for product and value series are keyed by client and reference. Loaders
 * and reprints are keyed by client and either a reference or a release number. Redemption checks,
 * several date-ranged reports, and lookups, voids and audit logging of released vouchers complete
 * the set. Product and value vouchers come as parallel method pairs. Every call takes an
 * EVNETECEntities context from the caller, so the caller controls where a change made by a void or
 * a log insert is stored.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorVales
    {
        /// <summary>
        /// Product and value series each have their own existence check and last-released query, so
        /// callers must pick the pair that matches the voucher kind.
        /// </summary>
        bool ExisteSerieProducto(string codCliente, string codReferencia, EVNETECEntities contexto);

        /// <summary>
        /// Returns the last released number as an int, while ObtieneNumLiberado returns a decimal,
        /// so callers converting between them must cast.
        /// </summary>
        int ObtieneUltimoLiberadoProd(string codCliente, string codReferencia, EVNETECEntities contexto);

        bool ExisteSerieValor(string codCliente, string codReferencia, EVNETECEntities contexto);

        int ObtieneUltimoLiberadoValor(string codCliente, string codReferencia, EVNETECEntities contexto);

        bool ExisteCliente(string codCliente, string codReferencia, EVNETECEntities contexto);

        /// <summary>
        /// Takes only the context, so the number comes from stored data with no client or reference
        /// filter.
        /// </summary>
        decimal ObtieneNumLiberado(EVNETECEntities contexto);

        /// <summary>
        /// The type parameter ValeLiberadoProductoQrDto hides the imported class of that name, and
        /// the same holds for every generic method below whose parameter shares a model's name.
        /// </summary>
        List<ValeLiberadoProductoQrDto> CargaValeProd<ValeLiberadoProductoQrDto>(string pcodCliente, string pcodReferencia, EVNETECEntities contexto);

        List<ValeLiberadoProductoQrDto> CargaValeValor<ValeLiberadoProductoQrDto>(string pcodCliente, string pcodReferencia, EVNETECEntities contexto);

        /// <summary>
        /// Reprints are looked up by the release number, passed as a string here, while
        /// ObtenerProductosValesLiberados takes the same concept as an int.
        /// </summary>
        List<ValeLiberadoProductoQrDto> ObtieneReimpreValeProd<ValeLiberadoProductoQrDto>(string pcodCliente, string pnumLiberador, EVNETECEntities contexto);

        List<ValeLiberadoProductoQrDto> ObtieneReimpreValeValor<ValeLiberadoProductoQrDto>(string pcodCliente, string pnumLiberador, EVNETECEntities contexto);

        List<ValeProductoDto> ObtenerProductosValesLiberados<ValeProductoDto>(DateTime pinicio, DateTime pfin, string pcodReferencia, string pcodCliente, int pnumLiberador, EVNETECEntities contexto);

        /// <summary>
        /// The All variants and the plain variants share a signature, so only the method chosen,
        /// not any argument, decides which rows are returned.
        /// </summary>
        List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeProdAll<ValeLiberadoProductoQrDto>(string pcodCliente, EVNETECEntities contexto);

        List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeValorAll<ValeLiberadoProductoQrDto>(string pcodCliente, EVNETECEntities contexto);

        List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeProd<ValeLiberadoProductoQrDto>(string pcodCliente, EVNETECEntities contexto);

        List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeValor<ValeLiberadoProductoQrDto>(string pcodCliente, EVNETECEntities contexto);

        /// <summary>
        /// filtroProd selects product vouchers over value vouchers for the list of clients with
        /// current vouchers.
        /// </summary>
        List<ValesLiberadoVigenteDto> ObtenerListaClientesVigente<ValesLiberadoVigenteDto>(bool filtroProd, EVNETECEntities contexto);

        /// <summary>
        /// The series check and the client check take identical arguments, including the voucher
        /// number, so swapping one for the other compiles without error.
        /// </summary>
        bool VerificaCanjeSerie(string codCliente, string codReferencia, int vale, EVNETECEntities contexto);

        bool VerificaCanjeClie(string codCliente, string codReferencia, int vale, EVNETECEntities contexto);

        /// <summary>
        /// Filters by series, voucher number, date and branch, with pCanjeado choosing redeemed or
        /// unredeemed vouchers.
        /// </summary>
        List<ValeProductoCanjeadoDto> ObtieneValesProductosCanjeados<ValeProductoCanjeadoDto>(string pSerie, int pnumVale, DateTime pfecha, string pSucursal, bool pCanjeado, EVNETECEntities contexto);

        /// <summary>
        /// Combines a client, a reference, a voucher range from pValeIni to pValeFin, a backing
        /// invoice number, and a second reference for online vouchers.
        /// </summary>
        List<RevalidacionValeDto> ObtieneValesVigentesPorFiltro<RevalidacionValeDto>(string pIdCliente, string pCodRefrencia, int pValeIni, int pValeFin, int pFacturaResp, string pCodReferenciaValeOnline, EVNETECEntities contexto);

        /// <summary>
        /// The Vencimiento reports take a single expiry date, while their siblings take a start and
        /// end date. Product reports also take a product code, which value reports do not.
        /// </summary>
        List<ValeLiberadoReporteDto> ValesValorVencimientoReport<ValeLiberadoReporteDto>(DateTime pfechaV, bool pcanje, string pCodSuc, string pCodCliente, bool pAnulado, EVNETECEntities contexto);

        List<ValeLiberadoReporteDto> ValesValorReport<ValeLiberadoReporteDto>(DateTime pfechaIni, DateTime pfechaFin, bool pcanje, string pCodSuc, string pCodCliente, bool pAnulado, EVNETECEntities contexto);

        List<ValeLiberadoReporteDto> ValesProducVencimientoReport<ValeLiberadoReporteDto>(DateTime pfechaV, bool pcanje, string pCodSuc, string pCodCliente, bool pAnulado, string pProducto, EVNETECEntities contexto);

        List<ValeLiberadoReporteDto> ValesProducReport<ValeLiberadoReporteDto>(DateTime pfechaIni, DateTime pfechaFin, bool pcanje, string pCodSuc, string pCodCliente, bool pAnulado, string pProducto, EVNETECEntities contexto);

        /// <summary>
        /// Takes only a date range, with no branch, client or redemption filters.
        /// </summary>
        List<ValeLiberadoReporteResumenDto> ValesReporteResumenExtendido<ValeLiberadoReporteResumenDto>(DateTime pfechaIni, DateTime pfechaFin, EVNETECEntities contexto);

        /// <summary>
        /// Restricts the modification history to one branch within the given date range.
        /// </summary>
        List<ValeHisModifiDto> ReporteHistModificacionVales<ValeHisModifiDto>(DateTime pfechaIni, DateTime pfechaFin, string pSucursal, EVNETECEntities contexto);

        /// <summary>
        /// Clients holding vouchers that are neither redeemed nor voided, as code and name.
        /// </summary>
        List<AyudaBusquedaDto> ObtenerCliente(EVNETECEntities contexto);

        /// <summary>
        /// The releases (series, release number, start date, backing invoice) of a client that
        /// still hold vouchers neither redeemed nor voided.
        /// </summary>
        List<ValesSeriesClienteDto> ObtenerValesSeries(string pCodCliente, EVNETECEntities contexto);

        /// <summary>
        /// The unvoided vouchers of one release, redeemed ones included.
        /// </summary>
        List<DatosValesLiberadosSerieDto> ObtenerdatosValesLiberados(string pCodCliente, string pCodReferencia, DateTime pFechaInicio, int pFacturaRespaldo, int pNumLiberado, EVNETECEntities contexto);

        /// <summary>
        /// Voids voucher pCodVale of the release, or with pCodVale 0 the whole release (only when
        /// none of it is redeemed), and drops it from the current table. Returns the vouchers
        /// voided.
        /// </summary>
        int AnulaValesLiberados(string pCodCliente, string pCodReferencia, int pNumLiberado, DateTime pFechaInicio, int pFacturaRespaldo, int pCodVale, EVNETECEntities contexto);

        /// <summary>
        /// pEntidad is a LogAnulacionAuditoriaDto as JSON; option 1 inserts it.
        /// </summary>
        ResultadoDto spLogAnulacionAuditoriaInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto);
    }
}
