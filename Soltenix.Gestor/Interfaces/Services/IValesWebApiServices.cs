/*
 * Declares the client for the vales web API. Every member takes a token string and an optional
 * pActivaTryCatch flag that defaults to true. Every member returns a ResultadoDto rather than a
 * typed result, so callers read both status and payload from that object. The members cover
 * creating vales, vale types and series; redeeming vales; looking up QR codes, NumLiberado values,
 * series, types and accounts-receivable clients; reprinting; and cancelling a list of individual
 * vales.
 */
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;

namespace Soltenix.Gestor.Interfaces.Services
{
    /// <summary>
    /// Interface para consumir la api de vales
    /// </summary>
    public partial interface IValesWebApiServices
    {
        ResultadoDto InsertValeNuevo(string pToken, ValesLiberadosNuevoDto valeNuevo, bool pActivaTryCatch = true);
        ResultadoDto InsertTipoVale(string pToken, TipoValeDto pValeNuevo, bool pActivaTryCatch = true);
        ResultadoDto InsertSerieVale(string pToken, ValesSeriesDto pValeNuevo, bool pActivaTryCatch = true);
        ResultadoDto CanjeaValeInsertUpdate(string pToken, CanjeValesRequestDto pValeNuevo, int pOpcion, bool pActivaTryCatch = true);
        /// <summary>
        /// Looks a QR code up by the composite of reference, vale code, type, client and
        /// NumLiberado. The variants ending in 0 take a single long pCodValeQr instead.
        /// </summary>
        ResultadoDto ObtenerCodigoValeQrWebApi(string pToken, string pCodReferencia, int pCodVale, string pCodTipoVale, string pCodCliente, int pNumliberado, byte Idregion, bool pActivaTryCatch = true);
        ResultadoDto ObtenerCodigoValeQrWebApi0(string pToken, long pCodValeQr, byte Idregion, bool pActivaTryCatch = true);
        ResultadoDto ObtenerCodigoValeQrNoVigentesWebApi0(string pToken, long pCodValeQr, byte Idregion, bool pActivaTryCatch = true);
        ResultadoDto ObtenerCodigoValeQrNoVigentesWebApi(string pToken, string pCodReferencia, int pCodVale, string pCodTipoVale, string pCodCliente, int pNumliberado, byte Idregion, bool pActivaTryCatch = true);
        ResultadoDto ObtenerUltimoNumLiberado(string pToken, bool pActivaTryCatch = true);
        ResultadoDto ObtieneUltimoLiberadoValor(string pToken, string pCodReferencia, bool pActivaTryCatch = true);
        ResultadoDto ObtenerClientesCuentasPorCobrar(int pOpciones, string pToken, string pId, bool pActivaTryCatch = true);
        /// <summary>
        /// The optional filters after pActivaTryCatch default to empty strings, zeros and
        /// DateTime.MinValue. A caller that sets only pCodCliente must therefore name it, or also
        /// pass pActivaTryCatch positionally.
        /// </summary>
        ResultadoDto ObtenerBusquedaSeriesClientes(string pToken, int pOpcion, bool pActivaTryCatch = true, string pCodCliente = "", string pCodReferencia = "", DateTime pFechaInicio = default(DateTime), int pFacturaRespaldo = 0, int pNumliberado = 0);
        ResultadoDto ObtenerFechaInicioValeValorWebApi(string pToken, string pCodCliente, bool pActivaTryCatch = true);
        ResultadoDto ObtieneReimpreValeValorWebApi(string pToken, string pCodCliente, string pNumLiberado, bool pActivaTryCatch = true);
        ResultadoDto ObtieneValesSeries(int pOpciones, string pToken, string pId, bool pActivaTryCatch = true);
        ResultadoDto ObtieneTipoVale(int pOpciones, string pToken, string pId, bool pActivaTryCatch = true);
        ResultadoDto ObtieneValeLiberadoLiberadoPorValor(string pToken, string pCodReferencia, string pCodCliente, int pNumLiberado, int pCodvale, int pOpciones, bool pActivaTryCatch = true);
        /// <summary>
        /// Sends the whole list of vales in one call, together with an option code.
        /// </summary>
        ResultadoDto ObtieneValesLiberados(string pToken, List<ValeLiberadoDto> pVales, int pOpciones, bool pActivaTryCatch = true);
        ResultadoDto ObtieneValeLiberadoPorValor(string pToken, string pCodReferencia, string pCodCliente, int pNumLiberado, string pCodTipoVale, int pOpciones, bool pActivaTryCatch = true);
        ResultadoDto AnulaValesIndividuales(string pToken, List<ValeIndividualDto> pVales, bool pActivaTryCatch = true);
    }
}
