/*
 * Fetches customer records by calling one stored procedure with an option code, reading a single
 * status row whose Data holds a JSON list, and turning that list into a DataTable. Both lookups
 * share the same handling afterwards: entries whose Ci begins with "0" are dropped, and a non-zero
 * Success yields null instead of a table.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Newtonsoft.Json;
using Soltenix.Comun.Utils;
using System.Data;

namespace Soltenix.Gestor.Negocio
{
    public class GestorClientesEventual : IGestorClientesEventual
    {
        public DataTable ObtieneNitRazonClienteEventualPorCi(string pCi, EVNETECEntities contexto)
        {
            string sql = @"EXEC [SOLTENIX].[spClientesEventualesConsultas] @pOpciones, @pBusqueda";
            
            // Option code 1 goes with the single search value; the lookup that also takes a NIT
            // sends option 4 and a second search value instead.
            SqlParameter prOPciones = new SqlParameter("@pOpciones", 1);
            SqlParameter prBusqueda = new SqlParameter("@pBusqueda", pCi);
            // First throws InvalidOperationException when the procedure returns no row, so an
            // empty result surfaces as an exception rather than as null.
            var resultado = contexto.Database.SqlQuery<ResultadoDto>(sql, prOPciones, prBusqueda).First();
            
            // Success of 0 is the good case; any other value returns null, so callers must check
            // for null before using the table.
            if(resultado.Success == 0){
                List<DatosClienteEventualDto> lClientesEventuales = JsonConvert.DeserializeObject<List<DatosClienteEventualDto>>(resultado.Data);
                // Example: Ci values "0123" and "4567" leave only "4567" in the resulting table.
                lClientesEventuales = lClientesEventuales.Where(x => x.Ci.Substring(0,1) != "0").ToList();
                DataTable dt = UtilFunciones.ConvertirListaDataTable(lClientesEventuales);
                return dt;
            }else{
                return null;
            }
        }

        public DataTable ObtieneNitRazonClienteEventualPorCiNit(string pCi, string pNit, EVNETECEntities contexto)
        {
            string sql = @"EXEC [SOLTENIX].[spClientesEventualesConsultas] @pOpciones, @pBusqueda, @pBusqueda2";
            
            // Option 4 adds @pBusqueda2 carrying the NIT; the rest mirrors the CI-only lookup.
            SqlParameter prOPciones = new SqlParameter("@pOpciones", 4);
            SqlParameter prBusqueda = new SqlParameter("@pBusqueda", pCi);
            SqlParameter prBusqueda2 = new SqlParameter("@pBusqueda2", pNit);
            var resultado = contexto.Database.SqlQuery<ResultadoDto>(sql, prOPciones, prBusqueda, prBusqueda2).First();
            
            if(resultado.Success == 0){
                List<DatosClienteEventualDto> lClientesEventuales = JsonConvert.DeserializeObject<List<DatosClienteEventualDto>>(resultado.Data);
                lClientesEventuales = lClientesEventuales.Where(x => x.Ci.Substring(0,1) != "0").ToList();
                DataTable dt = UtilFunciones.ConvertirListaDataTable(lClientesEventuales);
                return dt;
            }else{
                return null;
            }
        }

    }
}
