/*
 * Keeps per-branch supply balances up to date and breaks products down into the supplies their
 * recipes consume. Methods that take an EVNETECEntities argument work inside the caller's context.
 * They change tracked balance rows, run raw SQL reports, or call a stored procedure, and they
 * leave saving and disposal to the caller. The two breakdown methods open and dispose their own
 * context from the connection string stored at construction. The multi-product breakdown calls the
 * single-product one once per input item and then sums repeated product and supply pairs. Failures
 * are handled in two ways: the update and breakdown methods turn exceptions into false or null,
 * while the query methods let them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;
using Soltenix.Comun.Constantes;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// The only instance state is the connection string, so calls do not depend on each other
    /// through fields. Methods that receive a context never dispose it. Whether two calls share a
    /// unit of work depends only on whether the caller passes them the same context.
    /// </summary>
    public class GestorStockInsumoSaldoActual :IGestorStockInsumoSaldoActual
    {

        #region  Variable
        /// <summary>
        /// Readonly and assigned only in the constructor. Each breakdown call builds a fresh
        /// EVNETECEntities from this value and disposes it before returning, so no context outlives
        /// a single call.
        /// </summary>
        private readonly string _CadenaConexion;
        #endregion

        #region  Constructor

        /// <summary>
        /// The connection string is only used by the methods that open their own context. The other
        /// methods work on the context the caller passes in.
        /// </summary>
        public GestorStockInsumoSaldoActual()
        {
            // Read once when the instance is created. The stored string is reused for every later
            // call on this instance.
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        #endregion

        /// <summary>
        /// Adds each incoming quantity to the existing balance row matched by supply and branch.
        /// Nothing is saved here, so the caller must call SaveChanges on the same context for the
        /// changes to persist.
        /// </summary>
        public bool ActualizaSaldosInsumos(List<StockInsumoSaldoActualDto> pStockInsumoSaldoActualDto, EVNETECEntities contexto)
        {
            // The try covers the whole loop. An exception on one item stops the loop there, so the
            // items after it in the list are not applied at all.
            try
            {

                // An empty list changes nothing and returns true. Items whose supply and branch
                // pair has no balance row are skipped silently, and no row is created for them.
                foreach (var item in pStockInsumoSaldoActualDto)
                {
                    StockInsumoSaldoActual stockInsumoSaldoActual;

                    // One database query runs per item, and the filter is translated to SQL. With
                    // no ordering, if several rows share the same supply and branch, whichever one
                    // the database returns first is updated. If the list repeats a pair, the
                    // second query returns the entity already tracked by the context, and its
                    // pending value is kept. So a balance of 10 with items of 2 and 3 for the same
                    // pair ends at 15 in memory.
                    stockInsumoSaldoActual = contexto.StockInsumoSaldoActual.Where(s => s.CodInsumo == item.CodInsumo && s.CodSucursal == item.CodSucursal).FirstOrDefault();

                    if (stockInsumoSaldoActual != null)
                    {
                        stockInsumoSaldoActual.CodInsumo = item.CodInsumo;
                        // The increment is rounded to 4 decimals before it is added, and the
                        // stored balance is not rounded. For example, 10.5 + 2.123456 gives 10.5 +
                        // 2.1235 = 12.6235. Decimal.Round uses round-half-to-even, so 2.12345
                        // becomes 2.1234. A negative quantity lowers the balance.
                        stockInsumoSaldoActual.Cantidad =
                            stockInsumoSaldoActual.Cantidad +
                            Decimal.Round(item.Cantidad,4);

                    }
                }

                // True only means that no exception occurred. It does not report how many items
                // found a row, so a list in which no pair has a balance row also returns true.
                return true;
            }
            catch (Exception)
            {
                // Any exception, including a failed query, is turned into false. Rows changed
                // before the failure stay modified in the tracked context, so the caller decides
                // whether to save or discard them.
                return false;
            }
        }

        //DesagregadoProducto nos da el insumo y la cantidad correspondiente a cada producto
        public List<DesagragadoProductoDto> DesagregadoProducto(string pCodProducto, decimal pCantidad)
        {
            // The context lives only for this call. The using block disposes it on every path out,
            // including the return inside the catch.
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {

                    // This is an inner join with StockProducto, so a product with recipe lines but
                    // no StockProducto row gives an empty list, not null.
                    var resultado = from r in contexto.RecetasDetalle
                                    join p in contexto.StockProducto on r.CodProducto equals p.CodProducto
                                    where r.CodProducto == pCodProducto
                                    select new
                                                {
                                                    // The quantity is pCantidad * recipe quantity /
                                                    // CantidadReferencia, rounded to 4 decimals inside
                                                    // the query. For example, 3 units with a recipe
                                                    // quantity of 0.5 and a reference of 2 give 3 * 0.5
                                                    // / 2 = 0.75. If StockProducto has more than one row
                                                    // for the product, each recipe line appears once per
                                                    // row.
                                                    r.CodProducto,
                                                    r.CodInsumo,
                                                        Cantidad = decimal.Round((decimal)((pCantidad * r.Cantidad) / p.CantidadReferencia), 4),
                                                };

                    // ToList runs the query here, while the context is still open. Enumerating the
                    // query after the using block ends would try to use a disposed context.
                    var resultadoList = resultado.ToList();


                    List<DesagragadoProductoDto> result = new List<DesagragadoProductoDto>();
                    // Each row becomes one DTO, in the order the query returned them. No merging
                    // happens here, so two recipe lines for the same supply stay as two separate
                    // entries.
                    foreach (var item in resultadoList)
                    {

                        DesagragadoProductoDto pItem = new DesagragadoProductoDto
                        {
                            CodProducto = item.CodProducto,
                            CodInsumo = item.CodInsumo,
                            Cantidad = item.Cantidad

                        };

                        result.Add(pItem);
                    }

                    // The list is fully built in memory and does not depend on the context, which
                    // is disposed as the using block exits.
                    return result;


                }
                catch (Exception)
                {
                    // Any exception, such as a database error or a division failure in the query,
                    // returns null instead of a list. Callers must check for null.
                    return null;
                }
            }
        }

        /// <summary>
        /// Breaks several products into supplies and adds up the quantities. The result has one
        /// entry per product and supply pair.
        /// </summary>
        public List<DesagragadoProductoDto>DesagregadoVariosProducto(List<DesagragadoProductoDto> pDesagregado)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Collects the raw per-product supply lines from every input item before any
                    // summing takes place.
                    var result = new List<DesagragadoProductoDto>();

                    // Only CodProducto and Cantidad are read from each input item, and any
                    // CodInsumo it carries is ignored. An empty input list skips the loop and
                    // gives an empty list, not null.
                    foreach (var item in pDesagregado)
                    {
                        // Each call opens its own context. If a call returns null, AddRange
                        // throws, and the catch below turns that into a null result for the whole
                        // list.
                        var pList = DesagregadoProducto(item.CodProducto, item.Cantidad);
                        // Lines are appended in input order. The grouping below therefore sees the
                        // first product's supplies first.
                        result.AddRange(pList);
                    }

                    // Grouping keeps CodProducto in the key, so a supply shared by two different
                    // products stays as two entries. Only repeats of the same product are merged.
                    // For example, a product listed twice with 2 and 3 units, using 0.5 of a
                    // supply per unit, gives one entry of 1.0 + 1.5 = 2.5.
                    var distinctList = result
                    .GroupBy(r => new { r.CodProducto, r.CodInsumo })
                    .Select(g => new
                    {
                        g.Key.CodProducto,
                        g.Key.CodInsumo,
                        Cantidad = g.Sum(x => x.Cantidad)
                    });

                    List<DesagragadoProductoDto> lst = new List<DesagragadoProductoDto>();
                    // GroupBy is deferred and runs as this foreach enumerates it. The output order
                    // follows the first appearance of each product and supply pair in the
                    // collected list.
                    foreach (var item in distinctList)
                    {

                        DesagragadoProductoDto pItem = new DesagragadoProductoDto
                        {
                            CodProducto = item.CodProducto,
                            CodInsumo = item.CodInsumo,
                            Cantidad = item.Cantidad

                        };

                        lst.Add(pItem);
                    }

                    // Returns a new list. The caller's input DTOs are never modified.
                    return  lst;

                }
                catch (Exception)
                {
                    // Any failure, including a null from DesagregadoProducto, returns null. No
                    // partial list is returned.
                    return null;
                }
            }
        }

        /// <summary>
        /// Lists the checked stock recorded on the given day for the active supplies of one
        /// template, for one branch or for all branches.
        /// </summary>
        public List<StockInicialesMesDto> StockInicialesMes(DateTime pFecha, string pCodPlantilla, string pCodSucursal, EVNETECEntities contexto)
        {
            // Style 112 converts both dates to yyyymmdd, so only the calendar day is compared and
            // the time of pFecha is ignored. A branch code of '00' turns off the branch filter and
            // returns every branch.
            string consulta = string.Format(@"SELECT E.FECHA, E.CodInsumo COD_INSUMO, S.NombreSucursal NOMBRE_SUCURSAL, 
	                                        PL.DescripcionPlantilla DESCRIPCION_PLANTILLA, 
	                                        I.CodSap COD_SAP, I.ARTICULO, E.CantVerificada CANT_VERIFICADA,
                                        (SELECT DISTINCT ARTICULO FROM SOLTENIX.StockInsumo SI 
                                        WHERE SI.CodInsumo = I.CodInsumoPadre) AS FAMILIA
                                        FROM SOLTENIX.ExistenciaDiaria E 
                                        INNER JOIN SOLTENIX.PlantillaStock PS ON E.CodInsumo = PS.CodInsumo
                                        INNER JOIN SOLTENIX.Plantilla PL ON PS.CodPlantilla = PL.CodPlantilla 
                                        INNER JOIN SOLTENIX.Sucursales S ON E.CodSucursal = S.CodSucursal
                                        INNER JOIN SOLTENIX.StockInsumo I ON E.CodInsumo = I.CodInsumo 
                                        WHERE CONVERT(CHAR(8),E.FECHA,112) = CONVERT(CHAR(8),@dtmFecha,112)
                                        AND PS.ACTIVO = 1 AND PS.CodPlantilla = @chrCodPlantilla
                                        AND (E.CodSucursal = @chrSuc OR @chrSuc = '00')
                                        ORDER BY I.CodInsumoPadre , COD_SAP");

            // SqlParameter accepts names with or without '@', and these still bind to @dtmFecha,
            // @chrCodPlantilla and @chrSuc in the query text.
            var fechaParametro = new SqlParameter("dtmFecha", pFecha);
            // The template code must equal PS.CodPlantilla exactly. FAMILIA is the name of the
            // parent supply. It is null when the supply has no matching parent row, and the query
            // fails if the parent has more than one distinct name.
            var codPlantillaParametro = new SqlParameter("chrCodPlantilla", pCodPlantilla);
            // pCodSucursal is either an exact branch code or '00' for all branches. A null value
            // leaves the parameter without a value, and the query then fails.
            var codSucursalParametro = new SqlParameter("chrSuc", pCodSucursal);
            // SqlQuery only builds the query, and nothing runs until ToList. If a supply appears
            // in the same template more than once, each PlantillaStock row repeats the result
            // rows.
            var resultado = contexto.Database.SqlQuery<StockInicialesMesDto>(consulta,
                fechaParametro, codPlantillaParametro, codSucursalParametro);
            // ToList runs the query here. An empty result gives an empty list. Errors are not
            // caught and reach the caller.
            var aux = resultado.ToList();
            // The caller owns the context, which stays open after this method returns.
            return aux;
        }

        


        #region [GET]: obtenerStockInsumoSaldoActualReporte.  

        /// <summary>
        /// Reports current balances for one branch. pOrden picks the sort order: 1 sorts by parent
        /// then CodSap, 3 by parent then name, and 5 by quantity. Any other value runs no SELECT.
        /// </summary>
        public List<StockInsumoSaldoActualReporteDto> ObtenerStockInsumoSaldoActualReporte(string pCodSucursal, string pCodInsuoPadre, string pCodPlantilla,
            string pCodInsmo1, string pCodInsumo2, bool pStockSuperado, bool pStockCero, bool pTodos, int pOrden, EVNETECEntities contexto)
        {
            var consulta = string.Format(@"IF (@ORDEN =1)
                                            begin

                                            if(@TODOS=1)
                                            begin
	                                            SELECT S.CodSap as 'CodSap'
		                                              , S.CodInsumo as 'CodInsumo'
		                                              , S.ARTICULO as 'NombreInsumo'
		                                              , UP.DescripcionUnidad as 'Unidad'
		                                              , SS.CANTIDAD as 'CantidadActual'
		                                              , SS.StockMaximo AS 'StockMaximo'
		                                              , SS.StockMinimo AS 'StockMinimo'
    
	                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
	                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
	                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
	  
	                                            WHERE SS.CodSucursal = @CodSucursal
	                                              AND S.ACTIVO = 1
	                                              AND UP.ACTIVO = 1
                                            ORDER BY S.CodInsumoPadre,S.CodSap
                                            end	
                                            if (@CodInsumoPadre <>'')
                                            begin
	                                            SELECT S.CodSap as 'CodSap'
		                                              , S.CodInsumo as 'CodInsumo'
		                                              , S.ARTICULO as 'NombreInsumo'
		                                              , UP.DescripcionUnidad as 'Unidad'
		                                              , SS.CANTIDAD as 'CantidadActual'
		                                              , SS.StockMaximo AS 'StockMaximo'
		                                              , SS.StockMinimo AS 'StockMinimo'
    
	                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
	                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
	                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
	  
	                                            WHERE S.CodInsumoPadre = @CodInsumoPadre
	                                              And SS.CodSucursal = @CodSucursal
	                                              AND S.ACTIVO = 1
	                                              AND UP.ACTIVO = 1
                                                ORDER BY S.CodInsumoPadre,S.CodSap 
                                            end
                                            if (@CodPlantilla <>'')
                                            begin
	                                            SELECT S.CodSap as 'CodSap'
		                                              , S.CodInsumo as 'CodInsumo'
		                                              , S.ARTICULO as 'NombreInsumo'
		                                              , UP.DescripcionUnidad as 'Unidad'
		                                              , SS.CANTIDAD as 'CantidadActual'
		                                              , SS.StockMaximo AS 'StockMaximo'
		                                              , SS.StockMinimo AS 'StockMinimo'
    
	                                              FROM [SOLTENIX].StockInsumoSaldoActual SS,
 	                                            SOLTENIX.StockInsumo S ,
	                                            SOLTENIX.PlantillaStock P ,						
                                                [SOLTENIX].Unidades UP 
	  
	                                            WHERE UP.CodUnidad = S.CodUnidad
	                                                 and P.CodInsumo=S.CodInsumo
		                                            AND P.CodInsumo=SS.CodInsumo
	                                               AND SS.CodInsumo = S.CodInsumo
	                                              AND P.CodPlantilla=@CodPlantilla
	                                              And SS.CodSucursal=@CodSucursal
	                                              AND S.ACTIVO=1
	                                              AND UP.ACTIVO=1
	                                              AND P.ACTIVO=1
                                                ORDER BY S.CodInsumoPadre,S.CodSap 
                                            end
                                            IF(@COD_INSUMO1<>'')
                                            begin
                                               IF(@COD_INSUMO1< @COD_INSUMO2 or @COD_INSUMO1=@COD_INSUMO2)
                                               BEGIN
	                                               SELECT S.CodSap as 'CodSap'
			                                              , S.CodInsumo as 'CodInsumo'
			                                              , S.ARTICULO as 'NombreInsumo'
			                                              , UP.DescripcionUnidad as 'Unidad'
			                                              , SS.CANTIDAD as 'CantidadActual'
			                                              , SS.StockMaximo AS 'StockMaximo'
			                                              , SS.StockMinimo AS 'StockMinimo'
    
		                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
		                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
		                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
		  
		                                            WHERE S.CodInsumo BETWEEN @COD_INSUMO1 and @COD_INSUMO2
		                                              And SS.CodSucursal=@CodSucursal
		                                              AND S.ACTIVO=1
		                                              AND UP.ACTIVO=1
		                                            ORDER BY S.CodInsumoPadre,S.CodSap
		
	                                            END
	                                            ELSE
	                                            BEGIN 
			                                            SELECT S.CodSap as 'CodSap'
				                                              , S.CodInsumo as 'CodInsumo'
				                                              , S.ARTICULO as 'NombreInsumo'
				                                              , UP.DescripcionUnidad as 'Unidad'
				                                              , SS.CANTIDAD as 'CantidadActual'
				                                              , SS.StockMaximo AS 'StockMaximo'
				                                              , SS.StockMinimo AS 'StockMinimo'
				  


          
			                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
			                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
			                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
			  
			                                            WHERE S.CodInsumo BETWEEN @COD_INSUMO2 and @COD_INSUMO1
			                                              And SS.CodSucursal=@CodSucursal
			                                              AND S.ACTIVO=1
			                                              AND UP.ACTIVO=1
		                                                ORDER BY S.CodInsumoPadre,S.CodSap 

	                                            END
                                            end
                                            IF(@STOCK_SUPERADO=1)
                                            begin
		                                            SELECT S.CodSap as 'CodSap'
				                                              , S.CodInsumo as 'CodInsumo'
				                                              , S.ARTICULO as 'NombreInsumo'
				                                              , UP.DescripcionUnidad as 'Unidad'
				                                              , SS.CANTIDAD as 'CantidadActual'
				                                              , SS.StockMaximo AS 'StockMaximo'
				                                              , SS.StockMinimo AS 'StockMinimo'
    
			                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
			                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
			                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
			  
			                                            WHERE  SS.CANTIDAD >SS.StockMaximo
			                                              And SS.CodSucursal=@CodSucursal
			                                              AND S.ACTIVO=1
			                                              AND UP.ACTIVO=1
			                                            ORDER BY S.CodInsumoPadre,S.CodSap
                                            end
                                            IF(@STOCK_CERO=1)
                                            begin
			                                            SELECT S.CodSap as 'CodSap'
				                                              , S.CodInsumo as 'CodInsumo'
				                                              , S.ARTICULO as 'NombreInsumo'
				                                              , UP.DescripcionUnidad as 'Unidad'
				                                              , SS.CANTIDAD as 'CantidadActual'
				                                              , SS.StockMaximo AS 'StockMaximo'
				                                              , SS.StockMinimo AS 'StockMinimo'
     
			                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
			                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
			                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
			  
			                                            WHERE SS.CANTIDAD =0
			                                              And SS.CodSucursal=@CodSucursal
			                                              AND S.ACTIVO=1
			                                              AND UP.ACTIVO=1
		                                                ORDER BY S.CodInsumoPadre,S.CodSap
                                            end
                                            end

                                            IF (@ORDEN =3)  --Nombre
                                            begin
                                            --Sentencias SQL 
                                            if(@TODOS=1)
                                            begin
	                                            SELECT S.CodSap as 'CodSap'
		                                              , S.CodInsumo as 'CodInsumo'
		                                              , S.ARTICULO as 'NombreInsumo'
		                                              , UP.DescripcionUnidad as 'Unidad'
		                                              , SS.CANTIDAD as 'CantidadActual'
		                                              , SS.StockMaximo AS 'StockMaximo'
		                                              , SS.StockMinimo AS 'StockMinimo'

	                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
	                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
	                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
	  
	                                            WHERE SS.CodSucursal=@CodSucursal
	                                              AND S.ACTIVO=1
	                                              AND UP.ACTIVO=1
                                            ORDER BY S.CodInsumoPadre,S.ARTICULO
                                            end	
                                            if (@CodInsumoPadre <>'')
                                            begin
	                                            SELECT S.CodSap as 'CodSap'
		                                              , S.CodInsumo as 'CodInsumo'
		                                              , S.ARTICULO as 'NombreInsumo'
		                                              , UP.DescripcionUnidad as 'Unidad'
		                                              , SS.CANTIDAD as 'CantidadActual'
		                                              , SS.StockMaximo AS 'StockMaximo'
		                                              , SS.StockMinimo AS 'StockMinimo'
		  


	          
	                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
	                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
	                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
	  
	                                            WHERE S.CodInsumoPadre=@CodInsumoPadre
	                                              And SS.CodSucursal=@CodSucursal
	                                              AND S.ACTIVO=1
	                                              AND UP.ACTIVO=1
                                                ORDER BY S.CodInsumoPadre,S.ARTICULO 
                                            end
                                            if (@CodPlantilla <>'')
                                            begin
	                                            SELECT S.CodSap as 'CodSap'
		                                              , S.CodInsumo as 'CodInsumo'
		                                              , S.ARTICULO as 'NombreInsumo'
		                                              , UP.DescripcionUnidad as 'Unidad'
		                                              , SS.CANTIDAD as 'CantidadActual'
		                                              , SS.StockMaximo AS 'StockMaximo'
		                                              , SS.StockMinimo AS 'StockMinimo'
    
	                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
	                                              LEFT JOIN SOLTENIX.PlantillaStock P ON SS.CodInsumo=P.CodInsumo
	                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
	                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
	  
	                                            WHERE P.CodPlantilla=@CodPlantilla
	                                              And SS.CodSucursal=@CodSucursal
	                                              AND S.ACTIVO=1
	                                              AND UP.ACTIVO=1
                                                ORDER BY S.CodInsumoPadre,S.ARTICULO
                                            end
                                            IF(@COD_INSUMO1<>'')
                                            begin
                                               IF(@COD_INSUMO1<=@COD_INSUMO2)
                                               BEGIN
	                                               SELECT S.CodSap as 'CodSap'
			                                              , S.CodInsumo as 'CodInsumo'
			                                              , S.ARTICULO as 'NombreInsumo'
			                                              , UP.DescripcionUnidad as 'Unidad'
			                                              , SS.CANTIDAD as 'CantidadActual'
			                                              , SS.StockMaximo AS 'StockMaximo'
			                                              , SS.StockMinimo AS 'StockMinimo'
     
		                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
		                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
		                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
		  
		                                            WHERE S.CodInsumo BETWEEN @COD_INSUMO1 and @COD_INSUMO2
		                                              And SS.CodSucursal=@CodSucursal
		                                              AND S.ACTIVO=1
		                                              AND UP.ACTIVO=1
		                                            ORDER BY S.CodInsumoPadre,S.ARTICULO
	                                            END
	                                            ELSE
	                                            BEGIN 
			                                            SELECT S.CodSap as 'CodSap'
				                                              , S.CodInsumo as 'CodInsumo'
				                                              , S.ARTICULO as 'NombreInsumo'
				                                              , UP.DescripcionUnidad as 'Unidad'
				                                              , SS.CANTIDAD as 'CantidadActual'
				                                              , SS.StockMaximo AS 'StockMaximo'
				                                              , SS.StockMinimo AS 'StockMinimo'
 
			                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
			                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
			                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
			  
			                                            WHERE S.CodInsumo BETWEEN @COD_INSUMO2 and @COD_INSUMO1
			                                              And SS.CodSucursal=@CodSucursal
			                                              AND S.ACTIVO=1
			                                              AND UP.ACTIVO=1
		                                                ORDER BY S.CodInsumoPadre,S.ARTICULO 
	                                            END
                                            end
                                            IF(@STOCK_SUPERADO=1)
                                            begin
		                                            SELECT S.CodSap as 'CodSap'
				                                              , S.CodInsumo as 'CodInsumo'
				                                              , S.ARTICULO as 'NombreInsumo'
				                                              , UP.DescripcionUnidad as 'Unidad'
				                                              , SS.CANTIDAD as 'CantidadActual'
				                                              , SS.StockMaximo AS 'StockMaximo'
				                                              , SS.StockMinimo AS 'StockMinimo'
       
			                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
			                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
			                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
			  
			                                            WHERE  SS.CANTIDAD >SS.StockMaximo
			                                              And SS.CodSucursal=@CodSucursal
			                                              AND S.ACTIVO=1
			                                              AND UP.ACTIVO=1
			                                            ORDER BY S.CodInsumoPadre,S.ARTICULO
                                            end
                                            IF(@STOCK_CERO=1)
                                            begin
			                                            SELECT S.CodSap as 'CodSap'
				                                              , S.CodInsumo as 'CodInsumo'
				                                              , S.ARTICULO as 'NombreInsumo'
				                                              , UP.DescripcionUnidad as 'Unidad'
				                                              , SS.CANTIDAD as 'CantidadActual'
				                                              , SS.StockMaximo AS 'StockMaximo'
				                                              , SS.StockMinimo AS 'StockMinimo'
	    
			                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
			                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
			                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
			  
			                                            WHERE SS.CANTIDAD =0
			                                              And SS.CodSucursal=@CodSucursal
			                                              AND S.ACTIVO=1
			                                              AND UP.ACTIVO=1
		                                                ORDER BY S.CodInsumoPadre,S.ARTICULO
                                            end
                                            end
                                            IF (@ORDEN =5) --CANTIDAD
                                            begin
                                            --Sentencias SQL 
                                            if(@TODOS=1)
                                            begin
	                                            SELECT S.CodSap as 'CodSap'
		                                              , S.CodInsumo as 'CodInsumo'
		                                              , S.ARTICULO as 'NombreInsumo'
		                                              , UP.DescripcionUnidad as 'Unidad'
		                                              , SS.CANTIDAD as 'CantidadActual'
		                                              , SS.StockMaximo AS 'StockMaximo'
		                                              , SS.StockMinimo AS 'StockMinimo'
    
	                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
	                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
	                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
	  
	                                            WHERE SS.CodSucursal=@CodSucursal
	                                              AND S.ACTIVO=1
	                                              AND UP.ACTIVO=1
                                            ORDER BY SS.CANTIDAD
                                            end	
                                            if (@CodInsumoPadre <>'')
                                            begin
	                                            SELECT S.CodSap as 'CodSap'
		                                              , S.CodInsumo as 'CodInsumo'
		                                              , S.ARTICULO as 'NombreInsumo'
		                                              , UP.DescripcionUnidad as 'Unidad'
		                                              , SS.CANTIDAD as 'CantidadActual'
		                                              , SS.StockMaximo AS 'StockMaximo'
		                                              , SS.StockMinimo AS 'StockMinimo'
	          
	                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
	                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
	                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
	  
	                                            WHERE S.CodInsumoPadre=@CodInsumoPadre
	                                              And SS.CodSucursal=@CodSucursal
	                                              AND S.ACTIVO=1
	                                              AND UP.ACTIVO=1
                                                ORDER BY SS.CANTIDAD 
                                            end
                                            if (@CodPlantilla <>'')
                                            begin
	                                            SELECT S.CodSap as 'CodSap'
		                                              , S.CodInsumo as 'CodInsumo'
		                                              , S.ARTICULO as 'NombreInsumo'
		                                              , UP.DescripcionUnidad as 'Unidad'
		                                              , SS.CANTIDAD as 'CantidadActual'
		                                              , SS.StockMaximo AS 'StockMaximo'
		                                              , SS.StockMinimo AS 'StockMinimo'
     
	                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
	                                              LEFT JOIN SOLTENIX.PlantillaStock P ON SS.CodInsumo=P.CodInsumo
	                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
	                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
	  
	                                            WHERE P.CodPlantilla=@CodPlantilla
	                                              And SS.CodSucursal=@CodSucursal
	                                              AND S.ACTIVO=1
	                                              AND UP.ACTIVO=1
                                                ORDER BY SS.CANTIDAD
                                            end
                                            IF(@COD_INSUMO1<>'')
                                            begin
                                               IF(@COD_INSUMO1<=@COD_INSUMO2)
                                               BEGIN
	                                               SELECT S.CodSap as 'CodSap'
			                                              , S.CodInsumo as 'CodInsumo'
			                                              , S.ARTICULO as 'NombreInsumo'
			                                              , UP.DescripcionUnidad as 'Unidad'
			                                              , SS.CANTIDAD as 'CantidadActual'
			                                              , SS.StockMaximo AS 'StockMaximo'
			                                              , SS.StockMinimo AS 'StockMinimo'
     
		                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
		                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
		                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
		  
		                                            WHERE S.CodInsumo BETWEEN @COD_INSUMO1 and @COD_INSUMO2
		                                              And SS.CodSucursal=@CodSucursal
		                                              AND S.ACTIVO=1
		                                              AND UP.ACTIVO=1
		                                            ORDER BY SS.CANTIDAD 
	                                            END
	                                            ELSE
	                                            BEGIN 
			                                            SELECT S.CodSap as 'CodSap'
				                                              , S.CodInsumo as 'CodInsumo'
				                                              , S.ARTICULO as 'NombreInsumo'
				                                              , UP.DescripcionUnidad as 'Unidad'
				                                              , SS.CANTIDAD as 'CantidadActual'
				                                              , SS.StockMaximo AS 'StockMaximo'
				                                              , SS.StockMinimo AS 'StockMinimo'
      
			                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
			                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
			                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
			  
			                                            WHERE S.CodInsumo BETWEEN @COD_INSUMO2 and @COD_INSUMO1
			                                              And SS.CodSucursal=@CodSucursal
			                                              AND S.ACTIVO=1
			                                              AND UP.ACTIVO=1
		                                                ORDER BY SS.CANTIDAD
	                                            END
                                            end
                                            IF(@STOCK_SUPERADO=1)
                                            begin
		                                            SELECT S.CodSap as 'CodSap'
				                                              , S.CodInsumo as 'CodInsumo'
				                                              , S.ARTICULO as 'NombreInsumo'
				                                              , UP.DescripcionUnidad as 'Unidad'
				                                              , SS.CANTIDAD as 'CantidadActual'
				                                              , SS.StockMaximo AS 'StockMaximo'
				                                              , SS.StockMinimo AS 'StockMinimo'
	      
			                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
			                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
			                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
			  
			                                            WHERE  SS.CANTIDAD >SS.StockMaximo
			                                              And SS.CodSucursal=@CodSucursal
			                                              AND S.ACTIVO=1
			                                              AND UP.ACTIVO=1
			                                            ORDER BY SS.CANTIDAD
                                            end
                                            IF(@STOCK_CERO=1)
                                            begin
			                                            SELECT S.CodSap as 'CodSap'
				                                              , S.CodInsumo as 'CodInsumo'
				                                              , S.ARTICULO as 'NombreInsumo'
				                                              , UP.DescripcionUnidad as 'Unidad'
				                                              , SS.CANTIDAD as 'CantidadActual'
				                                              , SS.StockMaximo AS 'StockMaximo'
				                                              , SS.StockMinimo AS 'StockMinimo'
     
			                                              FROM [SOLTENIX].StockInsumoSaldoActual SS
			                                              LEFT JOIN [SOLTENIX].StockInsumo S ON SS.CodInsumo = S.CodInsumo
			                                              LEFT JOIN [SOLTENIX].Unidades UP ON UP.CodUnidad = S.CodUnidad
			  
			                                            WHERE SS.CANTIDAD =0
			                                              And SS.CodSucursal=@CodSucursal
			                                              AND S.ACTIVO=1
			                                              AND UP.ACTIVO=1
		                                                ORDER BY SS.CANTIDAD
                                            end
                                            end");


            //Parametros de Entrada
            var CodSucursalParametro = new SqlParameter("@CodSucursal", pCodSucursal);
            // Every parameter used in the batch must be supplied, even for filters that are off. A
            // null .NET value here leaves the parameter without a value, and the query then fails.
            var CodInsumoPadreParametro = new SqlParameter("@CodInsumoPadre", pCodInsuoPadre);
            // An empty string turns the template filter off, because '' <> '' is false. When ORDEN
            // is 1, the template SELECT also requires PlantillaStock.ACTIVO = 1. When ORDEN is 3
            // or 5, it tests only P.CodPlantilla, and that WHERE test drops balance rows with no
            // template row.
            var CodPlantillaParametro = new SqlParameter("@CodPlantilla", pCodPlantilla);

            // An empty first code turns the range filter off. When the first code is greater than
            // the second, the bounds are swapped, so 'B' and 'A' still run BETWEEN 'A' AND 'B'.
            // The comparison is on text, so '10' sorts before '9'.
            var CodInsumo1Parametro = new SqlParameter("@COD_INSUMO1",pCodInsmo1);
            // Only read when the first code is not empty. If it is empty while the first code is
            // set, then '' sorts lower, and the range becomes BETWEEN '' AND the first code.
            var CodInsumo2Parametro = new SqlParameter("@COD_INSUMO2", pCodInsumo2);

            // The bool values are sent as bit, so they match the '=1' tests in the batch.
            var StockSuperadoParametro = new SqlParameter("@STOCK_SUPERADO",pStockSuperado);
            // The exceeded filter needs CANTIDAD to be strictly greater than StockMaximo. A
            // balance equal to the maximum is not listed, and a null maximum excludes the row. The
            // zero filter needs exact equality, so a balance of 0.0001 or a negative one is not
            // listed.
            var CodSockCeroParametro = new SqlParameter("@STOCK_CERO", pStockCero);
            var TodosParametro = new SqlParameter("@TODOS",pTodos);

            // The sort keys differ by value. 1 sorts by CodInsumoPadre then CodSap, 3 by
            // CodInsumoPadre then ARTICULO, and 5 by SS.CANTIDAD alone in ascending order, so rows
            // with equal quantities have no set order.
            var OrdenParametro = new SqlParameter("@ORDEN",pOrden);

            // The parameters bind by name, so the order of these arguments does not matter. The
            // batch runs only when the result is enumerated.
            var resultado = contexto.Database.SqlQuery<StockInsumoSaldoActualReporteDto>(
                consulta,
                CodSucursalParametro,
                CodInsumoPadreParametro,
                CodPlantillaParametro,
                CodInsumo1Parametro,
                CodInsumo2Parametro,
                StockSuperadoParametro, CodSockCeroParametro,
                TodosParametro, OrdenParametro);

            // The rows map to StockInsumoSaldoActualReporteDto by the column aliases, so renaming
            // an alias breaks the mapping. Errors reach the caller.
            var aux = resultado.ToList();
            // The caller owns the context, which is neither saved nor disposed here.
            return aux;
        }

        #endregion

        #region [GET]: ObtenerInsumosNecesariosDeProducto  

        /// <summary>
        /// Consutas Retorna Lista de Insumos Necesarios de por producto dado.
        /// </summary>
        /// <param name="pCantidad">Int  Cantidad a Vender</param>
        /// <param name="pCodProducto">String  Código producto</param>
        /// <param name="contexto">EVNETECEntities Contexto Entity Manager</param>
        /// <returns>Lista de Insumos Necesarios</returns>        
        public List<InsumosNecesariosDeProductoDto> ObtieneInsumosNecesariosDeProducto(int pCantidad, string pCodProducto, EVNETECEntities contexto)
        {
            // The required quantity per supply is the recipe quantity * @CantidadPedido /
            // CantidadReferencia, cast to decimal(10,4). For example, 4 units with a recipe
            // quantity of 0.25 and a reference of 1 give 1.0000.
            var cantidadParametro = new SqlParameter("@CantidadPedido", pCantidad);
            // A product that has no StockProducto row gets a null CantidadReferencia, so that
            // line's Cantidad is null in SQL. A reference of zero raises a division error.
            // pCantidad is an int, so fractional order quantities cannot be passed.
            var codProductoParametro = new SqlParameter("@CodProducto", pCodProducto);
            // Because of the LEFT JOINs, a recipe line with no product, supply or unit row still
            // appears, with null in the missing columns. A product with no recipe gives an empty
            // list.
            var resultado =
                contexto.Database.SqlQuery<InsumosNecesariosDeProductoDto>(@"SELECT C.Articulo, A.CodInsumo,
                                                cast(A.CANTIDAD * @CantidadPedido/B.CantidadReferencia as decimal (10,4)) AS Cantidad, 
		                                        D.DescripcionUnidad
                                        FROM SOLTENIX.RecetasDetalle A LEFT JOIN SOLTENIX.StockProducto B ON A.CodProducto = B.CodProducto
                                        LEFT JOIN SOLTENIX.StockInsumo C ON C.CodInsumo = A.CodInsumo
                                        LEFT JOIN SOLTENIX.UNIDADES D ON D.CodUnidad = C.CodUnidad
                                        WHERE A.CodProducto = @CodProducto",
                    cantidadParametro, codProductoParametro);
            // ToList runs the query here, and database errors reach the caller. Recipe lines that
            // share a supply are not summed and come back as separate rows.
            var aux = resultado.ToList();
            return aux;
        }

        
        /// <summary>
        /// Runs the recalculation procedure for one supply on the caller's context and returns the
        /// first value the procedure selects.
        /// </summary>
        public bool RecalculoSaldosStockPorPlantilla(string pCodInsumo, EVNETECEntities contexto)
        {
            // The procedure receives the supply code through the single @Insumo parameter.
            var consulta = string.Format(@"  EXEC [SOLTENIX].[spRecalculoSaldosStock]  @Insumo  ");

            // A null pCodInsumo leaves the parameter without a value, and the EXEC then fails.
            var mCodInsumo = new SqlParameter("@Insumo", pCodInsumo);

            // The EXEC runs only when First enumerates the result. Only the first row of the first
            // result set is read.
            var resultado= contexto.Database.SqlQuery<bool>(consulta, mCodInsumo);

          
            // First throws if the procedure returns no row. The value must also map to bool, such
            // as a bit column, or the mapping fails.
            return resultado.First();
        }

        #endregion

    }
}
