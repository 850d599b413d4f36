/*
 * Reads refreshment records ("refrigerios") for one branch, using the Entity Framework context
 * that the caller passes in. Two methods run raw SQL and map the rows to DTOs, and one checks a
 * single record with LINQ. The header table is joined to its detail tables, and product and staff
 * names are looked up on the way. No method opens or disposes the context, so the caller owns its
 * lifetime and connection.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Holds no state, so each call depends only on its arguments and the given context.
    /// </summary>
    public class GestorRefrigerios: IGestorRefrigerios
    {
        /// <summary>
        /// Returns one row per detail line for the branch on the calendar day of pFechaDesde,
        /// including voided lines, so the caller can rebuild that day's records.
        /// </summary>
        public List<ListaRefrigeriosReconstruccionDto> ListaRefrigeriosParaReconstruccion(string pCodSucursal, DateTime pFechaDesde, EVNETECEntities contexto)
        {
            // The first branch reads live detail lines and keeps the header's Anulado value. The
            // second reads RefrigeriosDetalleAnulado and forces Anulado to 1. UNION also drops
            // rows that repeat exactly. Style 112 reduces both dates to yyyymmdd, so the time is
            // ignored: a record at 23:59 matches a parameter at 00:00 of the same day. Name
            // columns come back as '' when any name part is NULL, but as NULL when no Personal row
            // matches.
            var sqlerec = string.Format(@"SELECT R.NumRefrigerio, R.Comanda, R.FechaHoraRegistro, Rd.CodProducto, P.Articulo,
		                                    RD.Cantidad, R.CodUsuario, 
		                                    (SELECT ISNULL(RTRIM(NOMBRE) + ' ' + RTRIM(PATERNO) + ' ' + RTRIM(MATERNO),'') FROM SOLTENIX.Personal E
		                                    WHERE E.CodUsuario = R.CodUsuario) AS NomUsuario,
		                                    RD.CodUsuarioRefrigerio, 
		                                    (SELECT ISNULL(RTRIM(NOMBRE) + ' ' + RTRIM(PATERNO) + ' ' + RTRIM(MATERNO),'') FROM SOLTENIX.PERSONAL E
		                                    WHERE E.CodUsuario = RD.CodUsuarioRefrigerio) AS NomUsuarioRefrigerio,
		                                    R.Turno, R.Anulado
	                                    FROM SOLTENIX.Refrigerios R 
	                                    INNER JOIN SOLTENIX.RefrigeriosDetalle RD ON R.NumRefrigerio = RD.NumRefrigerio AND R.CodSucursal = RD.CodSucursal
	                                    LEFT JOIN SOLTENIX.StockProducto P
	                                    ON RD.CodProducto = P.CodProducto
	                                    WHERE R.CodSucursal = @chrSuc AND 
	                                    CONVERT(VARCHAR(8), R.FechaHoraRegistro,112) = CONVERT(VARCHAR(8), @dtmFecha,112)
                                        union
                                        SELECT R.NumRefrigerio, R.Comanda, R.FechaHoraRegistro, Rd.CodProducto, P.Articulo,
		                                    RD.Cantidad, R.CodUsuario, 
		                                    (SELECT ISNULL(RTRIM(NOMBRE) + ' ' + RTRIM(PATERNO) + ' ' + RTRIM(MATERNO),'') FROM SOLTENIX.Personal E
		                                    WHERE E.CodUsuario = R.CodUsuario) AS NomUsuario,
		                                    RD.CodUsuarioRefrigerio, 
		                                    (SELECT ISNULL(RTRIM(NOMBRE) + ' ' + RTRIM(PATERNO) + ' ' + RTRIM(MATERNO),'') FROM SOLTENIX.PERSONAL E
		                                    WHERE E.CodUsuario = RD.CodUsuarioRefrigerio) AS NomUsuarioRefrigerio,
		                                    R.Turno, cast(1 as bit) as Anulado
	                                    FROM SOLTENIX.Refrigerios R 
	                                    INNER JOIN SOLTENIX.RefrigeriosDetalleAnulado RD ON R.NumRefrigerio = RD.NumRefrigerio AND R.CodSucursal = RD.CodSucursal
	                                    LEFT JOIN SOLTENIX.StockProducto P
	                                    ON RD.CodProducto = P.CodProducto
	                                    WHERE R.CodSucursal = @chrSuc AND 
	                                    CONVERT(VARCHAR(8), R.FechaHoraRegistro,112) = CONVERT(VARCHAR(8), @dtmFecha,112)")
;

            // SqlParameter binds each value by name, so the SQL text carries no user input.
            SqlParameter pSuc = new SqlParameter("chrSuc", pCodSucursal);
            SqlParameter fec = new SqlParameter("dtmFecha", pFechaDesde);

            // ToList runs the query right away. Columns map to DTO properties by name, so a
            // renamed column must match a property.
            var listaRefrigerios = contexto.Database.SqlQuery<ListaRefrigeriosReconstruccionDto>(sqlerec, new object[] {pSuc, fec }).ToList();

            return listaRefrigerios;
        }

        /// <summary>
        /// Returns true only if the branch has a record with this number that is marked as voided.
        /// </summary>
        public bool VerificaRefrigerioAnulado(int pNumRefrigerio, string pCodSucursal, EVNETECEntities contexto)
        {
            // A missing record and a record that is not voided both give null, so both lead to
            // false.
            var refrigerioAnulado = contexto.Refrigerios.Where(r => r.Anulado == true && r.NumRefrigerio == pNumRefrigerio && r.CodSucursal == pCodSucursal).FirstOrDefault();

            if (refrigerioAnulado == null) return false;
            else
                return true;
        }

        /// <summary>
        /// Builds a report of non-voided detail lines for the branch, covering every day from
        /// pFechaDesde to pFechaHasta with both ends included.
        /// </summary>
        public List<ReporteRefrigeriosPorFechaDto> ReporteRefrigeriosPorFecha(DateTime pFechaDesde, DateTime pFechaHasta, string pCodSucursal, EVNETECEntities contexto)
        {
            // Style 102 gives fixed-width yyyy.mm.dd text, so comparing strings follows date order
            // and drops the time part. The aliases must match the DTO property names. FECHA and
            // FECHAHASTA repeat the requested range on every row. Rows are sorted by the name of
            // the person the refreshment was for.
            var sqlrepo = string.Format(@"SELECT R.NumRefrigerio as NUM_REFRIGERIO, R.FechaHoraRegistro as FECHA_HORA_REGISTRO, 
		                                RD.CodProducto as COD_PRODUCTO, P.Articulo as ARTICULO,
		                                P.CodSap as COD_SAP, RD.Cantidad as CANTIDAD, (SELECT ISNULL(E.CodSap,'') FROM SOLTENIX.Personal E
		                                WHERE E.CodUsuario = R.CodUsuario) AS COD_USUARIO, 
		                                (SELECT ISNULL(RTRIM(Nombre) + ' ' + RTRIM(Paterno) + ' ' + RTRIM(Materno),'') FROM SOLTENIX.Personal E
		                                WHERE E.CodUsuario = R.CodUsuario) AS NOM_USUARIO,
		                                RD.CodUsuarioRefrigerio as COD_USUARIO_REFRIGERIO, 
		                                (SELECT ISNULL(RTRIM(NOMBRE) + ' ' + RTRIM(PATERNO) + ' ' + RTRIM(MATERNO),'') FROM SOLTENIX.PERSONAL E
		                                WHERE E.CodUsuario = RD.CodUsuarioRefrigerio) AS NOM_USUARIO_REFRIGERIO,
		                                S.NombreSucursal as NOMBRE_SUCURSAL, @dtmFecha AS FECHA, @dtmFechaHasta AS FECHAHASTA
	                                FROM SOLTENIX.Refrigerios R 
	                                INNER JOIN SOLTENIX.RefrigeriosDetalle RD ON R.CodSucursal = RD.CodSucursal AND R.NumRefrigerio = RD.NumRefrigerio
	                                LEFT JOIN SOLTENIX.StockProducto P
	                                ON RD.CodProducto = P.CodProducto
	                                LEFT JOIN SOLTENIX.Sucursales S ON R.CodSucursal = S.CodSucursal
	                                WHERE R.CodSucursal = @chrSuc AND 
	                                CONVERT(VARCHAR(10), R.FechaHoraRegistro,102) >= CONVERT(VARCHAR(10), @dtmFecha,102)
	                                AND CONVERT(VARCHAR(10), R.FechaHoraRegistro,102) <= CONVERT(VARCHAR(10), @dtmFechaHasta,102)
	                                AND R.ANULADO = 0 ORDER BY NOM_USUARIO_REFRIGERIO")
;


            // The parameter names must match the @ names in the SQL text.
            SqlParameter pSuc = new SqlParameter("chrSuc", pCodSucursal);
            SqlParameter pFecha = new SqlParameter("dtmFecha", pFechaDesde);
            SqlParameter pFechaHasta2 = new SqlParameter("dtmFechaHasta", pFechaHasta);

            // Parameters bind by name, so their order in this array does not matter.
            var listaRepo = contexto.Database.SqlQuery<ReporteRefrigeriosPorFechaDto>(sqlrepo, new object[] { pFecha, pFechaHasta2, pSuc }).ToList();

            return listaRepo;
        }

    }
}
