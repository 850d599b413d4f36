/*
 * Reads restaurant types through the caller's context, using raw SQL on SOLTENIX.TipoRestaurante
 * for filtering and listing and LINQ for the highest code. Every method queries the database on
 * each call.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Negocio.Arboles
{
    public class GestorTipoRestaurante : IGestorTipoRestaurante
    {
        #region Metodos Publicos

        /// <summary>
        /// Filtrado de datos para uso de arbol
        /// </summary>
        public List<TipoRestauranteDto> FiltroDatos<TipoRestauranteDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            var consulta = string.Empty;

            // pListado picks the column: true searches TipoRestaurante by Nombre, false by
            // CodTipoRest. Both are substring matches.
            if (pListado)
                consulta = "SELECT * FROM SOLTENIX.TipoRestaurante WHERE Nombre LIKE '%' + @pDescripcion + '%'";
            else
                consulta = "SELECT * FROM SOLTENIX.TipoRestaurante WHERE CodTipoRest LIKE '%' + @pDescripcion + '%'";

            // The search text is sent as a SQL parameter and wrapped in % inside the query, so
            // "02" with pListado false matches codes such as "02" and "102".
            var parametro = new SqlParameter("pDescripcion", pDescripcion);
            object[] parametros = {parametro};

            var listado = contexto.Database.SqlQuery<TipoRestauranteDto>(consulta, parametros).ToList();

            return listado;

        }

        public string ObtenerCodigo(EVNETECEntities contexto)
        {
            var codigo = "00";

            // Max compares codes as strings, so "9" outranks "10". On an empty table Max yields
            // null and "00" is kept. When a maximum exists, it is queried twice.
            if (contexto.TipoRestaurante.Max(x => x.CodTipoRest) != null)
            {
                codigo = contexto.TipoRestaurante.Max(x => x.CodTipoRest);
            }

            return codigo;


        }

        public List<TipoRestauranteLista> ObtieneListaTipoRestaurante<TipoRestauranteLista>(EVNETECEntities contexto)
        {
            // Every row gets a CodTipoRestPadre of '0' and a Nombre made of code, space and name,
            // so code "03" with name "Sur" becomes "03 Sur".
            var lista = contexto.Database.SqlQuery<TipoRestauranteLista>
                ("SELECT '0' as CodTipoRestPadre, CodTipoRest, CodTipoRest + ' ' + Nombre as Nombre FROM SOLTENIX.TipoRestaurante").ToList();
            return lista;
        }

        #endregion
    }
}
