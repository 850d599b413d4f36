/*
 * Looks up units of measure in SOLTENIX.Unidades through the EVNETECEntities context passed to
 * each call. It offers a labelled list for selectors, a wildcard search and the largest existing
 * code. The list and the search use raw SQL mapped by column name onto a type the caller chooses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Modelos;
using System.Data.SqlClient;

namespace Soltenix.Gestor.Negocio
{
    public class GestorUnidad : IGestorUnidad
    {

        /// <summary>
		/// Obtiene la lista de Unidades
		/// </summary>
		/// <param name="contexto">Contexto de BD</param>
		/// <returns>Lista Unidades</returns>
		public List<UnidadLista> ObtenerListaUnidades<UnidadLista>(Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // Every row gets parent '0' and a label of the code, a space and DescripcionUnidad.
            List<UnidadLista> listaSQL = contexto.Database.SqlQuery<UnidadLista>(String.Format("SELECT '0' as CodUnidadPadre, CodUnidad, CodUnidad + ' ' + DescripcionUnidad as DescripcionUnidad FROM SOLTENIX.Unidades")).ToList();
            return listaSQL;
        }

        public List<UnidadesDto> FiltrarUnidad<UnidadesDto>(string pDescripcion, bool pListado, Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            string SQLString = string.Empty;
            if (pListado)
                SQLString = "SELECT * FROM SOLTENIX.Unidades WHERE DescripcionUnidad LIKE '%' + @pDescripcion + '%'";
            else
                SQLString = "SELECT * FROM SOLTENIX.Unidades WHERE CodUnidad LIKE '%' + @pDescripcion + '%'";

            SqlParameter pDescripcion2 = new SqlParameter("pDescripcion", pDescripcion);
            object[] parametersSql = { pDescripcion2 };
            List<UnidadesDto> listaSQL = contexto.Database.SqlQuery<UnidadesDto>(SQLString, parametersSql).ToList();
            return listaSQL;
        }

        public string ObtieneCodigoUnidad(Soltenix.Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // Defaults to '01' when Max yields null on an empty table. Otherwise the highest
            // CodUnidad in string order is returned, so '10' beats '09'.
            string valor = "01";

            if (contexto.Unidades.Max(x => x.CodUnidad) != null)
            {
                valor = contexto.Unidades.Max(x => x.CodUnidad);
            }

            return valor;
        }
    }
}
