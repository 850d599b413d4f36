/*
 * Reads, filters and generates stock product data in the SOLTENIX schema, using the
 * EVNETECEntities context that each method receives, since the class keeps no state of its own.
 * The "Central" methods work on StockProductoCentral and on the stored procedure
 * spStockProductoConsultas, whose single result row carries a Success flag (0 means success) and a
 * JSON Data string that is deserialized. The other methods query StockProducto through LINQ or raw
 * SQL. Product codes form a hierarchy of a root letter and fixed-width numeric levels whose widths
 * come from the Config variables WN_NIVEL1 and WN_NIVEL2. ObtieneCodigoStock builds the next free
 * code at a level, and several results are handed to callers as DataTables through UtilFunciones.
 */
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Implements IGestorStock. Methods are independent of each other and need no call order; the
    /// caller owns the context and its lifetime.
    /// </summary>
    public class GestorStock : IGestorStock
    {
        /// <summary>
        /// Returns the parent products of the central stock as a DataTable, asking the stored
        /// procedure with option 3 and the configured level widths.
        /// </summary>
        public DataTable ObtenerProductosPadreCentral(EVNETECEntities contexto)
        {
            try
            {
                // WN_NIVEL1 and WN_NIVEL2 are the character widths of the first two code levels;
                // both must hold integer text or int.Parse throws and the catch rethrows.
                var nivel1Str = contexto.Config.Where(c => c.Variable == "WN_NIVEL1").FirstOrDefault().Valor;
                var nivel1 = int.Parse(nivel1Str);
                var nivel2Str = contexto.Config.Where(c => c.Variable == "WN_NIVEL2").FirstOrDefault().Valor;
                var nivel2 = int.Parse(nivel2Str);
                // The procedure receives both widths joined by a pipe, e.g. widths 1 and 2 give
                // "1|2".
                var busqueda = nivel1 + "|" + nivel2;

                var query = "EXEC [SOLTENIX].[spStockProductoConsultas] @pOpciones, @pActivo, @pBusqueda";
                SqlParameter pOpciones = new SqlParameter("@pOpciones", 3);
                SqlParameter pActivo = new SqlParameter("@pActivo", false);
                SqlParameter pBusqueda = new SqlParameter("@pBusqueda", busqueda);
                // First takes the single status row the procedure returns; Data holds the product
                // list as JSON.
                var consulta = contexto.Database.SqlQuery<ResultadoDto>(query, pOpciones, pActivo, pBusqueda).First();

                if (consulta.Success == 0)
                {
                    var listaProductos = SerializarJson.DesSerializar<List<CodProductoPadreDto>>(consulta.Data);
                    var dataTable = UtilFunciones.ConvertirListaDataTable(listaProductos);
                    return dataTable;
                }
                else
                {
                    // A non-zero Success yields an empty table with no columns instead of an
                    // exception, so callers must handle zero rows.
                    return new DataTable();
                }
            }
            catch (Exception ex)
            {
                // Rewraps any failure, keeping the original message and the original exception as
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
        }
        /// <summary>
        /// Searches StockProductoCentral either by partial article name (pBusqueda true) or by
        /// exact product code (false). The results map onto T by column name.
        /// </summary>
        public List<T> FiltrarDatosStockCentral<T>(string pDescripcion, bool pBusqueda, EVNETECEntities contexto)
        {
            string consulta = string.Empty;
            // The value is always sent as a parameter; for the name search the wildcards are added
            // in SQL, so "POLLO" matches any article containing it.
            if (pBusqueda)
                consulta = "SELECT * FROM SOLTENIX.StockProductoCentral WHERE Articulo LIKE '%' + @pDescripcion + '%'";
            else
                consulta = "SELECT * FROM SOLTENIX.StockProductoCentral WHERE CodProducto = @pDescripcion";
            SqlParameter parametro = new SqlParameter("pDescripcion", pDescripcion);
            var queryResult = contexto.Database.SqlQuery<T>(consulta, parametro).ToList();
            // Unlike FiltrarDatosStock, no matches yields null rather than an empty list, so
            // callers must check for null.
            if (queryResult != null && queryResult.Count > 0)
                return queryResult;
            else
                return null;
        }
        /// <summary>
        /// Asks the stored procedure (option 2) for the next central code under pCodigo, given the
        /// three level widths; returns "0" when the procedure reports failure.
        /// </summary>
        public string ObtieneCodigoStockCentral(string pCodigo, int pNivel1, int pNivel2, int pNivel3, EVNETECEntities contexto)
        {
            string cod = "0";
            // Each part is tagged with its position digit before joining, e.g. pCodigo "A07" with
            // widths 1, 2, 3 gives "0A07|11|22|33".
            string codigoCombinado = $"0{pCodigo}|1{pNivel1}|2{pNivel2}|3{pNivel3}";
            try
            {
                var query = "EXEC [SOLTENIX].[spStockProductoConsultas] @pOpciones, @pActivo, @pBusqueda";
                SqlParameter pOpciones = new SqlParameter("@pOpciones", 2);
                SqlParameter pActivo = new SqlParameter("@pActivo", false);
                SqlParameter pBusqueda = new SqlParameter("@pBusqueda", codigoCombinado);
                var consulta = contexto.Database.SqlQuery<ResultadoDto>(query, pOpciones, pActivo, pBusqueda).First();

                if (consulta.Success == 0)
                    cod = consulta.Data;
                return cod;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
        /// <summary>
        /// StockLista here is a type parameter, not the class of that name; T must have settable
        /// CodProductoPadre, CodProducto and Articulo properties so the SQL columns can map.
        /// </summary>
        public List<StockLista> ObtenerListaStockCentral<StockLista>(EVNETECEntities contexto)
        {
            // Articulo is returned as code, a space and the name, so a list shows e.g. "A07001
            // ARROZ".
            var lista = contexto.Database.SqlQuery<StockLista>("SELECT CodProductoPadre, CodProducto, CodProducto + ' ' + Articulo as Articulo FROM SOLTENIX.StockProductoCentral").ToList();
            return lista;
        }
        #region ****************Metodos de metodos POS*************
        /// <summary>
        /// Loads the searchable product list for the point of sale through stored procedure option
        /// 4 with the active flag set and an empty search string.
        /// </summary>
        public List<ProductosBusquedaDto> ObtenerProductosBusqueda(EVNETECEntities contexto)
        {
            try
            {
                var query = "EXEC [SOLTENIX].[spStockProductoConsultas] @pOpciones, @pActivo, @pBusqueda";
                SqlParameter pOpciones = new SqlParameter("@pOpciones", 4);
                SqlParameter pActivo = new SqlParameter("@pActivo", true);
                SqlParameter pBusqueda = new SqlParameter("@pBusqueda", "");
                var consulta = contexto.Database.SqlQuery<ResultadoDto>(query, pOpciones, pActivo, pBusqueda).First();
                if (consulta.Success == 0)
                {
                    var productos = SerializarJson.DesSerializar<List<ProductosBusquedaDto>>(consulta.Data);
                    return productos;
                }
                else
                {
                    // A failure status becomes an exception carrying the procedure's MensajeError;
                    // the catch below wraps it again with the same message.
                    throw new Exception(consulta.MensajeError);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
        #region seccion
     
        /// <summary>
        /// Builds display entries for every StockProducto row, loading the whole table into memory
        /// first.
        /// </summary>
        public List<StockLista> ObtenerListaStock(EVNETECEntities contexto)
        {
            List<StockLista> listaProductosStockDto = new List<StockLista>();
            var listaProductos = contexto.StockProducto.ToList<StockProducto>(); // Datos de Stock Producto
            foreach (var item in listaProductos)
            {
                // CodProducto is trimmed, but Articulo is composed from the untrimmed code and the
                // name; Descripcion keeps the plain name.
                listaProductosStockDto.Add(new StockLista()
                {
                    CodProductoPadre = item.CodProductoPadre,
                    CodProducto = item.CodProducto.Trim(),
                    Articulo = item.CodProducto + " " + item.Articulo,
                    CodSap = item.CodSap,
                    Activo = item.Activo,
                    Descripcion=item.Articulo
                });
            }
            return listaProductosStockDto;
        }
        /// <summary>
        /// An empty name returns every product; otherwise Contains becomes a SQL LIKE with
        /// wildcards on both sides of the name.
        /// </summary>
        public List<StockProducto> ObtieneNombreProductos(string nombre, EVNETECEntities contexto)
        {
            if (nombre == string.Empty)
            {
                return contexto.StockProducto.ToList<StockProducto>();
            }
            else
            {
                return contexto.StockProducto.Where(x => x.Articulo.Contains(nombre)).ToList<StockProducto>();
            }
        }
        //Busqueda por codigo del producto
        public List<StockProducto> ObtieneCodigoProductos(string codigo, EVNETECEntities contexto)
        {
            // Same rule as the name search, applied to the product code: empty means all rows,
            // otherwise a substring match.
            if (codigo == string.Empty)
            {
                return contexto.StockProducto.ToList<StockProducto>();
            }
            else
            {
                return contexto.StockProducto.Where(x => x.CodProducto.Contains(codigo)).ToList<StockProducto>();
            }
        }
        // Valor de seleccion en caso que este ingresando el nombre
        public string ObtieneValorNombreProducto(string variable, EVNETECEntities contexto)
        {
            // Maps a selected code to its article name. The input is upper-cased before comparing,
            // and First throws InvalidOperationException when no product matches.
            if (variable == string.Empty)
                return "";
            else
                return contexto.StockProducto.First(c => c.CodProducto == variable.ToUpper()).Articulo;
        }
        // Valor de seleccion en caso que este ingresando el codigo
        public string ObtieneValorCodigoProducto(string variable, EVNETECEntities contexto)
        {
            // Reverse of the previous lookup: the upper-cased article name must match exactly or
            // First throws.
            if (variable == string.Empty)
                return "";
            else
                return contexto.StockProducto.First(c => c.Articulo == variable.ToUpper()).CodProducto;
        }
        //metodo para filtrar datos por un like en el articulo o un igual en el codigo
        public List<StockProductoDto> FiltrarDatosStock<StockProductoDto>(string pDescripcion, bool pBusqueda, EVNETECEntities contexto)
        {
            // Same two search modes as FiltrarDatosStockCentral, but on StockProducto, and no
            // matches gives an empty list, never null.
            string consulta = string.Empty;
            if (pBusqueda)
                consulta = "SELECT * FROM SOLTENIX.StockProducto WHERE Articulo LIKE '%' + @pDescripcion + '%'";
            else
                consulta = "SELECT * FROM SOLTENIX.StockProducto WHERE CodProducto = @pDescripcion";
            SqlParameter parametro = new SqlParameter("pDescripcion", pDescripcion);
            var queryResult = contexto.Database.SqlQuery<StockProductoDto>(consulta, parametro).ToList();
            return queryResult;
        }
        #endregion
        #region Metodos de Mantenimiento Stock
        /// <summary>
        /// Generic overload of ObtenerListaStock; it projects in SQL instead of in memory and
        /// leaves the code untrimmed.
        /// </summary>
        public List<StockLista> ObtenerListaStock<StockLista>(EVNETECEntities contexto)
        {
            var lista = contexto.Database.SqlQuery<StockLista>("SELECT CodProductoPadre, CodProducto, CodProducto + ' ' + Articulo as Articulo FROM SOLTENIX.StockProducto").ToList();
            return lista;
        }
        public List<StockProductoDto> ObtenerDatosStockProdFinal<StockProductoDto>(string pDescripcion, EVNETECEntities contexto)
        {
            string consulta = string.Empty;
            // len(CodProducto) > 3 keeps only codes longer than three characters; with level
            // widths 1 and 2 this leaves out root and second-level codes. The name filter is a
            // contains match.
            consulta = "SELECT  CodProducto, Articulo, Activo,Precio, CantidadReferencia, Refrigerio FROM SOLTENIX.StockProducto where len(CodProducto) > 3 and Articulo LIKE '%' + @pDescripcion + '%' ";
            SqlParameter parametro = new SqlParameter("pDescripcion", pDescripcion);
            var queryResult = contexto.Database.SqlQuery<StockProductoDto>(consulta, parametro).ToList();
            return queryResult;
        }
        #region ObtieneCodigoStock
        /// <summary>
        /// Computes the next free code under pCodigo. "0" asks for a new root letter; a code as
        /// long as pNivel1 gets a new second-level child; a code as long as pNivel1 + pNivel2 gets
        /// a new third-level child. Any other length returns "0".
        /// </summary>
        public string ObtieneCodigoStock(string pCodigo, int pNivel1, int pNivel2, int pNivel3, EVNETECEntities contexto)
        {
            string cod = "0";

            //nivel raiz
            if (pCodigo == "0")
            {
                // Roots are the rows whose parent is "0"; Max compares text, so with roots "A" and
                // "B" it yields "B".
                cod = contexto.StockProducto.Where(s => s.CodProductoPadre == pCodigo).Max(s => s.CodProducto);
                if (cod == null)    //No existen raices, entonces creo la primera
                    return "A";
                // Convert.ToChar needs a one-character string, so roots are single letters; "B"
                // becomes "C" by adding one to its character code.
                char ch = Convert.ToChar(cod);  //extraemos el caracter que será nuestra raiz
                int ascii = Convert.ToInt32(ch);//sacamos el ascii del caracter
                ascii = ascii + 1;              //le sumamos 1 al ascii
                ch = Convert.ToChar(ascii);     //extraemos el nuevo caracter de acuerdo al ascii+1
                return Convert.ToString(ch);    //retornamos el caracter en forma de string
            }
            else
            {
                //nivel2                 
                if (pCodigo.Trim().Length == pNivel1)
                {
                    // Takes the highest existing child code of this parent that has level-two
                    // length, compared as text.
                    cod = contexto.StockProducto.Where(s => s.CodProducto.Trim().Length == (pNivel1+pNivel2) && s.CodProductoPadre == pCodigo).Max(s => s.CodProducto);
                    
                    if (cod == null)    //No existen ramas por ende me retorna un cod nulo , entonces creo la primera rama
                    {
                        // First child gets suffix 01, e.g. parent "A" gives "A01".
                        cod = $"{pCodigo}01";                                                              
                    }
                    else
                    {
                        //Si el código no es nulo entonces recorro el ultimo código de acuerdo al nivel2
                        if (int.Parse(cod.Substring(1, 2)) < 9) //si el valor de los digitos del nivel2 son menores q 9, le agrego un cero adelante
                            cod = $"{pCodigo}0{(int.Parse(cod.Substring(1, 2)) + 1).ToString()}";
                        else //Si es mayor a nueve le sumo uno normal ej 019 + 1
                            cod = $"{pCodigo}{(int.Parse(cod.Substring(1, 2)) + 1)}";
                    }
                }
                //nivel 3           
                if (pCodigo.Trim().Length == pNivel1 + pNivel2)
                {
                    // Finds the highest third-level code starting with the parent, dropping its
                    // first three characters, so among "A07004" and "A07012" the text "012" wins.
                    cod = contexto.StockProducto.Where(s => s.CodProducto.Trim().Length == (pNivel1 + pNivel2 + pNivel3) && s.CodProducto.StartsWith(pCodigo)).Max(s => s.CodProducto.Substring(3));//Al ultimo codigo le saco el codigo del nivel2
                    // First child gets suffix 001, e.g. parent "A07" gives "A07001".
                    if (cod == null)
                        cod = $"{pCodigo}001";
                    else
                    {
                        //Sigue el mismo procedimiento del nivel2
                        if (int.Parse(cod) < 9)
                            cod = $"{pCodigo}00{(int.Parse(cod)+ 1).ToString()}";
                        else if (int.Parse(cod) < 99)
                            cod = $"{pCodigo}0{(int.Parse(cod) + 1).ToString()}";
                        else
                            cod = $"{pCodigo}{(int.Parse(cod) + 1)}";
                    }
                }
                return cod;
            }
        }
        #endregion
        #region ProductosParaCambioPrecio
        /// <summary>
        /// Lists the active products that appear in at least one recipe detail, for price changes.
        /// </summary>
        public DataTable ObtenerProductosParaCambioPrecio(EVNETECEntities contexto)
        {
            // The join produces one row per recipe line, so a product used in several recipes
            // repeats; Distinct after the projection leaves one row per product.
            var lista = contexto.StockProducto.Join(contexto.RecetasDetalle, 
                                                                    s => s.CodProducto,
                                                                    pe => pe.CodProducto,
                                                                    (s, pe) => new { s, pe }).Where(h => h.s.Activo == true).Select(
                                                                                                                                    f => new
                                                                                                                                    {
                                                                                                                                        f.s.CodProducto,
                                                                                                                                        f.s.Articulo,
                                                                                                                                        f.s.Activo
                                                                                                                                    }).Distinct().ToList();
            var dataTable = UtilFunciones.ConvertirListaDataTable(lista);
            return dataTable;
        }
        #endregion
        #region ProductosPadre
        /// <summary>
        /// Returns the second-level products, the parents of sellable items, as code and "code
        /// name" pairs for a selection list.
        /// </summary>
        public DataTable ObtenerProductosPadre(EVNETECEntities contexto)
        {
            var nivel1 = int.Parse(contexto.Config.Where(c => c.Variable == "WN_NIVEL1").FirstOrDefault().Valor);
            var nivel2 = int.Parse(contexto.Config.Where(c => c.Variable == "WN_NIVEL2").FirstOrDefault().Valor);
            // A code is second level when its length equals the two configured widths added, e.g.
            // 1 + 2 gives three characters such as "A07".
            var pr = contexto.StockProducto.Where(p => p.CodProducto.Length == nivel1 + nivel2);
            var lista = pr.Select(p => new
            {
                p.CodProducto,
                CodArticulo = p.CodProducto + " " + p.Articulo
            }).ToList();
            var dataTable = UtilFunciones.ConvertirListaDataTable(lista);
            return dataTable;
        }
        #endregion (excel masivo)
        #region Obtener Productos Precios
        /// <summary>
        /// Returns products with their unit description and price, in one of three modes chosen by
        /// which arguments are empty. PrecioActual starts as a copy of Precio in every mode.
        /// </summary>
        public DataTable ProductosPrecios(string pCodProducto1, string pCodProducto2, string pCodProductoPadre, EVNETECEntities contexto)
        {
            DataTable newTabla = new DataTable();
            // A non-empty parent code takes priority and returns only that parent's direct
            // children, ignoring both range codes.
            if (pCodProductoPadre != string.Empty)
            {
                // The inner join with Unidades drops products whose CodUnidad matches no unit row.
                var lista = contexto.StockProducto.Join(contexto.Unidades,
                p => p.CodUnidad,
                u => u.CodUnidad,
                (p, u) => new { p, u }).Where(h => h.p.CodProductoPadre == pCodProductoPadre).Select(
                        f => new {
                            f.p.CodProducto,
                            f.p.Articulo,
                            f.u.DescripcionUnidad,
                            f.p.Precio,
                            PrecioActual = f.p.Precio
                        }).ToList();
                newTabla = UtilFunciones.ConvertirListaDataTable(lista);
                return newTabla;
            }
            else
            {
                if (pCodProducto1 == string.Empty && pCodProducto2 == string.Empty)
                {
                    // No se han elegido productos por ende se ordena la lista de todos los productos,
                    // por el codigo para q  salgan los Productos Padre y luego los Productos Hijos

                    var lista2 = contexto.StockProducto.Join(contexto.Unidades,
                    p => p.CodUnidad,
                    u => u.CodUnidad,
                    (p, u) => new { p, u }).Where(h => h.p.CodProducto.Length > 5).Select(
                                f => new {
                                    f.p.CodProducto,
                                    f.p.Articulo,
                                    f.u.DescripcionUnidad,
                                    f.p.Precio,
                                    PrecioActual = f.p.Precio
                                }).ToList();
                    newTabla = UtilFunciones.ConvertirListaDataTable(lista2);

                }
                else
                {
                    //consulta entre los productos seleccionados
                    var lista3 = contexto.StockProducto.Join(contexto.Unidades,
                            p => p.CodUnidad,
                            u => u.CodUnidad,
                            (p, u) => new { p, u }).Where(h => h.p.CodProducto.Length > 5 && h.p.CodProducto.CompareTo(pCodProducto1) >= 0 && h.p.CodProducto.CompareTo(pCodProducto2) <= 0).Select(
                                            f => new {
                                                f.p.CodProducto,
                                                f.p.Articulo,
                                                f.u.DescripcionUnidad,
                                                f.p.Precio,
                                                PrecioActual = f.p.Precio
                                            }).ToList();

                    newTabla = UtilFunciones.ConvertirListaDataTable(lista3);
                }
                return newTabla;
            }
        }
        #endregion
        #region Busqueda Hijos
        /// <summary>
        /// Returns the active sellable products that appear in some recipe, with their unit
        /// description, as StockProductoDto objects.
        /// </summary>
        public List<StockProductoDto> ObtenerProductosConReceta(EVNETECEntities contexto)
        {
            var recetaDetalle = contexto.RecetasDetalle;

            // Distinct keeps each recipe product code once, so the join below does not duplicate
            // products.
            var codProductosReceta = recetaDetalle.Select(r => new { r.CodProducto }).Distinct().ToList();
            var productosStock = contexto.StockProducto.Where(p => p.Activo == true && p.CodProducto.Length > 5 ).ToList(); //son mayor a 5 porque sino seria padre y madre
            // All three sources are loaded into memory, so the joins below run in LINQ to Objects,
            // not in SQL.
            var listaUnidades = contexto.Unidades.Select(u => u).ToList();

            // Products lacking a recipe entry or a matching unit are dropped by these inner joins.
            var productosIntersect = productosStock.Join(codProductosReceta, 
                                                                s => s.CodProducto, 
                                                                p => p.CodProducto,
                                                                (s, p) => new { s, p }).Join(listaUnidades, a => a.s.CodUnidad, uni=> uni.CodUnidad,
                                                                (a,uni)=>new {a,uni}).Where(a=>a.a.s.Activo).Select(
                                                                                                a=> new 
                                                                                                    {
                                                                                                        a.a.s.CodProducto,
                                                                                                        a.a.s.CodProductoPadre,
                                                                                                        a.a.s.Activo,
                                                                                                        a.a.s.Articulo,
                                                                                                        a.a.s.Precio,
                                                                                                        a.uni.DescripcionUnidad,
                                                                                                        a.a.s.CodSap,
                                                                                                        a.a.s.CantidadReferencia,
                                                                                                        a.a.s.Extra,
                                                                                                        a.a.s.Refrigerio,
                                                                                                        a.a.s.CodUnidad
                                                                                                        
                                                                                                    }).ToList();

            // The anonymous rows are mapped onto StockProductoDto by UtilFunciones; the projected
            // property names must match the DTO's.
            var productosStockDtos = UtilFunciones.TransformarIQueryableADto<StockProductoDto>(productosIntersect.AsQueryable()).ToList();
           
            return productosStockDtos;
        }
        #endregion
        #endregion
        /// <summary>
        /// Exact name match; returns null when no product has that name.
        /// </summary>
        public StockProducto ObtenerCodigoProductoPorNombre(string nombreProducto, EVNETECEntities contexto)
        {
            return contexto.StockProducto.FirstOrDefault(x => x.Articulo == nombreProducto);
        }
        /// <summary>
        /// Exact code match; returns null when the code is unknown.
        /// </summary>
        public StockProducto ObtenerNombreProductoPorCodigo(string codigoProducto, EVNETECEntities contexto)
        {
            return contexto.StockProducto.FirstOrDefault(x => x.CodProducto == codigoProducto);
        }
        #endregion

        #region Stock Producto Para Metodos de Ventas VALES ***
        //ObtenerStockProdVales
        public List<StockLista> ObtenerStockProdVales<StockLista>(EVNETECEntities contexto)
        {
            // The WHERE on V.Activo keeps only products linked to an active sales menu through
            // either of its two product columns. A product linked to several menu rows appears
            // once per link, as there is no DISTINCT.
            var lista = contexto.Database.SqlQuery<StockLista>(@"select  rtrim(ltrim(P.CodProducto)) as CodProducto,
		                                                            rtrim(ltrim(P.Articulo)) as Articulo  
		                                                            FROM [SOLTENIX].[StockProducto] P
		                                                            left join SOLTENIX.MenusVentas V on V.CodProducto=P.CodProducto
		                                                            or V.CodProducto2 = P.CodProducto
		                                                            where V.Activo=1 
		                                                            order by P.Articulo").ToList();
            return lista;
        }
        #endregion

        #region Metodos para Promocion Online
        /// <summary>
        /// Lists the products set up for online promotion with their article name, active ones
        /// first and then newest registration first.
        /// </summary>
        public List<ProductosPromocionOnlineListDto> ProductosPromocionOnlineList(EVNETECEntities contexto)
        {
            string consulta = string.Empty;
            consulta = @"SELECT  p.CodProducto, s.Articulo, p.Cantidad, p.Activo FROM SOLTENIX.ProductosPromocionOnline p 
                        inner join soltenix.StockProducto s on p.CodProducto = s.CodProducto
                        order by p.Activo desc, p.FechaRegistro desc";          
             var queryResult = contexto.Database.SqlQuery<ProductosPromocionOnlineListDto>(consulta).ToList();
            return queryResult;
        }
        /// <summary>
        /// Sends the promotion quantities in pDt to spProductosOnlineCantidadPromocion as one JSON
        /// document and returns the procedure's status row.
        /// </summary>
        public ResultadoDto ProductosOnlineCantidadPromocion(DataTable pDt, EVNETECEntities contexto)
        {
            string consulta = string.Empty;
            // Blanks the Llave column on every row of the caller's table before serializing; the
            // table must have a Llave column or the indexer throws, and the change stays visible
            // to the caller.
            foreach (DataRow row in pDt.Rows)
            {
                row["Llave"] = "";
            }
            var Entidad = SerializarJson.DataTableToJson(pDt);
           
            consulta = @"EXEC [SOLTENIX].[spProductosOnlineCantidadPromocion] @pEntidad";
            SqlParameter pEntidad = new SqlParameter("@pEntidad", Entidad);
            // Exceptions are not caught here; the caller reads Success and MensajeError from the
            // returned row.
            var queryResult = contexto.Database.SqlQuery<ResultadoDto>(consulta, pEntidad).First();
            return queryResult;
        }
        #endregion
    }
}
