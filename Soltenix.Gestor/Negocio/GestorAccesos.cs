/*
 * Reads access-control data from the SOLTENIX schema through an Entity Framework context the
 * caller passes in: profiles, a user's or a profile's accesses over the process tree (Arbol), the
 * tree itself split by scope, and the branches a user is enabled in. Most methods send raw SQL
 * through Database.SqlQuery, bind user or profile codes as SqlParameter values, and turn the rows
 * into DTO lists. ObtieneAccesosDeArbol instead queries the Arbol set with LINQ and returns a
 * DataTable. The class keeps no fields, so its methods are independent and can be called in any
 * order.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Login;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Gestor para todas sala consultas heredadas de codigo actual GestorAccesos.cls
    /// </summary>
    public class GestorAccesos : IGestorAccesos
    {

        /// <summary>
        /// Obtiene los perfiles de la base de datos
        /// </summary>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<PerfilesDto> obtienePerfiles(EVNETECEntities contexto)
        {
            // Reads every profile with no filter or ORDER BY, so the row order is whatever the
            // database returns.
            string sql = "SELECT CodPerfil, Nombre FROM SOLTENIX.Perfiles";
            var listaPerfiles = contexto.Database
                .SqlQuery<PerfilesDto>(sql).ToList();
            return listaPerfiles;
        }

        /// <summary>
        /// Obtiene el codigo de perfiles de los usuarios para que se muestre el detalle de los accesos en pantalla
        /// </summary>
        /// <param name="pCodUsuario"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<PerfilesDto> ObtieneCodigoPerfilUsuario(String pCodUsuario, EVNETECEntities contexto)
        {

            // TOP 1 with ORDER BY CodPerfil picks the user's lowest positive profile code, so the
            // list holds at most one element and is empty when the user has no access row with
            // CodPerfil above zero. For example, rows with CodPerfil 0, 3 and 5 yield only 3.
            String query = @"SELECT TOP 1 CodPerfil FROM SOLTENIX.Accesos
	                   WHERE Codusuario = @intCOD_Usuario
					 	 AND CodPerfil > 0
                         ORDER BY CodPerfil";

            // The user code is bound as a value for @intCOD_Usuario rather than joined into the
            // SQL text.
            SqlParameter parametro = new SqlParameter("intCOD_Usuario", pCodUsuario);
            var listaPerfiles = contexto.Database.SqlQuery<PerfilesDto>(query, parametro).ToList();
            return listaPerfiles;
        }


        /// <summary>
        /// The first half of the UNION returns the processes the user already has in Accesos, with
        /// their stored flags and the Arbol name. The second half adds every process of the same
        /// scope that the user lacks, with Activo forced to false. Only the second half skips Arbol
        /// rows with an empty Evento, and UNION drops rows that are identical in every column.
        /// </summary>
        public List<AccesosPorUsuarioDto> ObtenerAccesosPorUsuario(String pCodUsuario, String pAccesoCentral, EVNETECEntities contexto)
        {

            String query = string.Empty;

            // Only the exact value "C" selects the central query, which uses Sucursal = 0 in
            // Accesos and Central = 1 in Arbol. Any other value, including null, runs the branch
            // query, which uses Sucursal = 1 on both sides.
            if (pAccesoCentral == "C")
                query = string.Format(@"SELECT B.Nombre, A.Activo, A.Grabar, A.Modificar, A.Eliminar, A.Proceso AS Hijo
		                                FROM SOLTENIX.Accesos A, SOLTENIX.Arbol B
		                                WHERE A.CodUsuario = @chrCodUsuario AND A.Sucursal = 0 AND A.Proceso = B.Hijo
		                                UNION
		                                SELECT Nombre, CAST('0'AS bit) Activo, Grabar, Modificar, Eliminar, Hijo 
		                                FROM SOLTENIX.Arbol WHERE Central = 1
		                                  AND HIJO NOT IN(SELECT Proceso FROM SOLTENIX.Accesos
						                                  WHERE CodUsuario = @chrCodUsuario AND Sucursal = 0)
		                                  AND Evento <> ''");
            else
                query = string.Format(@"SELECT B.Nombre, A.Activo, A.Grabar, A.Modificar, A.Eliminar, A.Proceso AS Hijo
		                                FROM SOLTENIX.Accesos A, SOLTENIX.Arbol B
		                                WHERE A.CodUsuario = @chrCodUsuario AND A.Sucursal = 1 AND A.Proceso = B.Hijo
		                                UNION
		                                SELECT Nombre, CAST('0'AS bit) Activo, Grabar, Modificar, Eliminar, Hijo 
		                                FROM SOLTENIX.Arbol WHERE Sucursal = 1
		                                  AND HIJO NOT IN(SELECT Proceso FROM SOLTENIX.Accesos
						                                  WHERE CodUsuario = @chrCodUsuario AND Sucursal = 1)
		                                  AND Evento <> ''");

            // The one parameter feeds both @chrCodUsuario references, in the outer query and in
            // the NOT IN subquery.
            SqlParameter parametro = new SqlParameter("chrCodUsuario", pCodUsuario);
            var listaAccesos = contexto.Database.SqlQuery<AccesosPorUsuarioDto>(query, parametro).ToList();
            return listaAccesos;
        }

        /// <summary>
        /// Returns the Arbol processes of one scope as a blank template, with every Activo false,
        /// sorted by name, and with rows that have an empty Evento excluded.
        /// </summary>
        public List<ArbolPorTipoAccesoDto> ObtenerArbolPorTipoAcceso(String pFiltro, EVNETECEntities contexto)
        {
            String query = string.Empty;

            // These are separate ifs on exact values: "C" selects central processes, "S" branch
            // processes, and "N" processes flagged as neither central nor branch.
            if (pFiltro == "C")
                query = string.Format(@"SELECT Nombre, CAST('0' AS bit) Activo, Grabar, Modificar,
			                                    Eliminar, Hijo FROM SOLTENIX.Arbol
		                                    WHERE Central = 1 AND Evento <> ''
		                                    ORDER BY Nombre");
            if (pFiltro == "S")
                query = string.Format(@"SELECT Nombre, CAST('0' AS bit) Activo, Grabar, Modificar,
			                                    Eliminar, Hijo FROM SOLTENIX.Arbol
		                                    WHERE Sucursal = 1 AND Evento <> ''
		                                    ORDER BY Nombre");
            if (pFiltro == "N")
                query = string.Format(@"SELECT Nombre, CAST('0' AS bit) Activo, Grabar, Modificar,
			                                    Eliminar, Hijo FROM SOLTENIX.Arbol
		                                    WHERE Central = 0 AND Sucursal = 0 AND Evento <> ''
		                                    ORDER BY Nombre");


            var listaAccesos = contexto.Database.SqlQuery<ArbolPorTipoAccesoDto>(query).ToList();
            return listaAccesos;
        }

        /// <summary>
        /// Lists the profile's active rows stored in PerfilesAccesos first. It then adds every
        /// branch process and every central process that is not active in the profile, with Activo
        /// false and Acceso set to 'SUCURSAL' or 'CENTRAL'. UNION ALL keeps duplicates, so a
        /// process flagged both Sucursal and Central appears twice when the profile lacks it.
        /// Sorting first by Acceso groups the rows by their scope label.
        /// </summary>
        public List<AccesosDePerfilDto> ObtenerAccesosDePerfil(int pCodPerfil, EVNETECEntities contexto)
        {
            String query = @"SELECT Nombre, Activo, Grabar, Modificar, Eliminar, Acceso, CodAcceso
	                        FROM SOLTENIX.PerfilesAccesos 
	                        WHERE CodPerfil = @intCOD_PERFIL
	                          AND Activo = 1
	                        UNION ALL
	                        SELECT Nombre, CAST('0'AS bit) Activo, Grabar, Modificar, Eliminar ,
                                CASE SUCURSAL WHEN 1 THEN 'SUCURSAL'END as Acceso, Hijo as CodAcceso
	                        FROM SOLTENIX.Arbol 
	                        WHERE Evento  <> ''
	                        AND Sucursal = 1
	                        AND Hijo NOT IN (SELECT CodAcceso
						                         FROM SOLTENIX.PerfilesAccesos 
						                         WHERE CodPerfil = @intCOD_PERFIL
						                           AND Activo = 1)
	                        UNION ALL
	                        SELECT NOMBRE,CAST('0'AS bit) Activo, Grabar, Modificar, Eliminar,
                                CASE Central WHEN 1 THEN 'CENTRAL'END as Acceso, Hijo as CodAcceso
	                        FROM SOLTENIX.Arbol 
	                        WHERE Evento  <> ''
	                        AND Central = 1
	                        AND Hijo NOT IN (SELECT CodAcceso
						                         FROM SOLTENIX.PerfilesAccesos 
						                         WHERE CodPerfil = @intCOD_PERFIL
						                           AND Activo = 1)
	                        ORDER BY Acceso ASC, Nombre, CodAcceso";

            // The same parameter is bound to @intCOD_PERFIL in the first SELECT and in both NOT IN
            // subqueries.
            SqlParameter parametro = new SqlParameter("intCOD_PERFIL", pCodPerfil);
            var listaAccesosDePerfil = contexto.Database
                .SqlQuery<AccesosDePerfilDto>(query, parametro).ToList();

            return listaAccesosDePerfil;
        }
        /// <summary>
        /// Builds one row per Arbol process with a non-empty Evento, all inactive and with no
        /// profile state. Any row whose Central is not true is labelled SUCURSAL, including rows
        /// flagged as neither central nor branch.
        /// </summary>
        public DataTable ObtieneAccesosDeArbol(EVNETECEntities contexto)
        {

            var consulta = contexto.Arbol.Where(a => a.Evento != String.Empty).Select(
                a => new
                {
                    a.Nombre,
                    Activo = false,
                    a.Grabar,
                    a.Modificar,
                    a.Eliminar,
                    Acceso = (a.Central == true) ? "CENTRAL" : "SUCURSAL",
                    CodAcceso = a.Hijo,
                }).ToList();


            // ToList has already run the query, so the helper receives the rows in memory.
            DataTable dt = UtilFunciones.ConvertirListaDataTable(consulta);

            return dt;
        }



        /// <summary>
        /// The LEFT JOIN keeps every branch in Sucursales. When the user has no PersonalSucursal
        /// row for a branch, B.CodSucursal is null and the CASE yields 0. For example, with
        /// branches 1, 2 and 3 and the user enabled only in 2, Activo comes back false, true,
        /// false. Repeated PersonalSucursal rows for one branch repeat that branch in the result.
        /// </summary>
        public List<UsuarioHabilitadoEnSucursalesDto> UsuarioHabilitadoEnSucursales(string pCodUsuario, 
            EVNETECEntities contexto)
        {
            string query = string.Format(
                @"SELECT A.CodSucursal, A.NombreSucursal, CASE A.CodSucursal WHEN B.CodSucursal THEN CAST(1 AS bit) ELSE CAST(0 AS bit)END Activo 
	                                        FROM SOLTENIX.Sucursales A LEFT JOIN (SELECT CodSucursal 
									                                         FROM SOLTENIX.PersonalSucursal
									                                         WHERE CodUsuario = @chrCOD_USUARIO)B
	                                        ON A.CodSucursal = B.CodSucursal");

            SqlParameter parametro = new SqlParameter("chrCOD_USUARIO", pCodUsuario);
            var listaUsuarioyHabilitadoSuc = contexto.Database.SqlQuery<UsuarioHabilitadoEnSucursalesDto>(
                query, parametro).ToList();

            return listaUsuarioyHabilitadoSuc;
        }
    }
}
