/*
 * Builds cashier, payment and manual-invoice reports by running parameterised T-SQL scripts
 * through the caller's EVNETECEntities context and mapping each result set onto a caller-supplied
 * row type. Every query method follows the same path: it composes the script text, wraps each
 * argument in a SqlParameter whose name matches a placeholder in the script, and passes both to
 * Database.SqlQuery, then ToList runs the query at once. The methods share no state with each
 * other, so they can be called in any order, but the context passed in must still be open when
 * each call runs. Several scripts hold more than one branch, and the branch is chosen inside SQL
 * Server from a parameter value.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Negocio
{
    public partial class GestorReporte : IGestorReporte
    {
        /// <summary>
        /// The type parameter is the row type the caller chooses; SqlQuery fills its properties by
        /// matching result column names. Each pTipoFactura branch returns a differently named total
        /// column (VENTAS_TARJETA, VENTAS_TARJETAQR, VENTAS_CUENTAS_X_COBRAR, DESCUENTO or
        /// VENTAS_VALES), always alongside NUMFACTURAS. The row type therefore needs a property for
        /// the column of the branch that runs. Every branch is an aggregate with no GROUP BY, so it
        /// returns exactly one row, and that row reads 0 and 0 when no invoice matches.
        /// </summary>
        public List<RepFinancieroDto> TotalTiposVentasCajero<RepFinancieroDto>(DateTime pfecha, string pUsuario, int pNroHabilitacionCajero, string pTipoFactura, string pSuc, string pContado, EVNETECEntities contexto)
        {

            var strSqlScript = string.Empty;

            List<RepFinancieroDto> pObjetoDto = null;

            // Converting with style 112 gives yyyymmdd text, so a FECHA at any time of day matches
            // @pfecha on the same calendar day. 'Q' joins PagosQr, so an invoice with two payment
            // rows is summed and counted twice. 'D' keeps only invoices whose NumCanje is 0. 'V'
            // and 'P' join voucher totals grouped per NumCanje and branch, restricted to branches
            // listed under CONFIG's WC_SUC entry. They then split on whether that total is
            // non-zero ('V') or zero ('P'). No SELECT exists for any other code.
            strSqlScript = @"
                 DECLARE @vchrRESULTADO numeric(10,2)  
	            --VENTAS TARJETA
	            IF (@pTipoFactura = 'T')	
	            BEGIN
		            SELECT isnull(sum(ISNULL(TARJETA,0)),0) AS VENTAS_TARJETA, count(*) NUMFACTURAS
			            FROM [SOLTENIX].[FACTUR]
			            WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
			            AND CodUsuario = @pUsuario AND 
			            TARJETA != 0 AND ESTADO != 'A' AND 
			            NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND CodSucursal = @pSuc;							
	            END
	            --VENTAS TARJETA
	            IF (@pTipoFactura = 'Q')	
	            BEGIN
					
			            SELECT isnull(sum(ISNULL(F.TARJETA,0)),0) AS VENTAS_TARJETAQR, count(F.FACTURA) NUMFACTURAS
			            FROM [SOLTENIX].[FACTUR] F 
			            INNER JOIN [SOLTENIX].[PagosQr] PQ ON F.IdFactur = PQ.IdFactur
			            WHERE convert(varchar(8),F.[FECHA],112) = convert(varchar(8),@pfecha,112)
			            AND F.CodUsuario = @pUsuario AND 
			            F.TARJETA != 0 AND F.ESTADO != 'A' AND 
			            F.NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND F.CodSucursal = @pSuc						
	            END
	            --VENTAS CREDITOS
	            IF (@pTipoFactura = 'C')	
	            BEGIN
		            SELECT isnull(sum(ISNULL(CuentasXCobrar,0)),0) AS VENTAS_CUENTAS_X_COBRAR, count(*) NUMFACTURAS
			            FROM [SOLTENIX].[FACTUR]
			            WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
			            AND CodUsuario = @pUsuario AND 
			            CuentasXCobrar != 0 AND NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND CodSucursal = @pSuc AND ESTADO != 'A';							
	            END
	            --VENTAS DESCUENTOS
	            IF (@pTipoFactura = 'D')	
	            BEGIN
		            SELECT isnull(sum(ISNULL(DESCUENTO,0)),0) AS DESCUENTO, count(*) NUMFACTURAS
			            FROM [SOLTENIX].[FACTUR]
			            WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
			            AND CodUsuario = @pUsuario AND DESCUENTO != 0 
			            AND NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND CodSucursal = @pSuc AND NumCanje = 0 AND ESTADO != 'A';								
	            END
	            --VENTAS VALES POR VALOR
	            IF (@pTipoFactura = 'V')	
	            BEGIN
		            SELECT isnull(sum(ISNULL(VALES,0)),0) AS VENTAS_VALES, count(*) NUMFACTURAS
			            FROM [SOLTENIX].[FACTUR] F
			            INNER JOIN (SELECT NumCanje, SUM(A.VALOR) AS VALOR, CodSucursal from [SOLTENIX].ValesLiberados A
			            INNER JOIN SOLTENIX.CONFIG C ON A.CodSucursal = RTRIM(C.VALOR)
			            WHERE RTRIM(C.VARIABLE) = 'WC_SUC' AND A.VALOR <> 0
			            GROUP BY A.NumCanje, A.CodSucursal) V
			            ON F.NumCanje = V.NumCanje AND
			            F.CodSucursal = V.CodSucursal
			            WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
			            AND VALES != 0 AND NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND F.CodSucursal = @pSuc  AND ESTADO != 'A'
			            AND V.VALOR <> 0							
	            END
	            --VENTAS VALES POR PRODUCTO
	            IF (@pTipoFactura = 'P')	
	            BEGIN
		            SELECT isnull(sum(ISNULL(VALES,0)),0) AS VENTAS_VALES, count(*) NUMFACTURAS
			            FROM [SOLTENIX].[FACTUR] F
			            INNER JOIN (SELECT NumCanje, SUM(A.VALOR) AS VALOR, CodSucursal from [SOLTENIX].ValesLiberados A
			            INNER JOIN SOLTENIX.CONFIG C ON A.CodSucursal = RTRIM(C.VALOR)
			            WHERE RTRIM(VARIABLE) = 'WC_SUC' AND A.VALOR = 0
			            GROUP BY NumCanje, CodSucursal) V
			            ON F.NumCanje = V.NumCanje AND
			            F.CodSucursal = V.CodSucursal
			            WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
			            AND VALES != 0 AND NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND F.CodSucursal = @pSuc  AND ESTADO != 'A'	
			            AND V.VALOR = 0					
	            END
                ";

            var pParametro1 = new SqlParameter("@pfecha", pfecha);

            var pParametro2 = new SqlParameter("@pUsuario", pUsuario);

            var pParametro3 = new SqlParameter("@pNroHabilitacionCajero", pNroHabilitacionCajero);

            // The code letter is compared as text inside the script, so it must be one of T, Q, C,
            // D, V or P to produce a result set.
            var pParametro4 = new SqlParameter("@pTipoFactura", pTipoFactura);

            var pParametro5 = new SqlParameter("@pSuc", pSuc);

            object[] pParametros = { pParametro1, pParametro2, pParametro3, pParametro4, pParametro5 };

            // ToList runs the query here, before the method returns, so the rows are loaded while
            // the context is still open.
            pObjetoDto = contexto.Database.SqlQuery<RepFinancieroDto>(strSqlScript, pParametros).ToList();

            return pObjetoDto;
        }

        /// <summary>
        /// Totals one cashier's sales for one day, shift number and branch, split by the invoice's
        /// Moneda flag. When pTipoMoneda is false, the result is cash in local currency: COBRADO
        /// minus vouchers, card and credit, with each NULL taken as 0. For example, COBRADO 100,
        /// VALES 10, TARJETA 50 and CuentasXCobrar NULL give 40. When it is true, the result sums
        /// CobradoUsd and also returns COBRADO less vouchers as COBRADO_BS.
        /// </summary>
        public List<RepFinancieroDto> TotalVentasSistemaMonedaCajero<RepFinancieroDto>(DateTime pfecha, string pUsuario, int pNroHabilitacionCajero, bool pTipoMoneda, decimal pCotizacion, string pSuc, EVNETECEntities contexto)
        {
            var strSqlScript = string.Empty;

            List<RepFinancieroDto> pObjetoDto = null;

            // SQL Server converts the strings 'False' and 'True' to bit 0 and 1, so they match the
            // bit sent from the bool parameter and the Moneda column. Style 103 produces
            // dd/mm/yyyy, so the equality test again ignores the time of day. The false branch
            // also drops invoices where COBRADO minus DESCUENTO is not positive.
            strSqlScript = @"
                 DECLARE @vchrRESULTADO numeric(10,2) 
	                SET NOCOUNT ON; 
	                IF (@pTipoMoneda = 'False')
	                BEGIN
		                SELECT ISNULL(sum(COBRADO - ISNULL(VALES,0) - ISNULL(TARJETA,0) - ISNULL(CuentasXCobrar,0)),0) AS TOTAL_VENTAS_CAJERO, 
		                count(*) NUMFACTURAS
			                FROM [SOLTENIX].[FACTUR]
			                WHERE CONVERT(VARCHAR(10),[FECHA],103) = CONVERT(VARCHAR(10),@pfecha,103)
			                AND CodUsuario = @pUsuario AND (COBRADO - DESCUENTO) > 0 AND
			                [ESTADO] != 'A' AND 
			                NroHabilitacionCajero = @pNroHabilitacionCajero AND
			                CodSucursal = @pSuc AND Moneda = 'False';							
	                END
	                ELSE
	                BEGIN
		                SELECT ISNULL(SUM(CobradoUsd),0) 
			                AS TOTAL_VENTAS_CAJERO, 
			                ISNULL(sum(COBRADO - ISNULL(VALES,0)),0) as COBRADO_BS,
			                count(*) NUMFACTURAS
		                FROM [SOLTENIX].[FACTUR]
		                WHERE CONVERT(VARCHAR(10),[FECHA],103) = CONVERT(VARCHAR(10),@pfecha,103)
		                AND CodUsuario = @pUsuario AND 
		                [ESTADO] != 'A' AND 
		                NroHabilitacionCajero = @pNroHabilitacionCajero AND
		                CodSucursal = @pSuc AND Moneda = 'True';	
	                END
                ";

            var pParametro1 = new SqlParameter("@pfecha", pfecha);

            var pParametro2 = new SqlParameter("@pUsuario", pUsuario);

            var pParametro3 = new SqlParameter("@pNroHabilitacionCajero", pNroHabilitacionCajero);

            var pParametro4 = new SqlParameter("@pTipoMoneda", pTipoMoneda);

            var pParametro5 = new SqlParameter("@pSuc", pSuc);

            object[] pParametros = { pParametro1, pParametro2, pParametro3, pParametro4, pParametro5 };

            pObjetoDto = contexto.Database.SqlQuery<RepFinancieroDto>(strSqlScript, pParametros).ToList();

            return pObjetoDto;
        }

        /// <summary>
        /// Summarises the cash declared at shift closings, giving one row per branch name and
        /// calendar day between pfecha1 and pfecha2, both ends included. The inner query values the
        /// counted notes and coins per row and puts that amount into morning columns when TURNO is
        /// 1 and afternoon columns otherwise. The outer query then adds them up per branch and day.
        /// </summary>
        public List<RepDeclaradoDto> ObtieneTotalDeclaradoReport<RepDeclaradoDto>(DateTime pfecha1, DateTime pfecha2, EVNETECEntities contexto)
        {

            var strSqlScript = string.Empty;

            List<RepDeclaradoDto> pObjetoDto = null;

            // The yyyymmdd strings compare in the same order as the dates, so BETWEEN keeps whole
            // days at both ends. For example, counts BS200=2, BS10=3 and BS050=1 give 400 + 30 +
            // 0.50 = 430.50. If any denomination column in a row is NULL, the whole sum becomes
            // NULL, and ISNULL turns that row's amount into 0.00. Since 'Mañana' sorts before
            // 'Tarde', MIN(TURNO) shows 'Mañana' whenever a day holds both shifts.
            strSqlScript = @"
                SELECT NOMBRE_SUCURSAL,FECHA,SUM(DECLARADO_BSM) DECLARADO_BS,
	            SUM(DECLARADO_USM) DECLARADO_US,
	            SUM(DECLARADO_BST) DECLARADO_BS1,SUM(DECLARADO_UST) DECLARADO_US1,
	            SUM(TOTAL_BS) TOTAL_BS,SUM(TOTAL_US) TOTAL_US,
	            MIN(TURNO) as TURNO,@FECHA1 FECHA_HORA,@FECHA2 FECHA_HORA2
            FROM
            (SELECT S.NombreSucursal as NOMBRE_SUCURSAL , convert (char(10),C.FECHA,103) as 'FECHA',
            case when C.TURNO=1 then sum(isnull((C.BS200 * 200) + (C.BS100 * 100) + (C.BS50 * 50) + (C.BS20 * 20) + 
	            (C.BS10 * 10) + (C.BS5 * 5) + (C.BS2 * 2) + (C.BS1 * 1) + (BS050 * 0.50) + (BS020 * 0.20) + (C.BS010 * 0.10),0.00)) 
            else 0.00 end as DECLARADO_BSM ,
            case when C.TURNO=1 then sum(isnull((C.US20 * 20) + (C.US10 * 10) + (C.US5 * 5) + (C.US2 * 2) + C.US1,0)) else 0.00 end as DECLARADO_USM ,
            case when C.TURNO=0 then sum(isnull((C.BS200 * 200) + (C.BS100 * 100) + (C.BS50 * 50) + (C.BS20 * 20) + 
	            (C.BS10 * 10) + (C.BS5 * 5) + (C.BS2 * 2) + (C.BS1 * 1) + (BS050 * 0.50) + (BS020 * 0.20) + (C.BS010 * 0.10),0.00)) 
            else 0.00 end as DECLARADO_BST,
            case when C.TURNO=0 then sum(isnull((C.US20 * 20) + (C.US10 * 10) + (C.US5 * 5) + (C.US2 * 2) + C.US1,0)) else 0.00 end as DECLARADO_UST , 
            (select sum(isnull(0.00,0.00))
            FROM SOLTENIX.CAJEROS 
            where convert(char(8),C.FECHA ,112)=convert(char(8),C.FECHA ,112))as TOTAL_BS, 
            sum(isnull(0.00,0.00)) as TOTAL_US

            ,case when C.TURNO= 1 then 'Mañana' else 'Tarde' end as TURNO 
            ,@FECHA1 as FECHA_HORA,
            @FECHA2 as FECHA_HORA2

            FROM SOLTENIX.CierreTurno C
            LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = C.CodSucursal
            WHERE  convert( varchar(8),C.FECHA ,112)
            between convert( varchar(8),@FECHA1,112) and convert( varchar(8),@FECHA2,112)

            GROUP BY S.NombreSucursal,C.FECHA,C.TURNO) AS T
            GROUP BY T.NOMBRE_SUCURSAL,T.FECHA
                ";

            // The same two parameters also appear as output columns, so each row carries the
            // requested range back to the report.
            var pParametro1 = new SqlParameter("@FECHA1", pfecha1);

            var pParametro2 = new SqlParameter("@FECHA2", pfecha2);

            object[] pParametros = { pParametro1, pParametro2 };

            pObjetoDto = contexto.Database.SqlQuery<RepDeclaradoDto>(strSqlScript, pParametros).ToList();

            return pObjetoDto;
        }

        /// <summary>
        /// Lists every cashier record in the date range whose DIFERENCIA is non-zero, with the
        /// cashier, the shift supervisor and the branch resolved through left joins. A value of 0
        /// or more fills 'A FAVOR', and a negative value fills 'EN CONTRA'; the other column is
        /// NULL. For example, -15 gives 'EN CONTRA' -15, 'A FAVOR' NULL and IMPORTE -15.
        /// </summary>
        public List<RepDiferenciaCajeroDto> ObtieneDiferenciaCajeroReport<RepDiferenciaCajeroDto>(DateTime pfecha1, DateTime pfecha2, EVNETECEntities contexto)
        {
            var strSqlScript = string.Empty;

            List<RepDiferenciaCajeroDto> pObjetoDto = null;

            // The ordinals in ORDER BY 1,2,8,11,9 stand for branch, cashier, FechaHora, shift and
            // terminal, so adding or moving a selected column changes the sort. Under SQL Server's
            // default null-concatenation setting, USUARIO or JEFETURNO is NULL when the left join
            // finds no PERSONAL row.
            strSqlScript = @"
               SELECT S.NombreSucursal as NOMBRE_SUCURSAL,
		           P.NOMBRE +' '+ P.PATERNO +' - '+ P.CodUsuario AS 'USUARIO',
		           CASE WHEN C.DIFERENCIA >= 0 THEN C.DIFERENCIA END AS 'A FAVOR',
		           CASE WHEN C.DIFERENCIA < 0 THEN C.DIFERENCIA END AS 'EN CONTRA',
	               C.DIFERENCIA AS 'IMPORTE',
	               @FECHA1 AS 'FECHA INICIO',
	               @FECHA2 AS 'FECHA FINAL',
	               C.FechaHora AS 'FECHA',
	               C.TERMINAL,
	               PJ.CodUsuario +' - '+ PJ.NOMBRE +' '+ PJ.PATERNO AS JEFETURNO,
	               CASE WHEN TURNO = 1 THEN 'MAÑANA' ELSE 'TARDE' END AS TURNO
	        FROM SOLTENIX.CAJEROS C
	        LEFT JOIN SOLTENIX.PERSONAL P ON C.CodUsuarioCajero = P.CodUsuario
	        LEFT JOIN SOLTENIX.SUCURSALES S ON S.CodSucursal = C.CodSucursal
	        LEFT JOIN SOLTENIX.PERSONAL PJ ON C.CodUsuario = PJ.CodUsuario
	        WHERE  CONVERT( varchar(8),C.FechaHora ,112) BETWEEN CONVERT( varchar(8),@FECHA1,112) AND CONVERT( varchar(8),@FECHA2,112)
	           AND C.DIFERENCIA <> 0
	        ORDER BY 1,2,8,11,9
                ";

            var pParametro1 = new SqlParameter("@FECHA1", pfecha1);

            var pParametro2 = new SqlParameter("@FECHA2", pfecha2);

            object[] pParametros = { pParametro1, pParametro2 };

            pObjetoDto = contexto.Database.SqlQuery<RepDiferenciaCajeroDto>(strSqlScript, pParametros).ToList();

            return pObjetoDto;
        }

        /// <summary>
        /// The dates arrive as strings and are compared with yyyymmdd text, so callers must pass
        /// that eight-digit form for the range to work. An empty pNumTransaccion selects the
        /// listing branch, which covers every branch when pSucursal is also empty. Any other value
        /// looks up that one transaction in the given branch and returns only the code, invoice id,
        /// transaction number and timestamp.
        /// </summary>
        public List<RepPagoQrDto> ReportePagosQR<RepPagoQrDto>(string pFechaInicio, string pFechaFinal, string pSucursal, string pNumTransaccion, EVNETECEntities contexto)
        {
            var strSqlScript = string.Empty;

            List<RepPagoQrDto>  pObjetoDto = null;

            // The listing uses inner joins, so a QR payment with no matching invoice or branch row
            // is left out, and a cancelled invoice (ESTADO 'A') is shown with the label ANULADO.
            strSqlScript = @"
               IF @pNumTransaccion = ''
	            BEGIN
		 
			            SELECT S.NombreSucursal  AS SUCURSAL, convert(char(10),A.FechaHoraRegistro,103) as FECHA,
					             A.NumTransaccion as  NUM_TRANSACCION, F.IdFactur AS IDFACTUR,
					             -- F.NumAutorizacion NUM_AUTORIZACION,F.Factura as FACTURA,
					             F.Nombre as NOMBRE,F.Cobrado as COBRADO,
					             CASE WHEN F.ESTADO = 'A'
					             THEN 'ANULADO'
					             ELSE ''
					             END
					             AS ESTADO
					             ,A.CodSucursal AS COD_SUCURSAL
			            FROM SOLTENIX.PagosQr A 
			            INNER JOIN SOLTENIX.FACTUR F ON A.IdFactur = F.IdFactur
			            INNER JOIN SOLTENIX.SUCURSALES S ON A.CodSucursal = S.CodSucursal 		
			            WHERE CONVERT(CHAR(8), A.FechaHoraRegistro, 112) >= @pFechaInicio AND CONVERT(CHAR(8), A.FechaHoraRegistro, 112) <= @pFechaFinal 
			            AND (A.CodSucursal = @pSucursal OR @pSucursal = '') 
		 
		 
	            END
	            ELSE
	            BEGIN
		            SELECT CodSucursal as COD_SUCURSAL, IdFactur AS IDFACTUR, NumTransaccion AS NUM_TRANSACCION,FechaHoraRegistro AS FECHA
		            FROM SOLTENIX.PagosQr
		            WHERE  CodSucursal = @pSucursal AND NumTransaccion = @pNumTransaccion
	            END
                ";

            var pParametro1 = new SqlParameter("@pFechaInicio", pFechaInicio);

            var pParametro2 = new SqlParameter("@pFechaFinal", pFechaFinal);

            var pParametro3 = new SqlParameter("@pSucursal", pSucursal);

            var pParametro4 = new SqlParameter("@pNumTransaccion", pNumTransaccion);

            object[] pParametros = { pParametro1, pParametro2, pParametro3, pParametro4 };

            pObjetoDto = contexto.Database.SqlQuery<RepPagoQrDto>(strSqlScript, pParametros).ToList();

            return pObjetoDto;
        }

        /// <summary>
        /// Returns the product lines of one invoice, provided the invoice belongs to the given
        /// branch. The inner join to StockProducto leaves out any line whose product code has no
        /// stock row, and repeats a line once for each stock row that shares its product code.
        /// </summary>
        public List<RepPagoQrDetalleDto> ReportePagosQRDetallado<RepPagoQrDetalleDto>( string pSucursal, int pIdfactura, EVNETECEntities contexto)
        {
            var strSqlScript = string.Empty;

            List<RepPagoQrDetalleDto> pObjetoDto = null;


            strSqlScript = @"
                      SELECT F.FECHA,F.NOMBRE,S.ARTICULO, FD.CANTIDAD,FD.COBRADO  FROM SOLTENIX.FacturDetalle FD
		            INNER JOIN SOLTENIX.StockProducto S ON FD.CodProducto = S.CodProducto
		            INNER JOIN SOLTENIX.FACTUR F ON FD.IdFactur = F.IdFactur
		            WHERE  F.CodSucursal = @pSucursal
		            AND FD.IdFactur = @pIdfactura 
                ";

            var pParametro1 = new SqlParameter("@pSucursal", pSucursal);

            var pParametro2 = new SqlParameter("@pIdfactura", pIdfactura);


            object[] pParametros = { pParametro1, pParametro2 };

            pObjetoDto = contexto.Database.SqlQuery<RepPagoQrDetalleDto>(strSqlScript, pParametros).ToList();

            return pObjetoDto;
        }

        /// <summary>
        /// The lines of an online-paid invoice are the same invoice lines as for a QR payment.
        /// </summary>
        public List<RepPagoQrDetalleDto> ReporteTipoPagoOnLineDetallado<RepPagoQrDetalleDto>(string pSucursal, int pIdfactura, EVNETECEntities contexto)
        {
            // This passes the same arguments straight through, so any change to the QR detail
            // query changes this report too.
            return ReportePagosQRDetallado<RepPagoQrDetalleDto>(pSucursal, pIdfactura, contexto);
        }

        /// <summary>
        /// Finds manual invoices for one branch and day, leaving out ESTADO 'A'. An invoice counts
        /// as manual when its authorization number appears in DOSIFICACION with RMANUAL = 1. When
        /// pFactura is empty, pNum_Autorizacion is ignored and every such invoice of the day is
        /// returned, ordered by invoice number.
        /// </summary>
        public List<RepFacManualDto> BuscaFacturasManuales<RepFacManualDto>(string pNum_Autorizacion, string pFactura, string psuc, DateTime pfecha, EVNETECEntities contexto)
        {


            var strSqlScript = string.Empty;

            List<RepFacManualDto> pObjetoDto = null;


            // The search matches the text invoice + '_' + authorization against a LIKE pattern, in
            // which '%' and '_' act as wildcards. For example, pFactura '12' and authorization
            // '45' make '12%_45%', and invoice 123 with authorization 4501 gives '123_4501', which
            // matches. The invoice number is converted to at most seven characters before it is
            // compared.
            strSqlScript = @" 
                    IF @pFactura != ''
	                    BEGIN
		                    -- Insert statements for procedure here
		                    SELECT Fecha,Factura,NumAutorizacion as Autorizacion,Nit,Nombre,Cobrado
		                    FROM SOLTENIX.Factur
		                    WHERE CONVERT(VARCHAR(7),FACTURA) + '_' + NumAutorizacion
		                    LIKE @pFactura + '%_' + @pNum_Autorizacion + '%'
		                    AND CodSucursal  = @psuc AND 
		                    NumAutorizacion IN (SELECT NumAutorizacion FROM SOLTENIX.DOSIFICACION WHERE RMANUAL = 1)
		                    AND CONVERT(CHAR(8),FECHA,112) = CONVERT(CHAR(8),@pfecha,112) AND ESTADO != 'A'
		                    ORDER BY FACTURA
	                    END
	                    ELSE
	                    BEGIN
		                    -- Insert statements for procedure here
		                    SELECT Fecha,Factura,NumAutorizacion as Autorizacion,Nit,Nombre,Cobrado
		                    FROM SOLTENIX.Factur
		                    WHERE CodSucursal  = @psuc AND 
		                    NumAutorizacion IN (SELECT NumAutorizacion FROM SOLTENIX.DOSIFICACION WHERE RMANUAL = 1)
		                    AND CONVERT(CHAR(8),FECHA,112) = CONVERT(CHAR(8),@pfecha,112) AND ESTADO != 'A'
		                    ORDER BY FACTURA
	                    END
                ";

            var pParametro1 = new SqlParameter("@pNum_Autorizacion", pNum_Autorizacion);

            var pParametro2 = new SqlParameter("@pFactura", pFactura);

            var pParametro3 = new SqlParameter("@psuc", psuc);

            var pParametro4 = new SqlParameter("@pfecha", pfecha);

            object[] pParametros = { pParametro1, pParametro2, pParametro3, pParametro4 };

            pObjetoDto = contexto.Database.SqlQuery<RepFacManualDto>(strSqlScript, pParametros).ToList();

            return pObjetoDto;
        }

        /// <summary>
        /// Looks up a customer name for a tax id (NIT) across three customer tables and always
        /// returns a single row whose Nombre holds that name. Nombre is an empty string when no
        /// table has one.
        /// </summary>
        public List<RepFacManualDto> ObtienetRazonSocial<RepFacManualDto>(string pNit, EVNETECEntities contexto)
        {


            var strSqlScript = string.Empty;

            List<RepFacManualDto> pObjetoDto = null;

            // The checks run in a fixed order, and each later non-NULL result overwrites @RAZON.
            // ClientesEventual therefore wins over ClientesDelivery, which wins over
            // ClientesCuentasPorCobrar. When one table has several names for the same NIT, MAX
            // picks the one that sorts last. Assigning to the VARCHAR(60) variable cuts any longer
            // name to 60 characters.
            strSqlScript = @" 
                     DECLARE @RAZON VARCHAR(60)
	
	                SET @RAZON = ''
	                IF (SELECT MAX(RazonSocial) FROM SOLTENIX.ClientesCuentasPorCobrar 
	                WHERE NIT = @pNit) IS NOT NULL
	                BEGIN
		                SET @RAZON = (SELECT MAX(RazonSocial) FROM SOLTENIX.ClientesCuentasPorCobrar 
		                WHERE NIT = @pNit) 
	                END
	                IF (SELECT MAX(RazonSocial)  FROM SOLTENIX.ClientesDelivery 
		                WHERE Nit = @pNit) IS NOT NULL
	                BEGIN
		                SET @RAZON = (SELECT MAX(RazonSocial)  FROM SOLTENIX.ClientesDelivery 
		                WHERE Nit = @pNit)
	                END
	                IF (SELECT MAX(RazonSocial) FROM SOLTENIX.ClientesEventual 
		                WHERE NIT = @pNit) IS NOT NULL
	                BEGIN
		                SET @RAZON = (SELECT MAX(RazonSocial) FROM SOLTENIX.ClientesEventual 
		                WHERE NIT = @pNit)
	                END
	
	                select @RAZON as Nombre
                ";

            var pParametro1 = new SqlParameter("@pNit", pNit);

            object[] pParametros = { pParametro1 };

            pObjetoDto = contexto.Database.SqlQuery<RepFacManualDto>(strSqlScript, pParametros).ToList();

            return pObjetoDto;
        }

    }
}
