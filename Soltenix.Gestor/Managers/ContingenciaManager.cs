/*
 * Exposes contingency and contingency-event operations, and each one opens its own EVNETECEntities
 * context for a single call and disposes it afterwards. Reads go through the IGestorContingencia
 * implementation, which is handed the open context. Writes serialize the DTO to JSON and pass it,
 * with a numeric option, to one of two stored procedures, reading the first result row as a
 * ResultadoDto. The instance holds only the gestor and the connection string, so no state carries
 * between calls and they can run in any order. Most methods turn exceptions into a null result,
 * but ObtenerListaEventoContingencia rethrows them.
 */
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class ContingenciaManager
    {
        /// <summary>
        /// Business-layer object that runs the queries; it owns no context of its own and receives
        /// one on every call.
        /// </summary>
        private IGestorContingencia _GestorContingencia;
        /// <summary>
        /// Connection string read once at construction; every method builds a fresh context from
        /// it.
        /// </summary>
        private readonly string _CadenaConexion;

        public ContingenciaManager()
        {
            _GestorContingencia = new GestorContingencia();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<ContingenciaDto> ObtenerContingencias(string pSucursal, string pBusqueda, bool pActivo)
        {
            using (var _Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // ToList runs inside the using block, so the sequence is enumerated while the
                    // context is still open.
                    List<ContingenciaDto> _resul = _GestorContingencia.ObtenerListaContingencia<ContingenciaDto>(pSucursal, pBusqueda, pActivo, _Contexto).ToList();
                    return _resul;
                }
                catch(Exception ex)
                {
                    // Any exception ends here and the method returns null instead of a list, so
                    // callers must check for null before iterating.
                    string _MensajeError = ex.Message;
                    return null;
                }
            }
        }

        public List<EventoContingenciaDto> ObtenerListaEventoContingencia(int pOpciones, bool pActivo, int pCodigoEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<EventoContingenciaDto> resul = _GestorContingencia.ObtenerListaEventoContingencia(pOpciones, pActivo, pCodigoEvento, context).ToList();
                    return resul;
                }
                catch (Exception ex)
                {
                    // Unlike the other methods here, failures propagate: the original exception
                    // becomes the inner exception of a new one with the same message.
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        public ResultadoDto InsertaContingencias(ContingenciaDto pDatoCafc)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            try
            {
                // The whole DTO reaches the procedure as one JSON string in @pEntidad, so mapping
                // it to columns happens in the procedure, not here.
                string entidadSerializada = SerializarJson.Serializar(pDatoCafc);
                string _sqlQuery = "EXEC [SOLTENIX].[spInsertUpdateContingencia]  @pEntidad, @pOpcion ";
                SqlParameter sqlEntidad = new SqlParameter("@pEntidad", entidadSerializada);
                // Option 1 is the value sent by this method; UpdateContingencias calls the same
                // procedure with the same JSON payload and option 2.
                SqlParameter sqlOpcion = new SqlParameter("@pOpcion", 1);

                object[] sqlParametros = new object[] { sqlEntidad, sqlOpcion };

                // First throws when the procedure returns no row, and that exception lands in the
                // catch, as serialization or SQL errors do, so the method returns null.
                ResultadoDto result = context.Database.SqlQuery<ResultadoDto>(_sqlQuery, sqlParametros).First();
                
                return result;
            }
            catch (Exception ex)
            {
                string _message = ex.Message;
                return null;
            }
        }

        public ResultadoDto UpdateContingencias(ContingenciaDto pDatoCafc)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            try
            {
                string entidadSerializada = SerializarJson.Serializar(pDatoCafc);
                string _sqlQuery = "EXEC [SOLTENIX].[spInsertUpdateContingencia]  @pEntidad, @pOpcion ";
                SqlParameter sqlEntidad = new SqlParameter("@pEntidad", entidadSerializada);
                // Only this value differs from InsertaContingencias; the procedure and payload are
                // the same.
                SqlParameter sqlOpcion = new SqlParameter("@pOpcion", 2);

                object[] sqlParametros = new object[] { sqlEntidad, sqlOpcion };

                ResultadoDto result = context.Database.SqlQuery<ResultadoDto>(_sqlQuery, sqlParametros).First();

                return result;
            }
            catch (Exception ex)
            {
                string _message = ex.Message;
                return null;
            }
        }

        public ResultadoDto InsertaEventoContingencias(EventoContingenciaDto pdatosEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            try
            {
                string entidadSerializada = SerializarJson.Serializar(pdatosEvento);
                // Three methods share this procedure and differ only in @pOpcion: 1 here, 2 in
                // CerrarEventoContingencias and 3 in VerificaEventoContingencias.
                string _queryEjecucionSql = "EXEC [SOLTENIX].[spInsertUpdateEventoContingencia] @pEntidad,  @pOpcion";

                SqlParameter sqlEntidad = new SqlParameter("@pEntidad", entidadSerializada);
                SqlParameter sqlOpcion = new SqlParameter("@pOpcion", 1);

                object[] sqlPermations = new object[] { sqlEntidad, sqlOpcion };

                ResultadoDto _result = context.Database.SqlQuery<ResultadoDto>(_queryEjecucionSql, sqlPermations).First();
                
                return _result;
            }
            catch(Exception ex)
            {
                string _errorMestaje = ex.Message;
                return null;

            }
        }

        public ResultadoDto CerrarEventoContingencias(EventoContingenciaDto pdatosEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            try
            {
                string entidadSerializada = SerializarJson.Serializar(pdatosEvento);
                string _queryEjecucionSql = "EXEC [SOLTENIX].[spInsertUpdateEventoContingencia] @pEntidad,  @pOpcion";

                SqlParameter sqlEntidad = new SqlParameter("@pEntidad", entidadSerializada);
                // Option 2 of the shared event procedure; everything else matches
                // InsertaEventoContingencias.
                SqlParameter sqlOpcion = new SqlParameter("@pOpcion", 2);

                object[] sqlPermations = new object[] { sqlEntidad, sqlOpcion };

                ResultadoDto _result = context.Database.SqlQuery<ResultadoDto>(_queryEjecucionSql, sqlPermations).First();

                return _result;
            }
            catch (Exception ex)
            {
                string _errorMestaje = ex.Message;
                return null;

            }
        }

        public ResultadoDto VerificaEventoContingencias(EventoContingenciaDto pdatosEvento)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            try
            {
                string entidadSerializada = SerializarJson.Serializar(pdatosEvento);
                string _queryEjecucionSql = "EXEC [SOLTENIX].[spInsertUpdateEventoContingencia] @pEntidad,  @pOpcion";

                SqlParameter sqlEntidad = new SqlParameter("@pEntidad", entidadSerializada);
                // Option 3 of the shared event procedure; the first returned row comes back
                // unchanged for the caller to inspect, or null on any exception.
                SqlParameter sqlOpcion = new SqlParameter("@pOpcion", 3);

                object[] sqlPermations = new object[] { sqlEntidad, sqlOpcion };

                ResultadoDto _result = context.Database.SqlQuery<ResultadoDto>(_queryEjecucionSql, sqlPermations).First();

                return _result;
            }
            catch (Exception ex)
            {
                string _errorMestaje = ex.Message;
                return null;

            }
        }

    }
}
