/*
 * Builds sales reports by running hand-written T-SQL through the caller's Entity Framework context
 * and mapping each result row onto a DTO by column name. Every method follows the same path:
 * compose a fixed query, wrap the date range and, where used, a branch code or label in new
 * SqlParameter objects, run Database.SqlQuery and materialize the rows with ToList before
 * returning. The class keeps no state, so calls can come in any order, and the context, its
 * connection and its lifetime stay with the caller. The reports read invoices from FACTUR, cashier
 * sessions from CAJEROS and shift closings from CierreTurno, and take branch and point-of-sale
 * names from SUCURSALES and PuntoDeVenta.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soltenix.Gestor.Negocio{
    /// <summary>
    /// Every query compares dates through CONVERT(VARCHAR(8), value, 112), which yields yyyymmdd
    /// text; comparing those strings orders calendar days correctly and drops the time of day, so
    /// both ends of a range are inclusive for the whole day. For example, a pFechaHasta at two in
    /// the afternoon still takes in an invoice from eleven at night on that day.
    /// </summary>
    public class GestorFacturacionPorDia : IGestorFacturacionPorDia {
        /// <summary>
        /// Returns one row per branch, stored invoice date and TIPO, with Venta as the sum of
        /// Cobrado. COMPUTARIZADA covers invoices with a non-empty CodControl. MANUAL covers those
        /// with a null or empty CodControl and a NumCanje that is null or 0, so a manual invoice
        /// with a nonzero NumCanje is left out of both halves. Invoices with ESTADO 'A' are
        /// excluded from both. For example, two computerized invoices of 40 and 60 at one branch on
        /// one day give a single COMPUTARIZADA row with Venta 100.
        /// </summary>
        public List<FacturacionPorDiaDto> ObtenerFacturacionPorDia( DateTime pFechaDesde,DateTime pFechaHasta, EVNETECEntities contexto ){
            // The inner join means a branch with no qualifying invoices on a day produces no row,
            // so days without sales are not reported as zero.
            string sqlCommand = $@"SELECT 'COMPUTARIZADA' AS TIPO, S.NombreSucursal, isnull(V.FECHA,'') AS Fecha,
                                        isnull(V.VENTA,0) AS Venta 
                                        FROM SOLTENIX.SUCURSALES S
                                        INNER JOIN (SELECT F.FECHA,F.CodSucursal, sum(F.Cobrado) as VENTA
			                                        FROM [SOLTENIX].[Factur] F 
			                                        WHERE CONVERT(VARCHAR(8),F.[FECHA],112) >= CONVERT(VARCHAR(8),@dtmFecha,112)
			                                        AND CONVERT(VARCHAR(8),F.FECHA,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112)
			                                        AND (F.[CodControl] IS NOT NULL AND F.[CodControl] != '')
			                                        AND F.[ESTADO] != 'A'
			                                        GROUP BY  F.FECHA,F.CodSucursal) V
                                        on S.CodSucursal = V.CodSucursal
                                        UNION ALL
                                        SELECT 'MANUAL' AS TIPO,S.NombreSucursal, isnull(V.FECHA,'') AS FECHA, 
                                        isnull(V.VENTA,0) AS VENTA FROM SOLTENIX.SUCURSALES S
                                        INNER JOIN (SELECT F.FECHA, F.CodSucursal, ISNULL(sum(F.COBRADO),0) AS VENTA
			                                        FROM [SOLTENIX].[Factur] F 
			                                        WHERE CONVERT(VARCHAR(8),F.[FECHA],112) >= CONVERT(VARCHAR(8),@dtmFecha,112)
			                                        AND CONVERT(VARCHAR(8),F.FECHA,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112)
			                                        AND (F.[CodControl] IS NULL OR F.[CodControl] = '') AND F.[ESTADO] != 'A' 
			                                        AND (F.NumCanje IS NULL OR F.NumCanje = 0)
                                        GROUP BY  F.FECHA,F.CodSucursal) V
                                        on S.CodSucursal = V.CodSucursal";
      

            // Parameters are matched by name, so their order in the array does not matter. New
            // SqlParameter objects are made on each call because a SqlParameter can belong to only
            // one command's parameter collection at a time.
            var parametros = new[]
            {
                new System.Data.SqlClient.SqlParameter("@dtmFecha", pFechaDesde),
                new System.Data.SqlClient.SqlParameter("@dtmFechaHasta", pFechaHasta)
            };
            // SqlQuery maps result columns to FacturacionPorDiaDto properties by name, so renaming
            // a column alias in the SQL needs a matching property. ToList runs the query here,
            // before the method returns, instead of when the caller enumerates the result.
            List<FacturacionPorDiaDto> facturacion = contexto.Database.SqlQuery<FacturacionPorDiaDto>(sqlCommand,parametros).ToList();
            // A range with no qualifying invoices yields an empty list, not null.
            return facturacion;
        }

        /// <summary>
        /// The invoice filters for each TIPO match those of ObtenerFacturacionPorDia, but this
        /// query does not join SUCURSALES. A date whose invoices belong only to a branch code
        /// absent from SUCURSALES therefore appears here, yet has no row in the per-branch result
        /// for the same range. The dates here are also taken across all branches together, not per
        /// branch.
        /// </summary>
        public List<FacturacionPorDiaFechasDto> ObtenerFacturacionPorDiaFechas (DateTime pFechaDesde,DateTime pFechaHasta, EVNETECEntities contexto){
            // This returns only the distinct dates that had sales of each type, ordered by type
            // and then date. It uses UNION, while ObtenerFacturacionPorDia uses UNION ALL, which
            // is harmless here because TIPO keeps the two halves apart.
            string sqlCommand = $@"SELECT 'COMPUTARIZADA' AS TIPO, F.Fecha
	                                    FROM [SOLTENIX].[FACTUR] F 
	                                    WHERE( CONVERT(VARCHAR(8),F.[Fecha],112) >= CONVERT(VARCHAR(8),@dtmFecha,112)
	                                    AND CONVERT(VARCHAR(8),F.Fecha,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112)
	                                    AND (F.[CodControl] IS NOT NULL AND F.[CodControl] != '') 
	                                    AND F.[ESTADO] != 'A')
	                                    GROUP BY  F.Fecha			
                                        UNION 
                                        SELECT 'MANUAL' AS TIPO, F.Fecha
			                                        FROM [SOLTENIX].[FACTUR] F 
			                                        WHERE CONVERT(VARCHAR(8),F.[Fecha],112) >= CONVERT(VARCHAR(8),@dtmFecha,112)
			                                        AND CONVERT(VARCHAR(8),F.Fecha,112) <= CONVERT(VARCHAR(8),@dtmFechaHasta, 112)
			                                        AND (F.[CodControl] IS NULL OR F.[CodControl] = '') AND F.[ESTADO] != 'A' 
			                                        AND (F.NumCanje IS NULL OR F.NumCanje = 0)
		                                        GROUP BY  F.Fecha
                                        ORDER BY TIPO, Fecha";
            // These are the same two named parameters that ObtenerFacturacionPorDia uses, so given
            // the same arguments both methods read the same day range.
            var parametros = new[]
            {
                new System.Data.SqlClient.SqlParameter("@dtmFecha", pFechaDesde),
                new System.Data.SqlClient.SqlParameter("@dtmFechaHasta", pFechaHasta)
            };
            // Fecha is grouped as stored. If stored values carry a time of day, two invoices of
            // one TIPO on the same day at different times give two rows.
            List<FacturacionPorDiaFechasDto> facturacionPorFechas = contexto.Database.SqlQuery<FacturacionPorDiaFechasDto>(sqlCommand,parametros).ToList();
            return facturacionPorFechas;
        }
        public List<ReporteVentasPorMesDto> ReporteVentasPorMes (DateTime pFechaDesde,DateTime pFechaHasta,string pCodSucursal,string pMes,EVNETECEntities contexto ){          
            // DatePart(WeekDay) depends on the session's DATEFIRST setting; the Spanish names are
            // correct only when day 1 is Monday. @vchMes is echoed back into every row as MES and
            // does not filter anything.
            string sqlCommand = $@"SELECT @vchMes as MES, MIN(S.NombreSucursal) AS SUCURSAL, 
		                                CASE DatePart(WeekDay, F.fecha) 
                                            WHEN 1 THEN 'Lunes'
                                            WHEN 2 THEN 'Martes'
                                            WHEN 3 THEN 'Miercoles'
                                            WHEN 4 THEN 'Jueves'
		                                    WHEN 5 THEN 'Viernes'
                                            WHEN 6 THEN 'Sabado'
                                            WHEN 7 THEN 'Domingo' 
		                                    end as dia_semana, 
		                                DatePart(Day, F.fecha) as Numero_dia_Semana, sum(F.COBRADO) AS VENTAS,count(*) CANTIDAD,
		                                round(sum(F.COBRADO)/count(*),2) as TicketPromedio
		                                FROM [SOLTENIX].[FACTUR] F LEFT JOIN SOLTENIX.SUCURSALES S
		                                ON F.CodSucursal = S.CodSucursal
		                                WHERE convert(varchar(8),F.[FECHA],112) between convert(varchar(8),@dtmFechaDesde,112)
		                                AND convert(varchar(8),@dtmFechaHasta,112)
		                                AND F.ESTADO != 'A' AND F.CodSucursal = @chrSuc	
		                                GROUP BY F.FECHA
		                                order by f.FECHA ";
            // @chrSuc is compared with = against CodSucursal, so it must be an exact branch code.
            // Unlike ReporteExportarDavinci and ReporteGerenciaDeOperaciones, this query has no
            // value that selects all branches.
            var parametros = new[]
            {
                new System.Data.SqlClient.SqlParameter("@dtmFechaDesde", pFechaDesde),
                new System.Data.SqlClient.SqlParameter("@dtmFechaHasta", pFechaHasta),
                new System.Data.SqlClient.SqlParameter("@chrSuc", pCodSucursal),
                new System.Data.SqlClient.SqlParameter("@vchMes", pMes)
            };
            // Rows come back in invoice-date order from the query's ORDER BY, and their columns
            // map onto ReporteVentasPorMesDto by name.
            List<ReporteVentasPorMesDto> reportePorMes = contexto.Database.SqlQuery<ReporteVentasPorMesDto>(sqlCommand,parametros).ToList();
            return reportePorMes;
        }
        /// <summary>
        /// Lists each invoice in the range that has an authorization number, one row apiece, in the
        /// column layout of DavinciDto. The amounts come from Anotado, Vales and Descuento. For
        /// Anotado 100, Vales 10 and Descuento 5, COBRADO and SUBTOTAL are 90, IMPORTE_FISCAL is 85
        /// and DEBITOFISCAL is ROUND(85 * 13 / 100, 2) = 11.05. ESPECIF is always '3', and ICE,
        /// EXCENTO and VTASGRAB are constant zeros. An empty NIT becomes '0', an empty NOMBRE
        /// becomes 'SIN NOMBRE' and a null CodControl becomes '0'. Computerized and manual invoices
        /// both appear because CodControl is not tested.
        /// </summary>
        public List<DavinciDto> ReporteExportarDavinci(DateTime pFechaDesde,DateTime pFechaHasta , string pCodSucursal, EVNETECEntities contexto ){
            string sqlCommand = string.Empty;
            var fechaDesde = new System.Data.SqlClient.SqlParameter("@dtmFechaDesde", pFechaDesde);
            var fechaHasta = new System.Data.SqlClient.SqlParameter("@dtmFechaHasta", pFechaHasta);
            // This parameter is built for both cases but passed to SQL only when a single branch
            // is requested. pCodSucursal must not be null, because Equals is called on it below
            // and would throw a NullReferenceException.
            var sucursal = new System.Data.SqlClient.SqlParameter("@chrSuc", pCodSucursal);
            // Stays null until the if below picks the parameter set that matches the placeholders
            // in its query text.
            object[] parametros = null;
            // "00" selects every branch: this branch omits the @chrSuc filter and its parameter,
            // and orders rows by branch first, while NRO still numbers rows by date and invoice
            // across all branches, so NRO need not follow the output order when several branches
            // are mixed.
            if (pCodSucursal.Equals("00")){
                // An invoice with ESTADO 'A' keeps its row in the ledger but shows zero in every
                // amount column; any other state is reported as 'V'. Rows with VALE = 1 appear
                // only when something was collected and Anotado exceeds Vales. A missing or '0'
                // authorization number drops the row.
                sqlCommand = $@"SELECT '3' AS ESPECIF,  ROW_NUMBER() OVER( ORDER BY F.FECHA, F.FACTURA ) AS NRO, FECHA, FACTURA, 
		                            NumAutorizacion NUM_AUTORIZACION, 
		                            'ESTADO' = CASE WHEN ESTADO = 'A' THEN ESTADO ELSE 'V' END,
		                            'NIT' = CASE WHEN NIT = '' THEN '0' ELSE NIT END, 
		                            'NOMBRE' = CASE WHEN NOMBRE = '' THEN 'SIN NOMBRE' ELSE NOMBRE END,
		                            'COBRADO' = CASE WHEN ESTADO != 'A' THEN Anotado - Vales ELSE 0.00 END, --COBRADO - VALES + DESCUENTO
		                            0.00 AS ICE,0.00 AS EXCENTO,
		                            0.00 AS VTASGRAB, CASE WHEN ESTADO != 'A' THEN Anotado  - Vales ELSE 0.00 END AS SUBTOTAL, 
		                            CASE WHEN ESTADO != 'A' THEN DESCUENTO ELSE 0.00 END DESCUENTO, 
		                            'IMPORTE_FISCAL' = CASE WHEN ESTADO != 'A' THEN Anotado - VALES - Descuento ELSE 0.00 END,
		                            'DEBITOFISCAL' = CASE WHEN ESTADO != 'A' THEN ROUND(((Anotado - VALES - Descuento)*13)/100,2)ELSE 0.00 END,
		                            isnull(CodControl, '0') as COD_CONTROL
		                            FROM [SOLTENIX].[FACTUR] F LEFT JOIN SOLTENIX.SUCURSALES S
		                            ON F.CodSucursal = S.CodSucursal
		                            WHERE ((convert(varchar(8),F.[FECHA],112) between convert(varchar(8),@dtmFechaDesde,112)
		                            AND convert(varchar(8),@dtmFechaHasta,112)
		                            AND VALE = 0) OR
		                            (convert(varchar(8),F.[FECHA],112) between convert(varchar(8),@dtmFechaDesde,112)
		                            AND convert(varchar(8),@dtmFechaHasta,112)
		                            AND VALE = 1 AND COBRADO <> 0 AND anotado - vales > 0))
		                            AND NumAutorizacion != '' AND NOT NumAutorizacion IS NULL AND NumAutorizacion != '0'  
		                            ORDER BY F.CodSucursal, F.FECHA, F.FACTURA";
                // Only the two date parameters go with the all-branches query, which has no
                // @chrSuc placeholder.
                parametros = new object[] { fechaDesde, fechaHasta };
            }else{
                // Same columns and rules as the all-branches query, with @chrSuc repeated in both
                // halves of the OR so the branch filter applies to VALE = 0 and VALE = 1 rows
                // alike.
                sqlCommand = $@"SELECT '3' AS ESPECIF,  ROW_NUMBER() OVER( ORDER BY F.FECHA, F.FACTURA ) AS NRO, FECHA, FACTURA, 
		                            NumAutorizacion NUM_AUTORIZACION, 
		                            'ESTADO' = CASE WHEN ESTADO = 'A' THEN ESTADO ELSE 'V' END,
		                            'NIT' = CASE WHEN NIT = '' THEN '0' ELSE NIT END, 
		                            'NOMBRE' = CASE WHEN NOMBRE = '' THEN 'SIN NOMBRE' ELSE NOMBRE END,
		                            'COBRADO' = CASE WHEN ESTADO != 'A' THEN Anotado - Vales ELSE 0.00 END, --COBRADO - VALES + DESCUENTO
		                            0.00 AS ICE,0.00 AS EXCENTO,
		                            0.00 AS VTASGRAB, CASE WHEN ESTADO != 'A' THEN Anotado  - Vales ELSE 0.00 END AS SUBTOTAL, 
		                            CASE WHEN ESTADO != 'A' THEN DESCUENTO ELSE 0.00 END DESCUENTO, 
		                            'IMPORTE_FISCAL' = CASE WHEN ESTADO != 'A' THEN Anotado - VALES - Descuento ELSE 0.00 END,
		                            'DEBITOFISCAL' = CASE WHEN ESTADO != 'A' THEN ROUND(((Anotado - VALES - Descuento)*13)/100,2)ELSE 0.00 END,
		                            isnull(CodControl, '0') as COD_CONTROL
		                            FROM [SOLTENIX].[FACTUR] F LEFT JOIN SOLTENIX.SUCURSALES S
		                            ON F.CodSucursal = S.CodSucursal
		                            WHERE (F.CodSucursal = @chrSuc AND (convert(varchar(8),F.[FECHA],112) between convert(varchar(8),@dtmFechaDesde,112)
		                            AND convert(varchar(8),@dtmFechaHasta,112)
		                            AND VALE = 0) OR
		                            (F.CodSucursal = @chrSuc AND convert(varchar(8),F.[FECHA],112) between convert(varchar(8),@dtmFechaDesde,112)
		                            AND convert(varchar(8),@dtmFechaHasta,112)
		                            AND VALE = 1 AND COBRADO <> 0 AND anotado - vales > 0))
		                            AND NumAutorizacion != '' AND NOT NumAutorizacion IS NULL AND NumAutorizacion != '0'  
		                            ORDER BY F.FECHA, F.FACTURA";
                // Adds @chrSuc for the single-branch query. The placeholder appears twice in its
                // text, and one named parameter serves both.
                parametros = new object[] { fechaDesde, fechaHasta, sucursal };
            }
            // Both paths meet here, and either query's columns map onto DavinciDto by name, so a
            // change to any column alias must be made in both query texts.
            List<DavinciDto> reporteDavinci = contexto.Database.SqlQuery<DavinciDto>(sqlCommand,parametros).ToList();
            return reporteDavinci;
        }
        /// <summary>
        /// Within one shift side, each point of sale and date gets two inner groups, which the
        /// outer SUM then adds together. Invoices other than fully discounted ones count toward
        /// AFLUENCIA and add their COBRADO to VENTAS. Those with COBRADO 0 and DESCUENTO equal to
        /// ANOTADO also count, but add their ANOTADO instead. For example, four ordinary invoices
        /// totaling 200 and one fully discounted invoice with ANOTADO 30 give AFLUENCIA 5 and
        /// VENTAS 230. Invoices with ESTADO 'A' are left out of both groups.
        /// </summary>
        public List<GerenciaDeOperacionesDto> ReporteGerenciaDeOperaciones (DateTime pFechaDesde,DateTime pFechaHasta,string pCodSucursal , EVNETECEntities contexto){

            // Each result row pairs one point of sale and date across shifts: the morning side
            // takes cashier sessions with TURNO = 1, the afternoon side those with TURNO = 0.
            // Because the two sides meet on an inner join, a date and point of sale with sales in
            // only one shift does not appear at all. An empty @chrSuc means every branch.
            string sqlCommand = $@"SELECT A. NombreSucursal NOMBRE_SUCURSAL, A.PUNTO_VENTA, A.ANIO, A.MES, A.FECHA, A.DIA,
			                        A.AFLUENCIA AS AFLUENCIA_MANANA, A.PROMEDIO AS PROMEDIO_MANANA, A.VENTAS AS VENTAS_MANANA,
			                        B.AFLUENCIA AS AFLUENCIA_TARDE, B.PROMEDIO AS PROMEDIO_TARDE, B.VENTAS AS VENTAS_TARDE 
                                FROM 
		                        ((SELECT S.NombreSucursal, P.DESCRIPCION AS PUNTO_VENTA, A.ANIO, A.MES, A.FECHA, A.DIA,
			                          SUM(A.AFLUENCIA) AS AFLUENCIA, SUM(A.PROMEDIO) AS PROMEDIO, SUM(A.VENTAS) AS VENTAS,
			                          'MAÑANA' AS TURNO FROM   
		                        (SELECT A.CodSucursal, A.CodPuntoDeVenta, DATEPART(YEAR, A.FECHA) AS ANIO, 
			                        DATEPART(month, A.FECHA) AS MES, A.FECHA, C.TURNO, DATENAME(dw, A.FECHA) AS DIA, 
			                        COUNT(*) AS AFLUENCIA, ROUND(SUM(A.COBRADO)/COUNT(*),2) AS PROMEDIO, SUM(COBRADO) AS VENTAS
		                        FROM [SOLTENIX].[FACTUR] A 
		                        INNER JOIN (SELECT NroHabilitacionCajero,TURNO FROM SOLTENIX.CAJEROS 
			                        WHERE (CodSucursal = @chrSuc OR @chrSuc = '') AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@dtmFechaDesde,112) and 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@dtmFechaHasta,112)
			                        AND TURNO = 1) C
		                        ON A.NroHabilitacionCajero = C.NroHabilitacionCajero AND C.TURNO = 1
		                        WHERE (A.CodSucursal = @chrSuc OR @chrSuc = '') AND A.ESTADO != 'A' AND NOT (A.COBRADO = 0 AND A.DESCUENTO = A.ANOTADO)
		                        GROUP BY A.CodSucursal, A.CodPuntoDeVenta, A.FECHA, C.TURNO
		                        UNION 
		                        SELECT A.CodSucursal, A.CodPuntoDeVenta, DATEPART(YEAR, A.FECHA) AS ANIO, 
			                        DATEPART(month, A.FECHA) AS MES, A.FECHA, C.TURNO, DATENAME(dw, A.FECHA) AS DIA, 
			                        COUNT(*) AS AFLUENCIA, ROUND(SUM(A.ANOTADO)/COUNT(*),2) AS PROMEDIO, SUM(A.ANOTADO) AS VENTAS
		                        FROM [SOLTENIX].[FACTUR] A 
		                        INNER JOIN (SELECT NroHabilitacionCajero,TURNO FROM SOLTENIX.CAJEROS 
			                        WHERE (CodSucursal = @chrSuc OR @chrSuc = '') AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@dtmFechaDesde,112) and 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@dtmFechaHasta,112)
			                        AND TURNO = 1) C
		                        ON A.NroHabilitacionCajero = C.NroHabilitacionCajero AND C.TURNO = 1
		                        WHERE (A.CodSucursal = @chrSuc OR @chrSuc = '') AND A.ESTADO != 'A' AND A.COBRADO = 0 AND A.DESCUENTO = A.ANOTADO
		                        GROUP BY A.CodSucursal, A.CodPuntoDeVenta, A.FECHA, C.TURNO) AS A	
		                        INNER JOIN SOLTENIX.SUCURSALES S ON A.CodSucursal = S.CodSucursal 
		                        INNER JOIN SOLTENIX.PuntoDeVenta P ON A.CodPuntoDeVenta = P.CodPuntoDeVenta
		                        GROUP BY A.TURNO, S.NombreSucursal, P.DESCRIPCION, A.ANIO, A.MES, A.FECHA, A.DIA) AS A

		                        INNER JOIN 
		
		                        (SELECT S.NombreSucursal, P.DESCRIPCION AS PUNTO_VENTA, A.ANIO, A.MES, A.FECHA, A.DIA,
			                          SUM(A.AFLUENCIA) AS AFLUENCIA, SUM(A.PROMEDIO) AS PROMEDIO, SUM(A.VENTAS) AS VENTAS,
			                          'TARDE' AS TURNO FROM 
		                        (SELECT A.CodSucursal, A.CodPuntoDeVenta, DATEPART(YEAR, A.FECHA) AS ANIO, 
			                        DATEPART(month, A.FECHA) AS MES, A.FECHA, C.TURNO, DATENAME(dw, A.FECHA) AS DIA, 
			                        COUNT(*) AS AFLUENCIA, ROUND(SUM(A.COBRADO)/COUNT(*),2) AS PROMEDIO, SUM(COBRADO) AS VENTAS
		                        FROM [SOLTENIX].[FACTUR] A 
		                        INNER JOIN (SELECT NroHabilitacionCajero,TURNO FROM SOLTENIX.CAJEROS 
			                        WHERE (CodSucursal = @chrSuc OR @chrSuc = '') AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@dtmFechaDesde,112) and 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@dtmFechaHasta,112)
			                        AND TURNO = 0) C
		                        ON A.NroHabilitacionCajero = C.NroHabilitacionCajero AND C.TURNO = 0
		                        WHERE (A.CodSucursal = @chrSuc OR @chrSuc = '') AND A.ESTADO != 'A' AND NOT (A.COBRADO = 0 AND A.DESCUENTO = A.ANOTADO)
		                        GROUP BY A.CodSucursal, A.CodPuntoDeVenta, A.FECHA, C.TURNO
		                        UNION 
		                        SELECT A.CodSucursal, A.CodPuntoDeVenta, DATEPART(YEAR, A.FECHA) AS ANIO, 
			                        DATEPART(month, A.FECHA) AS MES, A.FECHA, C.TURNO, DATENAME(dw, A.FECHA) AS DIA, 
			                        COUNT(*) AS AFLUENCIA, ROUND(SUM(A.ANOTADO)/COUNT(*),2) AS PROMEDIO, SUM(A.ANOTADO) AS VENTAS
		                        FROM [SOLTENIX].[FACTUR] A 
		                        INNER JOIN (SELECT NroHabilitacionCajero,TURNO FROM SOLTENIX.CAJEROS 
			                        WHERE (CodSucursal = @chrSuc OR @chrSuc = '') AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@dtmFechaDesde,112) and 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@dtmFechaHasta,112)
			                        AND TURNO = 0) C
		                        ON A.NroHabilitacionCajero = C.NroHabilitacionCajero AND C.TURNO = 0
		                        WHERE (A.CodSucursal = @chrSuc OR @chrSuc = '') AND A.ESTADO != 'A' AND A.COBRADO = 0 AND A.DESCUENTO = A.ANOTADO
		                        GROUP BY A.CodSucursal, A.CodPuntoDeVenta, A.FECHA, C.TURNO) AS A	
		                        INNER JOIN SOLTENIX.SUCURSALES S ON A.CodSucursal = S.CodSucursal 
		                        INNER JOIN SOLTENIX.PuntoDeVenta P ON A.CodPuntoDeVenta = P.CodPuntoDeVenta
		                        GROUP BY A.TURNO,S.NombreSucursal, P.DESCRIPCION, A.ANIO, A.MES, A.FECHA, A.DIA) AS B
		                        ON A.NombreSucursal = B.NombreSucursal AND A.PUNTO_VENTA = B.PUNTO_VENTA AND A.FECHA = B.FECHA)
		                        ORDER BY NOMBRE_SUCURSAL, PUNTO_VENTA, ANIO, MES, FECHA";
            // The two date parameters bound only CAJEROS.FechaHora; the invoices themselves are
            // not filtered by their own FECHA. An invoice enters the report only through a cashier
            // session whose FechaHora falls in the range and whose branch matches, so the
            // session's day decides whether it is included.
            var parametros = new[]
                        {
                            new System.Data.SqlClient.SqlParameter("@dtmFechaDesde", pFechaDesde),
                            new System.Data.SqlClient.SqlParameter("@dtmFechaHasta", pFechaHasta),
                            new System.Data.SqlClient.SqlParameter("@chrSuc", pCodSucursal)
                        };
            // The morning and afternoon sides are joined on branch name, point-of-sale description
            // and date rather than on codes, so points of sale sharing a description in one branch
            // merge into one row. DIA comes from DATENAME, so the weekday names follow the
            // session's language setting.
            List<GerenciaDeOperacionesDto> dataOperaciones = contexto.Database.SqlQuery<GerenciaDeOperacionesDto>(sqlCommand,parametros).ToList();
            return dataOperaciones;
        }

        /// <summary>
        /// The inner query makes one row per branch, date and shift, placing a shift's amounts in
        /// its own columns with zeros elsewhere. The outer SUM then merges the morning and
        /// afternoon rows into one row per branch and date, and MIN(TURNO) picks 'Mañana' whenever
        /// both shifts exist.
        /// </summary>
        public List<TotalDeclaradoDto> ReporteTotalDeclarado (DateTime pFechaDesde,DateTime pFechaHasta ,EVNETECEntities contexto  ){
            // Bolivianos declared are the count of each denomination times its face value, for
            // example 3 x 200 + 2 x 0.50 = 601.00. ISNULL turns a shift into 0 when any single
            // denomination count is NULL. The cast to plain decimal has scale 0, so the result is
            // rounded to whole units and the coins below one boliviano are lost.
            string sqlCommand = $@"SELECT NOMBRE_SUCURSAL, FECHA, cast(SUM(DECLARADO_BSM) as decimal) DECLARADO_BS,
	                                cast(SUM(DECLARADO_USM) as decimal) DECLARADO_US,
	                                cast(SUM(DECLARADO_BST) as decimal) DECLARADO_BS1, cast(SUM(DECLARADO_UST) as decimal) DECLARADO_US1,
	                                cast(SUM(TOTAL_BS) as decimal) TOTAL_BS, cast(SUM(TOTAL_US) as decimal) TOTAL_US,
	                                MIN(TURNO) AS TURNO, @FECHA1 FECHA_HORA, @FECHA2 FECHA_HORA2
                                FROM
                                (SELECT S.NombreSucursal NOMBRE_SUCURSAL, convert (char(10),C.FECHA,103) as 'FECHA',
                                case when C.TURNO=1 then sum(isnull((C.BS200 * 200) + (C.BS100 * 100) + (C.BS50 * 50) + (C.BS20 * 20) + 
	                                (C.BS10 * 10) + (C.BS5 * 5) + (C.BS2 * 2) + (C.BS1 * 1) + (BS050 * 0.50) + (BS020 * 0.20) + (C.BS010 * 0.10),0)) 
                                else 0 end as DECLARADO_BSM ,
                                case when C.TURNO=1 then sum(isnull((C.US20 * 20) + (C.US10 * 10) + (C.US5 * 5) + (C.US2 * 2) + C.US1,0)) else 0 end as DECLARADO_USM ,
                                case when C.TURNO=0 then sum(isnull((C.BS200 * 200) + (C.BS100 * 100) + (C.BS50 * 50) + (C.BS20 * 20) + 
	                                (C.BS10 * 10) + (C.BS5 * 5) + (C.BS2 * 2) + (C.BS1 * 1) + (BS050 * 0.50) + (BS020 * 0.20) + (C.BS010 * 0.10),0)) 
                                else 0 end as DECLARADO_BST,
                                case when C.TURNO=0 then sum(isnull((C.US20 * 20) + (C.US10 * 10) + (C.US5 * 5) + (C.US2 * 2) + C.US1,0)) else 0 end as DECLARADO_UST , 
                                (select sum(isnull(0,0))FROM SOLTENIX.CAJEROS 
                                where convert(char(8),C.FECHA ,112)=convert(char(8),C.FECHA ,112))as TOTAL_BS, 
                                sum(isnull(0,0)) as TOTAL_US

                                ,case when C.TURNO= 1 then 'Mañana' else 'Tarde' end as TURNO 
                                ,@FECHA1 as FECHA_HORA, @FECHA2 as FECHA_HORA2

                                FROM SOLTENIX.CierreTurno C
                                LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = C.CodSucursal
                                WHERE  convert( varchar(8),C.FECHA ,112)
                                between convert( varchar(8),@FECHA1,112) and convert( varchar(8),@FECHA2,112)

                                GROUP BY S.NombreSucursal,C.FECHA,C.TURNO) AS T
                                GROUP BY T.NOMBRE_SUCURSAL,T.FECHA";

            // @FECHA1 and @FECHA2 bound CierreTurno.FECHA by day and are echoed into every row as
            // FECHA_HORA and FECHA_HORA2. The outer grouping uses FECHA formatted as dd/mm/yyyy
            // text (style 103), so all closings of a branch on one day merge into one row even
            // when their stored FECHA values differ. US1 is added without a multiplier, so 2 x 20
            // + 1 x 5 + 3 ones gives 48. Closings whose branch is missing from SUCURSALES get a
            // NULL NOMBRE_SUCURSAL, and all such closings on one day fall into the same row.
            var parametros = new[]
                {
                    new System.Data.SqlClient.SqlParameter("@FECHA1", pFechaDesde),
                    new System.Data.SqlClient.SqlParameter("@FECHA2", pFechaHasta)
                };
            // The outer query has no ORDER BY, so the list comes back in whatever order SQL Server
            // returns it. FECHA is text, so sorting on it orders by day of the month first.
            List<TotalDeclaradoDto> totalDeclarado = contexto.Database.SqlQuery<TotalDeclaradoDto>(sqlCommand,parametros).ToList();
            return totalDeclarado;
        }

    }
}
