/*
 * Builds invoicing data on SQL Server: it fetches an invoice by number, expands a product order
 * into ingredient quantities from its recipe, checks or lists those quantities against one
 * branch's current ingredient balance, and runs a stored procedure for online payment types.
 * Methods that take an EVNETECEntities work in the caller's context. The two ingredient methods
 * open their own context from the connection string read in the constructor. Those two share the
 * DESAGREGADO table as a work area, and each rebuilds it with TRUNCATE and INSERT inside its own
 * transaction before reading from it.
 */
using System.Collections.Generic;
using System.Linq;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Modelos;
using System.Data.SqlClient;
using Soltenix.Comun.Utils;
using Newtonsoft.Json;
using System;

namespace Soltenix.Gestor.Negocio
{
    public class GestorFacturacion : IGestorFacturacion
    {
        /// <summary>
        /// Read once per instance. Only the two ingredient methods use it, each to open a fresh
        /// context.
        /// </summary>
        private readonly string _CadenaConexion;

        public GestorFacturacion()
        {
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// The query runs on the caller's context, so the returned invoice is tracked there and any
        /// changes to it are saved through that context.
        /// </summary>
        public Factur ObtenerFacturaPorId(int idFactura, EVNETECEntities contexto)
        {
            // First throws if no invoice has this number.
            return contexto.Factur.First(x => x.Factura == idFactura);
        }

        /// <summary>
        /// With pFacturar true, only the scaled recipe quantities are selected. DESAGREGADO is not
        /// touched and no stock check is made, so rows come back even when the branch lacks stock.
        /// </summary>
        public List<DesagragadoProductoDto> DesagregadoProductosInsumos(int pCantidad, string pCodProducto, string pCodSucursal, bool pFacturar = false)
        {
            // Opens its own context from the stored connection string, so this work is outside any
            // transaction the caller holds.
            using (EVNETECEntities ctx = new EVNETECEntities(this._CadenaConexion))
            {
                // A transaction wraps the TRUNCATE and INSERT, so a failure rolls back the partly
                // rebuilt table. On any error the method returns null.
                using (var transaction = ctx.Database.BeginTransaction()) 
                {
                    try 
                    {
                        string sql = string.Empty;
                        // For a stock check, the breakdown is rebuilt in the shared DESAGREGADO
                        // table. TRUNCATE wipes it first, so it only holds the current product.
                        // Rows come back only when every ingredient has enough balance in the
                        // branch; otherwise the result is empty.
                        if(!pFacturar)
                            sql = string.Format(@"TRUNCATE TABLE SOLTENIX.DESAGREGADO
                                        INSERT INTO SOLTENIX.DESAGREGADO 
                                        SELECT @CodProducto as CodProducto, A.CodInsumo,
	                                        cast(A.CANTIDAD * @CANTIDAD_PEDIDO/B.CantidadReferencia as numeric (11,4)) AS CANTIDAD, 
	                                        D.DescripcionUnidad
                                        FROM SOLTENIX.RecetasDetalle A LEFT JOIN SOLTENIX.StockProducto B ON A.CodProducto = B.CodProducto
                                        LEFT JOIN SOLTENIX.StockInsumo C ON C.CodInsumo = A.CodInsumo
                                        LEFT JOIN SOLTENIX.UNIDADES D ON D.CodUnidad = C.CodUnidad
                                        WHERE A.CodProducto = @CodProducto

                                        DECLARE @NumInsumosRequeridos int
                                        SET @NumInsumosRequeridos =   (SELECT COUNT(*) FROM SOLTENIX.DESAGREGADO)

                                        DECLARE @NumInsumosenStock int
                                        SET @NumInsumosenStock=(SELECT COUNT(A.CodInsumo)
	                                        FROM SOLTENIX.DESAGREGADO A LEFT JOIN SOLTENIX.StockInsumoSaldoActual B ON A.CodInsumo = B.CodInsumo
	                                        WHERE B.CANTIDAD >= A.CANTIDAD AND B.CodSucursal = @CodSucursal)

                                        IF(@NumInsumosRequeridos = @NumInsumosenStock)
                                        BEGIN
	                                        SELECT A.CodProducto, A.CodInsumo, A.Cantidad, B.Cantidad as CantidadSaldo
	                                        FROM SOLTENIX.DESAGREGADO A LEFT JOIN SOLTENIX.StockInsumoSaldoActual B ON A.CodInsumo = B.CodInsumo
	                                        WHERE B.CANTIDAD >= A.CANTIDAD AND B.CodSucursal = @CodSucursal
                                        END");
                        else 
                            sql = string.Format(@"SELECT @CodProducto as CodProducto, A.CodInsumo,
	                                                cast(A.CANTIDAD * @CANTIDAD_PEDIDO/B.CantidadReferencia as numeric (11,4)) AS Cantidad
                                                FROM SOLTENIX.RecetasDetalle A LEFT JOIN SOLTENIX.StockProducto B ON A.CodProducto = B.CodProducto
                                                LEFT JOIN SOLTENIX.StockInsumo C ON C.CodInsumo = A.CodInsumo
                                                LEFT JOIN SOLTENIX.UNIDADES D ON D.CodUnidad = C.CodUnidad
                                                WHERE A.CodProducto = @CodProducto");


                        SqlParameter ProductoCodigo = new SqlParameter("@CodProducto", pCodProducto);
                        // Passed on both paths, though only the stock-check SQL refers to
                        // @CodSucursal.
                        SqlParameter CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
                        // Each ingredient's need is its recipe quantity times this order count,
                        // divided by the product's reference quantity. For example, 0.5 per
                        // reference batch of 2 units with an order of 3 gives 0.5 * 3 / 2 = 0.75.
                        // A product with no StockProducto row yields NULL needs, which fail the
                        // balance comparison, so the stock check then returns no rows. A zero
                        // reference quantity raises a divide error that the catch turns into null.
                        SqlParameter CantidadPedido = new SqlParameter("@CANTIDAD_PEDIDO", pCantidad);

                        // ToList runs the query now, while the transaction is open. SqlQuery is
                        // deferred, so without ToList the query would run only after the context
                        // below is disposed.
                        var productoInsumoResult = ctx.Database.SqlQuery<DesagragadoProductoDto>(sql, ProductoCodigo, CodSucursal, CantidadPedido).ToList();
                        ctx.SaveChanges();
                        // Commit keeps the rebuilt DESAGREGADO rows of the stock-check path after
                        // the method returns.
                        transaction.Commit();

                        return productoInsumoResult;
                    }
                    catch (Exception e)
                    {
                        var error = e.Message;
                        // Rolling back restores the DESAGREGADO rows that the TRUNCATE removed.
                        transaction.Rollback();
                        // The default of a list type is null, so callers must check for null as
                        // well as for an empty list.
                        return default(List<DesagragadoProductoDto>);
                    } 
                }
            }
            
        }

        /// <summary>
        /// LISTADO DE INSUMOS DE UN PRODUCTO QUE NO CUENTAN CON CANTIDAD SUFICIENTE PARA PODER PRODUCIRLO
        /// </summary>
        public List<InsumosFaltantesDeProductoDto> ObtenerInsumosFaltantesDeProducto(int pCantidad, string pCodProducto, string pCodSucursal)
        {
            // Like the stock check, it uses a context of its own, so it neither sees nor joins a
            // transaction held by the caller.
            using (EVNETECEntities ctx = new EVNETECEntities(this._CadenaConexion))
            {
                // No Commit is called, so disposing the transaction rolls back the TRUNCATE and
                // INSERT. The table keeps its earlier contents.
                using (var transaction = ctx.Database.BeginTransaction())
                {
                    // Any failure, including a divide by a zero reference quantity, yields null
                    // instead of an exception.
                    try
                    {
                        // Rebuilds DESAGREGADO the same way as the stock check, but casts to
                        // numeric(10,4) instead of (11,4). Then it lists the ingredients whose
                        // need exceeds the branch balance.
                        string sql = string.Format(@"TRUNCATE TABLE SOLTENIX.DESAGREGADO

                                                        INSERT INTO SOLTENIX.DESAGREGADO 
                                                        SELECT @CodProducto as CodProducto, A.CodInsumo,
	                                                        cast(A.CANTIDAD * @CANTIDAD_PEDIDO/B.CantidadReferencia as numeric (10,4)) AS Cantidad, 
	                                                        D.DescripcionUnidad
                                                        FROM SOLTENIX.RecetasDetalle A LEFT JOIN SOLTENIX.StockProducto B ON A.CodProducto = B.CodProducto
                                                        LEFT JOIN SOLTENIX.StockInsumo C ON C.CodInsumo = A.CodInsumo
                                                        LEFT JOIN SOLTENIX.UNIDADES D ON D.CodUnidad = C.CodUnidad
                                                        WHERE A.CodProducto = @CodProducto		

                                                        SELECT C.Articulo, A.CodInsumo, A.Cantidad
                                                        FROM SOLTENIX.DESAGREGADO A LEFT JOIN SOLTENIX.StockInsumoSaldoActual B ON A.CodInsumo = B.CodInsumo AND B.CodSucursal = @CodSucursal
                                                        LEFT JOIN SOLTENIX.StockInsumo C ON C.CodInsumo = A.CodInsumo
                                                        LEFT JOIN SOLTENIX.UNIDADES D ON D.CodUnidad = C.CodUnidad
                                                        WHERE A.CANTIDAD > ISNULL(B.CANTIDAD, 0)");


                        SqlParameter ProductoCodigo = new SqlParameter("@CodProducto", pCodProducto);
                        SqlParameter CodSucursal = new SqlParameter("@CodSucursal", pCodSucursal);
                        // The branch filter sits in the ON clause, and ISNULL turns a missing
                        // balance into 0, so an ingredient with no balance row in this branch is
                        // listed as missing. For example, a need of 0.75 is listed against a
                        // balance of 0.5 or against no row, but not against a balance of 1.
                        SqlParameter CantidadPedido = new SqlParameter("@CANTIDAD_PEDIDO", pCantidad);

                        // ToList reads the rows inside the transaction, which sees its own
                        // uncommitted DESAGREGADO rows.
                        var productoInsumoResult = ctx.Database.SqlQuery<InsumosFaltantesDeProductoDto>(sql, ProductoCodigo, CodSucursal, CantidadPedido).ToList();

                        return productoInsumoResult;
                    }
                    catch (Exception e)
                    {
                        var error = e.Message;
                        return default(List<InsumosFaltantesDeProductoDto>);
                    }
                }
            }
        }

        /// <summary>
        /// The three values go to the procedure in this order. pOpciones picks what the procedure
        /// returns.
        /// </summary>
        public List<TipoPagosOnlineDto> ObtenerDatosTiPoPagoOnline(string pCodDelivery, int pDelivery,int pOpciones, EVNETECEntities contexto)
        {
            // Runs on the caller's context with no try/catch, so procedure errors reach the caller
            // instead of becoming null.
            string sql = @"EXEC  [SOLTENIX].[spTipoPagosOnlineConsultas]  @vchCodDelivery, @intDelivery, @intOpciones";

            SqlParameter sqlCodDel = new SqlParameter("@vchCodDelivery", pCodDelivery);
            SqlParameter sqlDelivery = new SqlParameter("@intDelivery", pDelivery);
            SqlParameter sqlOpciones = new SqlParameter("@intOpciones", pOpciones);

            // ToList executes the procedure here, so its result set is fully read before the
            // method returns.
            var resultado = contexto.Database.SqlQuery<TipoPagosOnlineDto>(sql, sqlCodDel, sqlDelivery, sqlOpciones).ToList();

            return resultado;
        }

    }
}
