/*
 * Runs the online payment form stored procedures for FormaPagosOnlineManager. The manager picks
 * the option code (1, 2, 3 or 5 for queries; 1 for insert and 2 for update) and decides how
 * failures reach callers. Each method maps the first returned row onto a ResultadoDto and rethrows
 * any error as an AggregateException.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public partial class GestorFormaPagosOnline : IGestorFormaPagosOnline
    {
        #region SP consultas

        public ResultadoDto spFormaPagosOnlineConsultas(int pOpciones, string pBusqueda, bool pActivo,EVNETECEntities contexto)
        {
            try
            {
                // The manager's Datos methods always send pActivo as true; the help and list
                // methods forward the caller's value.
                string query = "  EXEC  [SOLTENIX].[spFormaPagosOnlineConsultas] @pOpciones, @pBusqueda, @pActivo";
                var pOpcionesParam = new SqlParameter("@pOpciones", pOpciones);
                var pBusquedaParam = new SqlParameter("@pBusqueda", pBusqueda);
                var pActivoParam = new SqlParameter("@pActivo", pActivo);

                // First throws if the procedure returns no rows; any extra rows are ignored.
                return contexto.Database.SqlQuery<ResultadoDto>(query, pOpcionesParam, pBusquedaParam, pActivoParam).First();
            }
            catch (Exception ex)
            {
                throw new AggregateException(ex.Message, ex);
            }
        }


        #endregion

    }

    #region inserts y update
    public partial class GestorFormaPagosOnline : IGestorFormaPagosOnline
    {
        public ResultadoDto spFormaPagosOnlineInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto)
        {
            try
            {

                string query = " EXEC  [SOLTENIX].[spFormaPagosOnlineInsertUpdate] @pOpciones, @pEntidad";
                var pOpcionesParam = new SqlParameter("@pOpciones", pOpciones);
                // pEntidad is the JSON text that FormaPagosOnlineManager serializes from a
                // FormaPagosOnlineDto, passed as one parameter.
                var pEntidadParam = new SqlParameter("@pEntidad", pEntidad);

                return contexto.Database.SqlQuery<ResultadoDto>(query, pOpcionesParam, pEntidadParam).First();
            }
            catch (Exception ex)
            {
                throw new AggregateException(ex.Message, ex);
            }
        }
        #endregion
    
    }
}
