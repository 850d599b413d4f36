/*
 * Reads recipe-related data from SQL Server through an Entity Framework context that the caller
 * passes into each method. Each method runs raw SQL with SqlParameter values and maps the rows
 * onto DTO lists via Database.SqlQuery. Queries cover products with or without recipes, input
 * items for recipes, recipe lines per product, recipe history, and multi-field recipe search.
 * Methods ending in Central use the Central tables, while the generic methods in the final region
 * run matching SQL against the same table names without that suffix. The class keeps no state, so
 * calls can come in any order, and the caller owns the context.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Every method follows one pattern: build a SQL string, wrap the arguments in SqlParameter
    /// objects, and call ToList. The query therefore runs before the method returns. No connection
    /// or context is created or disposed here. Methods with a try/catch turn any exception into a
    /// null result; the others let errors reach the caller.
    /// </summary>
    public class GestorRecetas : IGestorRecetas
    {
        /// <summary>
        /// Returns active products whose article contains pArticulo, split by recipe presence.
        /// pTipoConsulta true selects products that appear in RecetasDetalleCentral. False selects
        /// products with six-character codes that are absent from it. An empty pArticulo disables
        /// the name filter. Any exception yields null, so callers must tell null apart from an
        /// empty list.
        /// </summary>
        public List<StockProductoDto> ObtieneProductosRecetasCentral(string pArticulo,bool pTipoConsulta, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            
            // All three strings start empty. Only consulta3, or the pair consulta and consulta2,
            // is filled, depending on pTipoConsulta.
            var consulta = string.Empty;
            var consulta2 = string.Empty;
            var consulta3 = string.Empty;

            if (pTipoConsulta)
            {
                // DISTINCT in the derived table reduces RecetasDetalleCentral to one row per
                // product, so a product with many recipe lines appears once. The inner join to
                // Unidades drops products whose unit code has no match. ORDER BY 1 sorts by
                // CodProducto.
                consulta3 = "SELECT S.CodProducto, S.CodProductoPadre, s.Articulo, U.DescripcionUnidad as Unidad\r\n\t                                                ,S.CodSap ,S.CantidadReferencia, s.Activo, s.Precio, s.Extra, s.Refrigerio, s.CodUnidad\t\t\r\n                                             FROM \r\n                                             (SELECT DISTINCT CodProducto FROM [SOLTENIX].[RecetasDetalleCentral]) R \r\n                                             INNER JOIN [SOLTENIX].StockProductoCentral S on R.CodProducto = S.CodProducto\r\n                                             INNER JOIN SOLTENIX.Unidades u\r\n                                             ON S.CodUnidad = u.COdunidad\r\n                                             WHERE S.Activo = 1\r\n                                             AND (S.Articulo LIKE '%' + @vchArticulo + '%' OR @vchArticulo = '')\r\n                                             ORDER BY 1";
            }
            if (!pTipoConsulta)
            {
                // The trailing space after s.CodUnidad matters, because consulta2 begins with FROM
                // and the two strings are joined later with no separator.
                consulta = "SELECT DISTINCT S.CodProducto, S.CodProductoPadre, s.Articulo, U.DescripcionUnidad as Unidad\r\n\t                                                ,S.CodSap ,S.CantidadReferencia, s.Activo, s.Precio, s.Extra, s.Refrigerio, s.CodUnidad ";
                // len() in SQL Server ignores trailing spaces, so a code such as 'ABC123' stored
                // with padding still counts as six characters. Codes of any other length are
                // excluded from this list.
                consulta2 = "FROM [SOLTENIX].[StockProductoCentral] S\r\n                                            INNER JOIN SOLTENIX.Unidades u \r\n                                            ON S.CodUnidad = u.COdunidad\r\n                                            WHERE S.Activo = 1 and len(S.CodProducto)= 6 \r\n                                            and S.CodProducto not in (Select R.CodProducto from[SOLTENIX].[RecetasDetalleCentral] R)\r\n\t                                        AND(S.Articulo LIKE '%' + @vchArticulo + '%' OR @vchArticulo = '')";
            }

            try
            {
                // The server builds the pattern '%' + value + '%', so the caller passes plain
                // text; for example, 'pan' matches any article containing pan. A % or _ inside the
                // value still acts as a LIKE wildcard. SqlClient binds the name vchArticulo to
                // @vchArticulo in the SQL.
                SqlParameter vchArticulo = new SqlParameter("vchArticulo", pArticulo);
                
                {
                    object[] parametros = new object[] {vchArticulo};
                    List<StockProductoDto> lista = null;
                    // The same flag as above chooses which prepared SQL runs. Because ToList
                    // executes the query here, database errors surface inside this try.
                    if (pTipoConsulta)
                        lista =
                            contexto.Database.SqlQuery<StockProductoDto>(consulta3, parametros)
                                .ToList();
                    else
                        lista =
                           contexto.Database.SqlQuery<StockProductoDto>(consulta + consulta2, parametros)
                                .ToList();
                    // When no rows match, an empty list comes back, not null; null only means an
                    // exception was caught.
                    return lista;
                }
            } catch (Exception e)
            {
                // The exception message is stored in a local only. The caller receives null with
                // no detail about the failure.
                string mensaje = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Lists input items from StockInsumoCentral whose article contains pArticulo, returning
        /// trimmed code, SAP code, unit and name. Codes shorter than six characters are skipped.
        /// pActivo true keeps only rows with activo = 1. False applies no activity filter, so
        /// inactive items are returned too. Any exception yields null.
        /// </summary>
        public List<InsumosParaRecetaDto> ObtieneInsumosParaRecetaCentral(string pArticulo, bool pActivo, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // ltrim/rtrim on the parameter means spaces the user typed around the text do not
            // block a match. The selected columns are trimmed as well, so DTO values carry no
            // padding. DISTINCT collapses identical result rows.
            string query = @"SELECT	distinct ltrim(rtrim(b.CodInsumo)) as CodInsumo, ltrim(rtrim(b.CodSap)) as CodSap, 
                                u1.DescripcionUnidad as UnidadReceta, 
                                u1.DescripcionUnidad as UnidadManipuleo, ltrim(rtrim(b.Articulo)) as Articulo
				            FROM SOLTENIX.StockInsumoCentral as b 
                            INNER JOIN SOLTENIX.Unidades u1
                            on b.CodUnidad = u1.CodUnidad
                            INNER JOIN SOLTENIX.Unidades u2
                            on b.CodUnidad = u2.CodUnidad
				            WHERE (b.Articulo LIKE '%' + ltrim(rtrim(@vchArticulo)) + '%' OR @vchArticulo = '')
				            AND len(CodInsumo) >= 6 and (b.activo = @bitActivo OR @bitActivo = 0)";
            try
            {
                SqlParameter vchArticulo = new SqlParameter("vchArticulo", pArticulo);
                // A bool becomes a SQL bit, sending 1 for true and 0 for false. When 0 is sent,
                // @bitActivo = 0 makes the OR true for every row. Example: pActivo false returns
                // active and inactive items alike.
                SqlParameter bitActivo = new SqlParameter("bitActivo", pActivo);
                {
                    object[] parametros = new object[] {vchArticulo,bitActivo};

                    List<InsumosParaRecetaDto> lista =
                        contexto.Database.SqlQuery<InsumosParaRecetaDto>(query, parametros)
                            .ToList();
                    return lista;
                }
            } catch (Exception e)
            {
                string mensaje = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Returns recipe lines from RecetasDetalleCentral, one row per product and input pair, for
        /// product codes between the two arguments inclusive. Codes are compared as strings, so
        /// '100050' falls between '100000' and '100099'. Passing both arguments as empty strings
        /// returns every recipe line. Any exception yields null.
        /// </summary>
        public List<RecetasDePorductosDto> RecetasDeProductosCentral(string pCodProducto1, string pCodProducto2, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // Left joins keep a recipe line even when its product, input or unit row is missing,
            // and those columns come back null. The unit shown comes from the input's CodUnidad2.
            // With a real range, lines without a product row drop out, because a null
            // P.CodProducto fails BETWEEN. In the both-empty case those lines stay.
            string query = @"SELECT P.CodProducto AS CodProducto, P.Articulo AS NombreProducto
		                          ,P.CantidadReferencia, R.CodInsumo, I.Articulo AS NombreInsumo
		                          ,UI.DescripcionUnidad as Unidad, R.Cantidad AS CantidadInsumo, I.CodSap as CodSapInsumo, p.CodSap 
	                              FROM [SOLTENIX].[RecetasDetalleCentral] R
	                              LEFT JOIN [SOLTENIX].StockProductoCentral P ON P.CodProducto = R.CodProducto
	                              LEFT JOIN [SOLTENIX].StockInsumoCentral I ON I.CodInsumo = R.CodInsumo
	                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = P.CodUnidad
	                              LEFT JOIN [SOLTENIX].Unidades UI ON UI.CodUnidad = I.CodUnidad2  
	                              WHERE (P.CodProducto between  @vchCodProducto and @vchCodProducto2) 
                                   OR (@vchCodProducto = '' and @vchCodProducto2 = '')";
            try
            {
                // If only one bound is empty, the OR branch does not apply and BETWEEN uses '' as
                // that bound. An empty first bound acts as an open lower end, since every non-null
                // string sorts at or after ''.
                SqlParameter vchCodProducto = new SqlParameter("vchCodProducto", pCodProducto1);
                SqlParameter vchCodProducto2 = new SqlParameter("vchCodProducto2", pCodProducto2);
                
                {
                    object[] parametros = new object[] {vchCodProducto, vchCodProducto2};

                    List<RecetasDePorductosDto> lista =
                        contexto.Database.SqlQuery<RecetasDePorductosDto>(query, parametros)
                            .ToList();
                    return lista;
                }
            } catch (Exception e)
            {
                string mensaje = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Fetches one product by exact code, or every product when pCodProducto is empty. The left
        /// join keeps products with no matching unit and gives them a null Unidad. There is no
        /// try/catch, so database errors reach the caller instead of becoming null.
        /// </summary>
        public List<StockProductoDto> ObtieneProductosCentral(string pCodProducto, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            
            var consulta = string.Empty;
           
            // The match uses equality, not LIKE, so a partial code returns no rows.
            consulta = @"SELECT S.CodProducto, S.CodProductoPadre, s.Articulo, UP.DescripcionUnidad as Unidad
	                          ,S.CantidadReferencia, s.Activo, s.Precio, s.Extra, s.Refrigerio, s.CodUnidad
          
                          FROM [SOLTENIX].[StockProductoCentral] S
                          LEFT JOIN [SOLTENIX].[Unidades] UP ON UP.CodUnidad = S.CodUnidad
                          WHERE S.Codproducto = @vchCodProducto OR @vchCodProducto = ''";

            SqlParameter vchCodProducto = new SqlParameter("vchCodProducto", pCodProducto);
            
            // A single-element array is enough, because the SQL uses only @vchCodProducto, once in
            // each branch of the OR.
            object[] parametros = new object[] {vchCodProducto};
            List<StockProductoDto> lista = null;                   
            lista =
                   contexto.Database.SqlQuery<StockProductoDto>(consulta , parametros)
                        .ToList();                   
            return lista;
        }

        /// <summary>
        /// Returns the recorded history of one product's recipe from RecetasHistorialCentral,
        /// optionally narrowed to one timestamp at minute precision. R.CodProducto must equal
        /// pCodProducto exactly; unlike the date filter, an empty code does not widen the search.
        /// There is no try/catch, so errors propagate.
        /// </summary>
        public List<RecetasHistorialDto> ObtieneHistorialRecetasDeProductoCentral(string pCodProducto, string pFecha, Poco.Entity_Manager.EVNETECEntities contexto)
        {

            var consulta = string.Empty;

            // The date filter rebuilds R.Fecha as text. Style 103 gives dd/mm/yyyy, and style 108
            // cut to CHAR(5) gives hh:mi. pFecha must therefore look like 'dd/MM/yyyy HH:mm', on a
            // 24-hour clock with leading zeros. Seconds are dropped, so every row stamped within
            // that minute matches.
            consulta = @"SELECT DISTINCT R.CodInsumo, I.CodSap, I.Articulo, UI.DescripcionUnidad as Unidad, R.Cantidad
                        , R.fecha, r.CodProducto, R.CodUsuario
                      FROM [SOLTENIX].[RecetasHistorialCentral] R
                      LEFT JOIN [SOLTENIX].StockProductoCentral P ON P.CodProducto = R.CodProducto
                      LEFT JOIN [SOLTENIX].StockInsumoCentral I ON I.CodInsumo = R.CodInsumo
                      LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = P.CodUnidad
                      LEFT JOIN [SOLTENIX].Unidades UI ON UI.CodUnidad = I.CodUnidad
                      WHERE (CONVERT(CHAR(10),R.Fecha,103) + ' ' + CONVERT(CHAR(5),R.Fecha,108) = @vchFecha OR @vchFecha = '')
                      and (R.CodProducto = @vchCodProducto) ";

            SqlParameter vchCodProducto = new SqlParameter("vchCodProducto", pCodProducto);
            // pFecha is compared as a string, so a different layout, such as a missing leading
            // zero, returns no rows rather than an error. An empty string disables the date
            // filter.
            SqlParameter vchFecha = new SqlParameter("vchFecha", pFecha);
            object[] parametros = new object[] { vchCodProducto,vchFecha };
            List<RecetasHistorialDto> lista = null;
            lista =
                   contexto.Database.SqlQuery<RecetasHistorialDto>(consulta, parametros)
                        .ToList();
            return lista;
        }
        /// <summary>
        /// Searches recipe lines on five fields at once: product code, product name, input name,
        /// input SAP code and product SAP code. Each filter is a case-insensitive substring match,
        /// and the filters are ANDed, so every filled argument must match. An empty argument
        /// becomes '%%', which matches any non-null value. Any exception yields null.
        /// </summary>
        public List<RecetasDePorductosDto> BusquedaRecetasDeProductosCentral(string pCodProducto, string pArticulo, string pInsumo, string pCodSapInsumo, string pCodSapProducto, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            // UPPER on both sides keeps matching case-insensitive whatever the column collation.
            // The column = '' alternatives let stored empty values pass a filter. A NULL column
            // fails both tests, including a line whose input or product row is missing, so that
            // line is left out even when every argument is empty.
            string query = @"SELECT P.CodProducto AS CodProducto, P.Articulo AS NombreProducto
		                          ,P.CantidadReferencia, R.CodInsumo, I.Articulo AS NombreInsumo
		                          ,UI.DescripcionUnidad as Unidad, R.Cantidad AS CantidadInsumo, I.CodSap as CodSapInsumo, p.CodSap 
	                              FROM [SOLTENIX].[RecetasDetalleCentral] R
	                              LEFT JOIN [SOLTENIX].StockProductoCentral P ON P.CodProducto = R.CodProducto
	                              LEFT JOIN [SOLTENIX].StockInsumoCentral I ON I.CodInsumo = R.CodInsumo
	                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = P.CodUnidad
	                              LEFT JOIN [SOLTENIX].Unidades UI ON UI.CodUnidad = I.CodUnidad2  
	                              WHERE (UPPER(R.CodProducto) LIKE '%'+ UPPER(@vchCodProducto) + '%' or R.CodProducto = '')
                                  AND (UPPER(P.Articulo) LIKE '%'+ UPPER(@vchArticulo) + '%' or P.Articulo = '') 
                                  AND(UPPER(I.Articulo) LIKE '%'+ UPPER(@vchInsumo) + '%' or I.Articulo = '')
                                  AND(UPPER(I.CodSap) LIKE '%'+ UPPER(@vchCodSapInsumo) + '%' or I.CodSap = '')
                                  AND(UPPER(P.CodSap) LIKE '%'+ UPPER(@vchCodSapProducto) + '%' or P.CodSap = '')";
            try
            {
                // Each argument gets its own named parameter, so the order in the array below does
                // not affect which placeholder receives which value.
                SqlParameter vchCodProducto = new SqlParameter("vchCodProducto", pCodProducto);
                SqlParameter vchArticulo = new SqlParameter("vchArticulo", pArticulo);
                SqlParameter vchInsumo = new SqlParameter("vchInsumo", pInsumo);
                SqlParameter vchCodSapInsumo = new SqlParameter("vchCodSapInsumo", pCodSapInsumo);
                SqlParameter vchCodSapProducto = new SqlParameter("vchCodSapProducto", pCodSapProducto);
                
                {
                    object[] parametros = new object[] {vchCodProducto,vchArticulo,vchInsumo,vchCodSapInsumo,vchCodSapProducto};

                    List<RecetasDePorductosDto> lista =
                        contexto.Database.SqlQuery<RecetasDePorductosDto>(query, parametros)
                            .ToList();
                    return lista;
                }
            } catch (Exception e)
            {
                string mensaje = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Lists the code and name of products whose code has at least six characters once trailing
        /// spaces are trimmed. pActivo true keeps only Activo = 1, and false returns all products
        /// regardless of Activo. The query reads StockProductoCentral alone and joins no recipe
        /// table. There is no try/catch.
        /// </summary>
        public List<ProductosConRectaDto> ProductosConRecetaListCentral(bool pActivo, Poco.Entity_Manager.EVNETECEntities contexto)
        {

            var consulta = string.Empty;

            consulta = @"SELECT S.CodProducto, s.Articulo as NombreProducto           
                          FROM [SOLTENIX].[StockProductoCentral] S
                          WHERE (S.Activo = @pActivo OR @pActivo = 0) and len(rtrim(s.CodProducto)) >= 6";

            // This parameter name includes the @ prefix, which SqlClient accepts just like the
            // bare names used elsewhere.
            SqlParameter vActivo = new SqlParameter("@pActivo", pActivo);

            object[] parametros = { vActivo};
           
                // ToList runs the query here, and any database error passes straight to the
                // caller.
                List<ProductosConRectaDto> lista = contexto.Database.SqlQuery<ProductosConRectaDto>(consulta, parametros).ToList();
                return lista;
           
        }

        #region NO USO CENTRAL
        /// <summary>
        /// Runs the ObtieneProductosRecetasCentral queries against RecetasDetalle and
        /// StockProducto. The method's type parameter is named StockProductoDto, which hides the
        /// DTO class inside this method. The caller picks the element type, and SqlQuery maps
        /// columns onto that type. Any exception yields null.
        /// </summary>
        public List<StockProductoDto> ObtieneProductosRecetas<StockProductoDto>(string pArticulo, bool pTipoConsulta, Poco.Entity_Manager.EVNETECEntities contexto)
        {

            var consulta = string.Empty;
            var consulta2 = string.Empty;
            var consulta3 = string.Empty;

            if (pTipoConsulta)
            {
                consulta3 = @"SELECT S.CodProducto, S.CodProductoPadre, s.Articulo, U.DescripcionUnidad as Unidad
	                                                ,S.CodSap ,S.CantidadReferencia, s.Activo, s.Precio, s.Extra, s.Refrigerio, s.CodUnidad		
                                             FROM 
                                             (SELECT DISTINCT CodProducto FROM [SOLTENIX].[RecetasDetalle]) R 
                                             INNER JOIN [SOLTENIX].StockProducto S on R.CodProducto = S.CodProducto
                                             INNER JOIN SOLTENIX.Unidades u
                                             ON S.CodUnidad = u.COdunidad
                                             WHERE S.Activo = 1
                                             AND (S.Articulo LIKE '%' + @vchArticulo + '%' OR @vchArticulo = '')
                                             ORDER BY 1";
            }
            if (!pTipoConsulta)
            {
                consulta = @"SELECT DISTINCT S.CodProducto, S.CodProductoPadre, s.Articulo, U.DescripcionUnidad as Unidad
	                                                ,S.CodSap ,S.CantidadReferencia, s.Activo, s.Precio, s.Extra, s.Refrigerio, s.CodUnidad ";
                // The same six-character rule and recipe exclusion apply, and the trailing space
                // ending consulta is still needed for the concatenation.
                consulta2 = @"FROM [SOLTENIX].[StockProducto] S
                                            INNER JOIN SOLTENIX.Unidades u 
                                            ON S.CodUnidad = u.COdunidad
                                            WHERE S.Activo = 1 and len(S.CodProducto)= 6 
                                            and S.CodProducto not in (Select R.CodProducto from[SOLTENIX].[RecetasDetalle] R)
	                                        AND(S.Articulo LIKE '%' + @vchArticulo + '%' OR @vchArticulo = '')";
            }

            try
            {
                SqlParameter vchArticulo = new SqlParameter("vchArticulo", pArticulo);

                {
                    object[] parametros = new object[] { vchArticulo };
                    List<StockProductoDto> lista = null;
                    // The flag picks the prepared SQL, exactly as in the Central version.
                    if (pTipoConsulta)
                        lista =
                            contexto.Database.SqlQuery<StockProductoDto>(consulta3, parametros)
                                .ToList();
                    else
                        lista =
                           contexto.Database.SqlQuery<StockProductoDto>(consulta + consulta2, parametros)
                                .ToList();
                    return lista;
                }
            }
            catch (Exception e)
            {
                string mensaje = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Runs the ObtieneInsumosParaRecetaCentral query against StockInsumo, with the same
        /// trimming, six-character rule and pActivo behaviour. The type parameter shadows the DTO
        /// name, so rows map onto the caller's chosen type. Any exception yields null.
        /// </summary>
        public List<InsumosParaRecetaDto> ObtieneInsumosParaReceta<InsumosParaRecetaDto>(string pArticulo, bool pActivo, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            string query = @"SELECT	distinct ltrim(rtrim(b.CodInsumo)) as CodInsumo, ltrim(rtrim(b.CodSap)) as CodSap, 
                                u1.DescripcionUnidad as UnidadReceta, 
                                u1.DescripcionUnidad as UnidadManipuleo, ltrim(rtrim(b.Articulo)) as Articulo
				            FROM SOLTENIX.StockInsumo as b 
                            INNER JOIN SOLTENIX.Unidades u1
                            on b.CodUnidad = u1.CodUnidad
                            INNER JOIN SOLTENIX.Unidades u2
                            on b.CodUnidad = u2.CodUnidad
				            WHERE (b.Articulo LIKE '%' + ltrim(rtrim(@vchArticulo)) + '%' OR @vchArticulo = '')
				            AND len(CodInsumo) >= 6 and (b.activo = @bitActivo OR @bitActivo = 0)";
            try
            {
                SqlParameter vchArticulo = new SqlParameter("vchArticulo", pArticulo);
                SqlParameter bitActivo = new SqlParameter("bitActivo", pActivo);
                {
                    object[] parametros = new object[] { vchArticulo, bitActivo };

                    List<InsumosParaRecetaDto> lista =
                        contexto.Database.SqlQuery<InsumosParaRecetaDto>(query, parametros)
                            .ToList();
                    return lista;
                }
            }
            catch (Exception e)
            {
                string mensaje = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Runs the RecetasDeProductosCentral range query over RecetasDetalle, StockProducto and
        /// StockInsumo. The rule is the same: both bounds empty returns every line. The type
        /// parameter shadows the DTO name, and any exception yields null.
        /// </summary>
        public List<RecetasDePorductosDto> RecetasDeProductos<RecetasDePorductosDto>(string pCodProducto1, string pCodProducto2, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            string query = @"SELECT P.CodProducto AS CodProducto, P.Articulo AS NombreProducto
		                          ,P.CantidadReferencia, R.CodInsumo, I.Articulo AS NombreInsumo
		                          ,UI.DescripcionUnidad as Unidad, R.Cantidad AS CantidadInsumo, I.CodSap as CodSapInsumo, p.CodSap 
	                              FROM [SOLTENIX].[RecetasDetalle] R
	                              LEFT JOIN [SOLTENIX].StockProducto P ON P.CodProducto = R.CodProducto
	                              LEFT JOIN [SOLTENIX].StockInsumo I ON I.CodInsumo = R.CodInsumo
	                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = P.CodUnidad
	                              LEFT JOIN [SOLTENIX].Unidades UI ON UI.CodUnidad = I.CodUnidad2  
	                              WHERE (P.CodProducto between  @vchCodProducto and @vchCodProducto2) 
                                   OR (@vchCodProducto = '' and @vchCodProducto2 = '')";
            try
            {
                SqlParameter vchCodProducto = new SqlParameter("vchCodProducto", pCodProducto1);
                SqlParameter vchCodProducto2 = new SqlParameter("vchCodProducto2", pCodProducto2);

                {
                    object[] parametros = new object[] { vchCodProducto, vchCodProducto2 };

                    List<RecetasDePorductosDto> lista =
                        contexto.Database.SqlQuery<RecetasDePorductosDto>(query, parametros)
                            .ToList();
                    return lista;
                }
            }
            catch (Exception e)
            {
                string mensaje = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Looks up one product in StockProduct, or all products on an empty code, using the same
        /// left join as ObtieneProductosCentral. The type parameter decides the mapped element
        /// type. There is no try/catch.
        /// </summary>
        public List<StockProductoDto> ObtieneProductos<StockProductoDto>(string pCodProducto, Poco.Entity_Manager.EVNETECEntities contexto)
        {

            var consulta = string.Empty;

            consulta = @"SELECT S.CodProducto, S.CodProductoPadre, s.Articulo, UP.DescripcionUnidad as Unidad
	                          ,S.CantidadReferencia, s.Activo, s.Precio, s.Extra, s.Refrigerio, s.CodUnidad
          
                          FROM [SOLTENIX].[StockProducto] S
                          LEFT JOIN [SOLTENIX].[Unidades] UP ON UP.CodUnidad = S.CodUnidad
                          WHERE S.Codproducto = @vchCodProducto OR @vchCodProducto = ''";

            SqlParameter vchCodProducto = new SqlParameter("vchCodProducto", pCodProducto);

            object[] parametros = new object[] { vchCodProducto };
            List<StockProductoDto> lista = null;
            lista =
                   contexto.Database.SqlQuery<StockProductoDto>(consulta, parametros)
                        .ToList();
            return lista;
        }

        /// <summary>
        /// Reads RecetasHistorial for one exact product code, with the same 'dd/MM/yyyy HH:mm' text
        /// match on Fecha and the empty-string bypass. The element type comes from the caller
        /// through the type parameter. Errors propagate.
        /// </summary>
        public List<RecetasHistorialDto> ObtieneHistorialRecetasDeProducto<RecetasHistorialDto>(string pCodProducto, string pFecha, Poco.Entity_Manager.EVNETECEntities contexto)
        {

            var consulta = string.Empty;

            consulta = @"SELECT DISTINCT R.CodInsumo, I.CodSap, I.Articulo, UI.DescripcionUnidad as Unidad, R.Cantidad
                        , R.fecha, r.CodProducto, R.CodUsuario
                      FROM [SOLTENIX].[RecetasHistorial] R
                      LEFT JOIN [SOLTENIX].StockProducto P ON P.CodProducto = R.CodProducto
                      LEFT JOIN [SOLTENIX].StockInsumo I ON I.CodInsumo = R.CodInsumo
                      LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = P.CodUnidad
                      LEFT JOIN [SOLTENIX].Unidades UI ON UI.CodUnidad = I.CodUnidad
                      WHERE (CONVERT(CHAR(10),R.Fecha,103) + ' ' + CONVERT(CHAR(5),R.Fecha,108) = @vchFecha OR @vchFecha = '')
                      and (R.CodProducto = @vchCodProducto) ";

            SqlParameter vchCodProducto = new SqlParameter("vchCodProducto", pCodProducto);
            SqlParameter vchFecha = new SqlParameter("vchFecha", pFecha);
            object[] parametros = new object[] { vchCodProducto, vchFecha };
            List<RecetasHistorialDto> lista = null;
            lista =
                   contexto.Database.SqlQuery<RecetasHistorialDto>(consulta, parametros)
                        .ToList();
            return lista;
        }
        /// <summary>
        /// Runs the five-field case-insensitive search over RecetasDetalle, StockProducto and
        /// StockInsumo. As before, a NULL joined column excludes the line. The type parameter
        /// shadows the DTO name, and any exception yields null.
        /// </summary>
        public List<RecetasDePorductosDto> BusquedaRecetasDeProductos<RecetasDePorductosDto>(string pCodProducto, string pArticulo, string pInsumo, string pCodSapInsumo, string pCodSapProducto, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            string query = @"SELECT P.CodProducto AS CodProducto, P.Articulo AS NombreProducto
		                          ,P.CantidadReferencia, R.CodInsumo, I.Articulo AS NombreInsumo
		                          ,UI.DescripcionUnidad as Unidad, R.Cantidad AS CantidadInsumo, I.CodSap as CodSapInsumo, p.CodSap 
	                              FROM [SOLTENIX].[RecetasDetalle] R
	                              LEFT JOIN [SOLTENIX].StockProducto P ON P.CodProducto = R.CodProducto
	                              LEFT JOIN [SOLTENIX].StockInsumo I ON I.CodInsumo = R.CodInsumo
	                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = P.CodUnidad
	                              LEFT JOIN [SOLTENIX].Unidades UI ON UI.CodUnidad = I.CodUnidad2  
	                              WHERE (UPPER(R.CodProducto) LIKE '%'+ UPPER(@vchCodProducto) + '%' or R.CodProducto = '')
                                  AND (UPPER(P.Articulo) LIKE '%'+ UPPER(@vchArticulo) + '%' or P.Articulo = '') 
                                  AND(UPPER(I.Articulo) LIKE '%'+ UPPER(@vchInsumo) + '%' or I.Articulo = '')
                                  AND(UPPER(I.CodSap) LIKE '%'+ UPPER(@vchCodSapInsumo) + '%' or I.CodSap = '')
                                  AND(UPPER(P.CodSap) LIKE '%'+ UPPER(@vchCodSapProducto) + '%' or P.CodSap = '')";
            try
            {
                SqlParameter vchCodProducto = new SqlParameter("vchCodProducto", pCodProducto);
                SqlParameter vchArticulo = new SqlParameter("vchArticulo", pArticulo);
                SqlParameter vchInsumo = new SqlParameter("vchInsumo", pInsumo);
                SqlParameter vchCodSapInsumo = new SqlParameter("vchCodSapInsumo", pCodSapInsumo);
                SqlParameter vchCodSapProducto = new SqlParameter("vchCodSapProducto", pCodSapProducto);

                {
                    object[] parametros = new object[] { vchCodProducto, vchArticulo, vchInsumo, vchCodSapInsumo, vchCodSapProducto };

                    List<RecetasDePorductosDto> lista =
                        contexto.Database.SqlQuery<RecetasDePorductosDto>(query, parametros)
                            .ToList();
                    return lista;
                }
            }
            catch (Exception e)
            {
                string mensaje = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Lists products from StockProducto with a trimmed code of six or more characters. pActivo
        /// false ignores Activo, and true keeps only Activo = 1. No recipe table is consulted, and
        /// errors reach the caller.
        /// </summary>
        public List<ProductosConRectaDto> ProductosConRecetaList(bool pActivo, Poco.Entity_Manager.EVNETECEntities contexto)
        {

            var consulta = string.Empty;

            consulta = @"SELECT S.CodProducto, s.Articulo as NombreProducto           
                          FROM [SOLTENIX].[StockProducto] S
                          WHERE (S.Activo = @pActivo OR @pActivo = 0) and len(rtrim(s.CodProducto)) >= 6";
         

            SqlParameter vActivo = new SqlParameter("@pActivo", pActivo);

            object[] parametros = { vActivo };

            List<ProductosConRectaDto> lista = contexto.Database.SqlQuery<ProductosConRectaDto>(consulta, parametros).ToList();
            return lista;

        }
        #endregion
    }
}
