/*
 * Builds and runs the sales statistics behind one report call. The call picks one T-SQL batch by
 * SucReporte ("00" or any other value) and by Tipo (F, H, P or C). It binds the caller's dates,
 * shift flag, branch code and slice length as named SqlParameters and materializes the rows
 * through the Entity Framework context the caller supplies. F yields one totals row, H one table
 * of fixed-length time slices inside one shift of one day, P per-article quantities and amounts,
 * and C per-article rows labelled by payment category. Every batch reads the Factur/FacturTemp
 * table pairs and keeps only invoices whose Estado is not 'A' and whose cashier row in Cajeros
 * matches the shift. No state is kept between calls.
 */
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;

namespace Soltenix.Gestor.Negocio
{
    public partial class GestorReporte : IGestorReporte
    {
        //Estadisticas
        public List<RepFlashHourlyDto> ConsultaEstadisticaVentasTodos<RepFlashHourlyDto>(DateTime pfechaIni, DateTime pfechaFin, string psucursal, bool pturno, int pminutos, string Tipo, string SucReporte, EVNETECEntities contexto)
        {
            // Holds the batch text for the chosen combination. Each matching Tipo branch below
            // overwrites it before running. When no branch matches, it stays empty and nothing is
            // sent to the database.
            string sqlQueryString = string.Empty;
            // Stays null unless one of the eight SucReporte/Tipo combinations runs a query. A Tipo
            // other than F, H, P or C therefore makes the method return null rather than an empty
            // list, and callers must check for that before iterating.
            List<RepFlashHourlyDto> listaFlashHourlyDto = null;            
            // Only the exact string "00" selects the first set of batches. Any other value goes to
            // the else set, and so does null, because the == comparison is simply false. Both sets
            // use the same Tipo codes and row shapes. They differ in how invoices are picked, how
            // amounts are taken and how time slices are written.
            if (SucReporte == "00")
            {
                // F returns one row with the total charged, the invoice count and the average
                // ticket for the branch, the shift and an inclusive whole-day range. Estado != 'A'
                // also drops rows whose Estado is NULL, because a comparison with NULL is never
                // true in a WHERE clause.
                if(Tipo == "F")
                {
                    // Each inner SELECT is an ungrouped aggregate over one table, so it always
                    // yields exactly one row. UNION ALL keeps both rows even when they are
                    // identical, which plain UNION would collapse. The outer query adds them and
                    // divides through NULLIF, so an empty range gives a NULL PROMEDIO instead of a
                    // divide-by-zero error. Example: 10 Factur invoices totalling 250.00 plus 2
                    // FacturTemp invoices totalling 30.00 give VENTAS 280.00, CANTIDAD 12 and
                    // PROMEDIO ROUND(280/12,2) = 23.33. Style 112 turns a datetime into a yyyymmdd
                    // string, so these comparisons test whole days and ignore the time.
                    sqlQueryString = @"
                         
                         select sum(t.VENTAS) as VENTAS, sum(t.CANTIDAD) as CANTIDAD , ROUND(sum(t.VENTAS)/NULLIF(sum(t.CANTIDAD),0),2) as PROMEDIO from
						(
							SELECT sum(Cobrado) AS VENTAS,count(*) CANTIDAD, 
							ROUND((sum(Cobrado)/count(*)),2) AS PROMEDIO
							FROM [SOLTENIX].[Factur]
							WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
							WHERE CodSucursal = @psucursal AND 
							convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
							convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
							AND Turno = @pturno) AND ESTADO != 'A'
                            and convert(varchar(8),[Fecha],112) >= convert(varchar(8),@pfechaIni,112) and 
							convert(varchar(8),[Fecha],112) <= convert(varchar(8),@pfechaFin,112)
                            and CodSucursal = @psucursal
							UNION ALL

							SELECT sum(Cobrado) AS VENTAS,count(*) CANTIDAD, 
							ROUND((sum(Cobrado)/count(*)),2) AS PROMEDIO
							FROM [SOLTENIX].[FacturTemp]
							WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
							WHERE CodSucursal = @psucursal AND 
							convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
							convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
							AND Turno = @pturno) AND ESTADO != 'A'
						) as t                  
                    ";
                    
                    // The SqlParameter objects are matched to the @ names inside the batch by
                    // name, so their order in the array does not affect binding. A DateTime value
                    // goes over as a datetime parameter, and the SQL removes its time part through
                    // the style-112 conversion.
                    SqlParameter fechaIni = new SqlParameter("@pfechaIni ", pfechaIni);
                    // The end date is inclusive. An invoice or cashier row at any hour of the
                    // pfechaFin day passes the <= test, because both sides are reduced to the same
                    // eight-digit day string before comparing.
                    SqlParameter fechaFin = new SqlParameter("@pfechaFin", pfechaFin);
                    // A bool value is inferred as a bit parameter, so Turno = @pturno compares
                    // against 1 for true and 0 for false. One call covers exactly one shift, and
                    // there is no value that selects both.
                    SqlParameter turno = new SqlParameter("@pturno", pturno);
                    // The branch code goes in as a string parameter and is compared with
                    // Cajeros.CodSucursal and, in the Factur part, with the invoice's own
                    // CodSucursal. No quoting is built into the SQL text.
                    SqlParameter sucursal = new SqlParameter("@psucursal", psucursal);
                    
                    // New SqlParameter instances are created on every call. An ADO.NET parameter
                    // can belong to only one command's parameter collection at a time, so sharing
                    // instances between executions would throw.
                    object[] parametros = new object[] { fechaIni, fechaFin, turno, sucursal };

                    // Database.SqlQuery runs the raw batch and fills one element per result row,
                    // matching each column to the property of the same name on the element type.
                    // ToList executes immediately and buffers every row, so the returned list no
                    // longer depends on the open reader.
                    listaFlashHourlyDto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sqlQueryString,parametros).ToList();
                }else if(Tipo == "H")
                {
                    // H finds a time window on pfechaIni and cuts it into slices of @intHora
                    // minutes. @MINHORATURNO1 is the earliest registration hour for shift 1 and
                    // @MINHORATURNO2 the earliest for shift 0, each the MIN of the Factur and
                    // FacturTemp values. ISNULL turns a table without matches into hour 0, which
                    // MIN then picks. For shift 1, @MINHORATURNO2 is reused for the latest shift-1
                    // hour. Example: shift-1 invoices from 07:42 to 13:15 give a start of 07:00
                    // and an end of 13:59:59, which smalldatetime rounds up to 14:00.
                    sqlQueryString = @"
                            DECLARE @MINHORATURNO1 INT
		                    DECLARE @MINHORATURNO2 INT
		                    DECLARE @MINFECHAHORA SMALLDATETIME
		                    DECLARE @MAXFECHAHORA SMALLDATETIME
		
		                    SET @MINHORATURNO1 = (
								Select min(T.hora) from
								(
								select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0 ) as hora
								from [SOLTENIX].[FACTUR] A INNER JOIN SOLTENIX.CAJEROS C 
								ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
								WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
								AND C.TURNO = 1 AND A.ESTADO != 'A'

								UNION

								select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0 ) as hora
								from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.CAJEROS C 
								ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
								WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
								AND C.TURNO = 1 AND A.ESTADO != 'A'
								) AS T
							);
		
		                    SET @MINHORATURNO2 = (
							Select min(T.hora) from
								(
									select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0 ) as hora				
									from [SOLTENIX].[FACTUR] A INNER JOIN SOLTENIX.CAJEROS C 
									ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
									WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
									AND C.TURNO = 0 AND A.ESTADO != 'A'

									UNION
									select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0 ) as hora				
									from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.CAJEROS C 
									ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
									WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
									AND C.TURNO = 0 AND A.ESTADO != 'A' 
								) AS T
							); 
		
		                    IF @pturno = 1 --TURNO MANANA
		                    BEGIN
			                    SET @MINFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + CAST(@MINHORATURNO1 AS VARCHAR) + ':' + '00:00' AS SMALLDATETIME)
			
			                    SET @MINHORATURNO2 = (
									Select max(T.hora) from
									(
										select isnull(DATEPART(HOUR,cast(MAX(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.Cajeros C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 1 AND A.ESTADO != 'A'

										UNION

										select isnull(DATEPART(HOUR,cast(MAX(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.Cajeros C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 1 AND A.ESTADO != 'A'
									) as t
								);
			
			                    SET @MAXFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + CAST(@MINHORATURNO2 AS VARCHAR) + ':' + '59:59' AS SMALLDATETIME)
		                    END
		                    ELSE --TURNO TARDE
		                    BEGIN
			                    SET @MINFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + CAST(@MINHORATURNO2 AS VARCHAR) + ':' + '00:00' AS SMALLDATETIME)
			                    SET @MAXFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + '23' + ':' + '59:59' AS SMALLDATETIME)
		                    END		
			
		                    CREATE TABLE #TMP (FECHA DATETIME, VENTAS DECIMAL(8,2), CANTIDAD INT, PROMEDIO DECIMAL(8,2))
		                    DECLARE @VERCANT INT
		
		                    WHILE @MINFECHAHORA < @MAXFECHAHORA
		                    BEGIN
			                    SET @VERCANT = (
								SELECT SUM(CANTIDAD) AS CANTIDAD FROM
								  (SELECT count(*) CANTIDAD
				                    FROM [SOLTENIX].[FACTUR] 
				                    WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                    WHERE CodSucursal = @psucursal AND 
				                    convert(varchar(8),[FechaHora],112) = convert(varchar(8),@pfechaIni,112)
				                    AND TURNO = @pturno) AND ESTADO != 'A' AND
				                    CONVERT(VARCHAR(8),FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@MINFECHAHORA,112) AND 
				                    cast(FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
				                    AND cast(FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
									UNION
									SELECT count(*) CANTIDAD
				                    FROM [SOLTENIX].[FacturTemp] 
				                    WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                    WHERE CodSucursal = @psucursal AND 
				                    convert(varchar(8),[FechaHora],112) = convert(varchar(8),@pfechaIni,112)
				                    AND TURNO = @pturno) AND ESTADO != 'A' AND
				                    CONVERT(VARCHAR(8),FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@MINFECHAHORA,112) AND 
				                    cast(FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
				                    AND cast(FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
									
									) AS T
								)
			                    IF @VERCANT != 0
			                    BEGIN
				                    INSERT INTO #TMP
				                    SELECT @MINFECHAHORA as FECHA,isnull(sum(COBRADO),0) AS VENTAS,count(*) CANTIDAD, 
					                    isnull(ROUND(sum(COBRADO)/count(*),2),0) AS PROMEDIO
					                    FROM [SOLTENIX].[FACTUR] 
					                    WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
					                    WHERE CodSucursal = @psucursal AND 
					                    convert(varchar(8),[FechaHora],112) = convert(varchar(8),@pfechaIni,112)
					                    AND TURNO = @pturno)  AND ESTADO != 'A' AND 
					                    CONVERT(VARCHAR(8),FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@MINFECHAHORA,112) AND 
					                    cast(FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
					                    AND cast(FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
									UNION ALL
									SELECT @MINFECHAHORA as FECHA,isnull(sum(COBRADO),0) AS VENTAS,count(*) CANTIDAD, 
					                    isnull(ROUND(sum(COBRADO)/count(*),2),0) AS PROMEDIO
					                    FROM [SOLTENIX].[FacturTemp] 
					                    WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
					                    WHERE CodSucursal = @psucursal AND 
					                    convert(varchar(8),[FechaHora],112) = convert(varchar(8),@pfechaIni,112)
					                    AND TURNO = @pturno)  AND ESTADO != 'A' AND 
					                    CONVERT(VARCHAR(8),FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@MINFECHAHORA,112) AND 
					                    cast(FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
					                    AND cast(FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
					
			                    END				
			                    
			                    set @MINFECHAHORA = cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
		                    END
		                    SELECT * FROM #TMP
		                    DROP TABLE #TMP
                    ";
                    // Only the start date is bound. The H batch covers a single day and never
                    // references @pfechaFin, so the pfechaFin argument has no effect in this
                    // branch.
                    SqlParameter fechaIni = new SqlParameter("@pfechaIni ", pfechaIni);
                    // Drives the IF @pturno = 1 branch of the batch. True uses the span from the
                    // first to the last shift-1 hour. False starts at the first shift-0 hour and
                    // ends at 23:59:59, which smalldatetime rounds up to midnight of the next day,
                    // so the last slice reaches the end of the day.
                    SqlParameter turno = new SqlParameter("@pturno", pturno);
                    // The branch code is applied in the per-slice filters, through the cashier
                    // subquery. The window bounds above are taken from registration hours and the
                    // shift flag alone.
                    SqlParameter sucursal = new SqlParameter("@psucursal", psucursal);
                    // Slice length in minutes, and it must be positive. With 0, DATEADD leaves
                    // @MINFECHAHORA unchanged and the WHILE loop never ends. With 30 and the
                    // 07:00–14:00 window, the loop runs for starts 07:00, 07:30 … 13:30, fourteen
                    // slices, and stops once the start equals 14:00.
                    SqlParameter intHora = new SqlParameter("@intHora", pminutos);
                    
                    // The array holds exactly the four names the H batch references. Binding a
                    // parameter the batch never uses, such as @pfechaFin, is not needed here.
                    object[] parametros = new object[] { fechaIni, turno, sucursal, intHora };

                    // In each slice, @VERCANT only decides whether anything is written. When
                    // either table has an invoice in [start, start + @intHora), the INSERT adds
                    // one row per table, because each SELECT is an ungrouped aggregate. A table
                    // with no invoices in that slice still adds a row with VENTAS 0 and CANTIDAD 0
                    // under the same FECHA. Registration times are cast to smalldatetime, so
                    // 07:29:45 counts as 07:30 and falls in the 07:30 slice. #TMP stores amounts
                    // as DECIMAL(8,2), so a value above 999999.99 fails the insert.
                    listaFlashHourlyDto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sqlQueryString,parametros).ToList();
                }else if(Tipo == "P")
                {
                    // P returns amounts per product. When both dates fall on the same day, the
                    // first block compares with = on that day. Otherwise the second block uses the
                    // inclusive range, and the blocks are otherwise alike. Lines are split into
                    // invoices whose Descuento is 0 or equals Cobrado and all other invoices, for
                    // Factur and for FacturTemp, so a product can appear in up to four rows. UNION
                    // removes only rows identical in every column. PROMEDIO is the average unit
                    // amount: 12.00 over 5 units gives 2.40.
                    sqlQueryString = @"
                            IF convert(varchar(8),@pfechaIni,112) = convert(varchar(8),@pfechaFin,112)
                            BEGIN
	                            SELECT B.[Articulo] AS ARTICULO,
		                            cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
		                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
	                            FROM [SOLTENIX].[FacturDetalle] A
	                            left JOIN [SOLTENIX].[StockProducto] B
	                            ON A.[CodProducto] = B.[CodProducto]
	                            left JOIN [SOLTENIX].[FACTUR] F 
	                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
	                            WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
	                            convert(varchar(8),F.[Fecha],112) = convert(varchar(8),@pfechaIni,112) AND  
	                            (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND 
	                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
	                            WHERE CodSucursal = @psucursal AND 
	                            convert(varchar(8),[FechaHora],112) = convert(varchar(8),@pfechaIni,112) AND 
	                            Turno = @pturno)
	                            GROUP BY A.[CodProducto], B.ARTICULO	
	                            UNION
 
	                            SELECT B.[Articulo] AS ARTICULO,
		                            cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
		                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
	                            FROM [SOLTENIX].[FacturDetalle] A
	                            left JOIN [SOLTENIX].[StockProducto] B
	                            ON A.[CodProducto] = B.[CodProducto]
	                            left JOIN [SOLTENIX].[FACTUR] F 
	                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
	                            WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
	                            convert(varchar(8),F.[Fecha],112) = convert(varchar(8),@pfechaIni,112) AND 
	                            NOT (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND
	                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
	                            WHERE CodSucursal = @psucursal AND 
	                            convert(varchar(8),[FechaHora],112) = convert(varchar(8),@pfechaIni,112) AND 			 
	                            Turno = @pturno)
	                            GROUP BY A.[CodProducto], B.ARTICULO

	                            UNION
	                            --TEMPORALES
		                            SELECT B.[Articulo] AS ARTICULO,
		                            cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
		                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
	                            FROM [SOLTENIX].[FacturDetalleTemp] A
	                            left JOIN [SOLTENIX].[StockProducto] B
	                            ON A.[CodProducto] = B.[CodProducto]
	                            left JOIN [SOLTENIX].[FacturTemp] F 
	                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
	                            WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
	                            convert(varchar(8),F.[Fecha],112) = convert(varchar(8),@pfechaIni,112) AND 
	                            (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND 
	                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
	                            WHERE CodSucursal = @psucursal AND 
	                            convert(varchar(8),[FechaHora],112) = convert(varchar(8),@pfechaIni,112) AND 
	                            Turno = @pturno)
	                            GROUP BY A.[CodProducto], B.ARTICULO	
	                            UNION
 
	                            SELECT B.[Articulo] AS ARTICULO,
		                            cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
		                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
	                            FROM [SOLTENIX].[FacturDetalleTemp] A
	                            left JOIN [SOLTENIX].[StockProducto] B
	                            ON A.[CodProducto] = B.[CodProducto]
	                            left JOIN [SOLTENIX].[FacturTemp] F 
	                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
	                            WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
	                            convert(varchar(8),F.[Fecha],112) = convert(varchar(8),@pfechaIni,112) AND 
	                            NOT (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND
	                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
	                            WHERE CodSucursal = @psucursal AND 
	                            convert(varchar(8),[FechaHora],112) = convert(varchar(8),@pfechaIni,112) AND 			 
	                            Turno = @pturno)
	                            GROUP BY A.[CodProducto], B.ARTICULO
	                            order by  articulo,ventas desc
                            END
                            ELSE
                            BEGIN
	                            SELECT B.[Articulo] AS ARTICULO,
		                            cast(SUM(A.Cantidad) as int) CANTIDAD,sum(A.Cobrado) AS VENTAS, 
		                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
	                            FROM [SOLTENIX].[FacturDetalle] A
	                            left JOIN [SOLTENIX].[StockProducto] B
	                            ON A.[CodProducto] = B.[CodProducto]
	                            left JOIN [SOLTENIX].[FACTUR] F 
	                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
	                            WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
	                            convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
	                            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND 
	                            (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND
	                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
	                            WHERE CodSucursal = @psucursal AND 
	                            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
	                            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
	                            Turno = @pturno)
	                            GROUP BY A.[CodProducto], B.ARTICULO	
	                            union
	                            SELECT B.[Articulo] AS ARTICULO,
		                            cast(SUM(A.Cantidad) as int) CANTIDAD,sum(A.Cobrado) AS VENTAS, 
		                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
	                            FROM [SOLTENIX].[FacturDetalle] A
	                            left JOIN [SOLTENIX].[StockProducto] B
	                            ON A.[CodProducto] = B.[CodProducto]
	                            left JOIN [SOLTENIX].[FACTUR] F 
	                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
	                            WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
	                            convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
	                            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND 
	                            NOT (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND
	                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
	                            WHERE CodSucursal = @psucursal AND 
	                            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
	                            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
	                            Turno = @pturno)
	                            GROUP BY A.[CodProducto], B.ARTICULO

	                            UNION
	                            --TEMPORALES
	                            SELECT B.[Articulo] AS ARTICULO,
		                            cast(SUM(A.Cantidad) as int) CANTIDAD,sum(A.Cobrado) AS VENTAS, 
		                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
	                            FROM [SOLTENIX].[FacturDetalleTemp] A
	                            left JOIN [SOLTENIX].[StockProducto] B
	                            ON A.[CodProducto] = B.[CodProducto]
	                            left JOIN [SOLTENIX].[FacturTemp] F 
	                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
	                            WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
	                            convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
	                            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND 
	                            (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND
	                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
	                            WHERE CodSucursal = @psucursal AND 
	                            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
	                            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
	                            Turno = @pturno)
	                            GROUP BY A.[CodProducto], B.ARTICULO	
	                            union
	                            SELECT B.[Articulo] AS ARTICULO,
		                            cast(SUM(A.Cantidad) as int) CANTIDAD,sum(A.Cobrado) AS VENTAS, 
		                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
	                            FROM [SOLTENIX].[FacturDetalleTemp] A
	                            left JOIN [SOLTENIX].[StockProducto] B
	                            ON A.[CodProducto] = B.[CodProducto]
	                            left JOIN [SOLTENIX].[FacturTemp] F 
	                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
	                            WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
	                            convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
	                            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND 
	                            NOT (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND
	                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
	                            WHERE CodSucursal = @psucursal AND 
	                            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
	                            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
	                            Turno = @pturno)
	                            GROUP BY A.[CodProducto], B.ARTICULO
	                            order by  articulo,ventas desc
                            END
                    ";
                    // Both dates are bound because the batch first compares their day strings to
                    // pick the same-day block or the range block.
                    SqlParameter fechaIni = new SqlParameter("@pfechaIni", pfechaIni);
                    // Read only by the range block. In the same-day block every condition uses
                    // pfechaIni alone, so the end date's time or value has no effect there.
                    SqlParameter fechaFin = new SqlParameter("@pfechaFin", pfechaFin);
                    // Compared with Cajeros.Turno in the cashier subquery of every SELECT in both
                    // blocks, so only lines from invoices handled by cashiers of that shift are
                    // counted.
                    SqlParameter turno = new SqlParameter("@pturno", pturno);
                    // Filters both the invoice's own CodSucursal and, through the subquery, the
                    // branch of its cashier row.
                    SqlParameter sucursal = new SqlParameter("@psucursal", psucursal);
                    
                    // The array has the same four parameters as the F branch. Their position is
                    // irrelevant because binding goes by name.
                    object[] parametros = new object[] { fechaIni, fechaFin, turno, sucursal };

                    // Both joins are LEFT JOINs, but the WHERE conditions on F reject lines whose
                    // invoice is missing, so that join keeps only matched lines. A line whose
                    // product has no StockProducto row survives with a NULL ARTICULO. The ORDER BY
                    // after the last SELECT sorts the whole union by article name, then by VENTAS
                    // descending.
                    listaFlashHourlyDto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sqlQueryString, parametros).ToList();

                }else if (Tipo == "C")
                {
                    // C labels each product row with a payment letter. 'C ' + ' ' + name yields
                    // the letter, two spaces, then the name. With Vales 0, an invoice goes to T
                    // when Cobrado equals Tarjeta, to D when Cobrado equals CuentasXCobrar, and to
                    // C when Cobrado differs from CuentasXCobrar, Tarjeta and Vales; a non-zero
                    // Vales sends it to V. R counts products from Refrigerios with VENTAS fixed at
                    // 0.00, filtered by their own FechaHoraRegistro, TURNO and CodSucursal.
                    // Example: Cobrado 40.00 with Tarjeta, CuentasXCobrar and Vales all 0 lands in
                    // C; with Tarjeta 40.00 instead, it lands in T.
                    sqlQueryString = @"
                            --CONTADO
		                    SELECT 'C ' + ' ' + B.[Articulo] AS ARTICULO, 
			                    cast(SUM(A.CANTIDAD) as int) CANTIDAD, sum(A.COBRADO) AS VENTAS
		                    FROM [SOLTENIX].[FacturDetalle] A
		                    INNER JOIN [SOLTENIX].[StockProducto] B
		                    ON A.[CodProducto] = B.[CodProducto]
		                    INNER JOIN [SOLTENIX].[FACTUR] F 
		                    ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
		                    WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
		                    ((F.Cobrado - F.CuentasXCobrar) != 0 AND (F.COBRADO - F.TARJETA) != 0 
		                    AND (F.cobrado - F.VALES) != 0) AND f.vales = 0 and
		                    convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                    convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
		                    F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                    WHERE CodSucursal = @psucursal AND 
			                    convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                    convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                    TURNO = @pturno)
		                    GROUP BY A.[CodProducto], B.[Articulo]
		                    UNION	
		                    --TARJETA
		                    SELECT 'T ' + ' ' + B.[Articulo] AS ARTICULO, 
			                    cast(SUM(A.CANTIDAD) as int) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                    FROM [SOLTENIX].[FacturDetalle]  A
		                    INNER JOIN [SOLTENIX].[StockProducto] B
		                    ON A.[CodProducto] = B.[CodProducto]
		                    INNER JOIN [SOLTENIX].[FACTUR] F 
		                    ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
		                    WHERE (F.COBRADO - F.TARJETA) = 0 AND F.VALES = 0
		                    AND F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
		                    convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                    convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
		                    F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                    WHERE CodSucursal = @psucursal AND 
			                    convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                    convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                    TURNO = @pturno) 
		                    GROUP BY A.[CodProducto], B.[Articulo]
		                    UNION	
		                    --CREDITO	
		                    SELECT 'D ' + ' ' + B.[Articulo] AS ARTICULO,
			                    cast(SUM(A.Cantidad) as int) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                    FROM [SOLTENIX].[FacturDetalle] A
		                    INNER JOIN [SOLTENIX].[StockProducto] B
		                    ON A.[CodProducto] = B.[CodProducto]
		                    INNER JOIN [SOLTENIX].[FACTUR] F 
		                    ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
		                    WHERE (F.Cobrado - F.CuentasXCobrar) = 0 AND F.VALES = 0
		                    AND F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
		                    convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                    convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
		                    F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                    WHERE CodSucursal = @psucursal AND 
			                    convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                    convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                    TURNO = @pturno)
		                    GROUP BY A.[CodProducto],  B.[Articulo]
		                    UNION
		                    --VALES
		                    SELECT 'V ' + ' ' + B.[Articulo] AS ARTICULO,
			                    cast(SUM(A.CANTIDAD) as int) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                    FROM [SOLTENIX].[FacturDetalle] A
		                    INNER JOIN [SOLTENIX].[StockProducto] B
		                    ON A.[CodProducto] = B.[CodProducto]
		                    INNER JOIN [SOLTENIX].[FACTUR] F 
		                    ON A.IdFactur = F.IdFactur	AND A.CodSucursal = F.CodSucursal
		                    WHERE F.CodSucursal = @psucursal 
		                     AND F.ESTADO != 'A' AND F.VALES != 0 AND 
		                    convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                    convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
		                    F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                    WHERE CodSucursal = @psucursal AND 
			                    convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                    convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                    TURNO = @pturno)
		                    GROUP BY A.[CodProducto],  B.[Articulo]
		                    UNION
		                    --REFRIGERIOS
		                    SELECT 'R ' + ' ' + B.[Articulo] AS ARTICULO,
			                    cast(SUM(C.CANTIDAD) as int) AS CANTIDAD, 0.00 AS VENTAS
			                    FROM [SOLTENIX].[REFRIGERIOS] A
			                    inner JOIN SOLTENIX.RefrigeriosDetalle C ON A.NumRefrigerio=C.NumRefrigerio AND A.CodSucursal=C.CodSucursal
			                    INNER JOIN [SOLTENIX].[StockProducto] B
			                    ON C.[CodProducto] = B.[CodProducto]
			                    WHERE A.CodSucursal = @psucursal AND
			                    convert(varchar(8),A.[FechaHoraRegistro],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                    convert(varchar(8),A.[FechaHoraRegistro],112) <= convert(varchar(8),@pfechaFin,112)
			                    AND A.TURNO = @pturno
			                    GROUP BY C.[CodProducto], B.[Articulo]

                        UNION 
                        --TEMPORALES
                     --CONTADO
		                    SELECT 'C ' + ' ' + B.[Articulo] AS ARTICULO, 
			                    cast(SUM(A.CANTIDAD) as int) CANTIDAD, sum(A.COBRADO) AS VENTAS
		                    FROM [SOLTENIX].[FacturDetalleTemp] A
		                    INNER JOIN [SOLTENIX].[StockProducto] B
		                    ON A.[CodProducto] = B.[CodProducto]
		                    INNER JOIN [SOLTENIX].[FacturTemp] F 
		                    ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
		                    WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
		                    ((F.Cobrado - F.CuentasXCobrar) != 0 AND (F.COBRADO - F.TARJETA) != 0 
		                    AND (F.cobrado - F.VALES) != 0) AND f.vales = 0 and
		                    convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                    convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
		                    F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                    WHERE CodSucursal = @psucursal AND 
			                    convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                    convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                    TURNO = @pturno)
		                    GROUP BY A.[CodProducto], B.[Articulo]
		                    UNION	
		                    --TARJETA
		                    SELECT 'T ' + ' ' + B.[Articulo] AS ARTICULO, 
			                    cast(SUM(A.CANTIDAD) as int) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                    FROM [SOLTENIX].[FacturDetalleTemp]  A
		                    INNER JOIN [SOLTENIX].[StockProducto] B
		                    ON A.[CodProducto] = B.[CodProducto]
		                    INNER JOIN [SOLTENIX].[FacturTemp] F 
		                    ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
		                    WHERE (F.COBRADO - F.TARJETA) = 0 AND F.VALES = 0
		                    AND F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
		                    convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                    convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
		                    F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                    WHERE CodSucursal = @psucursal AND 
			                    convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                    convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                    TURNO = @pturno) 
		                    GROUP BY A.[CodProducto], B.[Articulo]
		                    UNION	
		                    --CREDITO	
		                    SELECT 'D ' + ' ' + B.[Articulo] AS ARTICULO,
			                    cast(SUM(A.Cantidad) as int) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                    FROM [SOLTENIX].[FacturDetalleTemp] A
		                    INNER JOIN [SOLTENIX].[StockProducto] B
		                    ON A.[CodProducto] = B.[CodProducto]
		                    INNER JOIN [SOLTENIX].[FacturTemp] F 
		                    ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
		                    WHERE (F.Cobrado - F.CuentasXCobrar) = 0 AND F.VALES = 0
		                    AND F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
		                    convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                    convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
		                    F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                    WHERE CodSucursal = @psucursal AND 
			                    convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                    convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                    TURNO = @pturno)
		                    GROUP BY A.[CodProducto],  B.[Articulo]
		                    UNION
		                    --VALES
		                    SELECT 'V ' + ' ' + B.[Articulo] AS ARTICULO,
			                    cast(SUM(A.CANTIDAD) as int) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                    FROM [SOLTENIX].[FacturDetalleTemp] A
		                    INNER JOIN [SOLTENIX].[StockProducto] B
		                    ON A.[CodProducto] = B.[CodProducto]
		                    INNER JOIN [SOLTENIX].[FacturTemp] F 
		                    ON A.IdFactur = F.IdFactur	AND A.CodSucursal = F.CodSucursal
		                    WHERE F.CodSucursal = @psucursal 
		                     AND F.ESTADO != 'A' AND F.VALES != 0 AND 
		                    convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                    convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
		                    F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                    WHERE CodSucursal = @psucursal AND 
			                    convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                    convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                    TURNO = @pturno)
		                    GROUP BY A.[CodProducto],  B.[Articulo]
                    ";

                    // Dates are bound for the range conditions. This batch has no same-day block,
                    // so equal dates simply give a one-day range.
                    SqlParameter fechaIni = new SqlParameter("@pfechaIni", pfechaIni);
                    // The upper day of the range applies to invoice Fecha, cashier FechaHora and
                    // Refrigerios.FechaHoraRegistro alike.
                    SqlParameter fechaFin = new SqlParameter("@pfechaFin", pfechaFin);
                    // Used by the cashier subquery of each invoice category and directly against
                    // Refrigerios.TURNO for the R rows.
                    SqlParameter turno = new SqlParameter("@pturno", pturno);
                    // Matched against the invoice branch, the cashier branch and the Refrigerios
                    // branch in their respective parts.
                    SqlParameter sucursal = new SqlParameter("@psucursal", psucursal);

                    // Same four names as the other range batches, bound by name.
                    object[] parametros = new object[] { fechaIni, fechaFin, turno, sucursal };

                    // INNER JOINs drop detail lines whose product has no StockProducto row, unlike
                    // the LEFT JOINs of the P batch. The FacturTemp part repeats C, T, D and V
                    // without an R part. Its rows stay separate from the Factur rows, so a product
                    // sold in both appears twice under the same label unless every column matches
                    // and UNION keeps one. The rows carry no PROMEDIO column, and the batch has no
                    // ORDER BY.
                    listaFlashHourlyDto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sqlQueryString, parametros).ToList();

                }
            }
            else
            {
                // The non-"00" set. In its F and H batches, an invoice with Cobrado 0 and
                // Descuento equal to Anotado contributes its Anotado amount, and every other
                // invoice contributes Cobrado. The P and C batches use Cobrado from the detail
                // lines as in the "00" set.
                if (Tipo == "F")
                {
                    // Each table contributes one aggregate row built from derived table A. A takes
                    // Cobrado for ordinary invoices and Anotado for the zero-Cobrado case, so an
                    // invoice with non-NULL values falls on exactly one side. Invoices are picked
                    // through their cashier's FechaHora range, shift and branch plus their own
                    // CodSucursal. The invoice's Fecha is not compared here. Example: invoices
                    // with Cobrado 20.00 and 30.00, plus one with Cobrado 0, Anotado 15.00 and
                    // Descuento 15.00, give VENTAS 65.00, CANTIDAD 3 and PROMEDIO ROUND(65/3,2) =
                    // 21.67.
                    sqlQueryString = @"
                        SELECT SUM(T.VENTAS) AS VENTAS , SUM(T.CANTIDAD) AS CANTIDAD , ROUND(SUM(T.VENTAS)/NULLIF(SUM(T.CANTIDAD),0),2) AS PROMEDIO FROM 
						(
						SELECT SUM(A.VENTAS) VENTAS, count(*) CANTIDAD, ROUND(SUM(A.VENTAS)/COUNT(*),2) PROMEDIO 
		                FROM (SELECT Cobrado AS VENTAS
			                FROM [SOLTENIX].[Factur]
			                WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
			                WHERE CodSucursal = @psucursal AND 
			                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
			                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
			                AND Turno = @pturno) 
			                AND Estado != 'A' AND CodSucursal = @psucursal
			                AND NOT (Cobrado = 0 AND Descuento = Anotado)
			                UNION ALL
			                SELECT ANOTADO AS VENTAS
			                FROM [SOLTENIX].[Factur]
			                WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
			                WHERE CodSucursal = @psucursal AND 
			                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
			                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
			                AND Turno = @pturno) 
			                AND Estado != 'A' AND CodSucursal = @psucursal AND
			                Cobrado = 0 AND Descuento = Anotado) AS A

						UNION ALL
						---TEMPORALES
						SELECT SUM(A.VENTAS) VENTAS, count(*) CANTIDAD, ROUND(SUM(A.VENTAS)/COUNT(*),2) PROMEDIO 
		                FROM (SELECT Cobrado AS VENTAS
			                FROM [SOLTENIX].[FacturTemp]
			                WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
			                WHERE CodSucursal = @psucursal AND 
			                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
			                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
			                AND Turno = @pturno) 
			                AND Estado != 'A' AND CodSucursal = @psucursal
			                AND NOT (Cobrado = 0 AND Descuento = Anotado)
			                UNION ALL
			                SELECT ANOTADO AS VENTAS
			                FROM [SOLTENIX].[FacturTemp]
			                WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
			                WHERE CodSucursal = @psucursal AND 
			                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
			                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
			                AND Turno = @pturno) 
			                AND Estado != 'A' AND CodSucursal = @psucursal AND
			                Cobrado = 0 AND Descuento = Anotado) AS A
							) AS T
                    ";
                    // The start day of the inclusive range checked against Cajeros.FechaHora in
                    // all four cashier subqueries.
                    SqlParameter fechaIni = new SqlParameter("@pfechaIni", pfechaIni);
                    // The end day of the same range. An invoice is included through its cashier
                    // row even if its own Fecha lies outside, because only FechaHora is tested.
                    SqlParameter fechaFin = new SqlParameter("@pfechaFin", pfechaFin);
                    // Bit parameter compared with Cajeros.Turno in each cashier subquery.
                    SqlParameter turno = new SqlParameter("@pturno", pturno);
                    // Restricts both the cashier subquery and the invoice's own CodSucursal, so
                    // both must name the same branch.
                    SqlParameter sucursal = new SqlParameter("@psucursal", psucursal);

                    // Four named parameters, in any order.
                    object[] parametros = new object[] { fechaIni, fechaFin, turno, sucursal };

                    // Always returns exactly one row, even for an empty range. In that case the
                    // sums come back NULL and NULLIF keeps PROMEDIO NULL instead of raising a
                    // division error.
                    listaFlashHourlyDto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sqlQueryString,parametros).ToList();

                }else if(Tipo == "H")
                {
                    // The window logic matches the "00" H batch. Bounds come from the earliest
                    // shift-1 or shift-0 registration hour of pfechaIni in either table, with
                    // ISNULL giving hour 0 to a table without matches. The end is either the last
                    // shift-1 hour plus 59:59 or 23:59:59, and smalldatetime rounds both up to the
                    // next whole minute. The slice filters differ: invoices join Cajeros on
                    // cashier number and branch, and the cashier row's FechaHora must fall on the
                    // same day as the invoice registration.
                    sqlQueryString = @"
                            DECLARE @MINHORATURNO1 INT
		                    DECLARE @MINHORATURNO2 INT
		                    DECLARE @MINFECHAHORA SMALLDATETIME
		                    DECLARE @MAXFECHAHORA SMALLDATETIME
		
		                    SET @MINHORATURNO1 = (
								Select min(T.hora) from
								(
								select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0 ) as hora
								from [SOLTENIX].[FACTUR] A INNER JOIN SOLTENIX.CAJEROS C 
								ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
								WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
								AND C.TURNO = 1 AND A.ESTADO != 'A'

								UNION

								select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0 ) as hora
								from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.CAJEROS C 
								ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
								WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
								AND C.TURNO = 1 AND A.ESTADO != 'A'
								) AS T
							);		
		                  
						 SET @MINHORATURNO2 = (
							Select min(T.hora) from
								(
									select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0 ) as hora				
									from [SOLTENIX].[FACTUR] A INNER JOIN SOLTENIX.CAJEROS C 
									ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
									WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
									AND C.TURNO = 0 AND A.ESTADO != 'A'

									UNION
									select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0 ) as hora				
									from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.CAJEROS C 
									ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
									WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
									AND C.TURNO = 0 AND A.ESTADO != 'A' 
								) AS T
							); 
		
		                    IF @pturno = 1 --TURNO MANANA
		                    BEGIN
			                    SET @MINFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + CAST(@MINHORATURNO1 AS VARCHAR) + ':' + '00:00' AS SMALLDATETIME)
						                     
								 SET @MINHORATURNO2 = (
									Select max(T.hora) from
									(
										select isnull(DATEPART(HOUR,cast(MAX(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.Cajeros C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 1 AND A.ESTADO != 'A'

										UNION

										select isnull(DATEPART(HOUR,cast(MAX(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.Cajeros C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 1 AND A.ESTADO != 'A'
									) as t
								);
			
			                    SET @MAXFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + CAST(@MINHORATURNO2 AS VARCHAR) + ':' + '59:59' AS SMALLDATETIME)
		                    END
		                    ELSE --TURNO TARDE
		                    BEGIN
			                    SET @MINFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + CAST(@MINHORATURNO2 AS VARCHAR) + ':' + '00:00' AS SMALLDATETIME)
			                    SET @MAXFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + '23' + ':' + '59:59' AS SMALLDATETIME)
		                    END

		
		                    CREATE TABLE #TMP (FECHA DATETIME, VENTAS DECIMAL(8,2), CANTIDAD INT, PROMEDIO DECIMAL(8,2))
		                    DECLARE @VERCANT INT
		
		                    WHILE @MINFECHAHORA < @MAXFECHAHORA
		                    BEGIN
			                    SET @VERCANT = (
									SELECT SUM(CANTIDAD) AS CANTIDAD FROM
									(
									SELECT COUNT(FACTURA) AS CANTIDAD FROM SOLTENIX.[Factur] A
				                    INNER JOIN SOLTENIX.Cajeros B 
				                    ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
				                    WHERE Estado != 'A' AND
				                    CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
				                    AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
				                    AND B.Turno = @pturno AND A.CodSucursal = @psucursal
				                    AND cast(FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
				                    AND cast(FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
									UNION ALL
									SELECT COUNT(FACTURA) AS CANTIDAD FROM SOLTENIX.[FacturTemp] A
				                    INNER JOIN SOLTENIX.Cajeros B 
				                    ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
				                    WHERE Estado != 'A' AND
				                    CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
				                    AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
				                    AND B.Turno = @pturno AND A.CodSucursal = @psucursal
				                    AND cast(FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
				                    AND cast(FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
										
										)	AS T	
									);
									  
			                    IF @VERCANT != 0
			                    BEGIN
				                    INSERT INTO #TMP
				                    SELECT @MINFECHAHORA as FECHA,SUM(A.VENTAS) AS VENTAS, @VERCANT AS CANTIDAD, ROUND(SUM(A.VENTAS)/@VERCANT,2) PROMEDIO
				                    FROM 	
				                    (
									SELECT Cobrado AS VENTAS FROM SOLTENIX.[Factur] A
				                    INNER JOIN SOLTENIX.Cajeros B 
				                    ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
				                    WHERE Estado != 'A' AND
				                    CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
				                    AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
				                    AND B.Turno = @pturno AND A.CodSucursal = @psucursal
				                    AND cast(FechaHoraRegistro as smalldatetime) >= @MINFECHAHORA
				                    AND cast(FechaHoraRegistro as smalldatetime) < DATEADD(minute,@intHora,@MINFECHAHORA)
				                    AND NOT (Cobrado = 0 AND Anotado = Descuento)
				                    UNION ALL
				                    SELECT ANOTADO AS VENTAS FROM SOLTENIX.[Factur] A
				                    INNER JOIN SOLTENIX.Cajeros B 
				                    ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
				                    WHERE Estado != 'A' AND
				                    CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
				                    AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
				                    AND B.Turno = @pturno AND A.CodSucursal = @psucursal
				                    AND cast(FechaHoraRegistro as smalldatetime) >= @MINFECHAHORA 
				                    AND cast(FechaHoraRegistro as smalldatetime) < DATEADD(minute,@intHora,@MINFECHAHORA)
				                    AND Cobrado = 0 AND Anotado = Descuento
										
										UNION ALL
										--TEMPORALES
									  SELECT Cobrado AS VENTAS FROM SOLTENIX.[FacturTemp] A
				                    INNER JOIN SOLTENIX.Cajeros B 
				                    ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
				                    WHERE Estado != 'A' AND
				                    CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
				                    AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
				                    AND B.Turno = @pturno AND A.CodSucursal = @psucursal
				                    AND cast(FechaHoraRegistro as smalldatetime) >= @MINFECHAHORA
				                    AND cast(FechaHoraRegistro as smalldatetime) < DATEADD(minute,@intHora,@MINFECHAHORA)
				                    AND NOT (Cobrado = 0 AND Anotado = Descuento)
				                    UNION ALL
				                    SELECT ANOTADO AS VENTAS FROM SOLTENIX.[FacturTemp] A
				                    INNER JOIN SOLTENIX.Cajeros B 
				                    ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
				                    WHERE Estado != 'A' AND
				                    CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
				                    AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
				                    AND B.Turno = @pturno AND A.CodSucursal = @psucursal
				                    AND cast(FechaHoraRegistro as smalldatetime) >= @MINFECHAHORA 
				                    AND cast(FechaHoraRegistro as smalldatetime) < DATEADD(minute,@intHora,@MINFECHAHORA)
				                    AND Cobrado = 0 AND Anotado = Descuento
				                    ) AS A				
					
			                    END
			
			                    --SET @MINVENTA = @MINVENTA + @intHora
			                    set @MINFECHAHORA = cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
		                    END
		                    SELECT * FROM #TMP
		                    DROP TABLE #TMP	
                        ";

                    // Only the start day is bound, since the batch works on a single day and never
                    // reads @pfechaFin.
                    SqlParameter fechaIni = new SqlParameter("@pfechaIni", pfechaIni);
                    // True runs the shift-1 window from the first to the last shift-1 hour. False
                    // runs from the first shift-0 hour to midnight.
                    SqlParameter turno = new SqlParameter("@pturno", pturno);
                    // Compared with the invoice's CodSucursal. The join condition also ties the
                    // invoice to a cashier row of that same branch.
                    SqlParameter sucursal = new SqlParameter("@psucursal", psucursal);
                    // Slice length in minutes. It must be positive, or the WHILE loop never
                    // advances. Example: a shift-0 window from 14:00 to midnight with 15-minute
                    // slices runs forty iterations, from 14:00 through 23:45.
                    SqlParameter intHora = new SqlParameter("@intHora", pminutos);
                    
                    // Same four names the batch declares as parameters: start date, shift, branch
                    // and slice length.
                    object[] parametros = new object[] { fechaIni, turno, sucursal, intHora };

                    // Each non-empty slice adds exactly one row to #TMP. @VERCANT sums
                    // COUNT(FACTURA) from both tables through UNION ALL and is stored as CANTIDAD.
                    // PROMEDIO is the slice total divided by @VERCANT. Example: a 30-minute slice
                    // with three invoices totalling 50.00 gives CANTIDAD 3 and PROMEDIO 16.67.
                    // Slices without invoices add nothing, so gaps in FECHA mark empty periods.
                    // The final SELECT * has no ORDER BY.
                    listaFlashHourlyDto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sqlQueryString,parametros).ToList();

                }else if(Tipo == "P")
                {
                    // Inner SELECTs total the detail lines of Factur and of FacturTemp per
                    // article, with no discount split and no separate same-day block. The outer
                    // query groups by ARTICULO again to merge the permanent and temporary rows of
                    // each article. Example: 3 units for 9.00 in Factur and 2 units for 6.00 in
                    // FacturTemp give CANTIDAD 5 and VENTAS 15.00. The final sort is by article
                    // name, then by VENTAS descending.
                    sqlQueryString = @"
                        SELECT T.ARTICULO,SUM(T.CANTIDAD)AS CANTIDAD, SUM(T.VENTAS) AS VENTAS,
						SUM(T.PROMEDIO)   AS PROMEDIO  FROM
						(
						SELECT B.[Articulo] AS ARTICULO,
				            cast(SUM(A.Cantidad) as int) CANTIDAD,sum(A.Cobrado) AS VENTAS, 
				            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
			            FROM [SOLTENIX].[FacturDetalle] A
			            left JOIN [SOLTENIX].[StockProducto] B
			            ON A.[CodProducto] = B.[CodProducto]
			            left JOIN [SOLTENIX].[Factur] F 
			            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
			            WHERE F.CodSucursal = @psucursal  AND F.Estado != 'A' AND
			            convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
			            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND  
			            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros
			            WHERE CodSucursal = @psucursal AND 
			            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			            Turno = @pturno)
			            GROUP BY ARTICULO 

						UNION
						SELECT B.[Articulo] AS ARTICULO,
				            cast(SUM(A.Cantidad) as int) CANTIDAD,sum(A.Cobrado) AS VENTAS, 
				            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
			            FROM [SOLTENIX].[FacturDetalleTemp] A
			            left JOIN [SOLTENIX].[StockProducto] B
			            ON A.[CodProducto] = B.[CodProducto]
			            left JOIN [SOLTENIX].[FacturTemp] F 
			            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
			            WHERE F.CodSucursal = @psucursal  AND F.Estado != 'A' AND
			            convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
			            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND  
			            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros
			            WHERE CodSucursal = @psucursal AND 
			            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			            Turno = @pturno)
			            GROUP BY ARTICULO 
						)AS T
                        group by T.ARTICULO
			            order by  articulo,ventas desc
                    ";
                    // Start of the inclusive range, applied both to the invoice Fecha and to the
                    // cashier FechaHora.
                    SqlParameter fechaIni = new SqlParameter("@pfechaIni", pfechaIni);
                    // End of the same range. Equal start and end dates give a single day.
                    SqlParameter fechaFin = new SqlParameter("@pfechaFin", pfechaFin);
                    // Compared with Cajeros.Turno in the cashier subquery of both inner SELECTs.
                    SqlParameter turno = new SqlParameter("@pturno", pturno);
                    // Branch code for both the invoice and its cashier row.
                    SqlParameter sucursal = new SqlParameter("@psucursal", psucursal);

                    // Bound by name like the other range batches.
                    object[] parametros = new object[] { fechaIni, fechaFin, turno, sucursal };

                    // The LEFT JOINs behave as in the "00" P batch. The WHERE on F drops lines
                    // without an invoice, and products missing from StockProducto are grouped
                    // together under a NULL article name.
                    listaFlashHourlyDto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sqlQueryString, parametros).ToList();

                }else if(Tipo == "C")
                {
                    // Same categories, labels and conditions as the "00" C batch. C, T, D and V
                    // come from Factur, R from Refrigerios with VENTAS 0.00, then C, T, D and V
                    // again from FacturTemp. Each category is grouped by product code and article
                    // name, so two product codes sharing a name give two rows. The UNION between
                    // categories never merges them, since their label letters differ.
                    sqlQueryString = @"
                            --CONTADO
			                SELECT 'C ' + ' ' + B.[Articulo] AS ARTICULO, 
				                cast(SUM(A.Cantidad) as int) CANTIDAD, sum(A.Cobrado) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalle] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[Factur] F 
			                ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
			                WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
			                ((F.Cobrado - F.CuentasXCobrar) != 0 AND (F.COBRADO - F.TARJETA) != 0 
			                AND (F.cobrado - F.Vales) != 0) AND f.vales = 0 and
			                convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno)
			                GROUP BY A.[CodProducto], B.Articulo
			                UNION	
			                --TARJETA
			                SELECT 'T ' + ' ' + B.[Articulo] AS ARTICULO, 
				                cast(SUM(A.Cantidad) as int) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalle] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[Factur] F 
			                ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
			                WHERE (F.Cobrado - F.Tarjeta) = 0 AND F.VALES = 0
			                AND F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
			                convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno) 
			                GROUP BY A.[CodProducto], B.Articulo
			                UNION	
			                --CREDITO	
			                SELECT 'D ' + ' ' + B.[Articulo] AS ARTICULO,
				                cast(SUM(A.Cantidad) as int) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalle] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FACTUR] F 
			                ON A.IdFactur = F.IdFactur	AND A.CodSucursal = F.CodSucursal
			                WHERE (F.Cobrado - F.CuentasXCobrar) = 0 AND F.Vales = 0
			                AND F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
			                convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno)
			                GROUP BY A.[CodProducto],  B.Articulo
			                UNION
			                --VALES
			                SELECT 'V ' + ' ' + B.[Articulo] AS ARTICULO,
				                cast(SUM(A.Cantidad) as int) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalle] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[Factur] F 
			                ON A.IdFactur = F.IdFactur	AND A.CodSucursal = F.CodSucursal
			                WHERE F.CodSucursal = @psucursal 
			                 AND F.Estado != 'A' AND F.VALES != 0 AND 
			                convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno)
			                GROUP BY A.[CodProducto],  B.Articulo
			                UNION
			                --REFRIGERIOS
			                SELECT 'R ' + ' ' + B.[Articulo] AS ARTICULO,
				                cast(SUM(C.Cantidad) as int) AS CANTIDAD, 0.00 AS VENTAS
				                FROM [SOLTENIX].[Refrigerios] A
				                INNER JOIN SOLTENIX.RefrigeriosDetalle C ON A.NumRefrigerio=C.NumRefrigerio AND A.CodSucursal=C.CodSucursal
				                INNER JOIN [SOLTENIX].[StockProducto] B
				                ON c.[CodProducto] = B.[CodProducto]
				                WHERE A.CodSucursal = @psucursal AND
				                convert(varchar(8),A.[FechaHoraRegistro],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),A.[FechaHoraRegistro],112) <= convert(varchar(8),@pfechaFin,112)
				                AND A.TURNO = @pturno
				                GROUP BY C.[CodProducto], B.Articulo
                            UNION
                            --TEMPORALES
                         --CONTADO
			                SELECT 'C ' + ' ' + B.[Articulo] AS ARTICULO, 
				                cast(SUM(A.Cantidad) as int) CANTIDAD, sum(A.Cobrado) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalleTemp] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FacturTemp] F 
			                ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
			                WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
			                ((F.Cobrado - F.CuentasXCobrar) != 0 AND (F.COBRADO - F.TARJETA) != 0 
			                AND (F.cobrado - F.Vales) != 0) AND f.vales = 0 and
			                convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno)
			                GROUP BY A.[CodProducto], B.Articulo
			                UNION	
			                --TARJETA
			                SELECT 'T ' + ' ' + B.[Articulo] AS ARTICULO, 
				                cast(SUM(A.Cantidad) as int) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalleTemp] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FacturTemp] F 
			                ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
			                WHERE (F.Cobrado - F.Tarjeta) = 0 AND F.VALES = 0
			                AND F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
			                convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno) 
			                GROUP BY A.[CodProducto], B.Articulo
			                UNION	
			                --CREDITO	
			                SELECT 'D ' + ' ' + B.[Articulo] AS ARTICULO,
				                cast(SUM(A.Cantidad) as int) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalleTemp] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FacturTemp] F 
			                ON A.IdFactur = F.IdFactur	AND A.CodSucursal = F.CodSucursal
			                WHERE (F.Cobrado - F.CuentasXCobrar) = 0 AND F.Vales = 0
			                AND F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND 
			                convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno)
			                GROUP BY A.[CodProducto],  B.Articulo
			                UNION
			                --VALES
			                SELECT 'V ' + ' ' + B.[Articulo] AS ARTICULO,
				                cast(SUM(A.Cantidad) as int) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalleTemp] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FacturTemp] F 
			                ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal	
			                WHERE F.CodSucursal = @psucursal 
			                 AND F.Estado != 'A' AND F.VALES != 0 AND 
			                convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno)
			                GROUP BY A.[CodProducto],  B.Articulo
                    ";
                    // Inclusive day range for invoices, cashier rows and Refrigerios registrations
                    // alike.
                    SqlParameter fechaIni = new SqlParameter("@pfechaIni", pfechaIni);
                    // Upper day of that range. The time of day is removed by the style-112
                    // conversion.
                    SqlParameter fechaFin = new SqlParameter("@pfechaFin", pfechaFin);
                    // Compared with Cajeros.Turno for invoice categories and with
                    // Refrigerios.TURNO for the R rows.
                    SqlParameter turno = new SqlParameter("@pturno", pturno);
                    // Matched against invoice, cashier and Refrigerios branch columns.
                    SqlParameter sucursal = new SqlParameter("@psucursal", psucursal);

                    // Four named parameters bound by name, in any order.
                    object[] parametros = new object[] { fechaIni, fechaFin, turno, sucursal };

                    // Result rows carry ARTICULO, CANTIDAD and VENTAS only, one per product per
                    // category and table. Their order is not guaranteed, because the batch has no
                    // ORDER BY.
                    listaFlashHourlyDto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sqlQueryString, parametros).ToList();
                }
            }
            
            // Null when Tipo matched none of F, H, P or C. Otherwise it returns the buffered rows
            // of the executed batch. For F this is a single row; the other batches can return an
            // empty list.
            return listaFlashHourlyDto;
        }
    }
}
