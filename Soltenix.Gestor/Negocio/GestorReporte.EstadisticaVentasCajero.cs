/*
 * Computes sales statistics for one cashier by running hand-written T-SQL through the caller's
 * Entity Framework context and mapping the result rows onto the type the caller chooses. Two
 * switches pick one of eight scripts. SucReporte equal to "00" or not selects the family. Tipo "F"
 * gives one totals row, "H" gives totals per time slot, "P" gives totals per product, and "C"
 * gives totals per product split by payment kind. Every script reads both Factur and FacturTemp
 * (and their detail tables), most parts tie invoices to Cajeros sessions of the branch and turn,
 * and rows with Estado 'A' are excluded in most parts. Values are bound as named SqlParameter
 * objects, and the result is a fully read list, or null.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using Soltenix.Comun;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco;
using Newtonsoft.Json;
using Poco = Soltenix.Poco;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Negocio
{
    public partial class GestorReporte : IGestorReporte
    {

        /// <summary>
        /// Reports on one cashier (pcodUsuario) at one branch (psucursal) and turn (pturno) over
        /// the calendar days pfechaIni to pfechaFin. The time of day on both dates is ignored
        /// because every date comparison first converts both sides to an eight-character yyyymmdd
        /// string with style 112, and such strings sort in calendar order. The type parameter is
        /// whatever the caller supplies; SqlQuery fills its properties from the query's column
        /// aliases by name, so each Tipo needs a type shaped for its own columns. pminutos is read
        /// only by Tipo "H".
        /// </summary>
        public List<RepFlashHourlyDto> ConsultaEstadisticaVentas<RepFlashHourlyDto>(DateTime pfechaIni,
            DateTime pfechaFin, string psucursal, bool pturno, int pminutos, string Tipo, string pcodUsuario, string SucReporte, EVNETECEntities contexto)
        {
            // Holds the script of the selected branch. It is assigned only inside a matching Tipo
            // branch, and each assignment is followed by its own SqlQuery call, so the empty value
            // is never sent to the database.
            string sql = string.Empty;
            // Stays null when Tipo is none of "F", "H", "P" or "C". C# string equality is exact
            // and case-sensitive, so "f" also leaves it null. Callers therefore get null rather
            // than an empty list for an unknown Tipo, while a known Tipo always yields a list,
            // possibly empty.
            List<RepFlashHourlyDto> repVentaProducto = null;

            // "00" selects the first family of scripts; any other value, null included, selects
            // the second. In the second family, "F" and "H" count an invoice with Cobrado 0 and
            // Descuento equal to Anotado at its Anotado amount, "H" joins Cajeros on branch and
            // user as well as session number, "P" also joins detail to header on CodSucursal, and
            // "C" requires the session cashier to be pcodUsuario in every invoice part.
            if (SucReporte == "00")
            {

                #region Flash sin parametro de sucursales pfechaIni, pfechaFin, psucursal, pturno, pcodUsuario
                // Tipo "F" gives one summary row. Sessions are chosen by their Cajeros.FechaHora
                // inside the day range, and every invoice of those sessions is counted, whatever
                // the invoice's own date.
                if (Tipo == "F")
                {
                    // Each half of the UNION ALL sums COBRADO and counts the invoices of one table
                    // whose NroHabilitacionCajero belongs to a session of this branch, cashier and
                    // turn. The outer SELECT adds the two halves and recomputes the average from
                    // the totals, so the per-half PROMEDIO columns are never read. NULLIF turns a
                    // zero total count into NULL, so the outer division cannot divide by zero.
                    // Example: 60.00 over 2 invoices in Factur and 30.00 over 1 invoice in
                    // FacturTemp give VENTAS 90.00, CANTIDAD 3 and PROMEDIO 30.00.
                    sql = @"
                            SELECT SUM(T.VENTAS) AS VENTAS, SUM(T.CANTIDAD) AS CANTIDAD, ROUND(SUM(T.VENTAS)/NULLIF(SUM(T.CANTIDAD),0),2) AS PROMEDIO FROM
                                (
                            SELECT sum(COBRADO) AS VENTAS,count(*) CANTIDAD, 
			                ROUND((sum(COBRADO)/count(*)),2) AS PROMEDIO
			                FROM [SOLTENIX].[Factur]
			                WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND [CodUsuarioCajero] = @pcodUsuario AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
				                AND Turno = @pturno AND ESTADO != 'A')

                            UNION ALL

                            SELECT sum(COBRADO) AS VENTAS,count(*) CANTIDAD, 
			                ROUND((sum(COBRADO)/count(*)),2) AS PROMEDIO
			                FROM [SOLTENIX].[FacturTemp]
			                WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND [CodUsuarioCajero] = @pcodUsuario AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
				                AND Turno = @pturno AND ESTADO != 'A')
                            ) AS T
                    ";

                    // SqlQuery binds these objects by their @-names, so their order in the call
                    // need not follow the script.
                    SqlParameter entidad = new SqlParameter("@pfechaIni ", pfechaIni);
                    // pfechaFin is the inclusive last day. Because the comparison is on yyyymmdd
                    // strings, <= keeps sessions opened at any hour of that day.
                    SqlParameter entidad2 = new SqlParameter("@pfechaFin", pfechaFin);
                    // In this summary the cashier is matched only against
                    // Cajeros.CodUsuarioCajero; the invoice's own CodUsuario is not checked.
                    SqlParameter entidad3 = new SqlParameter("@pcodUsuario", pcodUsuario);
                    // psucursal filters the sessions, not the invoices, so an invoice is tied to
                    // the branch only through its session.
                    SqlParameter entidad4 = new SqlParameter("@psucursal", psucursal);
                    // The bool becomes a SQL bit, so true matches Turno 1 and false matches Turno
                    // 0.
                    SqlParameter entidad5 = new SqlParameter("@pturno", pturno);

                    // ToList runs the script at once on the caller's context, which this method
                    // never disposes. An aggregate without GROUP BY always returns exactly one
                    // row, so the list has one element. When nothing matches, CANTIDAD is 0 while
                    // VENTAS and PROMEDIO are NULL, and the target type's properties must be able
                    // to hold NULL.
                    repVentaProducto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sql, entidad, entidad2, entidad3, entidad4, entidad5).ToList();
                }
                #endregion

                #region Tipo "H"
                else if (Tipo == "H")
                {


                    // Cuts one day into slots of @intHora minutes and returns a row for each slot
                    // that holds at least one invoice of this cashier, branch and turn. The window
                    // is taken from all non-'A' invoices on the pfechaIni day in both tables, for
                    // every cashier and branch. For turn 1 it runs from the hour of the earliest
                    // turn-1 invoice to the end of the hour of the latest one. Otherwise it runs
                    // from the hour of the earliest turn-0 invoice to 23:59:59. Each table feeds
                    // MIN and MAX through ISNULL(...,0), so a table without such invoices
                    // contributes hour 0.
                    sql = @"
                            DECLARE @MINHORATURNO1 INT
		                    DECLARE @MINHORATURNO2 INT
		                    DECLARE @MINFECHAHORA SMALLDATETIME
		                    DECLARE @MAXFECHAHORA SMALLDATETIME 
		
		                    SET @MINHORATURNO1 = (
							
							select min(t.hora) from 
									(
									select ISNULL( DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime))  ,0)	as hora			
									from [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.Cajeros C 
									ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
									WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
									AND C.TURNO = 1 AND A.ESTADO != 'A'

									UNION
									select ISNULL( DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime))  ,0)	as hora			
									from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.Cajeros C 
									ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
									WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
									AND C.TURNO = 1 AND A.ESTADO != 'A'
									) t
							);
							 
		
		                    SET @MINHORATURNO2 = (
							select min(t.hora) from 
								(
								select isnull( dATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
								from [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.Cajeros C 
								ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
								WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
								AND C.TURNO = 0 AND A.ESTADO != 'A'

								union

								select isnull( dATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
								from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.Cajeros C 
								ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
								WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
								AND C.TURNO = 0 AND A.ESTADO != 'A'
								) as t
							);
							 		
		
		                    IF @pturno = 1 --TURNO MANANA
		                    BEGIN
			                    SET @MINFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + CAST(@MINHORATURNO1 AS VARCHAR) + ':' + '00:00' AS SMALLDATETIME)
			
			                    SET @MINHORATURNO2 = (
								select max(t.hora) from 
								(
										select isnull(DATEPART(HOUR,cast(MAX(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.CAJEROS C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 1 AND A.ESTADO != 'A'

										union

										select isnull(DATEPART(HOUR,cast(MAX(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.CAJEROS C 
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
			
		                    CREATE TABLE #TMP (FECHA DATETIME, VENTAS DECIMAL(8,2), CANTIDAD INT, PROMEDIO NUMERIC(8,2))
		                    DECLARE @VERCANT INT
		 
		                    --WHILE DATEPART(HOUR,DATEADD(minute,@intHora,@MINFECHA)) <= DATEPART(HOUR,@MAXFECHA)
		                    WHILE @MINFECHAHORA < @MAXFECHAHORA
		                    BEGIN
			
			                    SET @VERCANT = (
								select sum(t.CANTIDAD) from
								(
										SELECT count(*) CANTIDAD
											FROM [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.Cajeros C 
											ON A.NroHabilitacionCajero = C.NroHabilitacionCajero 
											WHERE C.[CodUsuarioCajero] = @pcodUsuario AND A.CodSucursal = @psucursal AND 
											CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@MINFECHAHORA,112) AND 
											cast(A.FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
											AND cast(A.FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
											AND C.Turno = @pturno AND A.Estado != 'A'
								
										union all

										SELECT count(*) CANTIDAD
											FROM [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.Cajeros C 
											ON A.NroHabilitacionCajero = C.NroHabilitacionCajero 
											WHERE C.[CodUsuarioCajero] = @pcodUsuario AND A.CodSucursal = @psucursal AND 
											CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@MINFECHAHORA,112) AND 
											cast(A.FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
											AND cast(A.FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
											AND C.Turno = @pturno AND A.Estado != 'A'
								
									) as t
								
									)
			                    IF @VERCANT != 0
			                    BEGIN
				                    INSERT INTO #TMP
										select @MINFECHAHORA as FECHA, SUM(t.VENTAS) AS VENTAS, @VERCANT AS CANTIDAD, ROUND(SUM(t.VENTAS)/@VERCANT,2) AS PROMEDIO from
											( SELECT @MINFECHAHORA as FECHA,ISNULL(sum(A.COBRADO),0) AS VENTAS, @VERCANT CANTIDAD,--count(*) CANTIDAD, 
												ISNULL(ROUND(sum(A.COBRADO)/count(*),2),0) AS PROMEDIO
												FROM [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.Cajeros C 
													ON A.NroHabilitacionCajero = C.NroHabilitacionCajero 
												WHERE C.[CodUsuarioCajero] = @pcodUsuario AND 
												A.CodSucursal = @psucursal AND 
												CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@MINFECHAHORA,112) AND 
												cast(A.FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
												AND cast(A.FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
												AND C.Turno = @pturno AND A.Estado != 'A'

											 union all

											 SELECT @MINFECHAHORA as FECHA,ISNULL(sum(A.COBRADO),0) AS VENTAS, @VERCANT CANTIDAD,--count(*) CANTIDAD, 
												ISNULL(ROUND(sum(A.COBRADO)/count(*),2),0) AS PROMEDIO
												FROM [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.Cajeros C 
													ON A.NroHabilitacionCajero = C.NroHabilitacionCajero 
												WHERE C.[CodUsuarioCajero] = @pcodUsuario AND 
												A.CodSucursal = @psucursal AND 
												CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@MINFECHAHORA,112) AND 
												cast(A.FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
												AND cast(A.FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
												AND C.Turno = @pturno AND A.Estado != 'A'						
											) as t;
			                    END
			
			                    --SET @MINVENTA = @MINVENTA + @intHora
			                    set @MINFECHAHORA = cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
		                    END
		                    SELECT * FROM #TMP
		                    DROP TABLE #TMP	
                     ";

                    // Worked example: turn 1, turn-1 invoices from 08:10 to 13:40, pminutos 30.
                    // The start is 08:00. The end string 13:59:59 is cast to smalldatetime, which
                    // keeps whole minutes and rounds 59 seconds up, giving 14:00. The WHILE loop
                    // then visits 08:00, 08:30 and so on up to 13:30, twelve slots, each covering
                    // [start, start + 30 minutes). A slot with @VERCANT 0 adds no row. Otherwise
                    // FECHA is the slot start, VENTAS is the COBRADO summed over both tables, and
                    // PROMEDIO is VENTAS divided by the count, for example 100.00 over 3 invoices
                    // gives 33.33.
                    SqlParameter entidad = new SqlParameter("@pfechaIni ", pfechaIni);
                    // Only the day of pfechaIni is read by this script, which is why no pfechaFin
                    // parameter is bound.
                    SqlParameter entidad3 = new SqlParameter("@pturno", pturno);
                    // psucursal limits the slot counts and sums through the invoice's own
                    // CodSucursal. The window hours ignore it.
                    SqlParameter entidad4 = new SqlParameter("@psucursal", psucursal);
                    // The cashier narrows only the slot queries. The window is built from every
                    // cashier's invoices, so the loop can visit slots in which this cashier sold
                    // nothing, and those slots produce no row.
                    SqlParameter entidad5 = new SqlParameter("@pcodUsuario", pcodUsuario);
                    // pminutos must be greater than zero. The loop advances @MINFECHAHORA by
                    // exactly this many minutes, so with zero or a negative value it never reaches
                    // @MAXFECHAHORA.
                    SqlParameter entidad6 = new SqlParameter("@intHora", pminutos);

                    // #TMP is created, filled, read and dropped within this one batch, so only the
                    // final SELECT reaches the result. Its VENTAS and PROMEDIO columns are
                    // DECIMAL(8,2), so a slot total must stay below 1,000,000.00 to be inserted.
                    // The INSERT adds the per-table sums, for example 70.00 from Factur plus 30.00
                    // from FacturTemp with @VERCANT 4 gives VENTAS 100.00 and PROMEDIO 25.00.
                    repVentaProducto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sql, entidad, entidad3, entidad4, entidad5, entidad6).ToList();
                }
                #endregion

                #region Tipo P
                else if (Tipo == "P")
                {

                    // Returns one row per product and discount group. CANTIDAD is SUM(Cantidad)
                    // cast to int, VENTAS is the summed Cobrado of the detail lines, and PROMEDIO
                    // is VENTAS per unit, so 3 units for 45.00 give 15.00. Each table is read
                    // twice: once for invoices whose Descuento is 0 or equals Cobrado, and once
                    // for the rest. The four parts are joined with UNION, which merges identical
                    // rows, so a product found in both groups appears as two rows. The closing
                    // ORDER BY sorts the whole union by article, then by VENTAS descending.
                    sql = @"
                         
                        SELECT B.[Articulo] AS ARTICULO,
			                cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
			                ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
		                FROM [SOLTENIX].[FacturDetalle] A
		                INNER JOIN [SOLTENIX].[StockProducto] B
		                ON A.[CodProducto] = B.[CodProducto]
		                INNER JOIN [SOLTENIX].[FACTUR] F 
		                ON A.IdFactur = F.IdFactur
		                WHERE F.[CodUsuario] = @pcodUsuario AND 
		                F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
		                convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND
		                (F.DESCUENTO = 0 OR F.DESCUENTO = F.COBRADO) AND 
		                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros
		                WHERE CodSucursal = @psucursal AND 
		                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
		                Turno = @pturno AND CodUsuarioCajero = @pcodUsuario)
		                GROUP BY A.[CodProducto], B.ARTICULO	
		
		                UNION

		                SELECT B.[Articulo] AS ARTICULO,
			                cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
			                ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
		                FROM [SOLTENIX].[FacturDetalle] A
		                INNER JOIN [SOLTENIX].[StockProducto] B
		                ON A.[CodProducto] = B.[CodProducto]
		                INNER JOIN [SOLTENIX].[FACTUR] F 
		                ON A.IdFactur = F.IdFactur
		                WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
		                convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND
		                NOT (F.DESCUENTO = 0 OR F.DESCUENTO = F.COBRADO) AND
		                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
		                WHERE CodSucursal = @psucursal AND 
		                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
		                Turno = @pturno)
		                GROUP BY A.[CodProducto], B.ARTICULO
		                
                        union

						--TEMPORALES
						SELECT B.[Articulo] AS ARTICULO,
			                cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
			                ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
		                FROM [SOLTENIX].[FacturDetalleTemp] A
		                INNER JOIN [SOLTENIX].[StockProducto] B
		                ON A.[CodProducto] = B.[CodProducto]
		                INNER JOIN [SOLTENIX].[FacturTemp] F 
		                ON A.IdFactur = F.IdFactur
		                WHERE F.[CodUsuario] = @pcodUsuario AND 
		                F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
		                convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND
		                (F.DESCUENTO = 0 OR F.DESCUENTO = F.COBRADO) AND 
		                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros
		                WHERE CodSucursal = @psucursal AND 
		                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
		                Turno = @pturno AND CodUsuarioCajero = @pcodUsuario)
		                GROUP BY A.[CodProducto], B.ARTICULO	
		
		                UNION

		                SELECT B.[Articulo] AS ARTICULO,
			                cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
			                ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
		                FROM [SOLTENIX].[FacturDetalleTemp] A
		                INNER JOIN [SOLTENIX].[StockProducto] B
		                ON A.[CodProducto] = B.[CodProducto]
		                INNER JOIN [SOLTENIX].[FacturTemp] F 
		                ON A.IdFactur = F.IdFactur
		                WHERE F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
		                convert(varchar(8),F.[FECHA],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                convert(varchar(8),F.[FECHA],112) <= convert(varchar(8),@pfechaFin,112) AND
		                NOT (F.DESCUENTO = 0 OR F.DESCUENTO = F.COBRADO) AND
		                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
		                WHERE CodSucursal = @psucursal AND 
		                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
		                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
		                Turno = @pturno)
		                GROUP BY A.[CodProducto], B.ARTICULO
		                order by  articulo,ventas desc

                    ";

                    // The day range here bounds both the invoice Fecha and the session FechaHora,
                    // so both ends are needed, unlike in "H".
                    SqlParameter entidad = new SqlParameter("@pfechaIni", pfechaIni);
                    SqlParameter entidad2 = new SqlParameter("@pfechaFin", pfechaFin);
                    // pturno filters sessions only; these queries give invoices no turn of their
                    // own.
                    SqlParameter entidad3 = new SqlParameter("@pturno", pturno);
                    SqlParameter entidad4 = new SqlParameter("@psucursal", psucursal);
                    SqlParameter entidad5 = new SqlParameter("@pcodUsuario", pcodUsuario);

                    // The list has one element per product and discount-group combination, and it
                    // is empty when nothing matches.
                    repVentaProducto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sql, entidad, entidad2, entidad3, entidad4, entidad5).ToList();

                }
                #endregion

                #region Tipo "C"
                else if (Tipo == "C")
                {
                    // Lists each product once per payment kind. A one-letter prefix is joined to
                    // the article by 'C ' + ' ', so article X becomes 'C  X' with two spaces.
                    // CANTIDAD here is count(*) of detail lines, not units sold. An invoice is
                    // classed by its header totals: C when Vales is 0 and Cobrado differs from
                    // CuentasXCobrar and from Tarjeta; T when Cobrado equals Tarjeta and Vales is
                    // 0; D when Cobrado equals CuentasXCobrar and Vales is 0; V when Vales is not
                    // 0.
                    sql = @"
                            --CONTADO
		                        SELECT 'C ' +' ' + B.[Articulo] AS ARTICULO, 
			                        count(*) CANTIDAD, sum(A.Cobrado) AS VENTAS
		                        FROM [SOLTENIX].[FacturDetalle] A
		                        INNER JOIN [SOLTENIX].[StockProducto] B
		                        ON A.[CodProducto] = B.[CodProducto]
		                        INNER JOIN [SOLTENIX].[FACTUR] F 
		                        ON A.IdFactur = F.IdFactur
		                        WHERE F.[CodUsuario] = @pcodUsuario AND 
		                        (F.Cobrado - F.CuentasXCobrar) != 0 AND (F.Cobrado - F.Tarjeta) != 0 
		                        AND (F.COBRADO - F.VALES) != 0 AND F.VALES = 0 AND 
		                        F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                        WHERE CodSucursal = @psucursal AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                        Turno = @pturno) AND F.ESTADO != 'A'
		                        GROUP BY A.[CodProducto], B.ARTICULO
		                        UNION	
		                        --TARJETA
		                        SELECT 'T ' + ' ' + B.[ARTICULO] AS ARTICULO, 
			                        count(*) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                        FROM [SOLTENIX].[FacturDetalle] A
		                        INNER JOIN [SOLTENIX].[StockProducto] B
		                        ON A.[CodProducto] = B.[CodProducto]
		                        INNER JOIN [SOLTENIX].[FACTUR] F 
		                        ON A.IdFactur = F.IdFactur
		                        WHERE F.[CodUsuario] = @pcodUsuario AND (F.COBRADO - F.TARJETA) = 0 AND F.VALES = 0 
		                        AND F.CodSucursal = @psucursal AND 
		                        F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                        WHERE CodSucursal = @psucursal AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                        TURNO = @pturno) AND F.ESTADO != 'A'
		                        GROUP BY A.[CodProducto], B.ARTICULO
		                        UNION	
		                        --CREDITO	
		                        SELECT 'D ' + ' ' + B.[Articulo] AS ARTICULO,
			                        count(*) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
		                        FROM [SOLTENIX].[FacturDetalle] A
		                        INNER JOIN [SOLTENIX].[StockProducto] B
		                        ON A.[CodProducto] = B.[CodProducto]
		                        INNER JOIN [SOLTENIX].[FACTUR] F 
		                        ON A.IdFactur = F.IdFactur	
		                        WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfechaIni,112)
		                        AND F.[CodUsuario] = @pcodUsuario AND 
		                        (F.Cobrado - F.CuentasXCobrar) = 0 AND F.VALES = 0
		                        AND F.CodSucursal = @psucursal AND 
		                        F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                        WHERE CodSucursal = @psucursal AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                        Turno = @pturno) AND F.ESTADO != 'A'
		                        GROUP BY A.[CodProducto],  B.ARTICULO
		                        UNION
		                        --VALES
		                        SELECT 'V ' + ' ' + B.[ARTICULO] AS ARTICULO,
			                        count(*) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                        FROM [SOLTENIX].[FacturDetalle] A
		                        INNER JOIN [SOLTENIX].[StockProducto] B
		                        ON A.[CodProducto] = B.[CodProducto]
		                        INNER JOIN [SOLTENIX].[FACTUR] F 
		                        ON A.IdFactur = F.IdFactur	
		                        WHERE convert(varchar(8),[Fecha],112) = convert(varchar(8),@pfechaIni,112)
		                        AND F.[CodUsuario] = @pcodUsuario AND F.VALES != 0 and 
		                        F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                        WHERE CodSucursal = @psucursal AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                        TURNO = @pturno) AND F.ESTADO != 'A'
		                        GROUP BY A.[CodProducto],  B.ARTICULO
		                        UNION
		                        --REFRIGERIOS
		                        SELECT 'R ' + ' ' + B.[Articulo] AS ARTICULO,
			                        count(*) AS CANTIDAD, 0.00 AS VENTAS
			                        FROM [SOLTENIX].[REFRIGERIOS] A
			                        INNER JOIN SOLTENIX.RefrigeriosDetalle C ON A.NumRefrigerio = C.NumRefrigerio AND A.CodSucursal=C.CodSucursal
			                        INNER JOIN [SOLTENIX].[StockProducto] B
			                        ON C.[CodProducto] = B.[CodProducto]
			                        WHERE C.[CodUsuarioRefrigerio] = @pcodUsuario 
			                        AND A.CodSucursal = @psucursal AND
			                        convert(varchar(8),A.[FechaHoraRegistro],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                        convert(varchar(8),A.[FechaHoraRegistro],112) <= convert(varchar(8),@pfechaFin,112)
			                        GROUP BY C.[CodProducto], B.ARTICULO
                                UNION 
                                ----TEMPORALES
                                --CONTADO
		                        SELECT 'C ' +' ' + B.[Articulo] AS ARTICULO, 
			                        count(*) CANTIDAD, sum(A.Cobrado) AS VENTAS
		                        FROM [SOLTENIX].[FacturDetalleTemp] A
		                        INNER JOIN [SOLTENIX].[StockProducto] B
		                        ON A.[CodProducto] = B.[CodProducto]
		                        INNER JOIN [SOLTENIX].[FacturTemp] F 
		                        ON A.IdFactur = F.IdFactur
		                        WHERE F.[CodUsuario] = @pcodUsuario AND 
		                        (F.Cobrado - F.CuentasXCobrar) != 0 AND (F.Cobrado - F.Tarjeta) != 0 
		                        AND (F.COBRADO - F.VALES) != 0 AND F.VALES = 0 AND 
		                        F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                        WHERE CodSucursal = @psucursal AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                        Turno = @pturno) AND F.ESTADO != 'A'
		                        GROUP BY A.[CodProducto], B.ARTICULO
		                        UNION	
		                        --TARJETA
		                        SELECT 'T ' + ' ' + B.[ARTICULO] AS ARTICULO, 
			                        count(*) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                        FROM [SOLTENIX].[FacturDetalleTemp] A
		                        INNER JOIN [SOLTENIX].[StockProducto] B
		                        ON A.[CodProducto] = B.[CodProducto]
		                        INNER JOIN [SOLTENIX].[FacturTemp] F 
		                        ON A.IdFactur = F.IdFactur
		                        WHERE F.[CodUsuario] = @pcodUsuario AND (F.COBRADO - F.TARJETA) = 0 AND F.VALES = 0 
		                        AND F.CodSucursal = @psucursal AND 
		                        F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                        WHERE CodSucursal = @psucursal AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                        TURNO = @pturno) AND F.ESTADO != 'A'
		                        GROUP BY A.[CodProducto], B.ARTICULO
		                        UNION	
		                        --CREDITO	
		                        SELECT 'D ' + ' ' + B.[Articulo] AS ARTICULO,
			                        count(*) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
		                        FROM [SOLTENIX].[FacturDetalleTemp] A
		                        INNER JOIN [SOLTENIX].[StockProducto] B
		                        ON A.[CodProducto] = B.[CodProducto]
		                        INNER JOIN [SOLTENIX].[FacturTemp] F 
		                        ON A.IdFactur = F.IdFactur	
		                        WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfechaIni,112)
		                        AND F.[CodUsuario] = @pcodUsuario AND 
		                        (F.Cobrado - F.CuentasXCobrar) = 0 AND F.VALES = 0
		                        AND F.CodSucursal = @psucursal AND 
		                        F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                        WHERE CodSucursal = @psucursal AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                        Turno = @pturno) AND F.ESTADO != 'A'
		                        GROUP BY A.[CodProducto],  B.ARTICULO
		                        UNION
		                        --VALES
		                        SELECT 'V ' + ' ' + B.[ARTICULO] AS ARTICULO,
			                        count(*) AS CANTIDAD, ISNULL(sum(A.COBRADO),0) AS VENTAS
		                        FROM [SOLTENIX].[FacturDetalleTemp] A
		                        INNER JOIN [SOLTENIX].[StockProducto] B
		                        ON A.[CodProducto] = B.[CodProducto]
		                        INNER JOIN [SOLTENIX].[FacturTemp] F 
		                        ON A.IdFactur = F.IdFactur	
		                        WHERE convert(varchar(8),[Fecha],112) = convert(varchar(8),@pfechaIni,112)
		                        AND F.[CodUsuario] = @pcodUsuario AND F.VALES != 0 and 
		                        F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                        WHERE CodSucursal = @psucursal AND 
			                        convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
			                        convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
			                        TURNO = @pturno) AND F.ESTADO != 'A'
		                        GROUP BY A.[CodProducto],  B.ARTICULO 
                    ";

                    // The D and V parts also require the invoice Fecha to fall on the pfechaIni
                    // day, while C and T rely only on the session date range. The R part reads
                    // Refrigerios with their detail rows for the branch. It matches the user on
                    // the detail row and the range on FechaHoraRegistro, applies no turn or
                    // session filter, and reports VENTAS as a fixed 0.00. R has no FacturTemp
                    // counterpart.
                    SqlParameter entidad = new SqlParameter("@pfechaIni", pfechaIni);
                    SqlParameter entidad2 = new SqlParameter("@pfechaFin", pfechaFin);
                    SqlParameter entidad3 = new SqlParameter("@pturno", pturno);
                    // psucursal filters the sessions in every invoice part. It also filters the
                    // row's own CodSucursal in the T, D and R parts.
                    SqlParameter entidad4 = new SqlParameter("@psucursal", psucursal);
                    SqlParameter entidad5 = new SqlParameter("@pcodUsuario", pcodUsuario);

                    // This union has no ORDER BY, so the rows come back in no set order. UNION
                    // still merges identical rows, so the same prefixed article with equal counts
                    // and amounts in Factur and FacturTemp appears once.
                    repVentaProducto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sql, entidad, entidad2, entidad3, entidad4, entidad5).ToList();
                }
                #endregion
            }

            else
            {
                #region Flash sin parametro de sucursales pfechaIni, pfechaFin, psucursal, pturno, pcodUsuario
                // Single-row summary like the "00" version, but each invoice first yields one
                // amount row, and the totals are built from those rows.
                if (Tipo == "F")
                {
                    // The inner queries list one amount per invoice. The amount is Cobrado, or
                    // Anotado when Cobrado is 0 and Descuento equals Anotado. The two conditions
                    // are negations of each other, so an invoice fits at most one. Each table's
                    // list is reduced to a sum and a count, and the outer query adds both tables.
                    // Example: invoices charged 40.00 and 20.00, plus one with Cobrado 0,
                    // Descuento 30.00 and Anotado 30.00, give VENTAS 90.00, CANTIDAD 3 and
                    // PROMEDIO 30.00. NULLIF and ISNULL in the outer query turn a zero total count
                    // into PROMEDIO 0.
                    sql = @"
                       select SUM(A.VENTAS) VENTAS, sum(CANTIDAD) AS CANTIDAD, ISNULL(ROUND(SUM(A.VENTAS)/NULLIF(sum(CANTIDAD),0),2),0) PROMEDIO 
				        from   (

                        SELECT SUM(A.VENTAS) VENTAS, count(*) CANTIDAD, ROUND(SUM(A.VENTAS)/COUNT(*),2) PROMEDIO
                        FROM (
								
								SELECT isnull(Cobrado,0) AS VENTAS
								FROM [SOLTENIX].[Factur]
								WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
									WHERE CodSucursal = @psucursal AND [CodUsuarioCajero] = @pcodUsuario AND 
									convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
									convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
									AND Turno = @pturno AND Estado != 'A')
									AND CodSucursal= @psucursal
									AND NOT (Cobrado = 0 AND Descuento = Anotado)
									UNION ALL
								SELECT isnull(Anotado,0) AS VENTAS
								FROM [SOLTENIX].[Factur]
								WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
									WHERE CodSucursal = @psucursal AND [CodUsuarioCajero] = @pcodUsuario AND 
									convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
									convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
									AND Turno = @pturno AND Estado != 'A')
									AND Estado != 'A' AND CodSucursal = @psucursal AND
									Cobrado = 0 AND Descuento = Anotado
									
						) AS A

                        UNION ALL 
                        --TEMPORALES

                        SELECT isnull(SUM(A.VENTAS),0) VENTAS, isnull(count(*),0) CANTIDAD, ROUND(isnull(SUM(A.VENTAS)/COUNT(*),0),2) PROMEDIO
                        FROM (
								
								SELECT isnull(Cobrado,0) AS VENTAS
								FROM [SOLTENIX].[FacturTemp]
								WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
									WHERE CodSucursal = @psucursal AND [CodUsuarioCajero] = @pcodUsuario AND 
									convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
									convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
									AND Turno = @pturno AND Estado != 'A')
									AND CodSucursal= @psucursal
									AND NOT (Cobrado = 0 AND Descuento = Anotado)

								UNION ALL
								SELECT isnull(Anotado,0) AS VENTAS
								FROM [SOLTENIX].[FacturTemp]
								WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.Cajeros 
									WHERE CodSucursal = @psucursal AND [CodUsuarioCajero] = @pcodUsuario AND 
									convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) and 
									convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112)
									AND Turno = @pturno AND Estado != 'A')
									AND Estado != 'A' AND CodSucursal = @psucursal AND
									Cobrado = 0 AND Descuento = Anotado
									
							) AS A
						) a";

                    // The day range reaches only the Cajeros.FechaHora filter; the invoices' own
                    // dates are not checked in this script.
                    SqlParameter entidad = new SqlParameter("@pfechaIni ", pfechaIni);
                    SqlParameter entidad2 = new SqlParameter("@pfechaFin", pfechaFin);
                    // Turno is compared with the bit built from pturno, so true selects Turno 1.
                    SqlParameter entidad3 = new SqlParameter("@pturno", pturno);
                    // The branch is checked twice: on the session in Cajeros and on each invoice's
                    // own CodSucursal.
                    SqlParameter entidad4 = new SqlParameter("@psucursal", psucursal);
                    // The cashier is matched on the session's CodUsuarioCajero; the invoice's
                    // CodUsuario is not compared here.
                    SqlParameter entidad5 = new SqlParameter("@pcodUsuario", pcodUsuario);

                    // The outermost SELECT aggregates without GROUP BY, so the list again holds
                    // exactly one row.
                    repVentaProducto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sql, entidad, entidad2, entidad3, entidad4, entidad5).ToList();

                }
                #endregion

                #region Tipo "H"
                else if (Tipo == "H")
                {

                    // Window and slot loop are built the same way as in the "00" version of "H",
                    // but the slot queries differ. Invoices are joined to Cajeros on session
                    // number, branch and user together. The invoice day must equal both the
                    // pfechaIni day and the session's FechaHora day. The count uses
                    // COUNT(FACTURA), which skips invoices whose FACTURA is NULL. Each matching
                    // invoice adds Cobrado to VENTAS, or Anotado when Cobrado is 0 and Anotado
                    // equals Descuento.
                    sql = @"
                                DECLARE @MINHORATURNO1 INT
		                        DECLARE @MINHORATURNO2 INT
		                        DECLARE @MINFECHAHORA SMALLDATETIME
		                        DECLARE @MAXFECHAHORA SMALLDATETIME
		
		                        SET @MINHORATURNO1 = (
								select min(t.hora) from 
										(
										select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.Cajeros C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 1 AND A.ESTADO != 'A'

										union

										select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.Cajeros C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 1 AND A.ESTADO != 'A'
										) as t
								);
		
		                        SET @MINHORATURNO2 = (
								select min(t.hora) from 
										(
										select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora
										from [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.Cajeros C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 0 AND A.ESTADO != 'A'

										union

										select isnull(DATEPART(HOUR,cast(min(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora
										from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.Cajeros C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 0 AND A.ESTADO != 'A'
										)as t 
								);
		                        		
		                        IF @pturno = 1 --TURNO MANANA
		                        BEGIN
			                        SET @MINFECHAHORA = CAST(CONVERT(VARCHAR(8),@pfechaIni,112) + ' ' + CAST(@MINHORATURNO1 AS VARCHAR) + ':' + '00:00' AS SMALLDATETIME)
			
			                        SET @MINHORATURNO2 = (
									select max(t.hora) from
									(
										select isnull(DATEPART(HOUR,cast(MAX(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[Factur] A INNER JOIN SOLTENIX.CAJEROS C 
										ON A.NroHabilitacionCajero = C.NroHabilitacionCajero
										WHERE CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
										AND C.TURNO = 1 AND A.ESTADO != 'A'
										
										union

										select isnull(DATEPART(HOUR,cast(MAX(A.FechaHoraRegistro) as smalldatetime)) ,0) as hora				
										from [SOLTENIX].[FacturTemp] A INNER JOIN SOLTENIX.CAJEROS C 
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
			
		                        CREATE TABLE #TMP (FECHA DATETIME, VENTAS DECIMAL(8,2), CANTIDAD INT, PROMEDIO NUMERIC(8,2))
		                        DECLARE @VERCANT INT
		 
		                        --WHILE DATEPART(HOUR,DATEADD(minute,@intHora,@MINFECHA)) <= DATEPART(HOUR,@MAXFECHA)
		                        WHILE @MINFECHAHORA < @MAXFECHAHORA
		                        BEGIN
			
			                        SET @VERCANT = (
														select sum(T.CANTIDAD) FROM
														(
															SELECT COUNT(FACTURA) AS CANTIDAD FROM SOLTENIX.Factur A
															INNER JOIN SOLTENIX.CAJEROS B 
															ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
															AND A.CodUsuario = B.CodUsuarioCajero
															WHERE B.CodUsuarioCajero = @pcodUsuario AND ESTADO != 'A' AND
															CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
															AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
															AND B.TURNO = @pturno AND A.CodSucursal = @psucursal
															AND cast(FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
															AND cast(FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)

															UNION ALL

															SELECT COUNT(FACTURA) AS CANTIDAD FROM SOLTENIX.FacturTemp A
															INNER JOIN SOLTENIX.CAJEROS B 
															ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
															AND A.CodUsuario = B.CodUsuarioCajero
															WHERE B.CodUsuarioCajero = @pcodUsuario AND ESTADO != 'A' AND
															CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
															AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
															AND B.Turno = @pturno AND A.CodSucursal = @psucursal
															AND cast(FechaHoraRegistro as smalldatetime) >= cast(@MINFECHAHORA as smalldatetime)
															AND cast(FechaHoraRegistro as smalldatetime) < cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
														) AS T
									)
			                        IF @VERCANT != 0
			                        BEGIN
				                        INSERT INTO #TMP
				                        SELECT @MINFECHAHORA as FECHA,SUM(A.VENTAS) AS VENTAS, @VERCANT AS CANTIDAD, ROUND(SUM(A.VENTAS)/@VERCANT,2) PROMEDIO
				                        FROM 	
				                        (SELECT COBRADO AS VENTAS FROM SOLTENIX.FACTUR A
					                        INNER JOIN SOLTENIX.CAJEROS B 
					                        ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
					                        AND A.CodUsuario = B.CodUsuarioCajero
					                        WHERE  B.CodUsuarioCajero = @pcodUsuario AND ESTADO != 'A' AND
					                        CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
					                        AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
					                        AND B.Turno = @pturno AND A.CodSucursal = @psucursal
					                        AND cast(FechaHoraRegistro as smalldatetime) >= @MINFECHAHORA
					                        AND cast(FechaHoraRegistro as smalldatetime) < DATEADD(minute,@intHora,@MINFECHAHORA)
					                        AND NOT (COBRADO = 0 AND ANOTADO = DESCUENTO)
					                        UNION ALL
					                        SELECT ANOTADO AS VENTAS FROM SOLTENIX.Factur A
					                        INNER JOIN SOLTENIX.CAJEROS B 
					                        ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
					                        AND A.CodUsuario = B.CodUsuarioCajero
					                        WHERE B.CodUsuarioCajero = @pcodUsuario AND ESTADO != 'A' AND
					                        CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
					                        AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
					                        AND B.Turno = @pturno AND A.CodSucursal = @psucursal
					                        AND cast(FechaHoraRegistro as smalldatetime) >= @MINFECHAHORA 
					                        AND cast(FechaHoraRegistro as smalldatetime) < DATEADD(minute,@intHora,@MINFECHAHORA)
					                        AND COBRADO = 0 AND ANOTADO = DESCUENTO

											UNION ALL
											--TEMPORALES
											SELECT COBRADO AS VENTAS FROM SOLTENIX.FacturTemp A
					                        INNER JOIN SOLTENIX.CAJEROS B 
					                        ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
					                        AND A.CodUsuario = B.CodUsuarioCajero
					                        WHERE  B.CodUsuarioCajero = @pcodUsuario AND ESTADO != 'A' AND
					                        CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
					                        AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
					                        AND B.Turno = @pturno AND A.CodSucursal = @psucursal
					                        AND cast(FechaHoraRegistro as smalldatetime) >= @MINFECHAHORA
					                        AND cast(FechaHoraRegistro as smalldatetime) < DATEADD(minute,@intHora,@MINFECHAHORA)
					                        AND NOT (COBRADO = 0 AND ANOTADO = DESCUENTO)
					                        UNION ALL
					                        SELECT ANOTADO AS VENTAS FROM SOLTENIX.FacturTemp A
					                        INNER JOIN SOLTENIX.CAJEROS B 
					                        ON A.NroHabilitacionCajero = B.NroHabilitacionCajero AND A.CodSucursal = B.CodSucursal
					                        AND A.CodUsuario = B.CodUsuarioCajero
					                        WHERE B.CodUsuarioCajero = @pcodUsuario AND ESTADO != 'A' AND
					                        CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),@pfechaIni,112)
					                        AND CONVERT(VARCHAR(8),A.FechaHoraRegistro,112) = CONVERT(VARCHAR(8),B.FechaHora,112)
					                        AND B.Turno = @pturno AND A.CodSucursal = @psucursal
					                        AND cast(FechaHoraRegistro as smalldatetime) >= @MINFECHAHORA 
					                        AND cast(FechaHoraRegistro as smalldatetime) < DATEADD(minute,@intHora,@MINFECHAHORA)
					                        AND COBRADO = 0 AND ANOTADO = DESCUENTO
				                        ) AS A	
			
			                        END
			
			                        --SET @MINVENTA = @MINVENTA + @intHora
			                        set @MINFECHAHORA = cast(DATEADD(minute,@intHora,@MINFECHAHORA) as smalldatetime)
		                        END
		                        SELECT * FROM #TMP
		                        DROP TABLE #TMP
                    ";

                    // As in the other "H" branch, only the pfechaIni day is read, so no pfechaFin
                    // parameter is bound.
                    SqlParameter entidad = new SqlParameter("@pfechaIni ", pfechaIni);
                    SqlParameter entidad3 = new SqlParameter("@pturno", pturno);
                    // psucursal enters both the join condition and the WHERE clause of every slot
                    // query. The window hours still come from all branches.
                    SqlParameter entidad4 = new SqlParameter("@psucursal", psucursal);
                    SqlParameter entidad5 = new SqlParameter("@pcodUsuario", pcodUsuario);
                    // pminutos is the slot length in minutes and must be positive for the WHILE
                    // loop to end. The start always sits on a whole hour, so 60 gives hourly slots
                    // and 15 gives quarter hours.
                    SqlParameter entidad6 = new SqlParameter("@intHora", pminutos);

                    // Each element is one slot with at least one invoice, carrying FECHA, VENTAS,
                    // CANTIDAD and PROMEDIO. A day without matching invoices gives an empty list,
                    // because every visited slot has @VERCANT 0.
                    repVentaProducto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sql, entidad, entidad3, entidad4, entidad5, entidad6).ToList();

                }
                #endregion

                #region Tipo P
                else if (Tipo == "P")
                {
                    // Per-product report like the "00" version, with every part also limited to
                    // sessions of pcodUsuario. The detail is joined to its invoice on both
                    // IdFactur and CodSucursal, so a detail row only matches an invoice of its own
                    // branch. The parts for undiscounted or fully discounted invoices also require
                    // the invoice's CodUsuario to be the cashier. The ORDER BY after the last part
                    // sorts the whole union by article, then by VENTAS descending.
                    sql = @"SELECT B.[Articulo] AS ARTICULO,
	                            cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
	                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
                            FROM [SOLTENIX].[FacturDetalle] A
                            INNER JOIN [SOLTENIX].[StockProducto] B
                            ON A.[CodProducto] = B.[CodProducto]
                            INNER JOIN [SOLTENIX].[Factur] F 
                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
                            WHERE F.[CodUsuario] = @pcodUsuario AND 
                            F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
                            convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
                            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND
                            (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND 
                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
                            WHERE CodSucursal = @psucursal AND 
                            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
                            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
                            Turno = @pturno AND CodUsuarioCajero = @pcodUsuario)
                            GROUP BY A.[CodProducto], B.ARTICULO	
                            UNION

                            SELECT B.[Articulo] AS ARTICULO,
	                            cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
	                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
                            FROM [SOLTENIX].[FacturDetalle] A
                            INNER JOIN [SOLTENIX].[StockProducto] B
                            ON A.[CodProducto] = B.[CodProducto]
                            INNER JOIN [SOLTENIX].[Factur] F 
                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
                            WHERE F.CodSucursal = @psucursal  AND F.Estado != 'A' AND
                            convert(varchar(8),F.[Fecha],112) >= convert(varchar(10),@pfechaIni,102) AND 
                            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND
                            NOT (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND
                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
                            WHERE CodSucursal = @psucursal AND 
                            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
                            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
                            Turno = @pturno AND [CodUsuarioCajero] = @pcodUsuario)
                            GROUP BY A.[CodProducto], B.Articulo
                            --order by  articulo,ventas desc

                            UNION

                            SELECT B.[Articulo] AS ARTICULO,
	                            cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
	                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
                            FROM [SOLTENIX].[FacturDetalleTemp] A
                            INNER JOIN [SOLTENIX].[StockProducto] B
                            ON A.[CodProducto] = B.[CodProducto]
                            INNER JOIN [SOLTENIX].[FacturTemp] F 
                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
                            WHERE F.[CodUsuario] = @pcodUsuario AND 
                            F.CodSucursal = @psucursal  AND F.ESTADO != 'A' AND
                            convert(varchar(8),F.[Fecha],112) >= convert(varchar(8),@pfechaIni,112) AND 
                            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND
                            (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND 
                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
                            WHERE CodSucursal = @psucursal AND 
                            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
                            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
                            Turno = @pturno AND CodUsuarioCajero = @pcodUsuario)
                            GROUP BY A.[CodProducto], B.ARTICULO	
                            UNION

                            SELECT B.[Articulo] AS ARTICULO,
	                            cast(SUM(A.Cantidad) as int) AS CANTIDAD,sum(A.Cobrado) AS VENTAS, 
	                            ROUND(sum(A.Cobrado)/SUM(A.Cantidad),2) AS PROMEDIO
                            FROM [SOLTENIX].[FacturDetalleTemp] A
                            INNER JOIN [SOLTENIX].[StockProducto] B
                            ON A.[CodProducto] = B.[CodProducto]
                            INNER JOIN [SOLTENIX].[FacturTemp] F 
                            ON A.IdFactur = F.IdFactur AND A.CodSucursal = F.CodSucursal
                            WHERE F.CodSucursal = @psucursal  AND F.Estado != 'A' AND
                            convert(varchar(8),F.[Fecha],112) >= convert(varchar(10),@pfechaIni,102) AND 
                            convert(varchar(8),F.[Fecha],112) <= convert(varchar(8),@pfechaFin,112) AND
                            NOT (F.Descuento = 0 OR F.Descuento = F.Cobrado) AND
                            F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
                            WHERE CodSucursal = @psucursal AND 
                            convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
                            convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
                            Turno = @pturno AND [CodUsuarioCajero] = @pcodUsuario)
                            GROUP BY A.[CodProducto], B.Articulo
                            order by  articulo,ventas desc

                    ";

                    // pfechaIni and pfechaFin bound both the invoice Fecha and the session
                    // FechaHora in the parts.
                    SqlParameter entidad = new SqlParameter("@pfechaIni ", pfechaIni);
                    SqlParameter entidad2 = new SqlParameter("@pfechaFin", pfechaFin);
                    // pturno selects sessions; the bool is sent as a bit, so true matches Turno 1.
                    SqlParameter entidad3 = new SqlParameter("@pturno", pturno);
                    SqlParameter entidad4 = new SqlParameter("@psucursal", psucursal);
                    // The cashier appears in every part through CodUsuarioCajero, and in the
                    // undiscounted parts also through the invoice's CodUsuario.
                    SqlParameter entidad5 = new SqlParameter("@pcodUsuario", pcodUsuario);

                    // One row per article and discount group, ordered by the closing ORDER BY of
                    // the script.
                    repVentaProducto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sql, entidad, entidad2, entidad3, entidad4, entidad5).ToList();

                }
                #endregion

                #region Tipo "C"
                else if (Tipo == "C")
                {
                    // Same payment-kind breakdown and 'C  ', 'T  ', 'D  ', 'V  ' and 'R  '
                    // prefixes as the "00" version, with CANTIDAD again counting detail lines.
                    // Every invoice part also requires the session's CodUsuarioCajero to be
                    // pcodUsuario. The R part matches the user on the Refrigerios header's
                    // CodUsuario rather than on the detail row. D and V count only invoices whose
                    // Fecha is the pfechaIni day. The union has no ORDER BY.
                    sql = @"
                            --CONTADO
			                SELECT 'C ' +' ' + B.[Articulo] AS ARTICULO, 
				                count(*) CANTIDAD, sum(A.Cobrado) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalle] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[Factur] F 
			                ON A.IdFactur = F.IdFactur
			                WHERE F.[CodUsuario] = @pcodUsuario AND 
			                (F.Cobrado - F.CuentasXCobrar) != 0 AND (F.Cobrado - F.Tarjeta) != 0 
			                AND (F.Cobrado - F.Vales) != 0 AND F.Vales = 0 AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno AND [CodUsuarioCajero] = @pcodUsuario) AND F.ESTADO != 'A'
			                GROUP BY A.[CodProducto], B.ARTICULO
			                UNION	
			                --TARJETA
			                SELECT 'T ' + ' ' + B.[Articulo] AS ARTICULO, 
				                count(*) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalle] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FACTUR] F 
			                ON A.IdFactur = F.IdFactur
			                WHERE F.[CodUsuario] = @pcodUsuario AND (F.Cobrado - F.Tarjeta) = 0 AND F.Vales = 0 
			                AND F.CodSucursal = @psucursal AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno AND [CodUsuarioCajero] = @pcodUsuario) AND F.ESTADO != 'A'
			                GROUP BY A.[CodProducto], B.ARTICULO
			                UNION	
			                --CREDITO	
			                SELECT 'D ' + ' ' + B.[Articulo] AS ARTICULO,
				                count(*) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalle] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FACTUR] F 
			                ON A.IdFactur = F.IdFactur	
			                WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfechaIni,112)
			                AND F.[CodUsuario] = @pcodUsuario AND 
			                (F.Cobrado - F.CuentasXCobrar) = 0 AND F.VALES = 0
			                AND F.CodSucursal = @psucursal AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                TURNO = @pturno AND [CodUsuarioCajero] = @pcodUsuario) AND F.ESTADO != 'A'
			                GROUP BY A.[CodProducto],  B.ARTICULO
			                UNION
			                --VALES
			                SELECT 'V ' + ' ' + B.[Articulo] AS ARTICULO,
				                count(*) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalle] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FACTUR] F 
			                ON A.IdFactur = F.IdFactur	
			                WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfechaIni,112)
			                AND F.[CodUsuario] = @pcodUsuario AND F.VALES != 0 and 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                TURNO = @pturno AND [CodUsuarioCajero] = @pcodUsuario) AND F.ESTADO != 'A'
			                GROUP BY A.[CodProducto],  B.ARTICULO
			                UNION
			                --REFRIGERIOS
			                SELECT 'R ' + ' ' + B.[Articulo] AS ARTICULO,
				                count(*) AS CANTIDAD, 0.00 AS VENTAS
				                FROM [SOLTENIX].[Refrigerios] A
				                inner JOIN SOLTENIX.RefrigeriosDetalle C ON A.NumRefrigerio=C.NumRefrigerio AND A.CodSucursal=C.CodSucursal
				                INNER JOIN [SOLTENIX].[StockProducto] B
				                ON C.[CodProducto] = B.[CodProducto]
				                WHERE A.[CodUsuario] = @pcodUsuario 
				                AND A.CodSucursal = @psucursal AND
				                convert(varchar(8),A.[FechaHoraRegistro],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),A.[FechaHoraRegistro],112) <= convert(varchar(8),@pfechaFin,112)
				                GROUP BY C.[CodProducto], B.Articulo

                        UNION
                    --TEMPORALES
                         --CONTADO
			                SELECT 'C ' +' ' + B.[Articulo] AS ARTICULO, 
				                count(*) CANTIDAD, sum(A.Cobrado) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalleTemp] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FacturTemp] F 
			                ON A.IdFactur = F.IdFactur
			                WHERE F.[CodUsuario] = @pcodUsuario AND 
			                (F.Cobrado - F.CuentasXCobrar) != 0 AND (F.Cobrado - F.Tarjeta) != 0 
			                AND (F.Cobrado - F.Vales) != 0 AND F.Vales = 0 AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno AND [CodUsuarioCajero] = @pcodUsuario) AND F.ESTADO != 'A'
			                GROUP BY A.[CodProducto], B.ARTICULO
			                UNION	
			                --TARJETA
			                SELECT 'T ' + ' ' + B.[Articulo] AS ARTICULO, 
				                count(*) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalleTemp] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FacturTemp] F 
			                ON A.IdFactur = F.IdFactur
			                WHERE F.[CodUsuario] = @pcodUsuario AND (F.Cobrado - F.Tarjeta) = 0 AND F.Vales = 0 
			                AND F.CodSucursal = @psucursal AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                Turno = @pturno AND [CodUsuarioCajero] = @pcodUsuario) AND F.ESTADO != 'A'
			                GROUP BY A.[CodProducto], B.ARTICULO
			                UNION	
			                --CREDITO	
			                SELECT 'D ' + ' ' + B.[Articulo] AS ARTICULO,
				                count(*) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalleTemp] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FacturTemp] F 
			                ON A.IdFactur = F.IdFactur	
			                WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfechaIni,112)
			                AND F.[CodUsuario] = @pcodUsuario AND 
			                (F.Cobrado - F.CuentasXCobrar) = 0 AND F.VALES = 0
			                AND F.CodSucursal = @psucursal AND 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                TURNO = @pturno AND [CodUsuarioCajero] = @pcodUsuario) AND F.ESTADO != 'A'
			                GROUP BY A.[CodProducto],  B.ARTICULO
			                UNION
			                --VALES
			                SELECT 'V ' + ' ' + B.[Articulo] AS ARTICULO,
				                count(*) AS CANTIDAD, ISNULL(sum(A.Cobrado),0) AS VENTAS
			                FROM [SOLTENIX].[FacturDetalleTemp] A
			                INNER JOIN [SOLTENIX].[StockProducto] B
			                ON A.[CodProducto] = B.[CodProducto]
			                INNER JOIN [SOLTENIX].[FacturTemp] F 
			                ON A.IdFactur = F.IdFactur	
			                WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfechaIni,112)
			                AND F.[CodUsuario] = @pcodUsuario AND F.VALES != 0 and 
			                F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
				                WHERE CodSucursal = @psucursal AND 
				                convert(varchar(8),[FechaHora],112) >= convert(varchar(8),@pfechaIni,112) AND 
				                convert(varchar(8),[FechaHora],112) <= convert(varchar(8),@pfechaFin,112) AND
				                TURNO = @pturno AND [CodUsuarioCajero] = @pcodUsuario) AND F.ESTADO != 'A'
			                GROUP BY A.[CodProducto],  B.ARTICULO
                        
                    ";

                    SqlParameter entidad = new SqlParameter("@pfechaIni ", pfechaIni);
                    // pfechaFin bounds the session range in every invoice part and the
                    // FechaHoraRegistro range in the R part.
                    SqlParameter entidad2 = new SqlParameter("@pfechaFin", pfechaFin);
                    SqlParameter entidad3 = new SqlParameter("@pturno", pturno);
                    // psucursal filters sessions in all invoice parts, the invoice's own branch in
                    // T and D, and the refreshment header in R.
                    SqlParameter entidad4 = new SqlParameter("@psucursal", psucursal);
                    SqlParameter entidad5 = new SqlParameter("@pcodUsuario", pcodUsuario);
                    // ToList reads every row while the caller's context is still open. The context
                    // itself is neither created nor disposed here, so its lifetime stays with the
                    // caller.
                    repVentaProducto = contexto.Database.SqlQuery<RepFlashHourlyDto>(sql, entidad, entidad2, entidad3, entidad4, entidad5).ToList();
                }
                #endregion
            }

            // Null when no Tipo branch ran; otherwise the list read by whichever script ran, which
            // is possibly empty.
            return repVentaProducto;
        }
    }
}
