/*
 * Reads user-to-server assignments and a region's servers through LINQ over the Entity Framework
 * context the caller passes in, and runs a stored procedure for a server version report. Each
 * method projects rows to a DTO list and runs its query before returning. The caller supplies the
 * context and keeps it.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.Core.Objects;
using Dapper;
using System.Data.SqlClient;

namespace Soltenix.Gestor.Negocio
{
    public class GestorUsuarioServidor : IGestorUsuarioServidor
    {
        /// <summary>
        /// User-to-server assignments with the user's name, server and region. pSoloCodigo true
        /// matches the user code exactly; false matches pFiltro anywhere in "code name paterno
        /// materno", so an empty filter lists every assignment.
        /// </summary>
        public List<DatosUsuarioServidorDto> ObtenerDatosUsuarioServidor(string pFiltro, bool pSoloCodigo, EVNETECEntities contexto)
        {
            // These are inner joins, so an assignment with no matching Personal, Servidores or
            // Regiones row is left out. With filter "Ana", the row for user "U01" named "Ana Perez
            // Lopez" matches because "U01 Ana Perez Lopez" contains "Ana".
            var queryUsuarios = from us in contexto.UsuarioServidores
                                join pe in contexto.Personal on us.CodUsuario equals pe.CodUsuario
                                join s in contexto.Servidores on us.IdServidor equals s.IdServidor
                                join r in contexto.Regiones on us.IdRegion equals r.IdRegion
                                let nombre = pe.Nombre.Trim() + " " + pe.Paterno.Trim() + " " + pe.Materno.Trim()
                                where (pSoloCodigo && us.CodUsuario == pFiltro) || (!pSoloCodigo && (us.CodUsuario + " " + nombre).Contains(pFiltro))
                                orderby us.CodUsuario
                                select new
                                {
                                    us.CodUsuario,
                                    Nombre = nombre,
                                    s.NombreServidor,
                                    us.IpServidor,
                                    r.NombreRegion,
                                    us.Activo,
                                    us.IdRegion,
                                    us.IdServidor
                                };
            // ToList runs the database query here, while the caller's context is still open.
            var usuarios = UtilFunciones.TransformarIQueryableADto<DatosUsuarioServidorDto>(queryUsuarios).ToList();

            return usuarios;
        }

        public List<ServidoresDto> ObtenerRegionServidores(byte pIdRegion, EVNETECEntities contexto)
        {
            // The join selects no region columns and only keeps servers whose IdRegion exists in
            // Regiones.
            var queryServidores = from s in contexto.Servidores
                                  join r in contexto.Regiones on s.IdRegion equals r.IdRegion
                                  where s.IdRegion == pIdRegion
                                  select new
                                  {
                                      s.IdServidor,
                                      s.IdRegion,
                                      s.IpServidor,
                                      s.NombreServidor,
                                      s.Central,
                                      s.Activo
                                  };
            // Sorting by the anonymous pair orders by NombreServidor first. Two servers that share
            // a name are then ordered by Central.
            var queryOrdenada = queryServidores.OrderBy(s => new { s.NombreServidor, s.Central });
            var servidores = UtilFunciones.TransformarIQueryableADto<ServidoresDto>(queryOrdenada).ToList();

            return servidores;
        }
        public List<VersionServidoresDto> ReporteVersionesRennonoPos(EVNETECEntities contexto)
        {
            // The string has no interpolation holes, so the procedure always runs without
            // parameters.
            string sql = $"EXEC  [SOLTENIX].[spReporteVersionesRennonoPos]";

            // Database.SqlQuery maps each result column to the VersionServidoresDto property with
            // the same name.
            var VersionesRennonoPos = contexto.Database.SqlQuery<VersionServidoresDto>(sql).ToList();
            return VersionesRennonoPos;
        }
    }    
}
