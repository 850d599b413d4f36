/*
 * Runs hand-written SQL Server queries through the caller's EVNETECEntities context to produce
 * cashier, invoice, payment-type and company-product reports. Each method builds SqlParameter
 * objects from its arguments, sends one SQL text with Database.SqlQuery, and turns the rows into a
 * list of the caller's chosen type, matching columns to properties by name. Most of the invoice
 * queries read Factur and FacturTemp with the same filters and merge the two, so a report covers
 * rows in either table. No state is kept between calls, the context is passed in and not disposed
 * here, and a query with no matches returns an empty list.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public partial class GestorReporte : IGestorReporte
    {
        /// <summary>
        /// Returns each distinct pair of cashier code and display name found in Cajeros within the
        /// date range and branch. CajeroDto is the method's own type parameter, not a fixed class,
        /// so the caller supplies the row type and SqlQuery fills its CodUsuarioCajero and Nombre
        /// properties by column name.
        /// </summary>
        public List<CajeroDto> obtieneCajerosProdVendido<CajeroDto>(string pfechaIni, string pfechaFin, string psucursal,
                                                                  EVNETECEntities contexto)
        {
            var sql = string.Empty;
            // FechaHora is turned into yyyymmdd text with CONVERT style 112 and compared as a
            // string, so pfechaIni and pfechaFin must already be eight-digit yyyymmdd strings.
            // Fixed-width digits sort in date order, and BETWEEN includes both end days whatever
            // the time. A psucursal of '-1' turns the branch filter off. The inner join drops
            // cashiers with no Personal row, and under SQL Server's default null concatenation,
            // one NULL name part makes the whole Nombre NULL.
            sql = @"
                   SELECT DISTINCT CodUsuarioCajero as CodUsuarioCajero,
	                   LTRIM(RTRIM(CodUsuarioCajero)) + ' - ' + LTRIM(RTRIM(Nombre)) + ' ' + LTRIM(RTRIM(Paterno)) + ' ' + LTRIM(RTRIM(Materno)) Nombre
	                FROM SOLTENIX.Cajeros A
	                INNER JOIN SOLTENIX.Personal B ON CodUsuarioCajero = B.CodUsuario
	                WHERE CONVERT(char(8),FechaHora,112) BETWEEN @pfechaIni AND @pfechaFin
	                AND (CodSucursal = @psucursal OR @psucursal = '-1')
                ";
            // SqlParameter infers its type from the C# value, so all three go as Unicode strings.
            // Their names must match the @ placeholders, because SQL Server binds them by name,
            // not by position in the array.
            SqlParameter pFechaIni = new SqlParameter("@pfechaIni",pfechaIni);
            SqlParameter pFechaFin = new SqlParameter("@pfechaFin",pfechaFin);
            SqlParameter pSucursal = new SqlParameter("@psucursal",psucursal);

            object[] parameters = {
                                    pFechaIni,
                                    pFechaFin,
                                    pSucursal
                                  };
            var gestion = contexto.Database.SqlQuery<CajeroDto>(sql,parameters).ToList();
            return gestion;          
           
        }

        /// <summary>
        /// Returns invoice rows from both Factur and FacturTemp for the report that pvalor selects.
        /// pvalor is compared by exact, case-sensitive equality with EMITIDAS, ANULADAS and
        /// MANUALES, and any other value leaves sql as the empty string assigned first. Unlike
        /// obtieneCajerosProdVendido, the dates here arrive as DateTime values.
        /// </summary>
        public List<RepFacturaCentralDto> FacturEmitidasCentralReport<RepFacturaCentralDto>(DateTime pfechaIni,
                                                                                            DateTime pfechaFin,
                                                                                            string pvalor,
                                                                                             string pcajero,
                                                                                             string psucursal,
                                                                                             EVNETECEntities contexto)
        {
            var sql = string.Empty;
            List<RepFacturaCentralDto> gestion = null;
            // The sentinels become the empty string because every query below switches a filter
            // off with '' = @param. For example, psucursal '-1' becomes '' and every branch
            // passes, and pcajero '0000' likewise drops the cashier filter. Any other value must
            // match exactly.
            psucursal = psucursal == "-1" ? "" : psucursal;
            pcajero = pcajero == "0000" ? "" : pcajero;

            // EMITIDAS keeps invoices that have a CodControl and does not test ESTADO, so rows
            // with ESTADO 'A' are listed too. Its cashier test uses F.CodUsuario, so an invoice
            // whose user has no Personal row can still match a chosen cashier.
            if (pvalor == "EMITIDAS")
            {
                // Each end of the range is CONVERT style 112 (yyyymmdd) followed by style 108
                // (hh:mi:ss), a sixteen-character string such as yyyymmdd09:05:00 that sorts in
                // time order. Fractional seconds are cut off, so an invoice registered during
                // pfechaFin's last second still falls inside the inclusive BETWEEN. UNION merges
                // both tables and drops rows that are identical in every column, and the final
                // ORDER BY sorts the whole set by branch name, then by date.
                sql = @"
                        SELECT F.Factura as 'NUM_FACTURA', F.Comanda as 'PEDIDO',
			                ltrim(rtrim(L.CodUsuario + '-' + L.Nombre +' '+ L.Paterno)) as 'USUARIO',
			                P.DESCRIPCION as 'TERMINAL',
			                F.NumAutorizacion as 'ORDEN',
			                F.FechaHoraRegistro as 'FECHA',
			                F.NOMBRE AS 'CLIENTE',
			                F.Nit as NIT,
			                F.Cobrado as COBRADO,
			                S.NombreSucursal as NOMBRE_SUCURSAL
			            FROM [SOLTENIX].[Factur] F
			            LEFT JOIN SOLTENIX.Personal L ON F.CodUsuario = L.CodUsuario
			            LEFT JOIN SOLTENIX.PuntoDeVenta P ON F.CodPuntoDeVenta = P.CodPuntoDeVenta
			            LEFT JOIN SOLTENIX.Sucursales S ON F.CodSucursal = S.CodSucursal
			            WHERE convert( char(8),F.FechaHoraRegistro,112) + convert( char(8),F.FechaHoraRegistro,108) 
				            between convert( char(8),@pfechaIni,112) + convert( char(8),@pfechaIni,108) 
			            AND convert( char(8),@pfechaFin,112)  + convert( char(8),@pfechaFin,108)
			            AND F.CodControl is not null
			            AND (F.CodUsuario = @pcajero or '' = @pcajero)
			            AND (F.CodSucursal = @psucursal or '' = @psucursal)

						UNION 
						SELECT F.Factura as 'NUM_FACTURA', F.Comanda as 'PEDIDO',
			                ltrim(rtrim(L.CodUsuario + '-' + L.Nombre +' '+ L.Paterno)) as 'USUARIO',
			                P.DESCRIPCION as 'TERMINAL',
			                F.NumAutorizacion as 'ORDEN',
			                F.FechaHoraRegistro as 'FECHA',
			                F.NOMBRE AS 'CLIENTE',
			                F.Nit as NIT,
			                F.Cobrado as COBRADO,
			                S.NombreSucursal as NOMBRE_SUCURSAL
			            FROM [SOLTENIX].[FacturTemp] F
			            LEFT JOIN SOLTENIX.Personal L ON F.CodUsuario = L.CodUsuario
			            LEFT JOIN SOLTENIX.PuntoDeVenta P ON F.CodPuntoDeVenta = P.CodPuntoDeVenta
			            LEFT JOIN SOLTENIX.Sucursales S ON F.CodSucursal = S.CodSucursal
			            WHERE convert( char(8),F.FechaHoraRegistro,112) + convert( char(8),F.FechaHoraRegistro,108) 
				            between convert( char(8),@pfechaIni,112) + convert( char(8),@pfechaIni,108) 
			            AND convert( char(8),@pfechaFin,112)  + convert( char(8),@pfechaFin,108)
			            AND F.CodControl is not null
			            AND (F.CodUsuario = @pcajero or '' = @pcajero)
			            AND (F.CodSucursal = @psucursal or '' = @psucursal)
			            order by NOMBRE_SUCURSAL,FECHA
                ";

            }
            else if (pvalor == "ANULADAS")
            {
                // ANULADAS takes only ESTADO 'A' and sorts by FECHA alone. Its cashier test reads
                // L.CodUsuario from the left-joined Personal table. When a cashier is given,
                // invoices whose user has no Personal row are dropped, because NULL never equals
                // the parameter. With '' such rows stay, and their USUARIO is NULL.
                sql = @"
                 SELECT F.Factura as 'NUM_FACTURA', F.Comanda as 'PEDIDO',
			        ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO)) as 'USUARIO',
			        P.Descripcion as 'TERMINAL',
			        F.NumAutorizacion as 'ORDEN',
			        F.FechaHoraRegistro as 'FECHA',
			        F.NOMBRE AS 'CLIENTE',
			        F.Nit as 'NIT',
			        F.Cobrado as 'COBRADO',
			        S.NombreSucursal as 'NOMBRE_SUCURSAL'
			        FROM [SOLTENIX].[Factur] F
			        LEFT JOIN SOLTENIX.Personal L ON F.CodUsuario = L.CodUsuario
			        LEFT JOIN SOLTENIX.PuntoDeVenta P ON F.CodPuntoDeVenta = P.CodPuntoDeVenta
			        LEFT JOIN SOLTENIX.Sucursales S ON F.CodSucursal = S.CodSucursal
		            WHERE convert( char(8),F.FechaHoraRegistro,112) + convert( char(8),F.FechaHoraRegistro,108) 
				           between convert( char(8),@pfechaIni,112) + convert( char(8),@pfechaIni,108) 
			                AND convert( char(8),@pfechaFin,112)  + convert( char(8),@pfechaFin,108) 
		            AND (F.ESTADO='A')
		            AND (F.CodSucursal = @psucursal or '' = @psucursal)
		            AND (L.CodUsuario = @pcajero or '' = @pcajero)
                    
                UNION
                    SELECT F.Factura as 'NUM_FACTURA', F.Comanda as 'PEDIDO',
			        ltrim(rtrim(L.CodUsuario + '-' + L.NOMBRE +' '+ L.PATERNO)) as 'USUARIO',
			        P.Descripcion as 'TERMINAL',
			        F.NumAutorizacion as 'ORDEN',
			        F.FechaHoraRegistro as 'FECHA',
			        F.NOMBRE AS 'CLIENTE',
			        F.Nit as 'NIT',
			        F.Cobrado as 'COBRADO',
			        S.NombreSucursal as 'NOMBRE_SUCURSAL'
			        FROM [SOLTENIX].[FacturTemp] F
			        LEFT JOIN SOLTENIX.Personal L ON F.CodUsuario = L.CodUsuario
			        LEFT JOIN SOLTENIX.PuntoDeVenta P ON F.CodPuntoDeVenta = P.CodPuntoDeVenta
			        LEFT JOIN SOLTENIX.Sucursales S ON F.CodSucursal = S.CodSucursal
		            WHERE convert( char(8),F.FechaHoraRegistro,112) + convert( char(8),F.FechaHoraRegistro,108) 
				           between convert( char(8),@pfechaIni,112) + convert( char(8),@pfechaIni,108) 
			                AND convert( char(8),@pfechaFin,112)  + convert( char(8),@pfechaFin,108) 
		            AND (F.ESTADO='A')
		            AND (F.CodSucursal = @psucursal or '' = @psucursal)
		            AND (L.CodUsuario = @pcajero or '' = @pcajero)

		            order by FECHA
                 ";
                
            }
            else if (pvalor == "MANUALES")
            {
                // MANUALES takes invoices without a CodControl, the opposite of the EMITIDAS test,
                // and narrows them further to a NumCanje of 0 or NULL. It uses the same
                // Personal-based cashier test as ANULADAS.
                sql = @"
                        SELECT  Factura as 'NUM_FACTURA', F.Comanda as 'PEDIDO',
			            ltrim(rtrim(L.CodUsuario + '-' + L.Nombre +' '+ L.Paterno)) as 'USUARIO',
			            P.Descripcion as 'TERMINAL',
			            F.NumAutorizacion as 'ORDEN',
			            F.FechaHoraRegistro as 'FECHA',
			            F.NOMBRE AS 'CLIENTE',
			            F.Nit as 'NIT',
			            F.Cobrado as 'COBRADO',
			            S.NombreSucursal as 'NOMBRE_SUCURSAL'
			            FROM [SOLTENIX].[Factur] F
			            LEFT JOIN SOLTENIX.Personal L ON F.CodUsuario = L.CodUsuario
			            LEFT JOIN SOLTENIX.PuntoDeVenta P ON F.CodPuntoDeVenta = P.CodPuntoDeVenta
			            LEFT JOIN SOLTENIX.Sucursales S ON F.CodSucursal = S.CodSucursal	      
			            WHERE  convert( char(8),F.FechaHoraRegistro,112) + convert( char(8),F.FechaHoraRegistro,108) 
				            between convert( char(8),@pfechaIni,112) + convert( char(8),@pfechaIni,108) 
			            AND convert( char(8),@pfechaFin,112)  + convert( char(8),@pfechaFin,108) 
		 	            AND (F.CodControl IS NULL )
			            AND (F.NumCanje = 0 or F.NumCanje is null)
			            --AND L.COD_USUARIO=@COD_USUARIO
			            AND (F.CodSucursal = @psucursal or '' = @psucursal)
			            AND ( L.CodUsuario = @pcajero or '' = @pcajero)

                        union

                        SELECT  Factura as 'NUM_FACTURA', F.Comanda as 'PEDIDO',
			            ltrim(rtrim(L.CodUsuario + '-' + L.Nombre +' '+ L.Paterno)) as 'USUARIO',
			            P.Descripcion as 'TERMINAL',
			            F.NumAutorizacion as 'ORDEN',
			            F.FechaHoraRegistro as 'FECHA',
			            F.NOMBRE AS 'CLIENTE',
			            F.Nit as 'NIT',
			            F.Cobrado as 'COBRADO',
			            S.NombreSucursal as 'NOMBRE_SUCURSAL'
			            FROM [SOLTENIX].[FacturTemp] F
			            LEFT JOIN SOLTENIX.Personal L ON F.CodUsuario = L.CodUsuario
			            LEFT JOIN SOLTENIX.PuntoDeVenta P ON F.CodPuntoDeVenta = P.CodPuntoDeVenta
			            LEFT JOIN SOLTENIX.Sucursales S ON F.CodSucursal = S.CodSucursal	      
			            WHERE  convert( char(8),F.FechaHoraRegistro,112) + convert( char(8),F.FechaHoraRegistro,108) 
				            between convert( char(8),@pfechaIni,112) + convert( char(8),@pfechaIni,108) 
			            AND convert( char(8),@pfechaFin,112)  + convert( char(8),@pfechaFin,108) 
		 	            AND (F.CodControl IS NULL )
			            AND (F.NumCanje = 0 or F.NumCanje is null)
			            --AND L.COD_USUARIO=@COD_USUARIO
			            AND (F.CodSucursal = @psucursal or '' = @psucursal)
			            AND ( L.CodUsuario = @pcajero or '' = @pcajero)
			            order by FECHA
                    ";
               
            }
            // All four parameters are sent whatever pvalor is, since each of the three texts uses
            // all four placeholders. The DateTime values go as typed datetime parameters, and the
            // string building in the WHERE clauses happens on the server.
            SqlParameter pFechaIni = new SqlParameter("@pfechaIni",pfechaIni);
            SqlParameter pFechaFin = new SqlParameter("@pfechaFin", pfechaFin);
            SqlParameter pCajero = new SqlParameter("@pcajero", pcajero);
            SqlParameter pSucursal = new SqlParameter("@psucursal", psucursal);

            object[] parameters = {
                                    pFechaIni,
                                    pFechaFin,
                                    pCajero,
                                    pSucursal
                                  };
            gestion = contexto.Database.SqlQuery<RepFacturaCentralDto>(sql,parameters).ToList();
            return gestion;
           

              
           
        }

        /// <summary>
        ///  RETORNA UNA LISTA CON EL MONTO VENDIDO POR TIPO DE VENTA (CONTADO, TARJETA VALES,CREDITO)
        ///  SEGUN EL TURNO ENVIADO COMO PARAMETRO (Cajeros.Turno) TRUE:MANIANA, FALSE:TARDE
        /// </summary>
        /// <typeparam name="RepVentaTipoTurnoDto"></typeparam>
        /// <param name="pfecha"></param>
        /// <param name="psucursal"></param>
        /// <param name="pturno"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<RepVentaTipoTurnoDto> VentasTipoPorTurno<RepVentaTipoTurnoDto>(DateTime pfecha,
                                                                                            string psucursal,
                                                                                            bool pturno,
                                                                                             EVNETECEntities contexto)
        {
            // The query always returns eight rows: the EFECTIVO, TARJETAS, CREDITOS and VALES
            // totals from Factur, then the same four from FacturTemp. Each SELECT is an aggregate
            // without GROUP BY, so it yields one row even when nothing matches, and isnull turns
            // that empty sum into 0. To get one figure per TIPO, add the two rows that share it.
            // Estado != 'A' also leaves out invoices whose Estado is NULL, because a comparison
            // with NULL is never true.
            var sql = string.Empty;
            // EFECTIVO is Cobrado minus the other payment kinds, with each NULL counted as 0:
            // Cobrado 100, Vales 10, Tarjeta 30 and CuentasXCobrar NULL give 100 - 10 - 30 - 0 =
            // 60. Only the EFECTIVO rows count invoices, and only those whose Cobrado is not 0.
            // UNION ALL is needed here, because plain UNION would merge two rows with equal
            // values, such as a zero TARJETAS total from each table.
            List<RepVentaTipoTurnoDto> gestion = null;
            // The batch first fills #CAJEROS with the NroHabilitacionCajero of each Cajeros row on
            // pfecha's day for the shift and branch, with Activo 'False' and Cerrado 'True'. Every
            // later SELECT counts only invoices carrying one of those numbers. Because the text
            // runs with parameters, it executes as its own batch, and the local temp table is
            // dropped when that batch ends, so the next call can create it again.
            sql = @"
                    CREATE TABLE #CAJEROS( NroHabilitacionCajero INT)
	                INSERT INTO #CAJEROS 
	                SELECT A.[NroHabilitacionCajero]
		                FROM [SOLTENIX].[Cajeros] AS A 
		                WHERE CONVERT(CHAR(8),A.FechaHora,112) = CONVERT(CHAR(8),@pfecha,112) 
			                AND A.[Turno] = @pturno AND A.[CodSucursal] = @psucursal
			                AND A.[Activo] = 'False' AND A.[Cerrado] = 'True' 
	
	                -- CONTADO
		                SELECT isnull(sum(Cobrado - ISNULL(Vales,0) - ISNULL(Tarjeta,0) - ISNULL(CuentasXCobrar,0)),0) AS VENTAS, 
		                count(*) NUMFACTURAS, 'EFECTIVO' AS TIPO
		                FROM [SOLTENIX].[Factur]
		                WHERE convert(varchar(8),[Fecha],112) = convert(varchar(8),@pfecha,112)
		                AND Estado != 'A' AND CodSucursal = @psucursal and Cobrado <> 0 and
		                NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM #CAJEROS)
		                UNION ALL
	                --VENTAS TARJETA
		                SELECT isnull(sum(ISNULL(Tarjeta,0)),0) AS VENTAS, 0 NUMFACTURAS, 'TARJETAS' AS TIPO
		                FROM [SOLTENIX].[Factur]
		                WHERE convert(varchar(8),[Fecha],112) = convert(varchar(8),@pfecha,112)
		                AND Tarjeta != 0 AND Estado != 'A' AND CodSucursal = @psucursal
		                AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM #CAJEROS)
		                UNION ALL
	                --VENTAS CREDITOS
		                SELECT isnull(sum(ISNULL(CuentasXCobrar,0)),0) AS VENTAS, 0 NUMFACTURAS, 'CREDITOS' AS TIPO
			                FROM [SOLTENIX].[Factur]
			                WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
			                AND CuentasXCobrar != 0 AND CodSucursal = @psucursal AND Estado != 'A'	
			                AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM #CAJEROS)						
		                UNION ALL
	                --VENTAS VALES
		                SELECT isnull(sum(ISNULL(Vales,0)),0) AS VENTAS, 0 NUMFACTURAS, 'VALES' AS TIPO
			                FROM [SOLTENIX].[Factur]
			                WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
			                AND VALES != 0 AND CodSucursal = @psucursal  AND Estado != 'A'				
			                AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM #CAJEROS)

						UNION ALL
					---TEMPORALES
					 -- CONTADO
		                SELECT isnull(sum(Cobrado - ISNULL(Vales,0) - ISNULL(Tarjeta,0) - ISNULL(CuentasXCobrar,0)),0) AS VENTAS, 
		                count(*) NUMFACTURAS, 'EFECTIVO' AS TIPO
		                FROM [SOLTENIX].[FacturTemp]
		                WHERE convert(varchar(8),[Fecha],112) = convert(varchar(8),@pfecha,112)
		                AND Estado != 'A' AND CodSucursal = @psucursal and Cobrado <> 0 and
		                NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM #CAJEROS)
		                UNION ALL
	                --VENTAS TARJETA
		                SELECT isnull(sum(ISNULL(Tarjeta,0)),0) AS VENTAS, 0 NUMFACTURAS, 'TARJETAS' AS TIPO
		                FROM [SOLTENIX].[FacturTemp]
		                WHERE convert(varchar(8),[Fecha],112) = convert(varchar(8),@pfecha,112)
		                AND Tarjeta != 0 AND Estado != 'A' AND CodSucursal = @psucursal
		                AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM #CAJEROS)
		                UNION ALL
	                --VENTAS CREDITOS
		                SELECT isnull(sum(ISNULL(CuentasXCobrar,0)),0) AS VENTAS, 0 NUMFACTURAS, 'CREDITOS' AS TIPO
			                FROM [SOLTENIX].[FacturTemp]
			                WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
			                AND CuentasXCobrar != 0 AND CodSucursal = @psucursal AND Estado != 'A'	
			                AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM #CAJEROS)						
		                UNION ALL
	                --VENTAS VALES
		                SELECT isnull(sum(ISNULL(Vales,0)),0) AS VENTAS, 0 NUMFACTURAS, 'VALES' AS TIPO
			                FROM [SOLTENIX].[FacturTemp]
			                WHERE convert(varchar(8),[FECHA],112) = convert(varchar(8),@pfecha,112)
			                AND VALES != 0 AND CodSucursal = @psucursal  AND Estado != 'A'				
			                AND NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM #CAJEROS)
                ";

            // A bool value makes SqlParameter infer a bit type, which is compared directly with
            // Cajeros.Turno. The time part of pfecha plays no role, because every date test
            // converts to style 112.
            SqlParameter pFecha = new SqlParameter("@pfecha", pfecha);
            SqlParameter pTurno = new SqlParameter("@pturno", pturno);
            SqlParameter pSucursal = new SqlParameter("@psucursal", psucursal);

            object[] parameters = {
                                    pFecha,
                                    pTurno,
                                    pSucursal
                                  };
            // CREATE TABLE and INSERT return no result set, so the rows mapped here are those of
            // the UNION ALL query.
            gestion = contexto.Database.SqlQuery<RepVentaTipoTurnoDto>(sql,parameters).ToList();
            return gestion;
        }

        /// <summary>
        ///  Retorna la lista de facturas anuladas del turno anterior
        /// </summary>
        /// <typeparam name="RepAnulacionAnteriorDto"></typeparam>
        /// <param name="pfechaIni"></param>
        /// <param name="pfechaFin"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<RepAnulacionAnteriorDto> ObtieneFacturasAnuladasTurnoAnterior<RepAnulacionAnteriorDto>(DateTime pfechaIni,
                                                                                                            DateTime pfechaFin,
                                                                                                             EVNETECEntities contexto)
        {
            var sql = string.Empty;
            List<RepAnulacionAnteriorDto> gestion = null;
            // The comma joins behave as inner joins through the WHERE equalities, so a transaction
            // whose branch or user is missing from Sucursales or Personal is left out. The range
            // compares yyyymmdd strings and covers whole days from pfechaIni through pfechaFin
            // inclusive: a pfechaFin at midnight still includes that entire day. NOMBRES becomes
            // NULL if any name part is NULL. With no ORDER BY, the row order is not fixed.
            sql = @"
                    SELECT A.FechaTransaccion AS 'FECHA'
                          ,C.Nombre + ' ' + C.Paterno + ' ' + C.Materno AS 'NOMBRES'
                          ,B.NombreSucursal AS 'SUCURSAL'
                          ,CONVERT(VARCHAR,A.FacturaAnterior) AS 'FACT_ANT'
                          ,A.NumAutorizacion1 AS 'NUM_AUT_ANT'
                          ,A.Nit1 AS 'NIT_ANT'
                          ,A.Nombre1 AS 'NOMBRE_ANT'
                          ,CONVERT(VARCHAR,A.FacturaPosterior) AS 'FACT_POST'
                          ,A.NumAutorizacion2 AS 'NUM_AUT_POST'
                          ,A.Nit2 AS 'NIT_POST'
                          ,A.Nombre2 AS 'NOMBRE_POST'
                      FROM SOLTENIX.AnulacionTurnoAnterior A, SOLTENIX.Sucursales B, SOLTENIX.Personal C
                      WHERE A.CodSucursal=B.CodSucursal AND C.CodUsuario=A.CodUsuario AND
                      CONVERT(VARCHAR(8),A.FechaTransaccion,112)>=CONVERT(VARCHAR(8),@pfechaIni,112) AND
		              CONVERT(VARCHAR(8),A.FechaTransaccion,112)<=CONVERT(VARCHAR(8),@pfechaFin,112)
                ";

            SqlParameter pfechaini = new SqlParameter("@pfechaIni", pfechaIni);
            SqlParameter pfechafin = new SqlParameter("@pfechaFin",pfechaFin);
            
            

            object[] parameters = {
                                    pfechaini,
                                    pfechafin,
                                    
                                  };
            // FACT_ANT and FACT_POST come back as text because of the CONVERT to VARCHAR, so the
            // matching properties of the row type receive strings, not numbers.
            gestion = contexto.Database.SqlQuery<RepAnulacionAnteriorDto>(sql,parameters).ToList();
            return gestion;

        }

        /// <summary>
        /// Returns the EmpresaProductoFactura lines of the company whose EmpresaProducto.NIT equals
        /// pempresa, for a date range and branch. When pintIdtransaccion is not 0, it instead
        /// returns the raw rows for one Id and transaction number. One SQL text holds both
        /// branches, and the server picks between them with IF.
        /// </summary>
        public List<RepVentaQR> ReporteEmpresaproductoFacturaQR<RepVentaQR>(string pfechaIni,
                                                                           string pfechaFin,
                                                                           string psucursal,
                                                                           string pempresa,
                                                                           int pintIdtransaccion,
                                                                           int pintId,
                                                                             EVNETECEntities contexto)
        {
            var sql = string.Empty;
            List<RepVentaQR> gestion = null;
            // In the report branch, the dates are yyyymmdd strings compared against style 112,
            // inclusive at both ends. An empty psucursal turns the branch filter off. Invoices
            // with ESTADO 'A' are left out, and the inner joins drop lines with no matching
            // invoice, product, branch or stock row. CANTIDAD is IMPORTE / PRECIO rounded to two
            // places: 25 / 10 gives 2.5. A PRECIO of 0 makes SQL Server raise a divide-by-zero
            // error.
            sql = @"
                    IF @intIdtransaccion = 0
	                BEGIN
		                SELECT S.NombreSucursal AS SUCURSAL, A.FECHA, A.NroTransaccionBancaria as NRO_TRANSACCION_BANCARIA, 
			                ST.Articulo as ARTICULO, ROUND(A.IMPORTE/ST.PRECIO,2) AS CANTIDAD, A.Importe as  IMPORTE,
			                 A.NroCuentaOrigen as NRO_CUENTA_ORIGEN, A.NroCuentaDestino as NRO_CUENTA_DESTINO, A.CiCliente as CI_CLIENTE,
			                  E.CodProducto as COD_PRODUCTO, ST.Precio as PRECIO
		                FROM SOLTENIX.EmpresaProductoFactura A 
		                INNER JOIN SOLTENIX.Factur F ON A.IdFactur = F.IdFactur
		                INNER JOIN SOLTENIX.EmpresaProducto E ON A.ID = E.ID
		                INNER JOIN SOLTENIX.Sucursales S ON E.CodSucursal = S.CodSucursal
		                INNER JOIN SOLTENIX.StockProducto ST ON E.CodProducto = ST.CodProducto
		                WHERE CONVERT(CHAR(8), A.FECHA, 112) >= @pfechaIni AND CONVERT(CHAR(8), A.FECHA, 112) <= @pfechaFin 
		                AND (E.CodSucursal = @psucursal OR @psucursal = '') AND E.NIT = @pempresa
		                AND F.ESTADO != 'A'

                        UNION
                        SELECT S.NombreSucursal AS SUCURSAL, A.FECHA, A.NroTransaccionBancaria as NRO_TRANSACCION_BANCARIA, 
			                ST.Articulo as ARTICULO, ROUND(A.IMPORTE/ST.PRECIO,2) AS CANTIDAD, A.Importe as  IMPORTE,
			                 A.NroCuentaOrigen as NRO_CUENTA_ORIGEN, A.NroCuentaDestino as NRO_CUENTA_DESTINO, A.CiCliente as CI_CLIENTE,
			                  E.CodProducto as COD_PRODUCTO, ST.Precio as PRECIO
		                FROM SOLTENIX.EmpresaProductoFactura A 
		                INNER JOIN SOLTENIX.FacturTemp F ON A.IdFactur = F.IdFactur
		                INNER JOIN SOLTENIX.EmpresaProducto E ON A.ID = E.ID
		                INNER JOIN SOLTENIX.Sucursales S ON E.CodSucursal = S.CodSucursal
		                INNER JOIN SOLTENIX.StockProducto ST ON E.CodProducto = ST.CodProducto
		                WHERE CONVERT(CHAR(8), A.FECHA, 112) >= @pfechaIni AND CONVERT(CHAR(8), A.FECHA, 112) <= @pfechaFin 
		                AND (E.CodSucursal = @psucursal OR @psucursal = '') AND E.NIT = @pempresa
		                AND F.ESTADO != 'A'
	                END
	                ELSE
	                BEGIN
		                SELECT * FROM SOLTENIX.EmpresaProductoFactura 
		                WHERE  Id = @intId AND NroTransaccionBancaria = @intIdtransaccion
	                END
                ";

            SqlParameter pfechaini = new SqlParameter("@pfechaIni", pfechaIni);
            SqlParameter pfechafin = new SqlParameter("@pfechaFin", pfechaFin);
            SqlParameter pSucursal = new SqlParameter("@psucursal", psucursal);
            SqlParameter pEmpresa = new SqlParameter("@pempresa", pempresa);
            // All six parameters are sent whichever branch runs. When pintIdtransaccion is 0,
            // pintId is ignored. Any other value ignores the dates, the branch and the company.
            SqlParameter pintidtransaccion = new SqlParameter("@intIdtransaccion", pintIdtransaccion);
            SqlParameter pintid = new SqlParameter("@intId",pintId);

            object[] parameters = {
                                    pfechaini,
                                    pfechafin,
                                    pSucursal,
                                    pEmpresa,
                                    pintidtransaccion,
                                    pintid,
                                  };
            // The ELSE branch returns SELECT * with the table's own column names instead of the
            // aliases in the report branch, so the two branches give rows of different shapes, and
            // RepVentaQR has to map from whichever shape runs.
            gestion = contexto.Database.SqlQuery<RepVentaQR>(sql, parameters).ToList();
            return gestion;

        }
       
    }
}
