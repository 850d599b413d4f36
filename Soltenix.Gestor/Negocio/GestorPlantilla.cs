/*
 * Reads and lists templates from the SOLTENIX.Plantilla, PlantillaStock and StockInsumo tables,
 * mostly for a given supply code. Every method receives the EVNETECEntities context from its
 * caller and none disposes it, so opening and lifetime stay with the caller. One query runs
 * through Dapper on the context's own connection; the rest use Entity Framework raw SQL or LINQ.
 * Search text reaches SQL only as parameter values. The methods share no state and can be called
 * in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Modelos;
using Dapper;
using System.Data.SqlClient;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Interfaces;

namespace Soltenix.Gestor.Negocio
{
    public class GestorPlantilla : IGestorPlantilla
    {
        public bool InsertarPlanillaStock(PlantillaStock pPlantillaStock,EVNETECEntities contexto)
        {
            return true;
        }
        public List<PlantillaStockLista> ListaPlantillasPorCodInsumo(string pCodInsumo, EVNETECEntities contexto)
        {
            // The connection belongs to the passed context, so it is not disposed here; the
            // context keeps managing it.
            IDbConnection IDbcon = contexto.Database.Connection;
            {
                #region Cosulta
                // Each active template is returned. The LEFT JOIN keeps templates that have no
                // link for this supply, and for those Activo becomes '0'. A link only counts when
                // its supply also exists in StockInsumo. For example, template 03 linked with
                // Activo 1 gives Activo 1, while an unlinked template 04 gives '0'.
                string consulta = @"SELECT C.CodPlantilla,
		                                       C.DescripcionPlantilla,
		                                       CASE WHEN ISNULL(D.Activo,'0') = '0' THEN '0' ELSE D.Activo END Activo
	                                           FROM SOLTENIX.Plantilla C LEFT JOIN (SELECT A.CodPlantilla,
						                                               A.CodInsumo,
						                                               A.Activo	
					                                               FROM SOLTENIX.PlantillaStock A, SOLTENIX.StockInsumo B
					                                               WHERE A.CodInsumo = B.CodInsumo
					                                                 AND A.CodInsumo = @pCodInsumo) D 
						                                             ON C.CodPlantilla = D.CodPlantilla
	                                           WHERE C.Activo = 1 ";
                #endregion
                try
                {
                    // Dapper maps columns onto PlantillaStockLista properties by name, and the
                    // anonymous object supplies @pCodInsumo. Any exception makes the method return
                    // null rather than an empty list, so callers have to check for null.
                    return IDbcon.Query<PlantillaStockLista>(consulta, new { pCodInsumo }).ToList();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        public List<PlantillaLista> ObtenerListaPlantillasArbol<PlantillaLista>(EVNETECEntities contexto)
        {
            // The caller chooses the row type, and columns are mapped onto it by name. Every row
            // gets CodPlantillaPadre '0', and the code is put in front of the description, so code
            // 05 with 'Base' gives '05 Base'. Inactive templates are included.
            List<PlantillaLista> lista = contexto.Database.SqlQuery<PlantillaLista>("SELECT '0' as CodPlantillaPadre, CodPlantilla, CodPlantilla + ' ' + DescripcionPlantilla as DescripcionPlantilla FROM SOLTENIX.Plantilla").ToList();

            return lista;
        }
        public List<PlantillaDto> FiltrarPlantilla<PlantillaDto>(string pDescripcion, bool pListado,EVNETECEntities contexto)
        {
            string sql = string.Empty;

            // When pListado is true, descriptions are matched by substring, so 'ase' finds 'Base'.
            // When it is false, the text must equal a template code exactly. Either way the text
            // is sent only as the @pDescripcion parameter.
            if (pListado)
                sql = "SELECT * FROM SOLTENIX.Plantilla WHERE DescripcionPlantilla LIKE '%' + @pDescripcion + '%'";
            else
                sql = "SELECT * FROM SOLTENIX.Plantilla WHERE CodPlantilla = @pDescripcion ";

            SqlParameter pesquisa = new SqlParameter("pDescripcion", pDescripcion);

            object[] paramentros = new object[] { pesquisa };

            List<PlantillaDto> lista = contexto.Database.SqlQuery<PlantillaDto>(sql, paramentros).ToList();

            return lista;
        }
        public string ObtieneCodigoPlantilla(EVNETECEntities contexto)
        {
            string codigo = "00";

            // An empty table gives a null Max, so the default '00' is kept. The highest code
            // follows the database's string ordering, and a second query fetches that same value.
            if (contexto.Plantilla.Max(x => x.CodPlantilla) != null)
            {
                codigo = contexto.Plantilla.Max(x => x.CodPlantilla);
            }
            return codigo;
        }
        public List<PlantillaInsumoLista> ObtienePlantillaStockPorInsumo(string pCodInsumo, EVNETECEntities contexto)
        {
            // Returns every link row for the supply, active or inactive.
            // ListaPlantillasPorCodInsumo, by contrast, lists all active templates.
            string sql = @"SELECT CodPlantilla, CodInsumo, Activo
	                                        FROM SOLTENIX.PlantillaStock
	                                        WHERE CodInsumo = @pCodInsumo ";

            SqlParameter insumo = new SqlParameter("pCodInsumo", pCodInsumo);

            List<PlantillaInsumoLista> lista = contexto.Database.SqlQuery<PlantillaInsumoLista>(sql, insumo).ToList();

            return lista;
        }
        public List<string> PlantillaByInsumo(string pCodInsumo, EVNETECEntities contexto)
        {
            // Lists the codes of active templates that have no PlantillaStock row for this supply
            // yet, whatever that row's Activo value would be.
            String sql = @"SELECT CodPlantilla
	                                        FROM SOLTENIX.Plantilla
	                                        WHERE CodPlantilla NOT IN(SELECT CodPlantilla
			                                                   FROM SOLTENIX.PlantillaStock
			                                                   WHERE CodInsumo = @pCodInsumo) AND Activo = 1";

            SqlParameter insumo = new SqlParameter("pCodInsumo", pCodInsumo);

            var lista = contexto.Database.SqlQuery<string>(sql, insumo).ToList();
            return lista;
        }
        public DataTable ObtenerInsumosPorPlantilla(string pCodPlantilla, EVNETECEntities contexto)
        {
            // Keeps only active links whose supply exists in StockInsumo. The query runs in the
            // database when ToList is reached below.
            var joinLista = from p in contexto.PlantillaStock
                            join s in contexto.StockInsumo on p.CodInsumo equals s.CodInsumo
                            where ((p.CodPlantilla == pCodPlantilla) && (p.Activo == true))
                            select new
                            {
                                p,
                                s
                            };

            // The projection narrows each row to the supply code and article, and that list is
            // what UtilFunciones.ConvertirListaDataTable receives to build the returned table.
            var listaResult = joinLista.Select(x => new
            {
                CodInsumo = x.s.CodInsumo,
                Articulo = x.s.Articulo

            }).ToList();


            DataTable dt = UtilFunciones.ConvertirListaDataTable(listaResult);

            return dt;
        }
    }
}
