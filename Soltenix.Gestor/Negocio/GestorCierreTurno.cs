/*
 * Runs the raw SQL for closing a shift (turno) at one branch: invoice totals and counts, the first
 * and last invoice number, cashier sessions waiting to be closed, and the data to rebuild a stored
 * shift close. Each method binds branch, date and shift as named SqlParameters and maps the result
 * through the caller's EVNETECEntities context with Database.SqlQuery. The invoice queries keep
 * only Factur rows whose NroHabilitacionCajero belongs to a Cajeros session of the same day, shift
 * and branch. Dates are compared as CONVERT style 112 text (yyyymmdd), so the time of day is
 * ignored. VerificaCajerosCerradosParaCierreTurno first calls ObtenerFechaCierreTurno to get the
 * day it checks, and the class keeps no state between calls.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Holds no fields, so each call depends only on its arguments and the database reached through
    /// the context the caller passes in and keeps owning.
    /// </summary>
    public class GestorCierreTurno : IGestorCierreTurno
    {
        /// <summary>
        /// Returns the highest invoice number when pMax is true and the lowest otherwise, counting
        /// only invoices with a non-empty CodControl. When nothing matches, MAX or MIN still yields
        /// one NULL row, which maps to a null int? and becomes 0, so callers get 0 for a shift with
        /// no such invoices.
        /// </summary>
        public int FacturaMaxMinCajeros(string pCodSucursal, DateTime pFecha, bool pTurno, bool pMax, EVNETECEntities contexto)
        {
            string strSql = string.Empty;
            if (pMax)
            {

                // string.Format gets no arguments here and the text has no braces, so the literal
                // is used as written. All values reach the query only through the named
                // parameters.
                strSql = string.Format(@"SELECT max(factura) FROM SOLTENIX.Factur
                                            WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
                                            AND CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND CodSucursal = @chrSuc AND CodControl IS NOT NULL AND CodControl != ''");
            }
            else
            {

                strSql = string.Format(@"SELECT min(factura) FROM SOLTENIX.Factur
                                            WHERE  NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
                                            AND CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND CodSucursal = @chrSuc AND CodControl IS NOT NULL AND CodControl != ''");
            }
            // The names must match the @ placeholders in the text exactly. Because SQL Server
            // binds by name, one parameter fills every use of @chrSuc and @dtmFecha, and the order
            // in which they are passed does not matter.
            var suc = new SqlParameter("@chrSuc", pCodSucursal);
            var fecha = new SqlParameter("@dtmFecha", pFecha);
            var bit = new SqlParameter("@bitTurno", pTurno);


            // An aggregate without GROUP BY returns exactly one row, so First finds a row even
            // when no invoice matches. Only its value can be null.
            int ord = contexto.Database.SqlQuery<int?>(strSql, suc, fecha, bit).First().GetValueOrDefault();
            return ord;
        }

        /// <summary>
        /// Sums Anotado over non-annulled invoices (Estado != 'A') of the shift's cashiers, and
        /// pManual chooses which invoices count. Example: invoice X has a CodControl and Anotado
        /// 100, Y has no CodControl, VALE = 1 and Anotado 50, and Z has no CodControl, Vale = 0 and
        /// Anotado 30. With pManual false the result is 150 over 2 invoices. With pManual true it
        /// is 30 over 1.
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasSistemaCajeros(string pCodSucursal, DateTime pFecha, bool pManual, bool pTurno, EVNETECEntities contexto)
        {
            string strSql = string.Empty;
            if (!pManual)
            {

                // The first OR branch takes invoices with a control code. The second takes those
                // without one only when VALE = 1. ISNULL turns the empty sum into 0 and count(*)
                // gives 0, so an empty shift still yields one row of zeros.
                strSql = string.Format(@"SELECT ISNULL(sum(Anotado),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM [SOLTENIX].Factur  
	                                        WHERE (convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND (CodControl IS NOT NULL AND CodControl != '') AND Estado != 'A' 
	                                        AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)                                           
	                                        AND CodSucursal = @chrSuc)
                                            OR
                                            (convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
                                            AND (CodControl IS NULL OR CodControl = '') AND Estado != 'A' 
                                            AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc) AND VALE = 1                                          
                                            AND CodSucursal = @chrSuc)
	                                         ");
            }
            else
            {
                // Keeps only invoices with no CodControl and Vale = 0, which are the rows the
                // non-manual query leaves out among those without a control code.
                strSql = string.Format(@"SELECT ISNULL(sum(Anotado),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM [SOLTENIX].Factur
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND (CodControl IS NULL OR CodControl = '') AND Estado != 'A' AND 
	                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
                                            AND Vale = 0
	                                        AND CodSucursal = @chrSuc");
            }

            var suc = new SqlParameter("@chrSuc", pCodSucursal);
            var fecha = new SqlParameter("@dtmFecha", pFecha);
            var bit = new SqlParameter("@bitTurno", pTurno);

            // The aggregate returns one row, so First returns a DTO filled with zeros rather than
            // failing when no invoices match.
            TotalVentasSistemaCajeroDto item = contexto.Database.SqlQuery<TotalVentasSistemaCajeroDto>(strSql, suc, fecha, bit).First();
            return item;
        }

        /// <summary>
        /// Computes the net amount per currency: pMoneda is compared with the Moneda column, and
        /// each invoice adds Cobrado minus Vales, Tarjeta and CuentasXCobrar, with NULLs read as 0.
        /// Example: Cobrado 200, Vales 20, Tarjeta 50 and CuentasXCobrar NULL add 130. An invoice
        /// is skipped when Cobrado - Descuento is not above 0.
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasSistemaCajerosMoneda(string pCodSucursal, DateTime pFecha, bool pMoneda, bool pTurno, EVNETECEntities contexto)
        {
            string strSql = string.Format(@"SELECT ISNULL(sum(Cobrado - ISNULL(Vales,0) - ISNULL(Tarjeta,0) - ISNULL(CuentasXCobrar,0)),0) AS TotalVentasCajero, 
		                                    count(*) NumFacturas
	                                    FROM [SOLTENIX].Factur WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha,112)
	                                    AND (Cobrado - Descuento) > 0 AND Estado != 'A' AND 
	                                    NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc) 
                                        AND CodSucursal = @chrSuc AND Moneda = @bitMoneda");
            // The parameters are passed in a different order from the other methods. Binding by
            // name makes that harmless.
            var bit = new SqlParameter("@bitTurno", pTurno);
            var suc = new SqlParameter("@chrSuc", pCodSucursal);
            var fecha = new SqlParameter("@dtmFecha", pFecha);
            var moneda = new SqlParameter("@bitMoneda", pMoneda);
            TotalVentasSistemaCajeroDto item = contexto.Database.SqlQuery<TotalVentasSistemaCajeroDto>(strSql, bit, suc, fecha, moneda).First();
            return item;
        }

        /// <summary>
        /// pTipo picks the column summed and the rows counted. "T" is card amounts, "C" is accounts
        /// receivable, "D" is discounts on Vale = 0 invoices, "V" and "P" are Vales with CodVale
        /// '1' and '2', "Q" and "O" are card amounts tied to QR and online payments, and "A" is
        /// Cobrado of annulled invoices. The match is exact and case-sensitive.
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasCajerosClasificado(string pCodSucursal, DateTime pFecha, string pTipo, bool pTurno, EVNETECEntities contexto)
        {
            string strSql = string.Empty;
            switch (pTipo)
            {
                case "T":
                    // Counts only invoices with a non-zero Tarjeta. Because of that filter,
                    // NumFacturas is the number of invoices that used a card, not all invoices of
                    // the shift.
                    strSql = string.Format(@"SELECT isnull(sum(ISNULL(Tarjeta,0)),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM [SOLTENIX].Factur 
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND TARJETA != 0 AND Estado != 'A' AND 
	                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
	                                        AND CodSucursal = @chrSuc");
                    break;
                case "C":
                    // Same shape as the card case, but sums and filters on CuentasXCobrar, so only
                    // invoices with an amount left owing are counted.
                    strSql = string.Format(@"SELECT isnull(sum(ISNULL(CuentasXCobrar,0)),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM [SOLTENIX].Factur
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND CuentasXCobrar != 0 AND Estado != 'A' AND 
	                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
	                                        AND CodSucursal = @chrSuc");
                    break;
                case "D":
                    // Adds Vale = 0 on top of the non-zero discount filter, so discounted invoices
                    // flagged as vale are not counted here.
                    strSql = string.Format(@"SELECT isnull(sum(ISNULL(Descuento,0)),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM [SOLTENIX].Factur
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND Estado != 'A' AND 
	                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
	                                        AND CodSucursal = @chrSuc AND Vale = 0 AND Descuento != 0");
                    break;
                case "V":
                    // Both vale cases sum the Vales column. They differ only in the CodVale code
                    // compared as text, '1' here and '2' in the next case.
                    strSql = string.Format(@"	SELECT isnull(sum(ISNULL(VALES,0)),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM [SOLTENIX].Factur F 
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND Vales != 0 
                                            AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
	                                        AND F.CodSucursal = @chrSuc  AND ESTADO != 'A'
	                                          AND F.CodVale = '1'");
                    break;
                case "P":
                    strSql = string.Format(@"SELECT isnull(sum(ISNULL(VALES,0)),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM [SOLTENIX].Factur  F	                                         
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND Vales != 0 AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
	                                        AND F.CodSucursal = @chrSuc  AND ESTADO != 'A'
	                                        AND F.CodVale = '2'");
                    break;

                // Each PagosQr row that matches an invoice produces one joined row. Both the
                // Tarjeta sum and count(F.Factura) are therefore taken over joined rows, so an
                // invoice with two QR records adds its amount twice and counts twice.
                case "Q":
                    strSql = string.Format(@"SELECT isnull(sum(ISNULL(F.Tarjeta,0)),0) AS TotalVentasCajero, count(F.Factura) NumFacturas
	                                        FROM [SOLTENIX].Factur  F 
	                                        INNER JOIN [SOLTENIX].PagosQr PQ ON F.IdFactur = PQ.IdFactur AND F.CodSucursal = PQ.CodSucursal
	                                        WHERE convert(varchar(8),F.Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND F.TARJETA != 0 AND F.ESTADO != 'A' AND 
	                                        F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
	                                        AND F.CodSucursal = @chrSuc	");
                    break;

                // Joins online payment records to their TipoPagos and keeps only types with
                // PagoDiferido = 0. As with the QR case, totals are per joined row.
                case "O":
                    strSql = string.Format(@"SELECT isnull(sum(ISNULL(F.Tarjeta,0)),0) AS TotalVentasCajero, count(F.Factura) NumFacturas
                                    FROM soltenix.Factur  F 
                                    INNER JOIN [SOLTENIX].TipoPagosOnLine PQ ON F.IdFactur = PQ.IdFactur AND F.CodSucursal = PQ.CodSucursal
                                    inner join soltenix.TipoPagos t on pq.TipoPagoId = t.TipoPagoId
                                    WHERE convert(varchar(8),F.Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                    AND F.TARJETA != 0 AND F.ESTADO != 'A' AND 
                                    F.NroHabilitacionCajero in ( SELECT NroHabilitacionCajero
		                                                        FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                                                AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
                                    AND F.CodSucursal = @chrSuc	
                                    AND t.PagoDiferido = 0");
                    break;

                // This is the only case that keeps annulled invoices (Estado = 'A') instead of
                // excluding them. VARCHAR(10) with style 112 still produces the 8-character
                // yyyymmdd text, so the date test matches the other cases.
                case "A":
                    strSql = string.Format(@"SELECT ISNULL(SUM(Cobrado),0) AS TotalVentasCajero, count(*) AS NumFacturas
                                            FROM [SOLTENIX].Factur 
                                            WHERE CONVERT(VARCHAR(10),[FECHA],112) = CONVERT(VARCHAR(10),@dtmFecha,112)
	                                        and Estado = 'A' AND 
	                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
	                                        AND CodSucursal = @chrSuc");
                    break;
            }

            var bit = new SqlParameter("@bitTurno", pTurno);
            var suc = new SqlParameter("@chrSuc", pCodSucursal);
            var fecha = new SqlParameter("@dtmFecha", pFecha);
            // Uses FirstOrDefault where the sibling methods use First. A valid aggregate query
            // still returns a single row here.
            TotalVentasSistemaCajeroDto item = contexto.Database.SqlQuery<TotalVentasSistemaCajeroDto>(strSql, bit, suc, fecha).FirstOrDefault();
            return item;
        }


        /// <summary>
        /// Joins EmpresaProductoFactura rows to their invoices on IdFactur and branch (through the
        /// column CodScursal), then sums invoice Cobrado and counts link rows. Example: one invoice
        /// with Cobrado 80 and two link rows gives TotalVentasCajero 160 and NumFacturas 2.
        /// Annulled invoices are excluded.
        /// </summary>
        public TotalVentasSistemaCajeroDto NroFacturasEmpresaProductoFactura(string pCodSucursal, bool pTurno, DateTime pFecha, EVNETECEntities contexto)
        {
            string strSql = string.Format(@"SELECT isnull(sum(isnull(f.Cobrado,0)),0) as TotalVentasCajero, COUNT(A.IdFactur) AS NumFacturas
	                                    FROM SOLTENIX.EmpresaProductoFactura A
	                                    INNER JOIN SOLTENIX.Factur F 
	                                    ON A.IdFactur = F.IdFactur AND A.CodScursal = F.CodSucursal
	                                    WHERE CONVERT(CHAR(8),F.Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha, 112) 
	                                    AND F.NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                            FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc) 
	                                    AND F.CodSucursal = @chrSuc AND F.Estado != 'A'");

            var bit = new SqlParameter("@bitTurno", pTurno);
            var suc = new SqlParameter("@chrSuc", pCodSucursal);
            var fecha = new SqlParameter("@dtmFecha", pFecha);

            TotalVentasSistemaCajeroDto item = contexto.Database.SqlQuery<TotalVentasSistemaCajeroDto>(strSql, bit, suc, fecha).First();
            return item;
        }


        /// <summary>
        /// Takes no parameters and reads Cajeros across all branches. It returns events whose
        /// FechaPedido equals the latest cashier FechaHora formatted as dd/mm/yyyy (style 103),
        /// that are not yet sent (Enviado 0 or NULL), and whose FechaEvento is not before today's
        /// date as dd/mm/yyyy.
        /// </summary>
        public List<EventoPorFechaPedidoDto> ObtieneEventoPorFechaPedido(EVNETECEntities contexto)
        {
            string strSql = @"SELECT NombreEvento, Ubicacion, FechaEvento, FechaPedido, CodEvento
                            FROM SOLTENIX.Eventos
                            WHERE FechaPedido = (SELECT CONVERT(char(10),max(FechaHora),103) FROM SOLTENIX.Cajeros)
                            AND (Enviado = 0 OR Enviado IS NULL) and CONVERT(char(10),getdate(),103) <= FechaEvento ";
            List<EventoPorFechaPedidoDto> lsItems = contexto.Database.SqlQuery<EventoPorFechaPedidoDto>(strSql).ToList();
            return lsItems;

        }


        /// <summary>
        /// Returns the latest FechaHora of a cashier session in the branch that is closed
        /// (Cerrado), not active and not yet part of a shift close (CierreTurno False). When there
        /// is none, it returns 1 January 2000. The shift clause is commented out inside the SQL, so
        /// pTurno is bound but does not change the result.
        /// </summary>
        public DateTime ObtenerFechaCierreTurno(bool pTurno, string pCodSucursal, EVNETECEntities contexto)
        {
            // SQL Server converts the strings 'True' and 'False' to bit when comparing them with
            // these columns. ISNULL makes the query return the fallback date instead of NULL,
            // which matters because the result maps to a non-nullable DateTime.
            string strSql = @"SELECT isnull(MAX(FechaHora),cast('01/01/2000' as datetime))
                            FROM SOLTENIX.CAJEROS
                            WHERE CierreTurno = 'False' --AND Turno = @bitTURNO 
                            AND Cerrado = 'True' AND Activo = 'False' AND CodSucursal = @chrSuc";


            var bit = new SqlParameter("@bitTURNO", pTurno);
            var suc = new SqlParameter("@chrSuc", pCodSucursal);

            // MAX wrapped in ISNULL returns one non-null row, so FirstOrDefault yields that date
            // and not DateTime's default.
            DateTime Fecha = contexto.Database.SqlQuery<DateTime>(strSql, bit, suc).FirstOrDefault();

            return Fecha;
        }

        /// <summary>
        /// Looks up the day from ObtenerFechaCierreTurno, then lists every closed, inactive session
        /// of that calendar day in the branch that has not yet been included in a shift close,
        /// across both shifts. When the fallback date comes back, the query searches 1 January
        /// 2000.
        /// </summary>
        public List<VerificaCajerosCerradosParaCierreTurnoDto> VerificaCajerosCerradosParaCierreTurno(bool pTurno, string pCodSucursal, EVNETECEntities contexto)
        {
            DateTime fecha = ObtenerFechaCierreTurno(pTurno, pCodSucursal, contexto);
            // Compares the bit columns with 0 and 1 here, while ObtenerFechaCierreTurno compares
            // them with 'False' and 'True'. Both forms test the same values.
            string strSql = string.Format(@"SELECT CodUsuarioCajero, FechaHora, Turno FROM SOLTENIX.Cajeros
	                                    WHERE CONVERT(CHAR(8),FechaHora,112) = CONVERT(CHAR(8),@dtmFecha,112)
	                                    AND CierreTurno = 0
	                                    --AND TURNO = @bitTURNO 
	                                    AND CERRADO = 1
	                                    AND ACTIVO = 0 AND CodSucursal = @chrSuc");

            var bit = new SqlParameter("@bitTURNO", pTurno);
            var suc = new SqlParameter("@chrSuc", pCodSucursal);
            var dtFecha = new SqlParameter("@dtmFecha", fecha);

            List<VerificaCajerosCerradosParaCierreTurnoDto> items = contexto.Database.SqlQuery<VerificaCajerosCerradosParaCierreTurnoDto>(strSql, bit, suc, dtFecha).ToList();
            return items;

        }

        /// <summary>
        /// Reads the stored CierreTurno row (A.*) for the date, shift and branch. It adds the
        /// summed DeclaradoBs and DeclaradoUs and the highest CotizCompra of that day's shift
        /// cashiers, and the user's Materno and Paterno joined with trailing spaces trimmed.
        /// Subquery B groups by day, so it yields at most one row, joined to A on the yyyymmdd
        /// text.
        /// </summary>
        public RecCierreTurnoDto DatosParaReconstruccionCierreTurno(bool pTurno, string pCodSucursal, DateTime pFecha, EVNETECEntities contexto)
        {
            string strSql = string.Format(@"SELECT A.*, B.DeclaradoBs, B.DeclaradoUs, 
                                        RTRIM(P.Materno) + ' ' + RTRIM(P.Paterno) AS Usuario, B.CotizCompra
                                        FROM [SOLTENIX].CierreTurno AS A
                                        INNER JOIN 
                                        (SELECT CONVERT(VARCHAR(8),FechaHora,112) AS FechaHora, 
	                                        SUM(DeclaradoBs) AS DeclaradoBs, 
	                                        SUM(DeclaradoUs) AS DeclaradoUs, MAX(CotizCompra) AS CotizCompra
                                        FROM [SOLTENIX].Cajeros 
                                        WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@dtmFecha,112)
                                        AND Turno = @bitTurno AND CodSucursal = @chrCodSucursal
                                        GROUP BY CONVERT(VARCHAR(8),FechaHora,112)) AS B
                                        ON CONVERT(VARCHAR(8),A.Fecha,112) = B.FechaHora
                                        INNER JOIN SOLTENIX.Personal P ON A.CodUsuario = P.CodUsuario
                                        WHERE CONVERT(VARCHAR(10),A.Fecha,112) = CONVERT(VARCHAR(10),@dtmFecha,112)
                                        AND A.CodSucursal = @chrCodSucursal AND A.TURNO = @bitTurno");

            var bit = new SqlParameter("@bitTurno", pTurno);
            var suc = new SqlParameter("@chrCodSucursal", pCodSucursal);
            var dtFecha = new SqlParameter("@dtmFecha", pFecha);

            // First throws InvalidOperationException when no row comes back. That happens when
            // there is no CierreTurno for the shift, no cashier rows for that day and shift, or no
            // Personal match for CodUsuario.
            RecCierreTurnoDto item = contexto.Database.SqlQuery<RecCierreTurnoDto>(strSql, bit, suc, dtFecha).First();
            return item;
        }

        /// <summary>
        /// Returns one row per session of that day, shift and branch that is closed and no longer
        /// active. Each row carries the declared amounts, opening amount, exchange rate, point of
        /// sale, cashier full name and branch name. Inner joins drop sessions whose point of sale,
        /// person or branch row is missing.
        /// </summary>
        public List<CajerosParaCierreDeCajaDto> ObtenerCajerosParaCierreTurno(DateTime pfecha, bool pTurno, string pCodSucursal, EVNETECEntities contexto)
        {

            // The two correlated subqueries add up the Bs and Us advances of the outer row's
            // NroHabilitacionCajero. They group by CodSucursal, so a session with no advances gets
            // no subquery row and its AnticipoBs or AnticipoUs comes back NULL rather than 0, even
            // with the inner ISNULL.
            string strSql = string.Format(@"SELECT A.CodUsuarioCajero, A.[NroHabilitacionCajero], A.DeclaradoBs, A.DeclaradoUs, 
                                        (SELECT isnull(SUM(AnticipoBs), 0) AS AnticipoBs FROM SOLTENIX.CajerosAnticipos
                                        WHERE CodSucursal = @chrSuc AND 
                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
					                                        FROM SOLTENIX.Cajeros WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                                        AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
                                        AND NroHabilitacionCajero=A.NroHabilitacionCajero
					                                        GROUP BY CodSucursal) AS AnticipoBs, 
                                        (SELECT isnull(SUM(AnticipoUs), 0) AS AnticipoUs FROM SOLTENIX.CajerosAnticipos
                                        WHERE CodSucursal = @chrSuc AND
                                        NroHabilitacionCajero IN (SELECT NroHabilitacionCajero
		                                                FROM SOLTENIX.Cajeros 
					                                        WHERE CONVERT(VARCHAR(8),FechaHora,112) = CONVERT(VARCHAR(8),@dtmFecha, 112)
                                                            AND TURNO = @bitTurno AND CodSucursal = @chrSuc)
                                        AND NroHabilitacionCajero=A.NroHabilitacionCajero
					                                        GROUP BY CodSucursal) AS AnticipoUs,
                                        B.Descripcion AS PuntoDeVenta, A.Turno, A.FechaHora, A.[MontoInicio], 
                                        A.Terminal, A.[CotizCompra], 
                                        P.Nombre + ' ' + P.Paterno + ' ' + P.Materno AS NombreCompleto,
                                        S.NombreSucursal, A.[CodSucursal]
                                        FROM [SOLTENIX].Cajeros AS A 
                                        INNER JOIN [SOLTENIX].[PuntoDeVenta] B ON A.[CodPuntoDeVenta] = B.[CodPuntoDeVenta]
                                        INNER JOIN [SOLTENIX].[PERSONAL] P ON  A.[CodUsuarioCajero] = P.[CodUsuario]
                                        INNER JOIN SOLTENIX.Sucursales S ON A.CodSucursal = S.CodSucursal
                                        WHERE CONVERT(VARCHAR(8),A.FechaHora,112) = CONVERT(VARCHAR(8),@dtmFecha,112) 
                                        AND A.Turno = @bitTurno AND A.CodSucursal = @chrSuc
                                        AND A.Activo = 0 AND A.Cerrado = 1 ");

            var bit = new SqlParameter("@bitTurno", pTurno);
            var suc = new SqlParameter("@chrSuc", pCodSucursal);
            var dtFecha = new SqlParameter("@dtmFecha", pfecha);

            List<CajerosParaCierreDeCajaDto> items = contexto.Database.SqlQuery<CajerosParaCierreDeCajaDto>(strSql, bit, suc, dtFecha).ToList();
            return items;
        }

        /// <summary>
        /// Tells whether any session of that day, shift and branch is still active (Activo true),
        /// meaning a cashier has not closed their register. Comparing Year, Month and Day
        /// separately ignores the time of FechaHora and is translated by LINQ to Entities rather
        /// than run in memory. Example: two sessions on the day, one still active, returns true.
        /// </summary>
        public bool VerificaCajerosSinCierreCaja(DateTime pfecha, bool pTurno, string pCodSucursal, EVNETECEntities contexto)
        {
            var result = contexto.Cajeros.Where(c => c.FechaHora.Year == pfecha.Year
                                         && c.FechaHora.Month == pfecha.Month
                                         && c.FechaHora.Day == pfecha.Day
                                         && c.Turno == pTurno
                                         && c.CodSucursal == pCodSucursal
                                         && c.Activo == true)
                           .Select(c => new { c.CodUsuarioCajero })
                           .ToList();
            // The list is materialized only to test its size. One matching row is enough to return
            // true, and no rows returns false.
            if(result.Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
