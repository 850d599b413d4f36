/*
 * Looks up client types in SOLTENIX.TipoCliente through the EVNETECEntities context passed to each
 * call. It offers a wildcard text search, a labelled list for selectors and the largest existing
 * code. The search and the list run raw SQL whose columns map onto a type the caller chooses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Data.SqlClient;

namespace Soltenix.Gestor.Negocio
{
    public class GestorTipoCliente : IGestorTipoCliente
    {

        public List<TipoClienteDto> FiltrarTipoCliente<TipoClienteDto>(string pDescripcion, bool pListado, Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            string SQLString = string.Empty;
            if (pListado)
                SQLString = "SELECT * FROM SOLTENIX.TipoCliente WHERE Descripcion LIKE '%' + @pDescripcion + '%'";
            else
                SQLString = "SELECT * FROM SOLTENIX.TipoCliente WHERE CodTipoCliente LIKE '%' + @pDescripcion + '%'";

            SqlParameter pDescripcion2 = new SqlParameter("pDescripcion", pDescripcion);
            object[] parametersSql = { pDescripcion2 };
            List<TipoClienteDto> listaSQL = contexto.Database.SqlQuery<TipoClienteDto>(SQLString, parametersSql).ToList();
            return listaSQL;
        }

        /// <summary>
		/// Obtiene la lista de TipoCliente
		/// </summary>
		/// <param name="contexto">Contexto de BD</param>
		/// <returns>Lista TipoCliente</returns>
		public List<TipoClienteLista> ObtenerListaTipoCliente<TipoClienteLista>(Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // Every row gets parent '0' and a label of the code, a space and the description.
            List<TipoClienteLista> listaSQL = contexto.Database.SqlQuery<TipoClienteLista>(String.Format("SELECT '0' as CodTipoClientePadre, CodTipoCliente, CodTipoCliente + ' ' + Descripcion as Descripcion FROM SOLTENIX.TipoCliente")).ToList();
            return listaSQL;
        }

        public string ObtieneCodigoTipoCliente(Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // '01' is returned when the table is empty, because Max then yields null. Otherwise
            // the highest code in string order is returned, so '10' wins over '09'. The query runs
            // twice when a value exists.
            string valor = "01";

            if (contexto.TipoCliente.Max(x => x.CodTipoCliente) != null)
            {
                valor = contexto.TipoCliente.Max(x => x.CodTipoCliente);
            }

            return valor;
        }
    }
}
