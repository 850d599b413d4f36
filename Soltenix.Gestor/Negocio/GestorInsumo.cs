/*
 * Reads supply items from SOLTENIX.StockInsumo with raw SQL mapped onto PlantillaInsumosDto. Each
 * item is flagged active when SOLTENIX.PlantillaStock has an active row for its code. Both methods
 * use the same query and skip codes of three characters or fewer; ListaInsumoFiltro also keeps
 * only articles whose Articulo contains the given text.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Inventarios;
using System.Data.Entity;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Negocio
{
    public class GestorInsumo : IGestorInsumo
    {
        #region Codigos de Insumos
        public List<PlantillaInsumosDto> ListaInsumoFiltro(string pArticulo, EVNETECEntities contexto)
        {
            // The derived table keeps DISTINCT CodInsumo, Activo rows with Activo = 1, so each
            // code matches at most one row and the LEFT JOIN adds no duplicate items. ISNULL turns
            // an unmatched item into Activo 0. The pattern is built in SQL around the parameter,
            // so "TORN" matches any Articulo containing it.
            var query = "SELECT A.CodInsumo, A.Articulo,\r\n                         ISNULL(b.Activo,0) as Activo\r\n                          FROM SOLTENIX.StockInsumo A LEFT JOIN (SELECT DISTINCT CodInsumo, Activo\r\n                                FROM SOLTENIX.PlantillaStock\r\n                                WHERE Activo = 1) B\r\n                     ON A.CodInsumo = B.CodInsumo \r\n                     WHERE LEN(A.CodInsumo) > 3 AND A.Articulo like '%' + @vchArticulo + '%'";

            // The name without "@" binds to @vchArticulo in the query.
            SqlParameter paramArticulo = new SqlParameter("vchArticulo", pArticulo);
            object[] parametros = new object[] { paramArticulo };

            List<PlantillaInsumosDto> listaInsumos = contexto.Database.SqlQuery<PlantillaInsumosDto>(query, parametros).ToList();
            return listaInsumos;
        }

        public List<PlantillaInsumosDto> ListaInsumos(EVNETECEntities contexto)
        {
            // Same query as ListaInsumoFiltro, without the article filter.
            var query = "SELECT A.CodInsumo, A.Articulo,\r\n                         ISNULL(b.Activo,0) as Activo\r\n                          FROM SOLTENIX.StockInsumo A LEFT JOIN (SELECT DISTINCT CodInsumo, Activo\r\n                                FROM SOLTENIX.PlantillaStock\r\n                                WHERE Activo = 1) B\r\n                     ON A.CodInsumo = B.CodInsumo WHERE LEN(A.CodInsumo) > 3";

            List<PlantillaInsumosDto> listaInsumos = contexto.Database.SqlQuery<PlantillaInsumosDto>(query).ToList();
            return listaInsumos;
        }
        #endregion
    }
}
