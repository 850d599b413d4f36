/*
 * Reads and replaces the sale menu rows in SOLTENIX.MenusVentas. Listing returns every row ordered
 * by Numero with titles trimmed. Lookup by product code returns the first row whose CodProducto or
 * CodProducto2 matches. Saving deletes all rows and then inserts the given list inside one
 * transaction, so callers must pass the complete menu set and not only the changed entries.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorMenusVenta : IGestorMenusVenta
    {
        public List<MenusVentaLista> ObtenerListaMenusVenta(EVNETECEntities contexto)
        {

            // Titulo is trimmed on both sides in SQL. The column names must match MenusVentaLista
            // properties so that SqlQuery can map each column onto the object.
            string sqlQuery = @"SELECT [CodMenusPadre]
                                        ,[CodMenus]
                                        ,RTRIM(LTRIM([Titulo])) as Titulo
                                        ,[CodProducto]
                                        ,[Activo]
                                        ,[Combo]
                                        ,[Extras]
                                        ,[Presas]
                                        ,[Soda]
                                        ,[Articulo]
                                        ,[Grafico] 
                                        ,[CodProducto2]
                                        ,[Articulo2]
                                        ,[CantExtra]
                                        ,[Numero]
                                    FROM [SOLTENIX].[MenusVentas]
                                    ORDER BY [Numero]";


            // Objects returned by Database.SqlQuery are not tracked by the context, so editing
            // them and calling SaveChanges writes nothing.
            var listaMenus = contexto.Database.SqlQuery<MenusVentaLista>(sqlQuery).ToList(); ;

            return listaMenus;
        }

        /// <summary>
        /// Replaces the whole table with pListaMenuVenta. Returns true after commit, or false after
        /// any exception, when the rollback keeps the previous rows. An empty list commits an empty
        /// table.
        /// </summary>
        public bool UpdateInsertMenuVenta(List<MenusVentas> pListaMenuVenta, EVNETECEntities contexto)
        {
            using (var trans = contexto.Database.BeginTransaction())
            {
                try
                {
                    //borro los registros
                    var sqlBorarMenuVentas = @"delete  FROM [SOLTENIX].[MenusVentas] ";
                    // SqlQuery is deferred, and ToList is what runs the delete inside the open
                    // transaction before any new rows are added.
                    var listaImpresora = contexto.Database.SqlQuery<MenusVentaLista>(sqlBorarMenuVentas).ToList();

                    foreach (var item in pListaMenuVenta)
                    {
                        {
                            // Titulo, Articulo and Articulo2 are upper-cased, so a null in any of
                            // them throws and ends in rollback and false. Empty product codes are
                            // stored as null, so "" becomes null while "ab12" becomes "AB12".
                            contexto.MenusVentas.Add(new MenusVentas()
                            {
                                CodMenusPadre = item.CodMenusPadre,
                                CodMenus = item.CodMenus,
                                Titulo = item.Titulo.ToUpper(),
                                CodProducto = string.IsNullOrEmpty(item.CodProducto) ? null : item.CodProducto.ToUpper(),
                                CodProducto2 = string.IsNullOrEmpty(item.CodProducto2) ? null : item.CodProducto2.ToUpper(),
                                Activo = item.Activo,
                                Combo = item.Combo,
                                Extras = item.Extras,
                                Presas = item.Presas,
                                Soda = item.Soda,
                                Articulo = item.Articulo.ToUpper(),
                                Articulo2 = item.Articulo2.ToUpper(),
                                Grafico = item.Grafico,
                                Numero = item.Numero,
                                CantExtra = item.CantExtra,
                            });

                        }
                    }
                    // SaveChanges sends all inserts, and Commit makes the delete and the inserts
                    // take effect together.
                    contexto.SaveChanges();
                    trans.Commit();

                    return true;
                }
                catch (System.Exception)
                {
                    // The exception is swallowed, so callers only learn of a failure through the
                    // false result.
                    trans.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns null when no row matches. The query has no ORDER BY, so when several rows share
        /// the code, which one comes first is not fixed.
        /// </summary>
        public MenusVentaLista ObtenerDatosMenusVentaPorCodigoProducto(string pCodProducto, EVNETECEntities contexto)
        {

            string sqlQuery = @"SELECT [CodMenusPadre]
                                        ,[CodMenus]
                                        ,RTRIM(LTRIM([Titulo])) as Titulo
                                        ,[CodProducto]
                                        ,[Activo]
                                        ,[Combo]
                                        ,[Extras]
                                        ,[Presas]
                                        ,[Soda]
                                        ,[Articulo]
                                        ,[Grafico] 
                                        ,[CodProducto2]
                                        ,[Articulo2]
                                        ,[CantExtra]
                                        ,[Numero]
                                    FROM [SOLTENIX].[MenusVentas]
                                    WHERE CodProducto = @vchCodProducto OR CodProducto2 = @vchCodProducto
                                    ";

            // The code is sent as a parameter rather than joined into the SQL text.
            SqlParameter oParamCodProducto = new SqlParameter("@vchCodProducto", pCodProducto);

            var varable = contexto.Database.SqlQuery<MenusVentaLista>(sqlQuery, oParamCodProducto).FirstOrDefault();

            return varable;
        }
    }
}
