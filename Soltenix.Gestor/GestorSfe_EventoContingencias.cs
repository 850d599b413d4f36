/*
 * Runs one stored procedure through the caller's Entity Framework context and maps each returned
 * row onto the caller-chosen type. The context is passed in rather than created, so the caller
 * owns its lifetime and connection.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor
{
    public class GestorSfe_EventoContingencias : IGestorSfe_EventoContingencias
    {

        public List<TEntidad> ObtenerListaContingencia<TEntidad>(int pOpciones, string pBusqueda, bool pActivo, EVNETECEntities contexto)
        {
            string lSql = string.Empty;
            List<TEntidad> lRetorno = null;

            lSql = " exec [SOLTENIX].[spSfe_EventoContingenciasConsultas] @pOpciones , @pBusqueda, @pActivo";


            var lParametro1 = new SqlParameter("@pOpciones", pOpciones);
            var lParametro2 = new SqlParameter("@pBusqueda", pBusqueda);
            var lParametro3 = new SqlParameter("@pActivo", pActivo);
            var lParametros = new object[] { lParametro1, lParametro2, lParametro3 };

            // Column names in the result set must match TEntidad's property names, and ToList runs
            // the query at once.
            lRetorno = contexto.Database.SqlQuery<TEntidad>(lSql, lParametros).ToList();

            return lRetorno;
        }
    }
}
