/*
 * Reads event data through an Entity Framework context that each caller passes in, so the class
 * keeps no state and callers own the context's lifetime. Most methods send parameterized raw SQL
 * through Database.SqlQuery, which fills DTOs by matching column names to property names; the rest
 * use LINQ joins and projections. Together they cover pending events, the products an event
 * requests, the branches and e-mail addresses tied to its assignments, its schedule, and balances:
 * requested minus assigned per product, and assigned minus scheduled per branch. No method here
 * writes to the database.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Data.SqlClient;
using Soltenix.Comun.Utils;
using System.Data;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Every method runs its own query and returns at once, so methods can be called in any order.
    /// </summary>
    public class GestorEventos : IGestorEventos
    {
        /// <summary>
        /// Returns only events whose Generado flag is 0, with the highest event code first.
        /// </summary>
        public List<DatosEventosDto> ObtenerEventosPendientes(EVNETECEntities contexto)
        {
            // CONVERT to CHAR pads the code with trailing spaces and RTRIM removes them, so code
            // 12 with name "Feria" yields "12 - Feria" in the NombreEvento column.
            var sSql = String.Format(@" SELECT CodEvento, FechaRegistro, Generado, RTRIM(CONVERT(CHAR,CodEvento)) + ' - ' + NombreEvento as NombreEvento, 
	                                        Ubicacion, FechaEvento, HoraDesde, HoraHasta, InstalacionInicio, InstalacionFinal, Nit, RazonSocial, Notas
	                                        FROM SOLTENIX.Eventos
	                                        WHERE Generado = 0
	                                        ORDER BY CodEvento DESC");

            // Columns are mapped to DatosEventosDto by name, so renaming a column alias here
            // changes which property is filled.
            List<DatosEventosDto> listaEventos = contexto.Database.SqlQuery<DatosEventosDto>(sSql).ToList();

            return listaEventos;
        }

        /// <summary>
        /// Lists the products requested for one event with their quantities; the inner join and the
        /// Activo = 1 filter drop any requested product that is inactive or has no stock record.
        /// </summary>
        public List<ProductosPorEventoDto> ObtenerPorductosPorEvento(int pCodEvento, EVNETECEntities contexto)
        {
            var sSql = String.Format(@" SELECT b.CodEvento, a.CodProducto, a.Articulo, b.Cantidad
                                        FROM SOLTENIX.StockProducto A INNER JOIN SOLTENIX.ProductosEventos B
                                        ON A.CodProducto = B.CodProducto
                                        WHERE A.Activo = 1 AND B.CodEvento = @COD_EVENTO");
            // The event code travels as a SQL parameter, not as text in the statement.
            SqlParameter parametro = new SqlParameter("@COD_EVENTO", pCodEvento);

            List<ProductosPorEventoDto> listaProductos = contexto.Database.SqlQuery<ProductosPorEventoDto>(sSql, parametro).ToList();

            return listaProductos;
        }

        /// <summary>
        /// Predicts the next event number from the NumeroDocumento row whose Variable is "EVENTOS".
        /// It only reads: a stored Actual of 57 returns 58, and the stored counter stays at 57.
        /// </summary>
        public int ObtieneNumeroEvento(EVNETECEntities contexto)
        {
            // TrimEnd with an empty array removes trailing whitespace, so a padded "EVENTOS   "
            // still matches. First() throws when no such row exists.
            int correlativo = contexto.NumeroDocumento.Where(e => e.Variable.TrimEnd(new char[] { }).Equals("EVENTOS")).Select(e => e.Actual).First();

            return correlativo + 1;
        }

        /// <summary>
        /// Gives each branch that has at least one assignment for the event, with the parent code
        /// fixed to "0".
        /// </summary>
        public List<SucursalLista> ObtenerSucursalesPorEvento(int pCodEvento, EVNETECEntities contexto)
        {
            // One branch may hold many assignment rows for an event. Distinct over the projected
            // triple returns each branch once.
            var listado = contexto.AsignacionProductosInsumos
                            .Join(contexto.Sucursales, 
                                a => a.CodSucursal,
                                s => s.CodSucursal,
                                (a, s) => new { a, s })
                            .Where(h => h.a.CodEvento == pCodEvento)
                            .Select(x => new { 
                                CodSucursalPadre = "0",
                                CodSucursal = x.s.CodSucursal,
                                NombreSucursal = x.s.NombreSucursal
                            }).Distinct();

            // The anonymous projection is handed to UtilFunciones.TransformarIQueryableADto to
            // become SucursalLista items.
            List<SucursalLista> lista = UtilFunciones.TransformarIQueryableADto<SucursalLista>(listado).ToList();
            return lista;
        }

        /// <summary>
        /// Lists everything assigned to one branch for one event, combining supply rows and product
        /// rows into one shape.
        /// </summary>
        public List<ProductosInsumosporEventoySucursalDto> ObtieneProductosInsumosporEventoySucursal(int pCodEvento, string pCodsucursal, EVNETECEntities contexto)
        {
            // The first half keeps rows with a non-empty CodInsumo and takes Articulo from
            // StockInsumo. The second half keeps rows with a non-empty CodProducto and takes it
            // from StockProducto. UNION ALL keeps duplicates.
            var sSql = String.Format(@"SELECT A.CodEvento, A.CodSucursal, A.FechaRegistro, A.Cantidad, A.CodProducto, A.CodInsumo, B.Articulo
                                        FROM SOLTENIX.AsignacionProductosInsumos A INNER JOIN SOLTENIX.StockInsumo B
                                        ON A.CodInsumo = B.CodInsumo
                                        WHERE A.CodEvento = @CodEvento AND A.CodSucursal = @CodSucursal AND Isnull(A.CodInsumo,'') != ''

                                        UNION ALL

                                        SELECT A.CodEvento, A.CodSucursal, A.FechaRegistro, A.Cantidad, A.CodProducto, A.CodInsumo, B.Articulo
                                        FROM SOLTENIX.AsignacionProductosInsumos A INNER JOIN SOLTENIX.StockProducto B
                                        ON A.CodProducto = B.CodProducto
                                        WHERE A.CodEvento = @CodEvento AND A.CodSucursal = @CodSucursal AND isnull(A.CodProducto,'') != ''");
            // Both halves of the UNION reuse the same two parameters.
            SqlParameter parametro = new SqlParameter("@CodEvento", pCodEvento);
            SqlParameter parametro2 = new SqlParameter("@CodSucursal", pCodsucursal);

            List<ProductosInsumosporEventoySucursalDto> listado = contexto.Database.SqlQuery<ProductosInsumosporEventoySucursalDto>(sSql, parametro, parametro2).ToList();
            return listado;
        }

        /// <summary>
        /// Returns the branches assigned to the event that have at least one non-empty e-mail. The
        /// WHERE tests columns of B, so a branch with no DatosSucursal row is dropped despite the
        /// LEFT JOIN.
        /// </summary>
        public List<CorreosSucursalesParaEventoDto> CorreosSucursalesParaEventos(int pCodEvento, EVNETECEntities contexto)
        {
            // DISTINCT collapses a branch's many assignment rows into one row per branch and
            // address pair, sorted by branch code.
            var sSql = String.Format(@"SELECT DISTINCT A.CodSucursal, B.Correo1, B.Correo2
                                        FROM SOLTENIX.AsignacionProductosInsumos A 
                                        LEFT JOIN SOLTENIX.DatosSucursal B ON A.CodSucursal = B.CodSucursal 
                                        WHERE A.CodEvento = @CodEvento AND ((B.CORREO1 IS NOT NULL AND B.CORREO1 != '') 
                                        OR (B.CORREO2 IS NOT NULL AND B.CORREO2 != ''))
                                        ORDER BY A.CodSucursal");
            SqlParameter parametro = new SqlParameter("@CodEvento", pCodEvento);

            List<CorreosSucursalesParaEventoDto> listado = contexto.Database.SqlQuery<CorreosSucursalesParaEventoDto>(sSql, parametro).ToList();
            return listado;
        }

        /// <summary>
        /// Computes what is still unscheduled for one item at one branch: the assigned quantity
        /// minus the quantity already in CronogramaEventos.
        /// </summary>
        public int ObetenrTotalAsignacionCronograma(int pCodEvento, string pCodProducto, string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            // The caller selects the item kind by passing an empty string for the other code. An
            // empty @CodProducto sums by supply, and an empty @CodInsumo sums by product. If both
            // codes are non-empty, neither block runs and the result is 0. If both are empty, the
            // product block runs last and its sums stand.
            var sSql = String.Format(@"DECLARE @TOTAL INT
                                        DECLARE @TOTALAsignacionProductosInsumos INT
                                        DECLARE @TOTALCronogramaEventos INT

                                        IF(@CodProducto='')
                                        BEGIN
	                                        SET @TOTALAsignacionProductosInsumos = (SELECT SUM(Cantidad)
	                                        FROM SOLTENIX.AsignacionProductosInsumos
	                                        WHERE CodEvento = @CodEvento AND CodInsumo = @CodInsumo AND CodSucursal = @CodSucursal)

	                                        SET @TOTALCronogramaEventos = (SELECT SUM(Cantidad)
	                                        FROM SOLTENIX.CronogramaEventos
	                                        WHERE CodEvento = @CodEvento AND CodInsumo = @CodInsumo AND CodSucursal = @CodSucursal)
                                        END

                                        IF(@CodInsumo='')
                                        BEGIN
	                                        SET @TOTALAsignacionProductosInsumos = (SELECT SUM(Cantidad)
	                                        FROM SOLTENIX.AsignacionProductosInsumos
	                                        WHERE CodEvento = @CodEvento AND CodProducto = @CodProducto AND CodSucursal = @CodSucursal)

	                                        SET @TOTALCronogramaEventos = (SELECT SUM(Cantidad)
	                                        FROM SOLTENIX.CronogramaEventos
	                                        WHERE CodEvento = @CodEvento AND CodProducto = @CodProducto AND CodSucursal = @CodSucursal)
                                        END

                                        IF(@TOTALAsignacionProductosInsumos IS NULL)
                                        BEGIN
                                        SET @TOTALAsignacionProductosInsumos = 0
                                        END
	
                                        IF(@TOTALCronogramaEventos IS NULL)
                                        BEGIN
                                        SET @TOTALCronogramaEventos = 0
                                        END

                                        SET @TOTAL = @TOTALAsignacionProductosInsumos - @TOTALCronogramaEventos
	                                    SELECT @TOTAL
                                        ");
            // The blocks compare against '' rather than NULL, so the unused code must be sent as
            // an empty string.
            SqlParameter parametro = new SqlParameter("@CodEvento", pCodEvento);
            SqlParameter parametro2 = new SqlParameter("@CodProducto", pCodProducto);
            SqlParameter parametro3 = new SqlParameter("@CodInsumo", pCodInsumo);
            SqlParameter parametro4 = new SqlParameter("@CodSucursal", pCodSucursal);

            // The batch ends in a single unnamed SELECT, read here as one int. For example, 10
            // assigned and 4 scheduled gives 6.
            int total = contexto.Database.SqlQuery<int>(sSql, parametro, parametro2, parametro3, parametro4).First();

            return total;
        }

        /// <summary>
        /// Computes how much of a product the event still needs to spread across branches: the
        /// requested quantity in ProductosEventos minus the total assigned across every branch.
        /// </summary>
        public int ObetenrTotalEventosAsignacion(int pCodEvento, string pCodProducto, EVNETECEntities contexto)
        {
            // SUM over no rows yields NULL, so each total is reset to 0 before subtracting. For
            // example, 20 requested and 15 assigned returns 5. Nothing assigned returns the full
            // 20, and nothing requested with 3 assigned returns -3.
            var sSql = String.Format(@"DECLARE @TOTAL INT
                                        DECLARE @TOTALProductosEventos INT
                                        DECLARE @TOTALAsignacionProductosInsumos INT


                                        SET @TOTALProductosEventos = (SELECT SUM(CANTIDAD)
                                        FROM SOLTENIX.ProductosEventos
                                        WHERE CodEvento = @CodEvento AND CodProducto = @CodProducto)

                                        SET @TOTALAsignacionProductosInsumos = (SELECT SUM(CANTIDAD)
                                        FROM SOLTENIX.AsignacionProductosInsumos
                                        WHERE CodEvento = @CodEvento AND CodProducto = @CodProducto)

                                        IF(@TOTALProductosEventos IS NULL)
                                        BEGIN
                                        SET @TOTALProductosEventos=0
                                        END

                                        IF(@TOTALAsignacionProductosInsumos IS NULL)
                                        BEGIN
                                        SET @TOTALAsignacionProductosInsumos=0
                                        END

                                        SET @TOTAL = @TOTALProductosEventos - @TOTALAsignacionProductosInsumos
                                        SELECT @TOTAL");
            SqlParameter parametro = new SqlParameter("@CodEvento", pCodEvento);
            SqlParameter parametro2 = new SqlParameter("@CodProducto", pCodProducto);

            int total = contexto.Database.SqlQuery<int>(sSql, parametro, parametro2).First();

            return total;
        }

        /// <summary>
        /// Returns the event's header fields as a DataTable, including FechaPedido and Enviado,
        /// which the pending-events query does not return.
        /// </summary>
        public DataTable ObtenerResumenEvento(int pCodEvento, EVNETECEntities contexto)
        {
            var sqlListado = contexto.Eventos
                                .Where(e => e.CodEvento == pCodEvento).Select(e => new
                                {
                                    e.CodEvento,
                                    e.FechaRegistro,
                                    e.Generado,
                                    e.NombreEvento,
                                    e.Ubicacion,
                                    e.FechaEvento,
                                    e.HoraDesde,
                                    e.HoraHasta,
                                    e.InstalacionInicio,
                                    e.InstalacionFinal,
                                    e.Nit,
                                    e.RazonSocial,
                                    e.Notas,
                                    e.FechaPedido,
                                    e.Enviado
                                });


            // The query runs here. Only the materialized list is passed to
            // UtilFunciones.ConvertirListaDataTable, which builds the table from the anonymous
            // type.
            var lista = sqlListado.ToList();
            DataTable tabla = UtilFunciones.ConvertirListaDataTable(lista);

            return tabla;
        }

        /// <summary>
        /// Returns the event's requested products joined to stock data (article, price, unit, SAP
        /// code) as a DataTable. Unlike ObtenerPorductosPorEvento, it has no Activo filter, so
        /// inactive products that are still in stock records appear.
        /// </summary>
        public DataTable ObtenerResumenProductosEvento(int pCodEvento, EVNETECEntities contexto)
        {
            var sqlListado = contexto.ProductosEventos.Join(contexto.StockProducto,
                                e => e.CodProducto,
                                s => s.CodProducto,
                                (e, s) => new { e, s })
                                .Where(h => h.e.CodEvento == pCodEvento).Select(h => new 
                                {
                                    h.e.CodEvento,
                                    h.e.FechaRegistro,
                                    h.e.Cantidad,
                                    h.e.CodProducto,
                                    h.s.Articulo,
                                    h.s.Precio,
                                    h.s.CodUnidad,
                                    h.s.CodSap
                                });

            // ToList executes the join before the rows are converted into the DataTable.
            var lista = sqlListado.ToList();
            DataTable tabla = UtilFunciones.ConvertirListaDataTable(lista);

            return tabla;
        }

        /// <summary>
        /// Returns every assignment row of the event with its article and branch name, ordered by
        /// branch.
        /// </summary>
        public List<SucursalesResumeneEventoDto> ObtieneSucursalesResumenEvento(int pCodEvento, EVNETECEntities contexto)
        {
            // The LEFT JOINs keep assignment rows even when the catalog lookup fails. ISNULL takes
            // the product article first and falls back to the supply article, so a row lacking
            // both gets a NULL Articulo.
            var sSql = String.Format(@"SELECT A.*, isnull(B.Articulo,I.Articulo ) Articulo, C.NombreSucursal 
                                        FROM SOLTENIX.AsignacionProductosInsumos A 
                                        LEFT JOIN SOLTENIX.StockProducto B
                                        ON A.CodProducto = B.CodProducto 
                                        LEFT JOIN SOLTENIX.SUCURSALES C
                                        ON C.CodSucursal = A.CodSucursal
                                        LEFT JOIN SOLTENIX.StockInsumo I 
                                        ON A.CodInsumo = I.CodInsumo 
                                        WHERE CodEvento = @CodEvento
                                        ORDER BY A.CodSucursal
                                        ");
            // A.* passes every assignment column, so SucursalesResumeneEventoDto must have
            // properties matching the table's column names.
            SqlParameter parametro = new SqlParameter("@CodEvento", pCodEvento);

            List<SucursalesResumeneEventoDto> listado = contexto.Database.SqlQuery<SucursalesResumeneEventoDto>(sSql, parametro).ToList();

            return listado;
        }

        /// <summary>
        /// Returns the event's schedule rows with branch and article names, listing product rows
        /// first and then supply rows.
        /// </summary>
        public List<CronogramaEventosDto> ObtieneCronogramaCodEvento(int pCodEvento, EVNETECEntities contexto)
        {
            // Alias C points to StockProducto in the first half and StockInsumo in the second, so
            // Articulo comes from the table that matches the row's kind. Both halves must keep
            // identical column lists for UNION ALL.
            var sSql = String.Format(@"SELECT A.*,B.NombreSucursal,C.Articulo
                                        FROM SOLTENIX.CronogramaEventos A 
                                        LEFT JOIN SOLTENIX.Sucursales B ON A.CodSucursal = B.CodSucursal
                                        LEFT JOIN SOLTENIX.StockProducto C ON A.CodProducto = C.CodProducto
                                        WHERE CodEvento = @CodEvento AND isnull(A.CodProducto,'') <> '' 
                                        UNION ALL
                                        SELECT A.*,B.NombreSucursal,C.Articulo
                                        FROM SOLTENIX.CronogramaEventos A 
                                        LEFT JOIN SOLTENIX.Sucursales B ON A.CodSucursal = B.CodSucursal 
                                        LEFT JOIN SOLTENIX.StockInsumo C ON A.CodInsumo = C.CodInsumo
                                        WHERE CodEvento = @CodEvento AND isnull(A.CodInsumo,'') <> ''");
            // The single @CodEvento parameter serves both halves of the union.
            SqlParameter parametro = new SqlParameter("@CodEvento", pCodEvento);

            List<CronogramaEventosDto> listado = contexto.Database.SqlQuery<CronogramaEventosDto>(sSql, parametro).ToList();

            return listado;
        }

        /// <summary>
        /// Returns one row with the unscheduled balance for a branch, split into products and
        /// supplies.
        /// </summary>
        public List<CronogramaTotalGeneralDto> ObtieneCronogramaTotalGeneral(int pCodEvento, string pCodSucursal, EVNETECEntities contexto)
        {
            // Four sums are taken: assigned and scheduled for supplies, then the same for
            // products. Each one filters on a non-empty code of its kind.
            var sSql = String.Format(@"DECLARE @TOTALASIGNACION_PRODUCTOS INT
                                        DECLARE @TOTALASIGNACION_INSUMOS INT
                                        DECLARE @TOTALCronogramaEventos_PRODUCTOS INT
                                        DECLARE @TOTALCronogramaEventos_INSUMOS INT

                                        SET @TOTALASIGNACION_INSUMOS = (SELECT SUM(Cantidad)
                                        FROM SOLTENIX.AsignacionProductosInsumos
                                        WHERE CodEvento = @CodEvento AND CodInsumo IS NOT NULL AND isnull(CodInsumo,'') != ''
                                        AND CodSucursal = @CodSucursal)

                                        SET @TOTALCronogramaEventos_INSUMOS = (SELECT SUM(Cantidad)
                                        FROM SOLTENIX.CronogramaEventos
                                        WHERE CodEvento = @CodEvento AND CodInsumo IS NOT NULL AND isnull(CodInsumo,'') != '' 
                                        AND CodSucursal = @CodSucursal)

                                        SET @TOTALASIGNACION_PRODUCTOS = (SELECT SUM(Cantidad)
                                        FROM SOLTENIX.AsignacionProductosInsumos
                                        WHERE CodEvento = @CodEvento AND CodProducto IS NOT NULL AND isnull(CodProducto,'') != ''
                                        AND CodSucursal = @CodSucursal)

                                        SET @TOTALCronogramaEventos_PRODUCTOS = (SELECT SUM(Cantidad)
                                        FROM SOLTENIX.CronogramaEventos
                                        WHERE CodEvento = @CodEvento AND CodProducto IS NOT NULL AND isnull(CodProducto,'') != '' 
                                        AND CodSucursal = @CodSucursal)

                                        IF(@TOTALASIGNACION_PRODUCTOS IS NULL)
                                        BEGIN
	                                        SET @TOTALASIGNACION_PRODUCTOS = 0
                                        END
	
                                        IF(@TOTALASIGNACION_INSUMOS IS NULL)
                                        BEGIN
	                                        SET @TOTALASIGNACION_INSUMOS = 0
                                        END
	
                                        IF(@TOTALCronogramaEventos_PRODUCTOS IS NULL)
                                        BEGIN
	                                        SET @TOTALCronogramaEventos_PRODUCTOS = 0
                                        END
	
                                        IF(@TOTALCronogramaEventos_INSUMOS IS NULL)
                                        BEGIN
	                                        SET @TOTALCronogramaEventos_INSUMOS = 0
                                        END
	
                                        SELECT @TOTALASIGNACION_PRODUCTOS - @TOTALCronogramaEventos_PRODUCTOS AS TotalProductos, 
	                                        @TOTALASIGNACION_INSUMOS - @TOTALCronogramaEventos_INSUMOS AS TotalInsumos");
            SqlParameter parametro = new SqlParameter("@CodEvento", pCodEvento);
            SqlParameter parametro2 = new SqlParameter("@CodSucursal", pCodSucursal);

            // The batch always ends in one SELECT, so the list holds a single row, with zeros when
            // nothing matches.
            List<CronogramaTotalGeneralDto> listado = contexto.Database.SqlQuery<CronogramaTotalGeneralDto>(sSql, parametro, parametro2).ToList();
            return listado;
        }
    }
}
