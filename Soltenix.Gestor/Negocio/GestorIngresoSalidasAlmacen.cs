/*
 * Reads warehouse data with raw SQL run through the caller's Entity Framework context: current
 * stock for one supplier's items, receipt and issue reports over date ranges, the lines of one
 * issue slip, and a list of issue slips to pick from. Each method builds its SQL text, binds new
 * SqlParameter objects by name, runs one SqlQuery into a DTO type and materializes the rows with
 * ToList. The class has no fields, and the caller supplies and owns the context on every call, so
 * the methods can be called in any order. Only the stock listing reads a setting first, from the
 * Config table.
 */
namespace Soltenix.Gestor.Negocio
{
    using Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;
    using Poco.Modelos;
    using Poco.Entity_Manager;
    using System.Data.SqlClient;
    using System.Linq.Expressions;

    /// <summary>La clase GestorIngresoSalidasAlmacen.</summary>
    public class GestorIngresoSalidasAlmacen : IGestorIngresoSalidasAlmacen
    {
        /// <summary>
        /// Lists quantity, minimum and maximum stock in the configured branch for the given
        /// supplier's active items, ordered by parent code and then SAP code. Rows start from
        /// StockInsumoSaldoActual, so an item with no balance row for that branch does not appear.
        /// The WHERE clause tests c.Codproveedor and c.Activo, so rows with no StockInsumo match
        /// drop out as well, and the LEFT JOIN to c acts like an inner join.
        /// </summary>
        public List<DatosIngresosMercaderiaDto> ObtenerDatosIngresosMercaderia( string pCodProveedor, EVNETECEntities contexto )
        {
            // The lambda below captures this variable, so Entity Framework sends it to SQL as a
            // parameter instead of writing it into the query text.
            string parametro = "WC_SUC";

            // The branch code comes from the Config row named WC_SUC, not from the caller. If that
            // row is missing, sucursal is null and reading sucursal.Valor below throws before any
            // query runs.
            var sucursal = contexto.Config.Where( c => c.Variable == parametro )
                .Select( c => new { Valor = c.Valor }).FirstOrDefault();

            // Familia comes from the StockInsumo row whose code is exactly the first three
            // characters of the item code. For example, item code "123045" takes the Articulo of
            // the row with code "123". If no such three-character row exists, Familia is NULL. If
            // more than one distinct Articulo matches, the scalar subquery fails at run time.
            string queryDos = string.Format( @"SELECT DISTINCT ltrim(rtrim((SELECT DISTINCT Articulo 
					                        FROM SOLTENIX.StockInsumo SI 
					                        WHERE SI.CodInsumo = SUBSTRING(c.CodInsumo,1,3) AND LEN(SI.CodInsumo) = 3))) AS Familia,
			                            ltrim(rtrim(c.CodInsumo)) as CodInsumo,
			                            ltrim(rtrim(c.Articulo)) as Articulo,
			                            ltrim(rtrim(b.DescripcionUnidad)) as DescripcionUnidad,
			                            a.Cantidad as Cantidad,
			                            a.StockMinimo, a.StockMaximo,				
			                            ltrim(rtrim(c.CodSap)) AS CodSap,
			                            C.CodInsumoPadre, 
			                            c.activo
	                            FROM SOLTENIX.StockInsumoSaldoActual a
	                            LEFT JOIN SOLTENIX.StockInsumo c ON  a.CodInsumo = c.CodInsumo 
	                            LEFT JOIN SOLTENIX.Unidades b ON c.CodUnidad = b.CodUnidad 
	                            WHERE c.Codproveedor = @vchCODIGO 
	                              AND c.Activo = 1 AND A.CodSucursal = @SUC
	                            ORDER BY CodInsumoPadre, CodSap" );

            // SqlClient accepts parameter names without the leading @. These names must match the
            // @-names used in the SQL text.
            SqlParameter pVendor = new SqlParameter( "vchCODIGO", pCodProveedor );
            // The parameter's SQL type is inferred from the runtime type of Valor, and the value
            // is compared with A.CodSucursal.
            SqlParameter pSuc = new SqlParameter( "SUC", sucursal.Valor );
            
            // SqlQuery receives its parameters as an object array. Each call builds new
            // SqlParameter objects because one SqlParameter cannot belong to two command parameter
            // collections at once.
            object[] parameter = new object[] { pVendor, pSuc };
            // SqlQuery maps result columns to DTO properties by column name. Any alias change in
            // the SQL must be matched in DatosIngresosMercaderiaDto. ToList runs the query at
            // once, so the list is not tied to the context afterwards.
            List<DatosIngresosMercaderiaDto> Datos = contexto.Database.SqlQuery<DatosIngresosMercaderiaDto>( queryDos, parameter ).ToList();

