/*
 * Reads the stock exit and entry reasons in SOLTENIX.MotivoSalidaIngreso through the caller's
 * context. It offers a flat tree list, a search by description or exact code, and the current
 * highest code. Each call runs its own query with no shared state.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio.Arboles
{
    public class GestorMotivoSalidaIngreso: IGestorMotivoSalidaIngreso
    {
        public List<MotivoSalidaIngresoLista> ObtenerListaMotivoSalidaIngresosArbol<MotivoSalidaIngresoLista>(EVNETECEntities contexto)
        {
            // Parent '0' on every row gives a one-level tree. In SQL Server, CodMotivo + ' ' +
            // Descripcion yields NULL when either part is NULL.
            List<MotivoSalidaIngresoLista> Item = contexto.Database.SqlQuery<MotivoSalidaIngresoLista>("SELECT '0' as CodMotivoPadre, CodMotivo, CodMotivo + ' ' + Descripcion as Descripcion FROM SOLTENIX.MotivoSalidaIngreso").ToList();
            return Item;
        }

        public List<MotivoSalidaIngresoDto> FiltrarMotivoSalidaIngreso<MotivoSalidaIngresoDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            string SQLComando = string.Empty;

            // When true, the description must contain the text. When false, the text is compared
            // for equality with CodMotivo.
            if (pListado)
                SQLComando = "SELECT * FROM SOLTENIX.MotivoSalidaIngreso WHERE Descripcion LIKE '%' + @pDescripcion + '%'";
            else
                SQLComando = "SELECT * FROM SOLTENIX.MotivoSalidaIngreso WHERE CodMotivo = @pDescripcion ";

            SqlParameter pDesc = new SqlParameter("pDescripcion", pDescripcion);
            List<MotivoSalidaIngresoDto> Item = contexto.Database.SqlQuery<MotivoSalidaIngresoDto>(SQLComando, pDesc).ToList();
            return Item;
        }

        public string ObtieneCodigoMotivoSalidaIngreso(EVNETECEntities contexto)
        {
            string Item = "00";
            // Max over the string code follows the database's text ordering and is null on an
            // empty table, which keeps "00". The code is queried twice, the second time to take
            // the value.
            if (contexto.MotivoSalidaIngreso.Max(x => x.CodMotivo) != null)
            {
                Item = contexto.MotivoSalidaIngreso.Max(x => x.CodMotivo);
            }
            return Item;
        }

    }

}
