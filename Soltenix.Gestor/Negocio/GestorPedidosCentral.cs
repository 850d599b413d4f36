/*
 * Reads central-order data for branches and suppliers through an Entity Framework context passed
 * in on every call, mixing raw SQL sent with Database.SqlQuery and LINQ queries over the context's
 * sets. Results come back either as typed DTO lists or as DataTables built by
 * UtilFunciones.ConvertirListaDataTable from anonymous projections. The class holds no state; each
 * method depends only on its arguments and the given context. Several methods catch every
 * exception and return null, so callers must test for null, which is distinct from an empty
 * result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Data.SqlClient;
using Soltenix.Poco.Modelos;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Negocio
{
    public class GestorPedidosCentral : IGestorPedidosCentral
    {
        /// <summary>
        /// Returns one row per detail line of the order identified by branch and order number. The
        /// inner join on PedidosCentralDetalle means an order without detail lines gives an empty
        /// list. The left joins keep lines whose supply, balance or unit rows are missing, leaving
        /// those columns null. Numeric columns are cast to trimmed varchar, so the query returns
        /// them as text.
        /// </summary>
        public List<ObtieneDetalleDePedidoDto> ObtieneDetalleDePedido(string pCodSucursal, int pNumPeiddo,
            EVNETECEntities contexto)
        {
            const string comando = @"SELECT ltrim(rtrim(B.CodSap)) as 'Codigo',
	                            ltrim(rtrim(B.Articulo)) as 'Articulo',
	                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                            ltrim(rtrim(F.DescripcionUnidad)) as 'Unidad2',
	                            ltrim(rtrim(CAST(B.Equivalencia AS VARCHAR(12)))) AS Equivalencia, 
	                            ltrim(rtrim(CAST(pd.SaldoActual AS varchar(12)))) as 'SaldoActual',
	                            ltrim(rtrim(CAST(D.StockMinimo AS varchar(12)))) as 'StockMinimo',
	                            ltrim(rtrim(CAST(D.StockMaximo AS varchar(12)))) as 'StockMaximo',	
	                            ltrim(rtrim(CAST(pd.Cantidad AS VARCHAR(12)))) as 'CantidadPedido',
	                            A.Entregado, A.Confirmado, ltrim(rtrim(CAST(PD.Parcial AS VARCHAR(12)))) as 'Parcial',
	                            ltrim(rtrim(CAST(PD.CantidadRecibida AS VARCHAR(12)))) as CantidadRecibida, A.Referencia,
	                            A.CodProveedor, ltrim(rtrim(PD.CodInsumo)) as 'CodigoInsumo'

	                        FROM SOLTENIX.PedidosCentral A 
	                        INNER JOIN SOLTENIX.PedidosCentralDetalle PD ON A.CodSucursal = PD.CodSucursal AND A.NumPedido = PD.NumPedido
	                        LEFT JOIN SOLTENIX.StockInsumo B ON PD.CodInsumo = B.CodInsumo 
	                        LEFT JOIN SOLTENIX.StockInsumoSaldoActual D ON PD.CodInsumo = D.CodInsumo AND PD.CodSucursal = D.CodSucursal 
	                        LEFT JOIN SOLTENIX.Unidades E ON B.CodUnidad = E.CodUnidad
	                        LEFT JOIN SOLTENIX.Unidades F ON B.CodUnidad2 = F.CodUnidad
	                        WHERE A.NumPedido = @NUM_PEDIDO AND A.CodSucursal = @CHRSUCURSAL";
            try
            {
                // The names must match @CHRSUCURSAL and @NUM_PEDIDO in the command text.
                var prm1 = new SqlParameter("CHRSUCURSAL", pCodSucursal);
                var prm2 = new SqlParameter("NUM_PEDIDO", pNumPeiddo);

                // ToList runs the query here, inside the try, so any SQL or mapping error is
                // caught below.
                var datos = contexto.Database.SqlQuery<ObtieneDetalleDePedidoDto>(comando, prm1, prm2).ToList();

                return datos;
            }
            catch (Exception ex)
            {
                var mensaje = ex.Message;
                // Any failure yields null, while a valid order with no lines yields an empty list.
                return null;
            }
        }

        /// <summary>
        /// Lists the order numbers a branch placed on the calendar day of pFecha. Comparing Year,
        /// Month and Day separately ignores the time part, so an order stamped at any hour of that
        /// day matches.
        /// </summary>
        public DataTable ObtenerNorsDePedidoPorfecha(DateTime pFecha, string pCodSucursal,
            EVNETECEntities contexto)
        {
            var res = from p in contexto.PedidosCentral
                      where p.CodSucursal == pCodSucursal
                      && p.Fecha.Year == pFecha.Year && p.Fecha.Month == pFecha.Month && p.Fecha.Day == pFecha.Day
                      select new
                      {
                          p.NumPedido
                      };

            var datos = res.ToList();

            var tabla = UtilFunciones.ConvertirListaDataTable(datos);

            return tabla;

        }

        /// <summary>
        /// Same day filter as ObtenerNorsDePedidoPorfecha, narrowed further to orders whose
        /// CodProveedor equals pCodProveedor.
        /// </summary>
        public DataTable ObtenerNorsDePedidoPorfechaProveedor(DateTime pFecha, string pCodSucursal, string pCodProveedor,
            EVNETECEntities contexto)
        {
            var res = from p in contexto.PedidosCentral
                      where p.CodSucursal == pCodSucursal
                      && p.Fecha.Year == pFecha.Year && p.Fecha.Month == pFecha.Month && p.Fecha.Day == pFecha.Day
                      && p.CodProveedor == pCodProveedor
                      select new
                      {
                          p.NumPedido
                      };

            var datos = res.ToList();

            var tabla = UtilFunciones.ConvertirListaDataTable(datos);

            return tabla;
        }

        /// <summary>
        /// Selects temporary orders whose supplier has a non-empty CodSap. The inner join drops any
        /// temporary order whose CodProveedor has no row in Proveedores.
        /// </summary>
        public List<PedidoCentralTempDto> ObtienePedidosTempProveedorSinSap(EVNETECEntities contexto)
        {
            var res = from p in contexto.PedidosCentralTemp
                      join pp in contexto.Proveedores
                      on p.CodProveedor equals pp.CodProveedor
                      where pp.CodSap != string.Empty
                      select p;

            var datos = res.TransformarIQueryableADto<PedidoCentralTempDto>().ToList();

            return datos;
        }

        /// <summary>
        /// Returns the supplier's Observaciones value in a column projected as correo, or null if
        /// the query throws. There is no catch-free path for errors here; they all end in null.
        /// </summary>
        public DataTable ObtieneCorreoSiEsProveedorExterno(string pCodProveedor, EVNETECEntities contexto)
        {
            try
            {
                var res = from p in
                    contexto.Proveedores
                          where p.CodProveedor == pCodProveedor
                          select new
                          {
                              correo = p.Observaciones
                          };

                var datos = res.ToList();

                var tabla = UtilFunciones.ConvertirListaDataTable(datos);

                return tabla;
            }
            catch (Exception ex)
            {
                string mensaje = ex.Message;

                return null;
            }

        }

        /// <summary>
        /// Empties both temporary order tables, detail first, so no detail row is left behind
        /// referring to a header that has already been deleted. The command goes through SqlQuery
        /// and ToList, its result is discarded, and true is returned whenever no exception escapes;
        /// there is no catch, so failures reach the caller.
        /// </summary>
        public bool LimpiaTBLPedidoTMP(EVNETECEntities contexto)
        {
            const string comando = @" DELETE FROM SOLTENIX.PedidosCentralDetalleTemp
                              DELETE FROM SOLTENIX.PedidosCentralTemp";

            var datos = contexto.Database.SqlQuery<PedidoCentralTempDto>(comando).ToList();

            return true;
        }

        /// <summary>
        /// Builds a suggested order for one supplier at one branch from today's event requests that
        /// are not yet sent. The batch first copies the supplier's unsent PedidoEventos rows for
        /// events whose FechaPedido is today into #PEDIDOS_TEMP with Adicional set to zero, then
        /// fills Adicional from the same rows matched on event and supply. It then adds supplies
        /// assigned to those events in AsignacionProductosInsumos that are not already present,
        /// with CantidadEvento zero. Finally it lists the branch's stock balances for the
        /// supplier's active supplies, joined to the per-supply totals.
        /// </summary>
        public List<ObtieneDatosPedidosEventosPorProveedorDto> ObtieneDatosPedidosEventosPorProveedor(
            string pCodProveedor, string pCodSucursal,
            EVNETECEntities contexto)
        {
            // Dates are compared through CONVERT style 112, which yields yyyymmdd, so only the day
            // counts, and "today" is the database server's clock via GETDATE. The NOT IN check
            // keys rows on CodInsumo concatenated with CodEvento. In the final SELECT, supplies
            // with no event demand still appear because the totals are left joined, and ISNULL
            // turns their CantidadEvento and Adicional into zero and CodEvento into 0.
            // CantidadPedido is always returned as zero. Familia is the article name of the parent
            // supply. The inner join on Unidades E drops supplies whose CodUnidad has no unit row.
            // The output is ordered by CodInsumoPadre, then CodSap.
            const string comando = @"
                            SELECT A.CodEvento, A.CodSucursal, A.CodInsumo, cast(A.Cantidad as decimal(12,4)) AS CantidadEvento, 
		                        cast('0.00' as decimal(12,4)) Adicional, A.CodProveedor 
	                        INTO #PEDIDOS_TEMP
	                        FROM SOLTENIX.PedidoEventos A 
	                        INNER JOIN SOLTENIX.Eventos E ON A.CodEvento = E.CodEvento  
	                        WHERE A.CodProveedor = @vchCODIGO AND (A.ENVIADO = 0 OR A.ENVIADO IS NULL) AND 
	                        CONVERT(char(8),CAST(E.FechaPedido AS DATETIME),112) = CONVERT(char(8),GETDATE(),112)
	                        ORDER BY 1,2

	                        UPDATE #PEDIDOS_TEMP SET ADICIONAL = INSUMOS.ADICIONAL
	                        FROM (SELECT A.CodEvento, A.Adicional, A.CodInsumo
		                            FROM SOLTENIX.PedidoEventos A
		                            INNER JOIN SOLTENIX.Eventos B ON  A.CodEvento = B.CodEvento
		                            WHERE CONVERT(char(8),CAST(B.FechaPedido AS DATETIME),112) = CONVERT(char(8),GETDATE(),112)
			                        AND (A.ENVIADO = 0 OR A.ENVIADO IS NULL) AND A.CodProveedor = @vchCODIGO) INSUMOS
	                        WHERE #PEDIDOS_TEMP.CodEvento = INSUMOS.CodEvento 
	                        AND #PEDIDOS_TEMP.CodInsumo = INSUMOS.CodInsumo

	                        INSERT INTO #PEDIDOS_TEMP
	                        SELECT A.CodEvento,A.CodSucursal, A.CodInsumo, cast('0.00' as decimal(12,4)) CantidadEvento, P.Adicional, P.CodProveedor  
	                        FROM SOLTENIX.AsignacionProductosInsumos A
	                        INNER JOIN SOLTENIX.Eventos B ON A.CodEvento = B.CodEvento
	                        INNER JOIN SOLTENIX.PedidoEventos P ON A.CodInsumo = P.CodInsumo 
	                        AND A.CodEvento = P.CodEvento AND P.CodProveedor = @vchCODIGO
	                        WHERE A.CodInsumo <> '' AND A.CodInsumo IS NOT NULL AND P.CodProveedor = @vchCODIGO
	                        AND CONVERT(char(8),CAST(B.FechaPedido AS DATETIME),112) = CONVERT(char(8),GETDATE(),112)
	                        AND (B.ENVIADO = 0 OR B.ENVIADO IS NULL)
	                        AND A.CodInsumo + CAST(A.CodEvento AS varchar) NOT IN (SELECT CodInsumo + CAST(CodEvento AS varchar) FROM #PEDIDOS_TEMP P)
	
	                        SELECT C.CodProveedor, ISNULL(MAX(T.CodEvento),0) AS CodEvento,
			                        MIN(A.CodInsumo) AS CodInsumo, C.Articulo, B.DescripcionUnidad Empaque,
			                        E.DescripcionUnidad Manipuleo, C.Equivalencia, SUM(A.CANTIDAD) AS Saldo, 
			                        ISNULL(SUM(T.CantidadEvento),cast('0.00' as decimal(12,4))) CantidadEvento, 
                                    ISNULL(SUM(T.ADICIONAL),cast('0.00' as decimal(12,4))) Adicional,
			                        CAST('0.00' AS DECIMAL(12,4)) AS CantidadPedido, 
			                        A.StockMinimo, A.StockMaximo,	ltrim(rtrim(c.CodSap)) AS CodSap,
			                        C.CodInsumoPadre, C.Activo,
			                        ltrim(rtrim((SELECT DISTINCT MIN(ARTICULO) 
					                            FROM SOLTENIX.StockInsumo SI 
					                            WHERE SI.CodInsumo = C.CodInsumoPadre
					                            GROUP BY SI.CodInsumo))) AS Familia
	                        FROM (SELECT * FROM SOLTENIX.StockInsumoSaldoActual WHERE CodSucursal = @SUC) A
	                        LEFT JOIN SOLTENIX.StockInsumo C ON  a.CodInsumo = c.CodInsumo 
	                        LEFT JOIN SOLTENIX.Unidades b ON C.CodUnidad2 = b.CodUnidad 
	                        INNER JOIN SOLTENIX.Unidades E ON C.CodUnidad = E.CodUnidad
	                        LEFT JOIN (SELECT CodInsumo, CodProveedor, MAX(CodEvento) AS CodEvento, SUM(CantidadEvento) AS CantidadEvento, SUM(Adicional) AS Adicional
		                            FROM #PEDIDOS_TEMP GROUP BY CodInsumo, CodProveedor) T ON A.CodInsumo = T.CodInsumo AND C.CodProveedor = T.CodProveedor 
	                        WHERE c.CodProveedor = @vchCODIGO AND c.Activo = 1
	                        GROUP BY C.CodProveedor, C.CodInsumo, C.Articulo, B.DescripcionUnidad , E.DescripcionUnidad, 
		                        C.EQUIVALENCIA, A.StockMinimo,
		                        A.StockMaximo, C.CodSap,C.CodInsumoPadre, C.ACTIVO
	                        ORDER BY CodInsumoPadre,CodSap";

            try
            {
                // vchCODIGO filters every statement in the batch, while SUC is used only in the
                // final SELECT to restrict StockInsumoSaldoActual to the branch.
                var prm1 = new SqlParameter("vchCODIGO", pCodProveedor);
                var prm2 = new SqlParameter("SUC", pCodSucursal);

                // #PEDIDOS_TEMP exists only for the session running this batch. For that reason,
                // all the statements are sent together as one command rather than as separate
                // calls.
                var datos = contexto.Database.SqlQuery<ObtieneDatosPedidosEventosPorProveedorDto>(comando, prm1, prm2)
                    .ToList();

                return datos;
            }
            catch (Exception ex)
            {
                var mensaje = ex.Message;
                return null;
            }
        }

        public DataTable ObtieneProveedoresEventos(string pCodProveedor, EVNETECEntities contexto)
        {
            // One row per supplier and event with event requests not yet sent (PedidoEventos.Enviado
            // = 0); an empty supplier code lists every supplier. Unlike
            // ObtieneDatosPedidosEventosPorProveedor it does not restrict FechaPedido to today, so
            // FechaPedido is returned for the caller to check.
            var res = from pe in contexto.PedidoEventos
                      join p in contexto.Proveedores on pe.CodProveedor equals p.CodProveedor
                      where pe.Enviado == false && (pCodProveedor == string.Empty || pe.CodProveedor == pCodProveedor)
                      select new
                      {
                          p.CodProveedor, p.NombreProveedor, pe.CodEvento, pe.Eventos.NombreEvento, pe.Eventos.FechaPedido
                      };

            // Each supply requested for an event produces its own join row; Distinct collapses
            // them to one row per supplier and event.
            var datos = res.Distinct().ToList();

            var tabla = UtilFunciones.ConvertirListaDataTable(datos);

            return tabla;
        }

        /// <summary>
        /// Lists the branches that have a central order from the given supplier on pFecha's
        /// calendar day. Distinct gives one row per branch even when a branch has several such
        /// orders.
        /// </summary>
        public DataTable ObtieneSucursalesPorProveedor(string pCodProveedor, DateTime pFecha,
            EVNETECEntities contexto)
        {
            var res = from s in contexto.Sucursales
                      join pe in contexto.PedidosCentral
                      on s.CodSucursal equals pe.CodSucursal
                      where pe.CodProveedor == pCodProveedor &&
                      pe.Fecha.Year == pFecha.Year &&
                      pe.Fecha.Month == pFecha.Month &&
                      pe.Fecha.Day == pFecha.Day
                      select new
                      {
                          s.CodSucursal, s.NombreSucursal, s.Activo, s.Servidor
                      };

            var datos = res.Distinct().ToList();

            var tabla = UtilFunciones.ConvertirListaDataTable(datos);

            return tabla;
        }

        /// <summary>
        /// Returns true when the branch has at least one partial delivery dated on its current
        /// business day for an order that is not yet confirmed. Partial deliveries are matched to
        /// orders by NumPedido alone, and the branch filter is applied on the order side.
        /// </summary>
        public bool VerificaPedidosPacialesIsnConfirmar(string pCodSucursal,EVNETECEntities contexto)
        {
            // The database server's current time is the fallback business day when no cashier
            // activity is found.
            var fechaHora = contexto.Database.SqlQuery<DateTime>("Select getdate()").First();

            // The branch's business day is the latest FechaHora among its cashier rows that have a
            // non-empty Terminal, so a branch still working on the previous day keeps that day.
            var diaSucursal = (from c in contexto.Cajeros
                               where c.Terminal != string.Empty && c.CodSucursal == pCodSucursal
                               group c by c.CodSucursal
                into g
                               select new
                               {
                                   CodSucursal = g.Key,
                                   FechaHora = g.Max(c => c.FechaHora)
                               })
                .FirstOrDefault();

            // diaSucursal is null only when no cashier row qualifies, in which case the server
            // time stays in use.
            if (diaSucursal != null)
                fechaHora = diaSucursal.FechaHora;

            var res = from e in contexto.EntregasParciales
                      join p in contexto.PedidosCentral
                      on e.NumPedido equals p.NumPedido
                      where p.CodSucursal == pCodSucursal && p.Confirmado == false
                      && e.Fecha.Year == fechaHora.Year && e.Fecha.Month == fechaHora.Month && e.Fecha.Day == fechaHora.Day
                      select new
                      {
                          e.NumPedido,p.CodSucursal
                      };

            // Only existence matters: the first matching row is enough, and none means false.
            var entregas = res.FirstOrDefault();

            if (entregas != null)
            {
                return true;
            }
            return false;
        }

    }
}