            // ToList gives an empty list, not null, when nothing matches.
            return Datos;
        }

        public List<ReporteIngresoSucursalDatosDto> ReporteIngresoSucursalDatos( string pCodSucursal, DateTime pFecha1, DateTime pFecha2, string pCodMotivo, EVNETECEntities contexto )
        {
            // Dates are compared as convert style 112 text (yyyymmdd), which drops the time of
            // day. A receipt at 23:59 on the end date is still inside the range, and both ends are
            // inclusive. Detail and header rows are matched on the same calendar day as well as
            // number, branch and Ingreso flag.
            String query = String.Format( @"SELECT I.CodInsumo as COD_INSUMO_PADRE,
	                                    (SELECT DISTINCT Articulo FROM SOLTENIX.StockInsumo SI 
		                                    WHERE SI.CodInsumo = I.CodInsumoPadre) AS FAMILIA,
		                                ltrim(rtrim(I.CodSap)) as 'Codigo_SAP', ltrim(rtrim(I.Articulo)) Articulo,
		                                ltrim(rtrim(cast(SA.NumFactura as varchar(10)))) Factura, ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad', 
                                        ltrim(rtrim(cast(P.Cantidad as varchar(12)))) as 'Cantidad',
		                                ltrim(rtrim(P.Fecha)) as 'Fecha_Hora_Ingreso', ltrim(rtrim(L.CodUsuario + '-' + L.Nombre +' '+ L.Paterno +' '+ L.Materno)) as 'Usuario',
		                                ltrim(rtrim(M.Descripcion)) as 'Motivo' 
                                        FROM SOLTENIX.IngresoSalidasAlmacenDetalle P 
                                        INNER JOIN SOLTENIX.IngresoSalidasAlmacen SA ON P.NroIngresoSalida = SA.NroIngresoSalida AND P.CodSucursal = SA.CodSucursal
                                        AND  convert( varchar(8),P.Fecha ,112)=convert( varchar(8),SA.Fecha ,112) AND P.Ingreso = SA.Ingreso
		                                LEFT JOIN SOLTENIX.StockInsumo I ON P.CodInsumo = I.CodInsumo 
		                                LEFT JOIN SOLTENIX.UNIDADES E ON I.CodUnidad = E.CodUnidad
		                                LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = P.CodSucursal
		                                LEFT JOIN SOLTENIX.PERSONAL L ON SA.CodUsuario = L.CodUsuario
		                                LEFT JOIN SOLTENIX.MotivoSalidaIngreso M ON SA.CodMotivo = M.CodMotivo
		                                WHERE convert( varchar(8),P.Fecha ,112) between convert( varchar(8),@FECHA1,112) AND convert( varchar(8),@FECHA2,112)
		                                AND (SA.CodMotivo = @COD_MOTIVO or @COD_MOTIVO = '')
		                                AND (P.CodSucursal = @chrSUCURSAL) AND P.Ingreso = 1" );

            // A null branch code leaves the parameter value null, which SqlClient does not send,
            // so the query fails with a missing parameter. Pass a string.
            SqlParameter cSuc = new SqlParameter( "chrSUCURSAL", pCodSucursal );
            // Both dates bind as SQL datetime, so a DateTime below that type's range, such as
            // DateTime.MinValue, throws an overflow before the query runs.
            SqlParameter f1 = new SqlParameter( "FECHA1", pFecha1 );
            SqlParameter f2 = new SqlParameter( "FECHA2", pFecha2 );
            // An empty string turns the motive filter off. A null fails the same way as a null
            // branch code.
            SqlParameter cCod = new SqlParameter( "COD_MOTIVO", pCodMotivo );

            // Parameters bind by name, so their order in this array does not matter.
            object[] parameter = new object[] { cSuc, f1, f2, cCod };

            // Column aliases must match ReporteIngresoSucursalDatosDto property names for SqlQuery
            // to fill them.
            List<ReporteIngresoSucursalDatosDto> Datos = contexto.Database.SqlQuery<ReporteIngresoSucursalDatosDto>( query, parameter ).ToList();
            
            // The rows come back in no declared order, because this query has no ORDER BY.
            return Datos;
        }

        /// <summary>
        /// Returns receipts for the central view: warehouse receipt lines and, depending on the
        /// motive code, lines of delivered central orders and partial deliveries, each with the
        /// branch name. Here an empty branch code means every branch. Each query yields eleven
        /// columns in the same order, and all of them convert quantities and dates to text, so
        /// those columns reach the DTO as strings.
        /// </summary>
        public List<ReporteIngresosCentralDatosDto> ReporteIngresosCentralDatos( string pCodSucursal, DateTime pFecha1, DateTime pFecha2, string pCodMotivo, EVNETECEntities contexto )
        {
            // Exactly one of the three ifs below overwrites this empty value, because "98", "99"
            // and every other value are separate cases. A null pCodMotivo takes the union path,
            // and its null parameter then fails when the query runs.
            string queryCuatro = string.Empty;

            // Motive codes "98" and "99" each pick a single-source query below. Any other value,
            // including the empty string, runs the three-part union. The last two parts of that
            // union only return rows when @COD_MOTIVO is empty, so a specific motive code gets
            // only warehouse receipts.
            if ( pCodMotivo != "98" && pCodMotivo != "99" )
            {
                // The middle block is joined with UNION ALL and the last with UNION. That UNION
                // also removes duplicate rows from the combined result above it. The final ORDER
                // BY sorts the whole union by the MOTIVO alias, the date text and then column 1.
                queryCuatro = String.Format( @"SELECT
		                I.CodInsumoPadre AS COD_INSUMO_PADRE,
		                (SELECT DISTINCT Articulo FROM SOLTENIX.StockInsumo SI 
		                    WHERE SI.CodInsumo = I.CodInsumoPadre) AS FAMILIA,
		                ltrim(rtrim(I.CodSap)) as 'Codigo_SAP',
		                ltrim(rtrim(I.Articulo)) as Articulo,
		                ltrim(rtrim(cast(NumFactura as varchar(10)))) Factura,
		                ltrim(rtrim(E.DescripcionUnidad)) as 'UNIDAD',
		                ltrim(rtrim(CAST(P.Cantidad as varchar(12)))) as 'CANTIDAD',
		                ltrim(rtrim(cast(P.Fecha as varchar(20)))) as 'FECHA_HORA_INGRESO',
		                ltrim(rtrim(L.CodUsuario + '-' + L.Nombre +' '+ L.Paterno +' '+ L.Materno)) as 'Usuario',
		                ltrim(rtrim(M.Descripcion)) as 'MOTIVO',
		                ltrim(rtrim(S.NombreSucursal)) as 'Sucursal'
		                FROM SOLTENIX.IngresoSalidasAlmacenDetalle P
		                INNER JOIN SOLTENIX.IngresoSalidasAlmacen SA ON P.NroIngresoSalida = SA.NroIngresoSalida AND P.CodSucursal = SA.CodSucursal 
                        AND convert( varchar(8),P.Fecha ,112) = convert( varchar(8),SA.Fecha ,112) AND SA.Ingreso = P.Ingreso
		                LEFT JOIN SOLTENIX.StockInsumo I ON P.CodInsumo = I.CodInsumo 
		                LEFT JOIN SOLTENIX.Unidades E ON I.CodUnidad = E.CodUnidad
		                LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal=P.CodSucursal
		                LEFT JOIN SOLTENIX.Personal L ON SA.CodUsuario =L.CodUsuario
		                LEFT JOIN SOLTENIX.MotivoSalidaIngreso M ON SA.CodMotivo = M.CodMotivo
		                WHERE convert( varchar(8),P.Fecha ,112) between convert( varchar(8),@FECHA1,112) AND convert( varchar(8),@FECHA2,112)
			                AND (SA.CodMotivo = @COD_MOTIVO or @COD_MOTIVO='')
			                AND (@chrSUCURSAL = P.CodSucursal or @chrSUCURSAL='') AND SA.Ingreso = 1
	                UNION ALL
	                SELECT
		                B.CodInsumoPadre as COD_INSUMO_PADRE,
		                (SELECT DISTINCT Articulo FROM SOLTENIX.StockInsumo SI 
		                WHERE SI.CodInsumo = B.CodInsumoPadre) AS FAMILIA,
		                B.CodSap AS 'Codigo_SAP',B.Articulo as Articulo,
		                cast(pe.NumPedido as varchar(10)) AS FACTURA, C.DescripcionUnidad AS UNIDAD,
		                CAST(isnull(A.CantidadRecibida,0) AS varchar(12)) AS CANTIDAD
		                , cast(PE.FechaConfirmada as varchar(20)) AS FECHA_HORA_INGRESO,
		                ltrim(rtrim(U.CodUsuario + '-' + U.Nombre +' '+ U.Paterno +' '+ U.Materno)) as 'Usuario',
		                'INGRESOS POR PEDIDOS A CENTRAL' AS MOTIVO,
		                ltrim(rtrim(S.NombreSucursal)) as 'Sucursal'
		                FROM SOLTENIX.PedidosCentralDetalle A
		                INNER JOIN SOLTENIX.PedidosCentral PE ON A.NumPedido = PE.NumPedido AND A.CodSucursal = PE.CodSucursal
		                LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo
		                LEFT JOIN SOLTENIX.Unidades C ON B.CodUnidad = C.CodUnidad
		                LEFT JOIN SOLTENIX.Personal U ON PE.CodUsuario = U.CodUsuario
		                LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal = A.CodSucursal
		                WHERE PE.Entregado = 1 AND (@COD_MOTIVO='') AND  
		                convert( varchar(8),PE.FechaConfirmada,112) between convert(varchar(8),@FECHA1,112) AND convert( varchar(8),@FECHA2,112)
		                AND (@chrSUCURSAL=A.CodSucursal or @chrSUCURSAL='')
	                UNION
		                SELECT B.CodInsumoPadre COD_INSUMO_PADRE,
		                (SELECT DISTINCT ARTICULO FROM SOLTENIX.StockInsumo SI 
		                WHERE SI.CodInsumo = B.CodInsumoPadre) AS FAMILIA, 
		                B.CodSap AS 'Codigo_SAP',B.Articulo,
		                cast(A.NumPedido as varchar(10)) AS FACTURA, C.DescripcionUnidad AS UNIDAD,
		                CAST(isnull(sum(A.Cantidad),0) AS varchar(12)) AS CANTIDAD,
                        cast(A.Fecha as varchar(20)) AS FECHA_HORA_INGRESO,
		                ltrim(rtrim(U.CodUsuario + '-' + U.Nombre +' '+ U.Paterno +' '+ U.Materno)) as 'Usuario',
		                'INGRESOS PARCIAL POR PEDIDOS A CENTRAL' AS MOTIVO,
		                ltrim(rtrim(S.NombreSucursal)) as 'Sucursal'
		                FROM SOLTENIX.EntregasParciales A
		                LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo
		                LEFT JOIN SOLTENIX.Unidades C ON B.CodUnidad = C.CodUnidad
		                LEFT JOIN SOLTENIX.Personal U ON A.CodUsuario = U.CodUsuario
		                LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal = A.CodSucursal
		                WHERE convert( varchar(8),A.Fecha ,112) 
		                between convert(varchar(8),@FECHA1,112) AND convert( varchar(8),@FECHA2,112)
		                AND (@COD_MOTIVO='') AND (@chrSUCURSAL = A.CodSucursal or @chrSUCURSAL='')
		                GROUP BY B.CodSap,B.Articulo,
		                A.NumPedido, C.DescripcionUnidad,A.FECHA,U.CodUsuario,
		                U.Nombre, U.Paterno, U.Materno, S.NombreSucursal, B.CodInsumoPadre, B.CodInsumo
		                ORDER BY MOTIVO, Fecha_Hora_Ingreso,1" );
            }
            // Code "98" returns only partial deliveries from EntregasParciales. Quantities are
            // summed per order, item, date and user, so each group yields one row.
            if ( pCodMotivo == "98" )
            {
                // GROUP BY uses the full A.Fecha value, time included. Two partial deliveries of
                // one item on one order at 10:00 and 15:00 give two rows, while two at the same
                // instant collapse into one row with their quantities added. An empty branch code
                // lists every branch. MOTIVO is the same on every row, so the sort is in effect by
                // date text and then parent code.
                queryCuatro = String.Format( @"SELECT B.CodInsumoPadre AS COD_INSUMO_PADRE,
			                    (SELECT DISTINCT Articulo FROM SOLTENIX.StockInsumo SI 
			                    WHERE SI.CodInsumo = B.CodInsumoPadre) AS FAMILIA, 
			                    B.CodSap AS 'Codigo_SAP',B.Articulo,
			                    cast(A.NumPedido as varchar(10)) AS FACTURA, C.DescripcionUnidad AS UNIDAD,
			                    cast(isnull(sum(A.CANTIDAD),0) as varchar(12)) AS CANTIDAD,
                                cast(A.Fecha as varchar(20)) AS FECHA_HORA_INGRESO,
			                    ltrim(rtrim(U.CodUsuario + '-' + U.Nombre +' '+ U.Paterno +' '+ U.Materno)) as 'Usuario',
			                    'INGRESOS PARCIAL POR PEDIDOS A CENTRAL' AS MOTIVO,
			                    ltrim(rtrim(S.NombreSucursal)) as 'Sucursal'
			                    FROM SOLTENIX.EntregasParciales A
			                    LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo
			                    LEFT JOIN SOLTENIX.Unidades C ON B.CodUnidad = C.CodUnidad
			                    LEFT JOIN SOLTENIX.Personal U ON A.CodUsuario = U.CodUsuario
			                    LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal = A.CodSucursal
			                    WHERE convert( varchar(8),A.Fecha ,112) 
			                    between convert(varchar(8),@FECHA1,112) AND convert( varchar(8),@FECHA2,112)
			                    AND (@chrSUCURSAL = A.CodSucursal or @chrSUCURSAL='')
			                    GROUP BY B.CodSap, B.Articulo,
			                    A.NumPedido, C.DescripcionUnidad,A.Fecha, U.CodUsuario,
			                    U.Nombre, U.Paterno, U.Materno, S.NombreSucursal, B.CodInsumoPadre, B.CodInsumo
			                    ORDER BY MOTIVO, Fecha_Hora_Ingreso,1" );
            }
            // Code "99" returns only delivered central orders (Entregado = 1), dated by
            // FechaConfirmada. Lines with CantidadRecibida of 0 are left out. Here FAMILIA is
            // looked up by the item's own CodInsumo rather than its parent code.
            if ( pCodMotivo == "99" )
            {
                // Unlike the other queries, FACTURA here is the order number with no cast to text.
                // Casting a datetime to varchar(20) uses the server's default style, which starts
                // with the month abbreviation. ORDER BY on that text therefore groups rows by
                // month name rather than by point in time.
                queryCuatro = String.Format( @"SELECT B.CodInsumoPadre AS COD_INSUMO_PADRE,
					                (SELECT DISTINCT ARTICULO FROM SOLTENIX.StockInsumo SI 
					                WHERE SI.CodInsumo = B.CodInsumo) AS FAMILIA,
					                B.CodSap AS 'Codigo_SAP',B.ARTICULO as Articulo,
					                PE.NumPedido AS FACTURA, C.DescripcionUnidad AS UNIDAD,
					                cast(isnull(A.CantidadRecibida,0) as varchar(10)) AS CANTIDAD
					                ,cast(PE.FechaConfirmada as varchar(20)) AS FECHA_HORA_INGRESO,
					                ltrim(rtrim(U.CodUsuario + '-' + U.NOMBRE +' '+ U.PATERNO +' '+ U.MATERNO)) as 'Usuario',
					                'INGRESOS POR PEDIDOS A CENTRAL' AS MOTIVO,
					                ltrim(rtrim(S.NombreSucursal)) as 'Sucursal'
					                FROM SOLTENIX.PedidosCentralDetalle A
					                INNER JOIN SOLTENIX.PedidosCentral PE ON A.NumPedido = PE.NumPedido AND A.CodSucursal = PE.CodSucursal
					                LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo
					                LEFT JOIN SOLTENIX.UNIDADES C ON B.CodUnidad = C.CodUnidad
					                LEFT JOIN SOLTENIX.PERSONAL U ON PE.CodUsuario = U.CodUsuario
					                LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = A.CodSucursal
					                WHERE PE.Entregado = 1 AND 
					                convert( varchar(8),PE.FechaConfirmada,112) between convert(varchar(8),@FECHA1,112) AND convert( varchar(8),@FECHA2,112)
					                AND (@chrSUCURSAL=A.CodSucursal or @chrSUCURSAL='') AND A.CantidadRecibida <> 0
					                ORDER BY MOTIVO, Fecha_Hora_Ingreso,1" );
            }
            // All four parameters are sent for every branch. The "98" and "99" queries don't
            // reference @COD_MOTIVO, and an unused parameter does not cause an error.
            SqlParameter cSuc = new SqlParameter( "chrSUCURSAL", pCodSucursal );
            SqlParameter f1 = new SqlParameter( "FECHA1", pFecha1 );
            SqlParameter f2 = new SqlParameter( "FECHA2", pFecha2 );
            SqlParameter cCod = new SqlParameter( "COD_MOTIVO", pCodMotivo );

            object[] parameter = new object[] { cSuc, f1, f2, cCod };

            // Whichever text the if-chain chose runs here. When nothing matches, the result is an
            // empty list.
            List<ReporteIngresosCentralDatosDto> Datos = contexto.Database.SqlQuery<ReporteIngresosCentralDatosDto>( queryCuatro, parameter ).ToList();

            // The rows arrive in the order set by the chosen query's ORDER BY.
            return Datos;
        }

        /// <summary>
        /// Returns the lines of one issue slip (Ingreso = 0), chosen by slip number and branch.
        /// Header and lines join on number, branch and Ingreso flag only, without the same-day date
        /// match used by the date-range reports. Every issue line with that number in that branch
        /// is therefore returned. SaldoActual is the balance stored on the detail line, not the
        /// live balance in StockInsumoSaldoActual.
        /// </summary>
        public List<SalidaAlmancenReporteDto> SalidaAlmancenReporte( int pNroIngresoSalida, string pCodSucursal, EVNETECEntities contexto )
        {
            // String.Format with no arguments returns this text unchanged because it holds no
            // braces. Adding a literal { or } to the SQL would make it throw a FormatException.
            String query = String.Format( @"SELECT ltrim(rtrim(I.CodInsumo)) as 'Codigo',
	                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
	                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
	                                        ltrim(rtrim(cast(I.SaldoActual as varchar(12)))) as 'SaldoActual',
	                                        ltrim(rtrim(cast(I.Cantidad as varchar(12)))) as 'CantidadBaja'
                                        FROM SOLTENIX.IngresoSalidasAlmacen A 
                                        INNER JOIN SOLTENIX.IngresoSalidasAlmacenDetalle I ON A.CodSucursal = I.CodSucursal AND A.NroIngresoSalida = I.NroIngresoSalida AND A.Ingreso = I.Ingreso
                                        LEFT JOIN SOLTENIX.StockInsumo B ON i.CodInsumo = B.CodInsumo 
                                        LEFT JOIN SOLTENIX.StockInsumoSaldoActual D ON I.CodInsumo = D.CodInsumo AND A.CodSucursal = D.CodSucursal 
                                        LEFT JOIN SOLTENIX.Unidades E ON B.CodUnidad = E.CodUnidad
                                        WHERE A.NroIngresoSalida = @NUM_SALIDA AND A.CodSucursal = @CHRSUCURSAL AND A.Ingreso = 0" );

            // An int binds as SQL int and is compared with A.NroIngresoSalida.
            SqlParameter nSal = new SqlParameter( "NUM_SALIDA", pNroIngresoSalida );
            // An empty string matches only an empty branch code rather than widening the search,
            // and null fails as a missing parameter.
            SqlParameter cSuc = new SqlParameter( "CHRSUCURSAL", pCodSucursal );

            object[] parameter = new object[] { nSal, cSuc };

            // The column names Codigo, Articulo, Unidad, SaldoActual and CantidadBaja must match
            // SalidaAlmancenReporteDto properties for SqlQuery to fill them.
            List<SalidaAlmancenReporteDto> Datos = contexto.Database.SqlQuery<SalidaAlmancenReporteDto>( query, parameter ).ToList();

            return Datos;
        }

        /// <summary>
        /// Builds the choices for picking one issue slip in a branch within a date range. Each row
        /// pairs a display label with the slip number, the same key that SalidaAlmancenReporte
        /// takes together with the branch. There is no ORDER BY, so rows arrive in server order.
        /// The branch must match exactly, because there is no empty-string wildcard.
        /// </summary>
        public List<FiltroFechasSalidasAlmacenDto> FiltroFechasSalidasAlmacen( DateTime pFecha1, DateTime pFecha2, string pCodSucursal, EVNETECEntities contexto )
        {
            // The label joins the number and the date in style 103 (dd/mm/yyyy), giving text such
            // as "15 - dd/mm/yyyy". Ingreso = 0 restricts the list to issue slips. Both date
            // bounds are compared by calendar day, inclusive.
            String query = String.Format( @"SELECT (convert(varchar(10),NroIngresoSalida) + ' - '+convert(varchar(11),Fecha,103)) AS Fecha , NroIngresoSalida 
                                            FROM SOLTENIX.IngresoSalidasAlmacen
                                            WHERE convert(varchar(8),Fecha,112)>=convert(varchar(8),@FECHA1,112) AND 
                                            convert(varchar(8),Fecha,112)<=convert(varchar(8),@FECHA2,112) AND 
                                            CodSucursal = @COD_SUCURSAL AND Ingreso = 0" );

            // Only the calendar day of each bound counts, so a pFecha2 at 00:00 still includes
            // slips dated later that day.
            SqlParameter f1 = new SqlParameter( "FECHA1", pFecha1 );
            SqlParameter f2 = new SqlParameter( "FECHA2", pFecha2 );
            SqlParameter cSuc = new SqlParameter( "COD_SUCURSAL", pCodSucursal );

            object[] parameter = new object[] { f1, f2, cSuc };

            // The column aliased Fecha carries the label text, not the raw date.
            List<FiltroFechasSalidasAlmacenDto> Datos = contexto.Database.SqlQuery<FiltroFechasSalidasAlmacenDto>( query, parameter ).ToList();

            return Datos;
        }

        /// <summary>
        /// Returns issue lines (Ingreso = 0) with their motive and the header's Referencia. Here an
        /// empty branch or motive code lists every branch or motive. As in the receipt reports,
        /// header and lines are matched on the same calendar day as well as on number, branch and
        /// Ingreso flag.
        /// </summary>
        public List<ReporteIngresoSucursalDatosDto> ReporteSalidasSucursalDatos( string pCodSucursal, DateTime pFecha1, DateTime pFecha2, string pCodMotivo, EVNETECEntities contexto )
        {
            // The aliases place CodSap under 'Articulo' and Articulo under 'Factura' because the
            // result is read into ReporteIngresoSucursalDatosDto. The DTO properties decide which
            // value lands where. ORDER BY uses column positions 7, 8 and 1 (date text, user,
            // parent code), so reordering the select list changes the sort.
            String query = String.Format( @"SELECT I.CodInsumoPadre as COD_INSUMO_PADRE,
                                            (SELECT DISTINCT ARTICULO FROM SOLTENIX.StockInsumo SI 
                                            WHERE SI.CodInsumo = I.CodInsumoPadre) AS FAMILIA,
                                            ltrim(rtrim(I.CodSap)) as 'Articulo',
                                            ltrim(rtrim(I.Articulo)) as 'Factura',
                                            ltrim(rtrim(E.DescripcionUnidad)) as 'Unidad',
                                            ltrim(rtrim(cast(A.Cantidad as varchar(12)))) as 'Cantidad',
                                            ltrim(rtrim(A.FECHA)) as 'Fecha_Hora_Ingreso',
                                            ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'Usuario',
                                            ltrim(rtrim(M.Descripcion)) as 'Motivo',
                                            ltrim(rtrim(B.Referencia)) as 'Referencia'
                                            FROM SOLTENIX.IngresoSalidasAlmacenDetalle A 
                                            INNER JOIN SOLTENIX.IngresoSalidasAlmacen B ON A.CodSucursal = B.CodSucursal AND A.NroIngresoSalida = B.NroIngresoSalida
                                            and convert (char(8),A.Fecha,112) = convert (char(8),b.Fecha,112) AND A.Ingreso = B.Ingreso
                                            LEFT JOIN SOLTENIX.StockInsumo I ON A.CodInsumo = I.CodInsumo 
                                            LEFT JOIN SOLTENIX.StockInsumoSaldoActual D ON A.CodInsumo = D.CodInsumo AND A.CodSucursal = D.CodSucursal 
                                            LEFT JOIN SOLTENIX.Unidades E ON I.CodUnidad = E.CodUnidad
                                            LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal = A.CodSucursal
                                            LEFT JOIN SOLTENIX.Personal L ON B.CodUsuario = L.CodUsuario
                                            LEFT JOIN SOLTENIX.MotivoSalidaIngreso M ON B.CodMotivo = M.CodMotivo
                                            WHERE   B.Ingreso = 0
                                            AND convert( varchar(8),A.Fecha ,112) between convert(varchar(8),cast(@FECHA1 as datetime),112) 
                                            AND convert(varchar(8),cast(@FECHA2 as datetime),112)
                                            AND (B.CodMotivo = @COD_MOTIVO or @COD_MOTIVO = '')
                                            AND (@chrSUCURSAL = A.CodSucursal or @chrSUCURSAL = '')
                                            ORDER BY 7,8,1" );

            // An empty string means every branch, and null fails as a missing parameter.
            SqlParameter cSuc = new SqlParameter( "chrSUCURSAL", pCodSucursal );
            // The dates travel as datetime, so no culture or server language decides how they are
            // read; style 112 above drops the time.
            SqlParameter f1 = new SqlParameter( "FECHA1", pFecha1 );
            SqlParameter f2 = new SqlParameter( "FECHA2", pFecha2 );
            // An empty motive code lists every motive.
            SqlParameter cCod = new SqlParameter( "COD_MOTIVO", pCodMotivo );

            object[] parameter = new object[] { cSuc, f1, f2, cCod };

            List<ReporteIngresoSucursalDatosDto> Datos = contexto.Database.SqlQuery<ReporteIngresoSucursalDatosDto>( query, parameter ).ToList();

            return Datos;
        }

        /// <summary>
        /// Returns issue lines across branches for the central view, read into the receipt DTO with
        /// shifted aliases. The unit text lands in Factura, the quantity in UNIDAD, the header date
        /// in CANTIDAD, the user label in FECHA_HORA_INGRESO, the motive text in Usuario and the
        /// branch name in MOTIVO. ORDER BY 10, 7, 9, 1 therefore sorts by branch name, date text,
        /// motive text and parent code. The date filter uses the header date, and header and lines
        /// join without a same-day test.
        /// </summary>
        public List<ReporteIngresosCentralDatosDto> ReporteSalidasCentralDatos( string pCodSucursal, DateTime pFecha1, DateTime pFecha2, string pCodMotivo, EVNETECEntities contexto )
        {

            String queryCuatro = string.Empty;
            // The aliases follow the ReporteIngresosCentralDatosDto property names, which SqlQuery
            // matches by name. ORDER BY 10, 7, 9, 1 sorts by column position, so moving a select
            // column changes the sort order.
            queryCuatro = String.Format( @"SELECT B.CodInsumoPadre AS COD_INSUMO_PADRE,
	                                        (SELECT DISTINCT ARTICULO FROM SOLTENIX.StockInsumo SI 
	                                        WHERE SI.CodInsumo = B.CodInsumoPadre) AS FAMILIA,
	                                        ltrim(rtrim(B.CodSap)) as 'Codigo_SAP',
	                                        ltrim(rtrim(B.ARTICULO)) as 'Articulo',
	                                        ltrim(rtrim(E.DescripcionUnidad)) as 'Factura',
	                                        ltrim(rtrim(cast(A.Cantidad as varchar(12)))) as 'UNIDAD',
	                                        ltrim(rtrim(SA.Fecha)) as 'CANTIDAD',
	                                        ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO +' '+ L.MATERNO)) as 'FECHA_HORA_INGRESO',
	                                        ltrim(rtrim(M.DESCRIPCION)) as 'Usuario',
	                                        ltrim(rtrim(S.NombreSucursal)) as 'MOTIVO'
                                        FROM SOLTENIX.IngresoSalidasAlmacenDetalle A 
                                        INNER JOIN SOLTENIX.IngresoSalidasAlmacen SA ON A.CodSucursal = SA.CodSucursal AND A.NroIngresoSalida = SA.NroIngresoSalida AND A.Ingreso = SA.Ingreso
                                        LEFT JOIN SOLTENIX.StockInsumo B ON A.CodInsumo = B.CodInsumo 
                                        LEFT JOIN SOLTENIX.StockInsumoSaldoActual D ON A.CodInsumo = D.CodInsumo AND A.CodSucursal = D.CodSucursal 
                                        LEFT JOIN SOLTENIX.Unidades E ON B.CodUnidad = E.CodUnidad
                                        LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal=A.CodSucursal
                                        LEFT JOIN SOLTENIX.Personal L ON SA.CodUsuario = L.CodUsuario
                                        LEFT JOIN SOLTENIX.MotivoSalidaIngreso M ON SA.CodMotivo = M.CodMotivo
                                        WHERE  SA.Ingreso = 0 AND convert( varchar(8),SA.Fecha ,112) between convert( varchar(8),@FECHA1,112) AND convert( varchar(8),@FECHA2,112)
                                        AND (SA.CodMotivo = @COD_MOTIVO or @COD_MOTIVO='')
                                        AND (@chrSUCURSAL=A.CodSucursal or @chrSUCURSAL='')
                                        ORDER BY 10,7,9,1" );

            // An empty string for branch or motive drops that filter, and null for either fails as
            // a missing parameter.
            SqlParameter cSuc = new SqlParameter( "chrSUCURSAL", pCodSucursal );
            // Dates are compared by calendar day against SA.Fecha, inclusive at both ends.
            SqlParameter f1 = new SqlParameter( "FECHA1", pFecha1 );
            SqlParameter f2 = new SqlParameter( "FECHA2", pFecha2 );
            SqlParameter cCod = new SqlParameter( "COD_MOTIVO", pCodMotivo );

            object[] parameter = new object[] { cSuc, f1, f2, cCod };

            // SqlQuery fills ReporteIngresosCentralDatosDto by the alias names above, so the
            // shifted aliases decide which property holds which value.
            List<ReporteIngresosCentralDatosDto> Datos = contexto.Database.SqlQuery<ReporteIngresosCentralDatosDto>( queryCuatro, parameter ).ToList();

            // The list is empty when nothing matches, never null.
            return Datos;
        }
    }
}
