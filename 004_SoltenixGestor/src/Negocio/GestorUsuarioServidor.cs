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
        public List<ServidoresDto> ObtenerRegionServidores(byte pIdRegion, EVNETECEntities contexto)
        {
            // The inner join keeps only servers whose region row exists, and a region id with no
            // servers gives an empty list, not null.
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
            // Ordering by an anonymous type sorts by name first and then by the central flag, so
            // the flag only decides the order between servers that share a name.
            var queryOrdenada = queryServidores.OrderBy(s => new { s.NombreServidor, s.Central });
            var servidores = UtilFunciones.TransformarIQueryableADto<ServidoresDto>(queryOrdenada).ToList();

            return servidores;
        }
        public List<VersionServidoresDto> ReporteVersionesRennonoPos(EVNETECEntities contexto)
        {
            // The procedure takes no parameters, so the report always covers every server, not one
            // region.
            string sql = $"EXEC  [SOLTENIX].[spReporteVersionesRennonoPos]";

            // The result columns are mapped to VersionServidoresDto properties by name.
            var VersionesRennonoPos = contexto.Database.SqlQuery<VersionServidoresDto>(sql).ToList();
            return VersionesRennonoPos;
        }
    }    
}
