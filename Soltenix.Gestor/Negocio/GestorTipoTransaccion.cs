/*
 * Reads payment transaction types and invoices for a cashier session, checks how many adjustments
 * are recorded for that session, and saves adjustments, all on the caller's context. The query
 * methods rethrow failures wrapped in an Exception, while ProcesarAjustesTipoTransaccion reports
 * them inside a ResultadoDto.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorTipoTransaccion : IGestorTipoTransaccion
    {
        #region consultas       

        public List<TipoTransaccionPagoDto> ObtenerTiposPagoActivos(int pOpcion, EVNETECEntities contexto)
        {
            try
            {
                // The transaction-types procedure always gets an empty search, so only pOpcion
                // varies between calls.
                string vBusqueda = "";
                string query = "EXEC [SOLTENIX].[spTiposTransaccionConsultas] @pOpciones ,@pBusqueda";
                var vOpcParam = new SqlParameter("@pOpciones", pOpcion);
                var vBusParam = new SqlParameter("@pBusqueda", vBusqueda);

                return contexto.Database.SqlQuery<TipoTransaccionPagoDto>(query, vOpcParam, vBusParam).ToList();
            }
            catch (Exception ex)
            {
                // Rewraps with the same message, keeping the original as InnerException.
                throw new Exception(ex.Message, ex);
            }
        }



        public List<FacturaAjusteDto> ObtenerFacturasParaAjuste(int pNroHabilitacionCajero, string pCodSucursal, int pOpcion, EVNETECEntities contexto)
        {
            try
            {
                string query = "EXEC [SOLTENIX].[spVentaTipoTransaccionConsultas] @pOpciones, @pBusqueda";
                // Packs both filters into one tagged string: pNroHabilitacionCajero 15 and
                // pCodSucursal "001" give "1_15|2_001".
                string vBusqueda = "1_" + pNroHabilitacionCajero + "|2_" + pCodSucursal;
                var vOpcParam = new SqlParameter("@pOpciones", pOpcion);
                var vBusParam = new SqlParameter("@pBusqueda", vBusqueda);

                return contexto.Database.SqlQuery<FacturaAjusteDto>(query, vOpcParam, vBusParam).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public int ValidarAjusteCajero(int pNroHabilitacionCajero, string pCodSucursal, EVNETECEntities contexto)
        {
            try
            {
                // ISNULL turns a null CantModif into 0, and FirstOrDefault returns 0 when no row
                // matches, so a null count and a missing row both give 0. When several rows match,
                // only the first counts.
                string query = "SELECT ISNULL(CantModif, 0) FROM SOLTENIX.TipoTransaccionUsuarioModif " +
                               "WHERE NroHabilitacionCajero = @pNroHab AND CodSucursal = @pCodSuc";
                var vNroParam = new SqlParameter("@pNroHab", pNroHabilitacionCajero);
                var vCodParam = new SqlParameter("@pCodSuc", pCodSucursal);
                return contexto.Database.SqlQuery<int>(query, vNroParam, vCodParam).FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
        #endregion

        #region inserts y update

        /// <summary>
        /// Unlike the queries, this method catches errors and returns them as Success -1 with the
        /// message, so callers see no exception from it.
        /// </summary>
        public ResultadoDto ProcesarAjustesTipoTransaccion(string pJsonAjustes, string pCodUsuario, int pNroHabilitacionCajero, string pCodSucursal, int pOpciones, EVNETECEntities contexto)
        {
            try
            {
                string query = "EXEC [SOLTENIX].[spVentaTipoTransaccionInsertUpdate] @pOpciones ,@pJsonAjustes, @pCodUsuarioModifica, @pNroHabilitacionCajero, @pCodSucursal";
                var vOpcParam = new SqlParameter("@pOpciones", pOpciones);
                var vJsonAjustesParam = new SqlParameter("@pJsonAjustes", pJsonAjustes);
                var vCodParam = new SqlParameter("@pCodUsuarioModifica", pCodUsuario);
                var vNroParam = new SqlParameter("@pNroHabilitacionCajero", pNroHabilitacionCajero);
                var vSucParam = new SqlParameter("@pCodSucursal", pCodSucursal);

                // FirstOrDefault returns null instead of throwing when the procedure produces no
                // row, so callers must check for null before reading Success.
                return contexto.Database.SqlQuery<ResultadoDto>(query, vOpcParam, vJsonAjustesParam, vCodParam, vNroParam, vSucParam).FirstOrDefault();
            }
            catch (Exception e) { return new ResultadoDto() { Success = -1, MensajeError = e.Message }; }
        }
        #endregion
    }
}
