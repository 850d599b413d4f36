/*
 * Handles lookups and saves of annulment motives. Each public method opens a fresh EVNETECEntities
 * context from the connection string read once in the constructor, makes one call and disposes the
 * context. Reads go through FiltroDatos on the gestor built in the constructor. Writes serialize
 * the DTO to JSON and pass it to a stored procedure with an insert-or-modify flag. Any failure is
 * rethrown as a plain Exception with the same message and the original as inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using System.Data.SqlClient;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Gestor.Negocio.Arboles;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    public class MotivoAnulacionOnlineManager
    {
        private readonly IGestorMotivoAnulacionOnline _GestorMotivoAnulacionOnline;
        private readonly string _CadenaConexion;

        public MotivoAnulacionOnlineManager()
        {
            _GestorMotivoAnulacionOnline = new GestorMotivoAnulacionOnline();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Passes both filters unchanged to the gestor, together with this method's own context.
        /// </summary>
        public List<TEntidad> FiltroDatos<TEntidad>(
            string  pDescripcion, bool pListado)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    

                    var lResultado =
                        _GestorMotivoAnulacionOnline.FiltroDatos<TEntidad>(pDescripcion, pListado,
                             lContext);

                    return lResultado;
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Looks up one record by reusing the description filter, with the code as its text and
        /// pListado false, then takes the first match. When nothing matches it returns
        /// default(TEntidad), which is null for reference types.
        /// </summary>
        public TEntidad ObtenerDatosMotivoAnulacionOnline<TEntidad>(string pCodigo)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                   var lRes = _GestorMotivoAnulacionOnline.FiltroDatos
                        <TEntidad>(pCodigo, false,
                        lContext).FirstOrDefault();


                   return lRes;
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Returns the first row the procedure yields, mapped to a ResultadoDto, or null when it
        /// yields none.
        /// </summary>
        public ResultadoDto InsertUpdateMotivoAnulacionOnline(
            MotivoAnulacionOnlineDto pMotivoAnulacionOnlineDto, bool pModificar = false)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var pOpciones = 1;
                    if (pModificar)
                        pOpciones = 2;


                    // The whole DTO travels as one JSON string in @nvcEntidad rather than as
                    // separate column parameters.
                    var lEntidadSerializada =
                        SerializarJson.Serializar(pMotivoAnulacionOnlineDto);

                    //Se realiza la consulta
                    var lSql = "  EXEC  [SOLTENIX].[spInsertUpdateMotivoAnulacionOnline]  " +
                               "@nvcEntidad, @intOpciones";

                    var lstParameters = new[]
                    {
                        //Se envia la entidad del sp Serializado
                        new SqlParameter("@nvcEntidad", lEntidadSerializada),
                        //1- Inserta 2- Modifica
                        new SqlParameter("@intOpciones", pOpciones)

                    };

                    var lResultado = lContext.Database.SqlQuery<ResultadoDto>(
                        lSql, lstParameters).ToList();

                    var lRes = lResultado.FirstOrDefault();

                    return lRes;
                }
                catch (Exception ex)
                {
                    var mensaje = ex.Message;
                    throw new Exception(ex.Message, ex);
                }
            }
        }
    }
}
