/*
 * Runs the delivery-company client stored procedures as raw SQL on the caller's context. The class
 * is split into a query part and an insert/update part that share no state. Each call expects the
 * procedure to return at least one row shaped like ResultadoDto and keeps the first.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public partial class GestorClientesEmpresaDelivery : IGestorClientesEmpresaDelivery
    {
        #region SP consultas

        public ResultadoDto spClientesEmpresaDeliveryConsultas(int pOpciones, string pBusqueda, bool pActivo, EVNETECEntities contexto)
        {
            try
            {
                // Parameters are bound by name through SqlParameter, so pBusqueda reaches the
                // procedure as data and never as SQL text.
                string query = "  EXEC  [SOLTENIX].[spClientesEmpresaDeliveryConsultas] @pOpciones, @pBusqueda, @pActivo";
                var pOpcionesParam = new SqlParameter("@pOpciones", pOpciones);
                var pBusquedaParam = new SqlParameter("@pBusqueda", pBusqueda);
                var pActivoParam = new SqlParameter("@pActivo", pActivo);

                return contexto.Database.SqlQuery<ResultadoDto>(query, pOpcionesParam, pBusquedaParam, pActivoParam).First();
            }
            catch (Exception ex)
            {
                // Any failure, including the InvalidOperationException from First when no row
                // comes back, is rethrown as an AggregateException carrying the original message.
                throw new AggregateException(ex.Message, ex);
            }
        }



        #endregion
    }

    public partial class GestorClientesEmpresaDelivery : IGestorClientesEmpresaDelivery
    {
        #region inserts y update

        public ResultadoDto spClientesEmpresaDeliveryInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto)
        {
            try
            {
                string query = "  EXEC  [SOLTENIX].[spClientesEmpresaDeliveryInsertUpdate] @pOpciones, @pEntidad";
                var pOpcionesParam = new SqlParameter("@pOpciones", pOpciones);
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
