/*
 * Runs stored procedures in the SOLTENIX schema through the Entity Framework context that each
 * caller passes in, and maps the returned rows onto DTOs. The class keeps no state of its own, so
 * each call depends only on its arguments and on the context, whose connection and lifetime belong
 * to the caller. One method returns a list of QR voucher codes; the other three return the first
 * row as a ResultadoDto.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorValesVigentes : IGestorValesVigentes
    {
        /// <summary>
        /// Binds each argument to a named SqlParameter and returns every row the procedure yields;
        /// an empty result gives an empty list rather than an error.
        /// </summary>
        public List<ObtenerCodigoValeQrDto> ObtenerCodigoValeQr(DateTime pFecha, int pNumliberado, string pCodCliente, string pCodTipoVale, int pCodVale, string pCodReferencia, long pCodValeQr, bool pNoVigentes, EVNETECEntities contexto)
        {
            string strSQL = string.Empty;
            // The EXEC text lists @strReferencia before @CodCliente, and @CodVale before
            // @CodTipoVale. Values are bound by parameter name, so this ordering must match the
            // procedure's positional parameters, not the method's argument order.
            strSQL = @"EXEC [SOLTENIX].[spObtenerCodigoValeQr] @fechaLimite, @NumLiberado, @strReferencia, @CodCliente, @CodVale, @CodTipoVale, @CodValeQr, @pNoVigentes";
            var _fechaLimite = new SqlParameter("@fechaLimite", pFecha);
            var _NumLiberado = new SqlParameter("@NumLiberado", pNumliberado);
            var _strReferencia = new SqlParameter("@strReferencia", pCodReferencia);
            var _CodCliente = new SqlParameter("@CodCliente", pCodCliente);
            var _CodVale = new SqlParameter("@CodVale", pCodVale);
            var _CodTipoVale = new SqlParameter("@CodTipoVale", pCodTipoVale);
            var _CodValeQr = new SqlParameter("@CodValeQr", pCodValeQr);
            var _pNoVigentes = new SqlParameter("@pNoVigentes", pNoVigentes);
            object[] param = new object[] { _fechaLimite, _NumLiberado, _strReferencia, _CodCliente, _CodVale, _CodTipoVale, _CodValeQr, _pNoVigentes };

            // ToList runs the query here, while the caller's context is still open, so the
            // returned list stays usable after that context is disposed.
            List<ObtenerCodigoValeQrDto> respuesta = contexto.Database.SqlQuery<ObtenerCodigoValeQrDto>(strSQL, param).ToList();
            return respuesta;
        }

        /// <summary>
        /// This runs the regularization procedure and returns its single result row.
        /// </summary>
        public ResultadoDto RegularizarValesVigentes(EVNETECEntities contexto)
        {
            try
            {
                string strSQL = string.Empty;
                strSQL = @"EXEC [SOLTENIX].[spRegularizarValesVigentes]";

                // First throws if the procedure returns no row. That exception is wrapped and
                // rethrown below.
                var respueta = contexto.Database.SqlQuery<ResultadoDto>(strSQL).First();
                return respueta;
            }
            catch (Exception ex)
            {
                // The new exception keeps the original message and carries the original as
                // InnerException, so its stack trace is still reachable there.
                throw new Exception(ex.Message, ex);
            }
        }

        public ResultadoDto spValesCanjeadosRegionalInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto)
        {
            string strSQL = @"EXEC [SOLTENIX].[spValesCanjeadosRegionalInsertUpdate] @pEntidad, @pOpciones";
            var _pEntidad = new SqlParameter("@pEntidad", pEntidad);
            var _pOpciones = new SqlParameter("@pOpciones", pOpciones);

            // Unlike RegularizarValesVigentes, an empty result here lets the
            // InvalidOperationException from First reach the caller unwrapped, and any rows after
            // the first are ignored.
            return contexto.Database.SqlQuery<ResultadoDto>(strSQL, _pEntidad, _pOpciones).First();
        }

        public ResultadoDto spLogErrorReplicacionInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto)
        {
            string strSQL = @"EXEC [SOLTENIX].[spLogErrorReplicacionInsertUpdate] @pEntidad, @pOpciones";
            var _pEntidad = new SqlParameter("@pEntidad", pEntidad);
            var _pOpciones = new SqlParameter("@pOpciones", pOpciones);

            // Same shape as the regional method: @pEntidad is sent before @pOpciones, the reverse
            // of the method's argument order.
            return contexto.Database.SqlQuery<ResultadoDto>(strSQL, _pEntidad, _pOpciones).First();
        }
    }
}
