/*
 * Runs hand-written T-SQL reports on supply usage through the caller's Entity Framework context
 * and turns each result set into a DTO list. Each of the four methods builds its query text, wraps
 * its arguments in SqlParameter objects where there are any, and calls
 * contexto.Database.SqlQuery<T>(...).ToList(), so the query runs before the method returns. The
 * class keeps no state between calls, and the context comes in on every call and is neither
 * created nor disposed here. Column names and aliases in the SQL are what bind to the DTO
 * properties, so renaming either side breaks the mapping.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Has no fields, so nothing carries over between calls; every method works only through the
    /// context argument it is given.
    /// </summary>
    public class GestorReporteInsumos : IGestorReporteInsumos
    {
        public List<HourlyInsumosDto> HourlyInsumos(DateTime pFecha, string pCodSucursal, int pMinutos, string pCodInsumo, EVNETECEntities contexto)
        {
            // Builds a per-slot usage series for one supply on one day. Sales come from
            // MaterialUsoProduccion, and the current day also pulls MaterialUsoProduccionTemporal.
            // Only invoices whose cashier session opened that same day are counted, and invoices
            // with Estado 'A' are excluded.
            var comandoSql = $@" DECLARE @MINVENTA INT
                DECLARE @FECHA DATETIME

                DECLARE @MINHORATURNO1 INT
                DECLARE @MINHORATURNO2 INT
                DECLARE @MINFECHAHORA SMALLDATETIME
                DECLARE @MAXFECHAHORA SMALLDATETIME

                declare @turno int = 2

                declare @fechaIntervalo datetime 

                select a.IdFactur, a.CodSucursal, a.FechaHoraRegistro, a.Fecha, b.Cantidad, b.CodProducto, b.CodInsumo 
                into #ventas
                from soltenix.Factur a
                inner join soltenix.MaterialUsoProduccion b
                on a.IdFactur = b.IdFactur AND a.CodSucursal = b.CodSucursal
                inner join (select CodSucursal, NroHabilitacionCajero, Turno from soltenix.Cajeros where CONVERT(VARCHAR(8), FechaHora, 112) = CONVERT(VARCHAR(8), @dtmFecha, 112)) c 
                on a.CodSucursal = c.CodSucursal and a.NroHabilitacionCajero = c.NroHabilitacionCajero
                where CONVERT(VARCHAR(8), a.Fecha, 112) = CONVERT(VARCHAR(8), @dtmFecha, 112)
                and  a.CodSucursal = @chrSuc and b.CodInsumo = @vchCodigo
                and (@turno = 2 or c.Turno = @turno)
                and a.Estado != 'A'
                order by a.FechaHoraRegistro

                if cast(@dtmFecha as date) = cast(getdate() as date)
                begin 
	                insert into #ventas
	                select a.IdFactur, a.CodSucursal, a.FechaHoraRegistro, a.Fecha, b.Cantidad, b.CodProducto, b.CodInsumo 
	                from soltenix.Factur a
	                inner join soltenix.MaterialUsoProduccionTemporal b
	                on a.IdFactur = b.IdFactur AND a.CodSucursal = b.CodSucursal
	                inner join (select CodSucursal, NroHabilitacionCajero, Turno from soltenix.Cajeros where CONVERT(VARCHAR(8), FechaHora, 112) = CONVERT(VARCHAR(8), @dtmFecha, 112)) c 
	                on a.CodSucursal = c.CodSucursal and a.NroHabilitacionCajero = c.NroHabilitacionCajero
	                where CONVERT(VARCHAR(8), a.Fecha, 112) = CONVERT(VARCHAR(8), @dtmFecha, 112)
	                and  a.CodSucursal = @chrSuc and b.CodInsumo = @vchCodigo
	                and (@turno = 2 or c.Turno = @turno)
	                and a.Estado != 'A'
                end


                SET @MINHORATURNO1 = (select top 1 ISNULL(DATEPART(HOUR, cast(FechaHoraRegistro as smalldatetime)), 0) as hora
                                        from #ventas)
                 
                SET @MINFECHAHORA = CAST(CONVERT(VARCHAR(8), @dtmFecha, 112) + ' ' + CAST(@MINHORATURNO1 AS VARCHAR) + ':' + '00:00' AS SMALLDATETIME)

                SET @MAXFECHAHORA = CAST(CONVERT(VARCHAR(8), @dtmFecha, 112) + ' ' + '23' + ':' + '59:59' AS SMALLDATETIME)

                CREATE TABLE #TMP (FECHA DATETIME, CANTIDAD decimal)
                DECLARE @VERCANT INT

                WHILE @MINFECHAHORA < @MAXFECHAHORA
                BEGIN
	                set @fechaIntervalo = DATEADD(minute, @intHora, @MINFECHAHORA)

	                INSERT INTO #TMP
	                SELECT @MINFECHAHORA as FECHA, isnull(Sum(Cantidad), 0) as cantidad
	                FROM #ventas 
	                WHERE FechaHoraRegistro >= cast(@MINFECHAHORA as datetime) 
	                AND FechaHoraRegistro < @fechaIntervalo

	                set @MINFECHAHORA = DATEADD(minute, @intHora, @MINFECHAHORA)
	                --SELECT @MINFECHAHORA
                END

                drop table #ventas

                SELECT * FROM #TMP
                where CANTIDAD > 0

                DROP TABLE #TMP
            ";

            // Parameter names must match @dtmFecha, @chrSuc, @intHora and @vchCodigo in the SQL
            // text. Here they are given without the @ prefix.
            var parametroFecha = new SqlParameter("dtmFecha", pFecha);
            // If no invoice matches the date, branch and supply, #ventas is empty and the
            // start-hour subquery yields NULL. Under SQL Server's default null concatenation, the
            // start time then becomes NULL, the WHILE test is never true, and the method returns
            // an empty list.
            var parametroSuc = new SqlParameter("chrSuc", pCodSucursal);
            // pMinutos sets the slot width in the loop, so it must be positive. At zero or below,
            // @MINFECHAHORA never advances and the WHILE never ends.
            var parametroHora = new SqlParameter("intHora", pMinutos);
            // #TMP.CANTIDAD is declared as plain decimal, which SQL Server gives a scale of 0, so
            // each slot total is stored as a whole number.
            var parametroCodigo = new SqlParameter("vchCodigo", pCodInsumo);

            // pFecha keeps its time part, but every date test in the SQL works on the day alone,
            // through CONVERT style 112 (yyyymmdd) or a cast to date.
            object[] parametros = { parametroFecha, parametroSuc, parametroHora, parametroCodigo };

            // SqlQuery maps the FECHA and CANTIDAD columns of the final SELECT from #TMP onto
            // HourlyInsumosDto. ToList makes the whole batch run within this call, so the
            // temporary tables are created and dropped before the method returns.
            return contexto.Database.SqlQuery<HourlyInsumosDto>(comandoSql, parametros).ToList();
        }

        /// <summary>
        /// Returns one row per supply with positive usage at the branch between the two dates, both
        /// ends inclusive by day. The today check uses GETDATE(), so it follows the database
        /// server's clock. In both branches the WHERE filters on M or T columns, so supplies with
        /// no usage rows in the range drop out despite the LEFT JOIN, and HAVING removes totals of
        /// zero or less. In the today branch the outer query groups the unioned rows again by
        /// CodInsumo, Articulo and NombreSucursal and sums their Cantidad.
        /// </summary>
        public List<ConsumoItemsDto> ObtenerConsumoItemsInventario(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal, EVNETECEntities contexto)
        {
            // When either end of the range is today, the union adds current rows from
            // MaterialUsoProduccionTemporal. That branch only sums temporal rows for the chosen
            // branch whose open-session invoice (FacturTemp) date falls within the range.
            var comandoSql = $@"IF (CONVERT(VARCHAR(8),@dtmFechaDesde,112) = CONVERT(VARCHAR(8),GETDATE(),112)
			                                    OR CONVERT(VARCHAR(8),@dtmFechaHasta,112) = CONVERT(VARCHAR(8),GETDATE(),112))
		                                    BEGIN
			                                    SELECT CodInsumo, Articulo, SUM(ISNULL(CANTIDAD,0)) AS Cantidad, NombreSucursal
			                                    FROM (SELECT I.CodInsumo,ltrim(rtrim(I.ARTICULO)) as Articulo,
				                                    sum(isnull(M.CANTIDAD,0)) AS CANTIDAD, S.NombreSucursal 
			                                    FROM SOLTENIX.StockInsumo I
			                                    LEFT JOIN SOLTENIX.MaterialUsoProduccion M ON I.CodInsumo = M.CodInsumo
			                                    LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = @chrSuc
			                                    WHERE convert(varchar(8),M.FECHA,112) >= convert(varchar(8),@dtmFechaDesde,112)
			                                    AND	convert(varchar(8),M.FECHA,112) <= convert(varchar(8),@dtmFechaHasta,112)
			                                    AND M.CodSucursal = @chrSuc
			                                    GROUP BY I.CodInsumo, I.ARTICULO, NombreSucursal
			                                    HAVING sum(isnull(M.CANTIDAD,0)) > 0
			                                    UNION
			                                    SELECT I.CodInsumo,ltrim(rtrim(I.ARTICULO)) as Articulo,
				                                    sum(isnull(T.CANTIDAD,0)) AS CANTIDAD, S.NombreSucursal  
			                                    FROM SOLTENIX.StockInsumo I
			                                    LEFT JOIN SOLTENIX.MaterialUsoProduccionTemporal T ON I.CodInsumo = T.CodInsumo 
			                                    LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = @chrSuc
			                                    WHERE T.CodSucursal = @chrSuc
			                                    AND EXISTS (SELECT 1 FROM SOLTENIX.FacturTemp F WHERE F.IdFactur = T.IdFactur AND F.CodSucursal = T.CodSucursal
				                                    AND convert(varchar(8),F.Fecha,112) >= convert(varchar(8),@dtmFechaDesde,112)
				                                    AND convert(varchar(8),F.Fecha,112) <= convert(varchar(8),@dtmFechaHasta,112))
			                                    GROUP BY I.CodInsumo, I.ARTICULO,NombreSucursal
			                                    HAVING sum(isnull(T.CANTIDAD,0)) > 0) AS INV
			                                    GROUP BY CodInsumo,ARTICULO,NombreSucursal
			                                    ORDER BY INV.ARTICULO
		                                    END
		                                    ELSE 
		                                    BEGIN
			                                    SELECT I.CodInsumo, ltrim(rtrim(I.ARTICULO)) as Articulo,
				                                    sum(isnull(M.CANTIDAD,0)) AS Cantidad, S.NombreSucursal 
			                                    FROM SOLTENIX.StockInsumo I
			                                    LEFT JOIN SOLTENIX.MaterialUsoProduccion M ON I.CodInsumo = M.CodInsumo
			                                    LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = @chrSuc
			                                    WHERE convert(varchar(8),M.FECHA,112) >= convert(varchar(8),@dtmFechaDesde,112)
			                                    AND	convert(varchar(8),M.FECHA,112) <= convert(varchar(8),@dtmFechaHasta,112)
			                                    AND M.CodSucursal = @chrSuc
			                                    GROUP BY I.CodInsumo, I.ARTICULO,NombreSucursal
			                                    HAVING sum(isnull(M.CANTIDAD,0)) > 0
			                                    ORDER BY I.ARTICULO
		                                    END";

            // SUCURSALES is joined on @chrSuc alone, so every row carries the same NombreSucursal:
            // the requested branch's name, or NULL if that code has no row.
            var fechaDesde = new SqlParameter("@dtmFechaDesde", pFechaDesde);
            var codSucursal = new SqlParameter("@chrSuc", pCodSucursal);
            // A pFechaHasta earlier than pFechaDesde makes the range conditions impossible to
            // meet, so the result is empty.
            var fechaHasta = new SqlParameter("@dtmFechaHasta", pFechaHasta);

            // SqlParameter objects are matched by name, so their order in this array does not need
            // to follow the SQL.
            object[] parametros = { fechaDesde, fechaHasta, codSucursal };

            // The result columns CodInsumo, Articulo, Cantidad and NombreSucursal, which are the
            // same in both branches, are what SqlQuery binds to ConsumoItemsDto.
            return contexto.Database.SqlQuery<ConsumoItemsDto>(comandoSql, parametros).ToList();
        }

        /// <summary>
        /// Compares expected use (VENTAS) with recorded use from ExistenciaDiaria. Recorded use is
        /// starting stock plus incoming and transferred stock, minus waste, staff meals,
        /// quality-control use and counted stock. DIFERENCIA is expected minus recorded.
        /// </summary>
        public List<ConsumoVsRecetaDto> ObtieneConsumoVsReceta(DateTime pFechaDesde, DateTime pFechaHasta, string pCodInsumo, string pCodPlantilla, EVNETECEntities contexto)
        {
            // Porcentaje is 100 minus used*100/expected, summed per group. Example: expected 200,
            // used 150 gives 100 - 75 = 25.00. Rows with VENTAS = 0 are filtered out before
            // grouping, so each group's SUM(VENTAS) comes only from nonzero rows.
            var comandoSql = $@"SELECT
		                                (SELECT DISTINCT ARTICULO FROM SOLTENIX.StockInsumo SI 
		                                WHERE SI.CodInsumo = C.CodInsumoPadre ) AS FAMILIA, 
		                                C.CodSap AS 'CODIGO_SAP',
		                                C.ARTICULO AS 'INSUMO',
		                                D.DescripcionUnidad AS 'MEDIDA',
		                                B.NombreSucursal AS 'SUCURSAL',
		                                SUM(A.VENTAS) AS 'CANTIDAD_A_UTILIZAR',
		                                SUM(((A.INICIAL + A.CantIngreso + A.CantTraspaso )- A.CantDesperdiciada - 
			                                   A.CantRefrigerio - A.CantControlCalidad) - A.CantVerificada )AS 'CANTIDAD_UTILIZADA',
		                                SUM(A.VENTAS -(((A.INICIAL + A.CantIngreso + A.CantTraspaso )- A.CantDesperdiciada - 
			                                   A.CantRefrigerio - A.CantControlCalidad) - A.CantVerificada ))AS 'DIFERENCIA',
		                                CAST((100-(SUM(((A.INICIAL + A.CantIngreso + A.CantTraspaso )- A.CantDesperdiciada - 
			                                   A.CantRefrigerio - A.CantControlCalidad) - A.CantVerificada)*100/SUM(A.VENTAS))) AS NUMERIC(18,2)) AS 'Porcentaje'
		                                FROM SOLTENIX.ExistenciaDiaria A
		                                LEFT JOIN SOLTENIX.SUCURSALES B ON A.CodSucursal = B.CodSucursal
		                                LEFT JOIN SOLTENIX.StockInsumo C ON A.CodInsumo = C.CodInsumo
		                                LEFT JOIN SOLTENIX.UNIDADES D ON C.CodUnidad = D.CodUnidad
		                                WHERE CONVERT(VARCHAR,FECHA,112) >= CONVERT(VARCHAR,@FECHAINICIAL,112)
		                                AND CONVERT(VARCHAR,FECHA,112) <= CONVERT(VARCHAR,@FECHAFINAL,112)
		                                AND A.VENTAS <> 0 AND A.PROCESADO = 1 
                                        AND (C.CodInsumo = @CodInsumo OR @CodInsumo = '')
                                        AND (A.CodPlantilla = @COD_PLANTILLA OR @COD_PLANTILLA = '')
		                                GROUP BY C.CodSap,C.ARTICULO,D.DescripcionUnidad,B.NombreSucursal,C.CodInsumo, C.CodInsumoPadre
		                                ORDER BY 1,2";

            // Both dates are compared as yyyymmdd text, so the range covers whole days from
            // pFechaDesde through pFechaHasta inclusive. Only ExistenciaDiaria rows with PROCESADO
            // = 1 are read.
            var fechaDesde = new SqlParameter("@FECHAINICIAL", pFechaDesde);
            // Rows are grouped per supply and branch, so one supply yields one row per branch.
            // ORDER BY 1,2 sorts by FAMILIA, then CODIGO_SAP. Example for DIFERENCIA: VENTAS 200,
            // INICIAL 50, CantIngreso 120, CantTraspaso 0, waste 5, staff meals 0, quality control
            // 0 and counted 15 give used 150 and DIFERENCIA 50.
            var fechaHasta = new SqlParameter("@FECHAFINAL", pFechaHasta);
            // pCodInsumo and pCodPlantilla are compared against '' in the SQL. Passing an empty
            // string is what selects all supplies or all templates.
            var codInsumo = new SqlParameter("@CodInsumo", pCodInsumo);
            // pCodInsumo filters on StockInsumo.CodInsumo, and pCodPlantilla filters on
            // ExistenciaDiaria.CodPlantilla.
            var codPlantilla = new SqlParameter("@COD_PLANTILLA", pCodPlantilla);

            // FAMILIA is the ARTICULO of the supply named by CodInsumoPadre, read through a
            // subquery. A supply whose parent code matches no StockInsumo row gets NULL there.
            object[] parametros = { fechaDesde, fechaHasta, codInsumo, codPlantilla };

            // SqlQuery binds the aliases FAMILIA, CODIGO_SAP, INSUMO, MEDIDA, SUCURSAL,
            // CANTIDAD_A_UTILIZAR, CANTIDAD_UTILIZADA, DIFERENCIA and Porcentaje to
            // ConsumoVsRecetaDto. Porcentaje is cast to NUMERIC(18,2), so it arrives rounded to
            // two decimal places.
            return contexto.Database.SqlQuery<ConsumoVsRecetaDto>(comandoSql, parametros).ToList();
        }

        /// <summary>
        /// Takes no filters and reads STOCK_INSUMO_SALDO_ACTUAL, joined to STOCK_INSUMO and
        /// UNIDADES through COD_INSUMO and COD_UNIDAD. The IN test is on S.COD_INSUMO, so balance
        /// rows with no matching STOCK_INSUMO row are dropped even though the join is LEFT. Results
        /// sort by ARTICULO, then COD_INSUMO.
        /// </summary>
        public List<InsumosParaConsumoVsRecetaDto> InsumosParaConsumoVsReceta(EVNETECEntities contexto)
        {
            // Lists supplies that appear in at least one recipe detail, along with the current
            // balance. CANTIDAD_CONTROLADA is always returned as an empty string.
            var comandoSql = $@"SELECT  DISTINCT(S.COD_SAP) as 'Codigo_SAP'
	                                          , S.ARTICULO
	                                          , UP.DESCRIPCION_UNIDAD
	                                          , SS.CANTIDAD as 'Saldo_Actual'
	                                          ,'' as CANTIDAD_CONTROLADA
	                                          ,S.COD_INSUMO
          
                                          FROM [SOLTENIX].[STOCK_INSUMO_SALDO_ACTUAL] SS
                                          LEFT JOIN [SOLTENIX].[STOCK_INSUMO] S ON SS.COD_INSUMO = S.COD_INSUMO
                                          LEFT JOIN [SOLTENIX].[UNIDADES] UP ON UP.COD_UNIDAD = S.COD_UNIDAD
  
                                          WHERE S.COD_INSUMO IN (SELECT COD_INSUMO
                                                                       FROM SOLTENIX.RECETAS_DETALLE
                                                                       WHERE COD_INSUMO=S.COD_INSUMO )
                                          ORDER BY S.ARTICULO, S.COD_INSUMO";

            // The parentheses in DISTINCT(S.COD_SAP) do not limit it to one column. DISTINCT
            // applies to the whole selected row, so a supply repeats only when some other selected
            // value differs. With no parameters, SqlQuery gets only the SQL text, and Codigo_SAP,
            // ARTICULO, DESCRIPCION_UNIDAD, Saldo_Actual, CANTIDAD_CONTROLADA and COD_INSUMO bind
            // to InsumosParaConsumoVsRecetaDto.
            return contexto.Database.SqlQuery<InsumosParaConsumoVsRecetaDto>(comandoSql).ToList();
        }
    }
}
