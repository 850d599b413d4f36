/*
 * Reads the figures that close a cashier shift from SQL Server. Each method builds a raw T-SQL
 * batch, binds its inputs as named SqlParameters and runs it through the Entity Framework
 * context's Database.SqlQuery, which maps result columns by name onto properties of the type
 * argument the caller supplies. Two methods find the lowest or highest invoice number for a day
 * from both Factur and FacturTemp: one across every cashier opening of a shift and branch, the
 * other for a single opening. The other two total a shift's sales, either by payment kind or by
 * currency. The methods share no state and need no call order, and the caller owns and disposes
 * the context.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public partial class GestorReporte : IGestorReporte
    {
        /// <summary>
        /// Returns the lowest (pMax false) or highest (pMax true) invoice number for one shift of
        /// one branch on one day. The shift is the set of NroHabilitacionCajero values in Cajeros
        /// that match the day, Turno = pTurno and CodSucursal = pSuc. Invoices in Factur and
        /// FacturTemp from those openings are then considered. RepFinancieroDto here is the
        /// method's own type parameter, so the caller's type must expose a property named
        /// resultado. Example: max over Factur {340} and FacturTemp {352} yields one row with
        /// resultado 352.
        /// </summary>
        public List<RepFinancieroDto> FacturaMaxMinCierreturno<RepFinancieroDto>(bool pMax, DateTime pFecha, bool pTurno, string pSuc, EVNETECEntities contexto)
        {
            string strSQL = string.Empty;
            List<RepFinancieroDto> resultado = null;
            // Only invoices with a non-empty CodControl count. Dates are compared as dd/mm/yyyy
            // text (style 103), so time of day is ignored. The bit parameters compare equal to
            // 'False' or 'True' through SQL Server's string-to-bit conversion. Each table's result
            // starts at 0 and stays 0 when nothing matches. For the minimum, FacturTemp replaces
            // Factur when it is above 0 and either lower or Factur is 0: 120 and 115 give 115. For the maximum, the
            // larger one wins: 340 and 352 give 352.
            strSQL = @"
                  DECLARE @intRESULTADO int
                DECLARE @intRESULTADOTemp int
	                SET @intRESULTADO = 0	
	                SET @intRESULTADOTemp = 0

	                IF @pMax = 'False'
	                BEGIN
		                IF ((SELECT min(factura) FROM SOLTENIX.Factur
				                WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
						                FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
					                AND Turno = @pTurno AND CodSucursal = @pSuc)
				                AND CodSucursal = @pSuc AND CodControl IS NOT NULL AND CodControl != '') is not null)
		                BEGIN
			                SET @intRESULTADO = (SELECT min(factura) FROM SOLTENIX.Factur
				                WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
						                FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
					                AND Turno = @pTurno AND CodSucursal = @pSuc)
				                AND CodSucursal = @pSuc AND CodControl IS NOT NULL AND CodControl != '')
		                END

		                IF ((SELECT min(factura) FROM SOLTENIX.FacturTemp
				                WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
						                FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
					                AND Turno = @pTurno AND CodSucursal = @pSuc)
				                AND CodSucursal = @pSuc AND CodControl IS NOT NULL AND CodControl != '') is not null)
		                BEGIN
			                SET @intRESULTADOTemp = (SELECT min(factura) FROM SOLTENIX.FacturTemp
				                WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
						                FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
					                AND Turno = @pTurno AND CodSucursal = @pSuc)
				                AND CodSucursal = @pSuc AND CodControl IS NOT NULL AND CodControl != '')
		                END

		                if (@intRESULTADOTemp < @intRESULTADO OR @intRESULTADO = 0) AND @intRESULTADOTemp > 0
		                BEGIN 
			                SET @intRESULTADO = @intRESULTADOTemp
		                END 
	                END
	                ELSE
	                BEGIN
		                IF((SELECT max(factura) FROM SOLTENIX.Factur
			                WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
					                FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
				                AND Turno = @pTurno AND CodSucursal = @pSuc)
			                AND CodSucursal = @pSuc AND CodControl IS NOT NULL AND CodControl != '') is not null)
		                BEGIN
			                SET @intRESULTADO = (SELECT max(factura) FROM SOLTENIX.Factur
				                WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
					                FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
				                AND Turno = @pTurno AND CodSucursal = @pSuc)
			                AND CodSucursal = @pSuc AND CodControl IS NOT NULL AND CodControl != '')
		                END
		                IF((SELECT max(factura) FROM SOLTENIX.FacturTemp
			                WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
					                FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
				                AND Turno = @pTurno AND CodSucursal = @pSuc)
			                AND CodSucursal = @pSuc AND CodControl IS NOT NULL AND CodControl != '') is not null)
		                BEGIN
			                SET @intRESULTADOTemp = (SELECT max(factura) FROM SOLTENIX.FacturTemp
				                WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
					                FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
				                AND Turno = @pTurno AND CodSucursal = @pSuc)
			                AND CodSucursal = @pSuc AND CodControl IS NOT NULL AND CodControl != '')
		                END

		                if @intRESULTADOTemp > @intRESULTADO
		                BEGIN 
			                SET @intRESULTADO = @intRESULTADOTemp
		                END
	                END
	             SELECT @intRESULTADO as resultado
                ";
            // SqlParameter infers the SQL type from each value: the bools are sent as bit, the
            // DateTime as datetime and the string as nvarchar. These match the comparisons made in
            // the batch.
            var pama1 = new SqlParameter("@pMax", pMax);
            var pama2 = new SqlParameter("@pFecha", pFecha);
            var pama3 = new SqlParameter("@pTurno", pTurno);
            var pama4 = new SqlParameter("@pSuc", pSuc);
            // SqlQuery is deferred, so ToList is what executes the batch on the context's
            // connection. The batch ends with a single SELECT of a scalar variable, so the list
            // holds exactly one row, with 0 when no invoice matched.
            resultado = contexto.Database.SqlQuery<RepFinancieroDto>(strSQL, pama1, pama2,pama3,pama4).ToList();
            return resultado;
        }


        /// <summary>
        /// Same lowest or highest invoice-number search, but restricted to one cashier opening
        /// (pNroHabilitacionCajero) instead of a whole shift, and matched on the invoice's own
        /// Fecha day. For the maximum, FacturTemp's value replaces Factur's only when it is
        /// strictly greater. Example: Factur max 200 with no FacturTemp rows leaves the temp
        /// variable at 0, so the result is 200. No Factur rows with FacturTemp max 17 gives 17.
        /// </summary>
        public List<RepFinancieroDto> FacturaMaxMin<RepFinancieroDto>(bool pMax, DateTime pFecha, int pNroHabilitacionCajero, string pSuc, EVNETECEntities contexto)
        {
            string strSQL = string.Empty;
            List<RepFinancieroDto> resultado = null;
            // Factur and FacturTemp are filtered the same way. With pMax false, a FacturTemp
            // minimum is taken when it is above 0 and below the Factur minimum, or Factur has none.
            strSQL = @"
                   DECLARE @intRESULTADO int
	            DECLARE @intRESULTADOTemp int
	            SET @intRESULTADO = 0	
	            SET @intRESULTADOTemp = 0
	            IF @pMax = 'False'
	            BEGIN
		            IF ((SELECT min(factura) FROM SOLTENIX.Factur
		            WHERE  CONVERT(VARCHAR(10),Fecha,103) = CONVERT(VARCHAR(10),@pFecha, 103)
		            AND NroHabilitacionCajero = @pNroHabilitacionCajero
		            AND CodSucursal = @pSuc AND (CodControl IS NOT NULL AND CodControl != '')) IS NOT NULL)
		            BEGIN
			            SET @intRESULTADO = (SELECT min(factura) FROM SOLTENIX.Factur
			            WHERE  CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
			            AND NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND CodSucursal = @pSuc AND (CodControl IS NOT NULL AND CodControl != ''))
		            END
		            IF ((SELECT min(factura) FROM SOLTENIX.FacturTemp
		            WHERE  CONVERT(VARCHAR(10),Fecha,103) = CONVERT(VARCHAR(10),@pFecha, 103)
		            AND NroHabilitacionCajero = @pNroHabilitacionCajero
		            AND CodSucursal = @pSuc AND (CodControl IS NOT NULL AND CodControl != '')) IS NOT NULL)
		            BEGIN
			            SET @intRESULTADOTemp = (SELECT min(factura) FROM SOLTENIX.FacturTemp
			            WHERE  CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
			            AND NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND CodSucursal = @pSuc AND (CodControl IS NOT NULL AND CodControl != ''))
		            END

		             if (@intRESULTADOTemp < @intRESULTADO OR @intRESULTADO = 0) AND @intRESULTADOTemp > 0
		            BEGIN 
			            SET @intRESULTADO = @intRESULTADOTemp
		            END 

	            END
	            ELSE
	            BEGIN
		            IF((SELECT max(factura) FROM SOLTENIX.Factur
		            WHERE  CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
		            AND NroHabilitacionCajero = @pNroHabilitacionCajero
		            AND CodSucursal = @pSuc AND (CodControl IS NOT NULL AND CodControl != '')) IS NOT NULL)
		            BEGIN
			            SET @intRESULTADO = (SELECT max(factura) FROM SOLTENIX.Factur
			            WHERE  CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
			            AND NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND CodSucursal = @pSuc AND (CodControl IS NOT NULL AND CodControl != ''))
		            END
		            IF((SELECT max(factura) FROM SOLTENIX.FacturTemp
		            WHERE  CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
		            AND NroHabilitacionCajero = @pNroHabilitacionCajero
		            AND CodSucursal = @pSuc AND (CodControl IS NOT NULL AND CodControl != '')) IS NOT NULL)
		            BEGIN
			            SET @intRESULTADOTemp = (SELECT max(factura) FROM SOLTENIX.FacturTemp
			            WHERE  CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pFecha, 103)
			            AND NroHabilitacionCajero = @pNroHabilitacionCajero
			            AND CodSucursal = @pSuc AND (CodControl IS NOT NULL AND CodControl != ''))
		            END

		            if @intRESULTADOTemp > @intRESULTADO
		            BEGIN 
			            SET @intRESULTADO = @intRESULTADOTemp
		            END
	            END
	            select @intRESULTADO  AS resultado
                ";
            var pama1 = new SqlParameter("@pMax", pMax);
            var pama2 = new SqlParameter("@pFecha", pFecha);
            // The opening number is bound as an int and compared directly to
            // NroHabilitacionCajero, with no shift lookup through Cajeros.
            var pama3 = new SqlParameter("@pNroHabilitacionCajero", pNroHabilitacionCajero);
            var pama4 = new SqlParameter("@pSuc", pSuc);
            // As in the shift variant, the result is always a single row whose resultado column is
            // 0 when neither table had a qualifying invoice.
            resultado = contexto.Database.SqlQuery<RepFinancieroDto>(strSQL, pama1, pama2, pama3,pama4).ToList();
            return resultado;
        }

        /// <summary>
        /// Totals one payment kind for a shift, chosen by the letter in pTipoFactura. The codes are
        /// T (card), Q (card on invoices joined to PagosQr), C (CuentasXCobrar), D (discounts), and
        /// V or P (vales). Each branch returns a differently named sum column plus NUMFACTURAS, so
        /// the caller's type must carry the property for the code it passes. Any other letter runs
        /// no SELECT at all. Invoices with Estado 'A' are left out of every branch.
        /// </summary>
        public List<RepFinancieroDto> TotalTiposVentasCierreTurno<RepFinancieroDto>(DateTime pfecha, bool pTurno, string pTipoFactura, string pSuc, string pContado, EVNETECEntities contexto)
        {
            string strSQL = string.Empty;
            List<RepFinancieroDto> resultado = null;
            // Days are compared as yyyymmdd text (style 112), and cashier openings are matched on
            // Cajeros.FechaHora rather than FECHA. The inner ISNULL keeps null amounts at 0, and
            // the outer one returns 0 instead of null when no row matches, with count 0. D only
            // counts invoices with NumCanje = 0. V and P join each invoice to the summed
            // ValesLiberados VALOR for its NumCanje and branch, taking rows whose branch equals
            // the trimmed WC_SUC config value or pSuc. V keeps invoices whose sum is non-zero, and
            // P keeps those whose sum is exactly 0.
            strSQL = @"
                 DECLARE @vchrRESULTADO numeric(10,2) 
	            SET NOCOUNT ON; 
		            IF (@pTipoFactura = 'T')	
		            BEGIN
			            SELECT isnull(sum(ISNULL(TARJETA,0)),0) AS VENTAS_TARJETA, count(*) NUMFACTURAS
				            FROM [SOLTENIX].[Factur]
				            WHERE convert(varchar(8),[Fecha],112) = convert(varchar(8),@pfecha,112)
				            AND TARJETA != 0 AND 
				            NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
							            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@pfecha, 112)
						            AND Turno = @pTurno AND CodSucursal = @pSuc)
				            AND CodSucursal = @pSuc AND Estado != 'A';							
		            END
		            --VENTAS pagos qr
			            IF (@pTipoFactura = 'Q')	
		            BEGIN
			            SELECT isnull(sum(ISNULL(f.Tarjeta,0)),0) AS VENTAS_TARJETAQR, count(*) NUMFACTURAS
				            FROM [SOLTENIX].[Factur] f
				            INNER JOIN [SOLTENIX].[PagosQr] PQ ON F.IdFactur= PQ.IdFactur
				            WHERE convert(varchar(8),F.[FECHA],112) = convert(varchar(8),@pfecha,112)
				            AND TARJETA != 0 AND 
				            NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
							            FROM SOLTENIX.CAJEROS WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@pfecha, 112)
						            AND TURNO = @pTurno AND CodSucursal = @pSuc)
				            AND F.CodSucursal = @pSuc AND ESTADO != 'A';							
		            END
		 
	            --VENTAS CREDITOS
		            IF (@pTipoFactura = 'C')	
		            BEGIN
			            SELECT isnull(sum(ISNULL(CuentasXCobrar,0)),0) AS VENTAS_CUENTAS_X_COBRAR, count(*) NUMFACTURAS
				            FROM [SOLTENIX].[FACTUR]
				            WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
				            AND CuentasXCobrar != 0 AND 
				            NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
							            FROM SOLTENIX.CAJEROS WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@pfecha, 112)
						            AND TURNO = @pTurno AND CodSucursal = @pSuc)
				            AND CodSucursal = @pSuc AND ESTADO != 'A';							
		            END

		            --VENTAS DESCUENTOS
		            IF (@pTipoFactura = 'D')	
		            BEGIN
			            SELECT isnull(sum(ISNULL(DESCUENTO,0)),0) AS DESCUENTO, count(*) NUMFACTURAS
				            FROM [SOLTENIX].[FACTUR]
				            WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
				            AND DESCUENTO != 0  AND ESTADO != 'A' AND 
				            NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
							            FROM SOLTENIX.CAJEROS WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@pfecha, 112)
						            AND TURNO = @pTurno AND CodSucursal = @pSuc)
				            AND CodSucursal = @pSuc AND NumCanje = 0;								
		            END

		            --VENTAS VALES
		            IF (@pTipoFactura = 'V')	
		            BEGIN
			            SELECT isnull(sum(ISNULL(VALES,0)),0) AS VENTAS_VALES, count(*) NUMFACTURAS
				            FROM [SOLTENIX].[Factur] F
				            INNER JOIN (SELECT NumCanje, SUM(A.VALOR) AS VALOR, CodSucursal from [SOLTENIX].ValesLiberados A
				            INNER JOIN SOLTENIX.CONFIG C ON A.CodSucursal = RTRIM(C.VALOR) OR A.CodSucursal = @pSuc
				            WHERE RTRIM(VARIABLE) = 'WC_SUC' 
				            GROUP BY NumCanje, CodSucursal) V
		            ON F.NumCanje = V.NumCanje AND
		            F.CodSucursal = V.CodSucursal
				            WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
				            AND VALES != 0 AND ESTADO != 'A' AND 
				            NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
							            FROM SOLTENIX.CAJEROS WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(10),@pfecha, 112)
						            AND TURNO = @pTurno AND CodSucursal = @pSuc)
				            AND F.CodSucursal = @pSuc AND V.VALOR <> 0 --IS NOT NULL;--AND COD_CLIENTE = @chrContado;								
		            END
		            IF (@pTipoFactura = 'P')	
		            BEGIN
			            SELECT isnull(sum(ISNULL(VALES,0)),0) AS VENTAS_VALES, count(*) NUMFACTURAS
			            FROM [SOLTENIX].[FACTUR] F
			            INNER JOIN (SELECT NumCanje, SUM(A.VALOR) AS VALOR, CodSucursal from [SOLTENIX].ValesLiberados A
			            INNER JOIN SOLTENIX.CONFIG C ON A.CodSucursal = RTRIM(C.VALOR) OR A.CodSucursal = @pSuc
			            WHERE RTRIM(VARIABLE) = 'WC_SUC'
			            GROUP BY NumCanje, CodSucursal) V
		            ON F.NumCanje = V.NumCanje AND
		            F.CodSucursal = V.CodSucursal
				            WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
				            AND VALES != 0  AND ESTADO != 'A' AND 
				            NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
							            FROM SOLTENIX.CAJEROS WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@pfecha, 112)
						            AND TURNO = @pTurno AND CodSucursal = @pSuc)
				            AND F.CodSucursal = @pSuc AND V.VALOR = 0 --IS NOT NULL;--AND COD_CLIENTE != @chrContado;								
		            END
                ";
            var pama1 = new SqlParameter("@pfecha", pfecha);
            var pama2 = new SqlParameter("@pTurno", pTurno);
            // The code is sent as nvarchar and compared to single letters such as 'T' or 'Q', so a
            // longer or differently spelled code matches no branch.
            var pama3 = new SqlParameter("@pTipoFactura", pTipoFactura);
            var pama5 = new SqlParameter("@pSuc", pSuc);
            // Which columns come back depends on the branch taken. For example, 'C' yields
            // VENTAS_CUENTAS_X_COBRAR and NUMFACTURAS, while 'T' yields VENTAS_TARJETA and
            // NUMFACTURAS.
            resultado = contexto.Database.SqlQuery<RepFinancieroDto>(strSQL, pama1, pama2, pama3,pama5).ToList();
            return resultado;
        }

        /// <summary>
        /// Totals a shift's sales for one currency. Here pTipoFactura is a bool compared against
        /// the invoice's Moneda flag, and the shift is found through Cajeros.FECHA with days
        /// compared as dd/mm/yyyy (style 103). The false branch returns one total column and a
        /// count, and the true branch also returns COBRADO_BS. The caller's type receives whichever
        /// columns the chosen branch produces.
        /// </summary>
        public List<RepFinancieroDto> TotalVentasSistemaMonedaCierreTurno<RepFinancieroDto>(DateTime pfecha, bool pTurno, bool pTipoFactura, string pSuc, EVNETECEntities contexto)
        {
            string strSQL = string.Empty;
            List<RepFinancieroDto> resultado = null;
            // With pTipoFactura false, each invoice adds COBRADO minus VALES, TARJETA and
            // CuentasXCobrar, treating nulls in those three as 0. Only invoices with COBRADO minus
            // DESCUENTO above 0 count. Example: COBRADO 500, VALES 50, TARJETA 100 and a null
            // CuentasXCobrar add 350. With true, TOTAL_VENTAS_CAJERO sums CobradoUsd, and
            // COBRADO_BS sums COBRADO minus VALES, with no positive-amount filter.
            strSQL = @"
                 DECLARE @vchrRESULTADO numeric(10,2) 
	            SET NOCOUNT ON; 
	            IF (@pTipoFactura = 'False')
	            BEGIN
		            SELECT ISNULL(sum(COBRADO - ISNULL(VALES,0) - ISNULL(TARJETA,0) - ISNULL(CuentasXCobrar,0)),0) AS TOTAL_VENTAS_CAJERO, 
			            count(*) NUMFACTURAS
			            FROM [SOLTENIX].[FACTUR]
			            WHERE CONVERT(VARCHAR(10),[FECHA],103) = CONVERT(VARCHAR(10),@pfecha,103) AND 
			            [ESTADO] != 'A' AND (COBRADO - DESCUENTO) > 0 AND
			            NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
						            FROM SOLTENIX.CAJEROS WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pfecha, 103)
					            AND TURNO = @pTurno AND CodSucursal = @pSuc) AND
			            CodSucursal = @pSuc AND Moneda = 'False';							
	            END
	            ELSE
	            BEGIN
		            SELECT ISNULL(SUM(CobradoUsd),0) 
			            AS TOTAL_VENTAS_CAJERO, 
			            ISNULL(sum(COBRADO - ISNULL(VALES,0)),0) as COBRADO_BS,
			            count(*) NUMFACTURAS
		            FROM [SOLTENIX].[FACTUR]
		            WHERE CONVERT(VARCHAR(10),[FECHA],103) = CONVERT(VARCHAR(10),@pfecha,103) AND 
		            [ESTADO] != 'A' AND 
		            NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
						            FROM SOLTENIX.CAJEROS WHERE CONVERT(VARCHAR(10),FECHA,103) = CONVERT(VARCHAR(10),@pfecha, 103)
					            AND TURNO = @pTurno AND CodSucursal = @pSuc) AND
		            CodSucursal = @pSuc AND Moneda = 'True';	
	            END
                ";
            var pama1 = new SqlParameter("@pfecha", pfecha);
            var pama2 = new SqlParameter("@pTurno", pTurno);
            // Bound as bit, so the batch's 'False' and 'True' comparisons select the branch. The
            // same conversion applies to Moneda in each branch's filter.
            var pama3 = new SqlParameter("@pTipoFactura", pTipoFactura);
            var pama5 = new SqlParameter("@pSuc", pSuc);
            // Each branch ends in one aggregate SELECT with no GROUP BY, so the list always has
            // exactly one row, with zero totals when nothing matches.
            resultado = contexto.Database.SqlQuery<RepFinancieroDto>(strSQL,pama1,pama2, pama3, pama5).ToList();
            return resultado;
        }
    }
}
