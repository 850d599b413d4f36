/*
 * Computes cash-closing figures for one cashier session (NroHabilitacionCajero) at one branch by
 * running raw SQL through the caller's Entity Framework context with Database.SqlQuery. Most
 * queries restrict rows to the session, the branch and a calendar day, and most skip annulled
 * invoices (Estado 'A'). The pReconstruccion flag picks the table: true reads the Factur family
 * and false reads the Temp family, such as FacturTemp. Results come back as a scalar invoice
 * number or as a TotalVentasSistemaCajeroDto, which holds a sum and a row count. The class keeps
 * no state, so its methods can be called in any order.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
	public class GestorCierreCaja : IGestorCierreCaja
	{
      
        /// <summary>
        /// Returns the highest invoice number when pMax is true and the lowest otherwise, counting
        /// only invoices with a non-empty CodControl. Annulled invoices are not excluded here. A
        /// result of 0 means no invoice matched; it is not a real invoice number.
        /// </summary>
        public int FacturaMaxMinCajero(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha, bool pMax, bool pReconstruccion,EVNETECEntities contexto)
        {
            string lcQuery;
            // The table name is concatenated into the SQL because a SqlParameter cannot stand for
            // a table name. Only the two literals chosen here can reach the query.
            string vlTabla = pReconstruccion == false ? "FacturTemp" : "Factur";
            if (pMax == true)
            {
                // CONVERT style 112 renders a date as yyyymmdd, so comparing the two strings
                // ignores the time of day. With style 112, VARCHAR(10) and VARCHAR(8) give the
                // same 8 characters. The query has no braces, so string.Format leaves the text
                // unchanged.
                lcQuery = string.Format(@"SELECT isnull(Max(factura),0) FROM SOLTENIX." + vlTabla + @" 
	                                    WHERE  CONVERT(VARCHAR(10),Fecha,112) = CONVERT(VARCHAR(10),@dtmFecha, 112)
	                                    AND NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
	                                    AND CodSucursal = @chrSuc AND CodControl IS NOT NULL AND CodControl != ''");

                SqlParameter parametro1, parametro2, parametro3;
                parametro1 = new SqlParameter("@intNRO_HABILITACION_CAJERO", pNroHabilitacionCajero);
                parametro2 = new SqlParameter("@chrSuc", pCodSucursal);
                parametro3 = new SqlParameter("@dtmFecha", pFecha);
                object[] parametros = { parametro1, parametro2, parametro3 };

                // An aggregate without GROUP BY always yields exactly one row, even when no
                // invoice matches. First therefore does not throw, and ISNULL turns the empty case
                // into 0.
                var result = contexto.Database.SqlQuery<int>(lcQuery, parametros).First();

                return result;
            }
            else
            {
                // This mirrors the max branch with the same filters and the same 0 result when
                // nothing matches.
                lcQuery = string.Format(@"SELECT isnull(min(factura),0) FROM SOLTENIX." + vlTabla + @" 
	                                    WHERE  CONVERT(VARCHAR(10),Fecha,112) = CONVERT(VARCHAR(10),@dtmFecha, 112)
	                                    AND NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
	                                    AND CodSucursal = @chrSuc AND CodControl IS NOT NULL AND CodControl != ''");

                SqlParameter parametro1, parametro2, parametro3;
                parametro1 = new SqlParameter("@intNRO_HABILITACION_CAJERO", pNroHabilitacionCajero);
                parametro2 = new SqlParameter("@chrSuc", pCodSucursal);
                parametro3 = new SqlParameter("@dtmFecha", pFecha);
                object[] parametros = { parametro1, parametro2, parametro3 };

                var result = contexto.Database.SqlQuery<int>(lcQuery, parametros).First();

                return result;
            }
        }    
        /// <summary>
        /// Sums Anotado and counts non-annulled invoices for the day. With pManual false it takes
        /// invoices that have a control code, plus uncoded invoices flagged VALE = 1. With pManual
        /// true it takes only uncoded invoices with Vale = 0, so the two modes never count the same
        /// uncoded row.
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasSistemaCajero(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha, bool pManual, bool pReconstruccion, EVNETECEntities contexto)
        {
            // The comparison is written the other way round from FacturaMaxMinCajero, but the
            // mapping is the same: true reads Factur and false reads FacturTemp.
            string vTabla = pReconstruccion == true ? "Factur" : "FacturTemp";
            if (pManual == false)
            {
                // Each side of the OR repeats the date, session, branch and Estado filters because
                // each parenthesised group stands alone. Dropping them from one side would pull in
                // other days, cashiers or branches.
                string lcQuery = string.Format(@"SELECT ISNULL(sum(Anotado),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM [SOLTENIX]." + vTabla + @" 
	                                        WHERE (convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND not (CodControl IS NULL or CodControl = '') AND Estado != 'A' 
	                                        AND NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO  
	                                        AND CodSucursal = @chrSuc)
                                            OR 
                                            (convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
                                            AND (CodControl IS NULL or CodControl = '') AND Estado != 'A' 
                                            AND NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO  AND VALE = 1
                                            AND CodSucursal = @chrSuc)
	                                         ");

                SqlParameter parametro1, parametro2, parametro3;
                parametro1 = new SqlParameter("@intNRO_HABILITACION_CAJERO", pNroHabilitacionCajero);
                parametro2 = new SqlParameter("@chrSuc", pCodSucursal);
                parametro3 = new SqlParameter("@dtmFecha", pFecha);
                object[] parametros = { parametro1, parametro2, parametro3 };

                // SqlQuery maps result columns to DTO properties by name, so the aliases
                // TotalVentasCajero and NumFacturas must keep matching the property names.
                var result = contexto.Database.SqlQuery<TotalVentasSistemaCajeroDto>(lcQuery, parametros).First();

                return result;
            }
            else
            {
                string lcQuery = string.Format(@"SELECT ISNULL(sum(Anotado),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM [SOLTENIX]." + vTabla + @" 
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND (CodControl IS NULL OR CodControl = '') AND Estado != 'A' AND 
	                                        NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO AND Vale = 0
	                                        AND CodSucursal = @chrSuc");

                SqlParameter parametro1, parametro2, parametro3;
                parametro1 = new SqlParameter("@intNRO_HABILITACION_CAJERO", pNroHabilitacionCajero);
                parametro2 = new SqlParameter("@chrSuc", pCodSucursal);
                parametro3 = new SqlParameter("@dtmFecha", pFecha);
                object[] parametros = { parametro1, parametro2, parametro3 };

                var result = contexto.Database.SqlQuery<TotalVentasSistemaCajeroDto>(lcQuery, parametros).First();

                return result;
            }
        }
        /// <summary>
        /// Sums the cash part of each invoice for one currency. The cash part is Cobrado minus
        /// Vales, Tarjeta and CuentasXCobrar, and a null in any of the last three counts as zero.
        /// For example, Cobrado 100, Vales 20, Tarjeta 30 and CuentasXCobrar null add 50. Only
        /// non-annulled rows with Cobrado - Descuento &gt; 0 take part.
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasSistemaCajeroMoneda(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha, bool pMoneda, bool pReconstruccion, EVNETECEntities contexto)
        {
            string vTabla = pReconstruccion == true ? "Factur" : "FacturTemp";
            string lcQuery = string.Format(@"SELECT ISNULL(sum(Cobrado - ISNULL(Vales,0) - ISNULL(Tarjeta,0) - ISNULL(CuentasXCobrar,0)),0) AS TotalVentasCajero, 
		                                    count(*) NumFacturas
	                                    FROM [SOLTENIX]." + vTabla + @" WHERE CONVERT(VARCHAR(8),Fecha,112) = CONVERT(VARCHAR(8),@dtmFecha,112)
	                                    AND (Cobrado - Descuento) > 0 AND Estado != 'A' AND 
	                                    NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO AND
	                                    CodSucursal = @chrSuc AND Moneda = @bitMoneda");

            SqlParameter parametro1, parametro2, parametro3, parametro4;
            parametro1 = new SqlParameter("@intNRO_HABILITACION_CAJERO", pNroHabilitacionCajero);
            parametro2 = new SqlParameter("@chrSuc", pCodSucursal);
            parametro3 = new SqlParameter("@dtmFecha", pFecha);
            // The bool is sent as a SQL bit, so pMoneda true matches Moneda = 1.
            parametro4 = new SqlParameter("@bitMoneda", pMoneda);
            object[] parametros = { parametro1, parametro2, parametro3, parametro4 };

            var result = contexto.Database.SqlQuery<TotalVentasSistemaCajeroDto>(lcQuery, parametros).First();

            return result;
        }
        /// <summary>
        /// pTipo selects one payment category, and each case sets a query that returns a sum and a
        /// count in the same DTO shape. The parameters are built once after the switch and are
        /// shared by every case.
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasCajeroClasificado(int pNroHabilitacionCajero, string pCodSucursal, DateTime pFecha, string pTipo, bool pReconstruccion, EVNETECEntities contexto)
        {
            string lcQuery = string.Empty;
            switch (pTipo)
            {
                // Sums card amounts, taking only rows where TARJETA is non-zero.
                case "T": //-- TARJETAS     
                    string vTabla = pReconstruccion == true ? "[SOLTENIX].Factur" : "[SOLTENIX].FacturTemp";
                    lcQuery = string.Format(@"SELECT isnull(sum(ISNULL(Tarjeta,0)),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM " + vTabla + @" 
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND TARJETA != 0 AND Estado != 'A' AND 
	                                        NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
	                                        AND CodSucursal = @chrSuc");

                    break;
                // Sums receivable amounts, taking only rows where CuentasXCobrar is non-zero.
                case "C": //--CUENTAS X COBRAR   
                    string vTabla1 = pReconstruccion == true ? "[SOLTENIX].Factur" : "[SOLTENIX].FacturTemp";
                    lcQuery = string.Format(@"SELECT isnull(sum(ISNULL(CuentasXCobrar,0)),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM " + vTabla1 + @" 
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND CuentasXCobrar != 0 AND Estado != 'A' AND 
	                                        NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
	                                        AND CodSucursal = @chrSuc");
                    break;
                // Sums Descuento on non-voucher invoices (Vale = 0) that carry a non-zero
                // discount.
                case "D": // OTROS DESCUENTOS VALES
                    string vTabla2 = pReconstruccion == true ? "[SOLTENIX].Factur" : "[SOLTENIX].FacturTemp";
                    lcQuery = string.Format(@"SELECT isnull(sum(ISNULL(Descuento,0)),0) AS TotalVentasCajero, count(*) NumFacturas
	                                        FROM " + vTabla2 + @" 
	                                        WHERE convert(varchar(8),Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND Descuento != 0 AND Estado != 'A' AND 
	                                        NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
	                                        AND CodSucursal = @chrSuc AND Vale = 0");
                    break;
                // Sums Vales for rows with CodVale '1', filtering on session, branch and
                // non-annulled state only. The query does not use @dtmFecha.
                case "V": 
                    string vTabla3 = pReconstruccion == true ? "[SOLTENIX].Factur" : "[SOLTENIX].FacturTemp";
                    lcQuery = string.Format(@"SELECT isnull(sum(ISNULL(VALES,0)),0) AS TotalVentasCajero, count(*) NumFacturas
                                                FROM " + vTabla3 + @" F
                                                where f.Vales != 0 AND f.NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
                                                AND f.CodSucursal = @chrSuc  AND ESTADO != 'A' AND F.CodVale = '1'");
                    break;
                // Same as "V" but for CodVale '2'. This query has no date condition either.
                case "P": // VALE PERMANENTE
                    string vTabla4 = pReconstruccion == true ? "[SOLTENIX].Factur" : "[SOLTENIX].FacturTemp";
                    lcQuery = string.Format(@"SELECT isnull(sum(ISNULL(VALES,0)),0) AS TotalVentasCajero, count(*) NumFacturas
                                            FROM " + vTabla4 + @" F
                                            where f.Vales != 0 AND f.NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
                                            AND f.CodSucursal = @chrSuc  AND ESTADO != 'A' AND F.CodVale = '2'");
                    break;
                // Sums the Tarjeta amount of invoices that have a QR payment row matched on both
                // IdFactur and CodSucursal. Each joined row counts, so COUNT(F.Factura) counts
                // join rows.
                case "Q": //-- PAGO QR
                    string vTabla5 = pReconstruccion == true ? "[SOLTENIX].Factur" : "[SOLTENIX].FacturTemp";
                    string vTabla6 = pReconstruccion == true ? "[SOLTENIX].PagosQr" : "[SOLTENIX].PagosQrTemp";
                    lcQuery = string.Format(@"SELECT isnull(sum(ISNULL(F.Tarjeta,0)),0) AS TotalVentasCajero, count(F.Factura) NumFacturas
	                                        FROM " + vTabla5 + @"  F 
	                                        INNER JOIN [SOLTENIX]." + vTabla6 + @" PQ ON F.IdFactur = PQ.IdFactur AND F.CodSucursal = PQ.CodSucursal
	                                        WHERE convert(varchar(8),F.Fecha,112) = convert(varchar(8),@dtmFecha,112)
	                                        AND F.TARJETA != 0 AND F.ESTADO != 'A' AND 
	                                        F.NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
	                                        AND F.CodSucursal = @chrSuc	");

                    break;
                // Like "Q", but joins the online-payment table and TipoPagos. It keeps only
                // payment types with PagoDiferido = 0, so deferred online payments are left out of
                // the total.
                case "O": //-- PAGO ON LINE
                    string vTabla7 = pReconstruccion == true ? "[SOLTENIX].Factur" : "[SOLTENIX].FacturTemp";
                    string vTabla8 = pReconstruccion == true ? "[SOLTENIX].TipoPagosOnLine" : "[SOLTENIX].TipoPagosOnLineTemp";
                    lcQuery = string.Format(@"SELECT isnull(sum(ISNULL(F.Tarjeta,0)),0) AS TotalVentasCajero, count(F.Factura) NumFacturas
                                            FROM " + vTabla7 + @"  F 
                                            INNER JOIN " + vTabla8 + @" PQ ON F.IdFactur = PQ.IdFactur AND F.CodSucursal = PQ.CodSucursal
                                            inner join soltenix.TipoPagos t on pq.TipoPagoId = t.TipoPagoId
                                            WHERE convert(varchar(8),F.Fecha,112) = convert(varchar(8),@dtmFecha,112)
                                            AND F.TARJETA != 0 AND F.ESTADO != 'A' AND 
                                            F.NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
                                            AND F.CodSucursal = @chrSuc	
                                            and t.PagoDiferido = 0");

                    break;
                // The reverse of the other cases: it sums Cobrado over annulled invoices (Estado =
                // 'A') for the day, session and branch.
                case "A":
                    string vTablaA = pReconstruccion == true ? "[SOLTENIX].Factur" : "[SOLTENIX].FacturTemp";
                    lcQuery = string.Format(@"SELECT ISNULL(SUM(Cobrado),0) AS TotalVentasCajero, count(*) AS NumFacturas
                                            FROM " + vTablaA + @" 
                                            WHERE CONVERT(VARCHAR(10),[FECHA],112) = CONVERT(VARCHAR(10),@dtmFecha,112)
	                                        and Estado = 'A' AND 
	                                        NroHabilitacionCajero = @intNRO_HABILITACION_CAJERO
	                                        AND CodSucursal = @chrSuc");
                    break;
            }

            // All three parameters are passed to every case. The "V" and "P" queries never
            // reference @dtmFecha, and an extra parameter that the SQL does not use is accepted.
            SqlParameter parametro1, parametro2, parametro3;
            parametro1 = new SqlParameter("@intNRO_HABILITACION_CAJERO", pNroHabilitacionCajero);
            parametro2 = new SqlParameter("@chrSuc", pCodSucursal);
            parametro3 = new SqlParameter("@dtmFecha", pFecha);
            object[] parametros = { parametro1, parametro2, parametro3 };

            // FirstOrDefault returns null only if the query yields no row. The aggregate queries
            // above always return one row.
            var result = contexto.Database.SqlQuery<TotalVentasSistemaCajeroDto>(lcQuery, parametros).FirstOrDefault();

            return result;
        }
        public TotalVentasSistemaCajeroDto NroFacturasEmpresaProductoFactura(int pNroHabilitacionCajero, string pCodSucursal, bool pReconstruccion, EVNETECEntities contexto)
        {
            string vTabla = pReconstruccion == true ? "Factur" : "FacturTemp";
            // Each link row contributes to the sum and the count, so an invoice listed twice in
            // EmpresaProductoFactura is summed and counted twice. The join column on the link
            // table is spelled CodScursal.
            string lcQuery = string.Format(@"DECLARE @Fecha as char(8)
	                                    SET @Fecha = (SELECT CONVERT(CHAR(8),FechaHora,112) FROM SOLTENIX.Cajeros 
	                                    WHERE NroHabilitacionCajero = @intNrohabilitacioncajero AND CodSucursal = @chrCodSucursal)

	                                    SELECT isnull(sum(isnull(f.Cobrado,0)),0) as TotalVentasCajero, COUNT(A.IdFactur) AS NumFacturas
	                                    FROM SOLTENIX.EmpresaProductoFactura A
	                                    INNER JOIN SOLTENIX." + vTabla + @" F 
	                                    ON A.IdFactur = F.IdFactur AND A.CodScursal = F.CodSucursal
	                                    WHERE CONVERT(CHAR(8),F.Fecha,112) = @Fecha 
	                                    AND F.NroHabilitacionCajero = @intNrohabilitacioncajero 
	                                    AND F.CodSucursal = @chrCodSucursal AND F.Estado != 'A'");


            // Only two parameters are needed because the date comes from the DECLARE/SET step
            // inside the batch.
            SqlParameter parametro1, parametro2;
            parametro1 = new SqlParameter("@intNrohabilitacioncajero", pNroHabilitacionCajero);
            parametro2 = new SqlParameter("@chrCodSucursal", pCodSucursal);
            object[] parametros = { parametro1, parametro2 };
            
            var result = contexto.Database.SqlQuery<TotalVentasSistemaCajeroDto>(lcQuery, parametros).First();
            return result;
        }

        /// <summary>
        /// Lists the distinct authorizations from Dosificacion that have at least one invoice in
        /// FacturTemp. The result is returned as a DataTable built by
        /// UtilFunciones.ConvertirListaDataTable.
        /// </summary>
        public DataTable ObtieneDosificacionesCambioFactura(EVNETECEntities contexto)
        {
            // The join yields one row per matching invoice, so one authorization with many
            // invoices repeats. The Distinct below removes the repeats.
            var y = from s in contexto.Dosificacion
                    join f in contexto.FacturTemp on s.NumAutorizacion equals f.NumAutorizacion
                    select new
                    {
                        NumAutorizacion = s.NumAutorizacion,
                        CodSucursal = s.CodSucursal,
                        FechaExpiracion = s.FechaExpiracion,
                    };

            // ToList runs the join in the database, then Distinct runs in memory. Anonymous types
            // compare by the values of all their properties, so rows that match on authorization,
            // branch and expiry collapse into one. The second Select keeps the same shape.
            var lista = y.ToList().Distinct().Select(g => new
            {
                NumAutorizacion = g.NumAutorizacion,
                CodSucursal = g.CodSucursal,
                FechaExpiracion = g.FechaExpiracion
            }).ToList();
            DataTable dtTable = UtilFunciones.ConvertirListaDataTable(lista);

            return dtTable;
        }

        /// <summary>
        /// Fetches the payment breakdown of one non-annulled FacturTemp invoice, found by
        /// authorization number and invoice number. It returns null when no invoice matches.
        /// </summary>
        public DatosFacturaCambioPagoDto ObtieneDatosFacturaCambioPago(string pNumAutorizacion, int pFactura, EVNETECEntities contexto)
        {
            // EFECTIVO uses the same cash formula as TotalVentasSistemaCajeroMoneda. The LEFT JOIN
            // keeps invoices that have no discount; those get PORCENTAJE 0.00 and TIPO 'True'.
            // Multiplying by 1.00 makes PORCENTAJE a decimal. The SQL "--" markers turn the date
            // and branch conditions into comments, so the WHERE starts at A.[ESTADO].
            string lcQuery = string.Format(@"SELECT ISNULL(A.COBRADO - ISNULL(A.VALES,0) - ISNULL(A.TARJETA,0) - ISNULL(A.CuentasXCobrar,0),0) 
	                                        AS EFECTIVO, ISNULL(A.TARJETA,0) AS TARJETA, A.ANOTADO,
	                                        ISNULL(B.PORCENTAJE * 1.00,0.00) as PORCENTAJE, ISNULL(B.TIPO,'True') AS TIPO, A.IdFactur
                                        FROM [SOLTENIX].[FACTURTemp] A 
                                        LEFT JOIN SOLTENIX.DESCUENTOS B
                                        ON A.CodDescuento = B.CodDescuento
                                        WHERE --CONVERT(VARCHAR(8),A.[FECHA],112) = CONVERT(VARCHAR(8),@dtmFecha,112)--A.[FECHA] = @dtmFecha AND 
                                        A.[ESTADO] != 'A' AND 
                                        A.NumAutorizacion = @vchAutorizacion AND
                                        A.FACTURA = @intFactura --A.CodSucursal = @chrSuc AND ");

            // No date or branch parameter is sent, which matches the conditions commented out of
            // the SQL.
            SqlParameter parametro1, parametro2;
            parametro1 = new SqlParameter("@vchAutorizacion", pNumAutorizacion);
            parametro2 = new SqlParameter("@intFactura", pFactura);
            object[] parametros = { parametro1, parametro2 };

            var result = contexto.Database.SqlQuery<DatosFacturaCambioPagoDto>(lcQuery, parametros).FirstOrDefault();

            return result;
        }
    }
}
