/*
 * Looks up the cashiers of one branch for one shift and returns them as CajeroDto rows, each with
 * a display name. One of four SQL texts is picked by pRepFinanciero and pturno. The same three
 * parameters are bound, and the query runs through the context's raw SQL API. The list is built
 * before the method returns.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Data.Entity;



namespace Soltenix.Gestor.Negocio
{
    public partial class GestorReporte : IGestorReporte
    {
        /// <summary>
        /// Returns the cashiers recorded in SOLTENIX.Cajeros for one branch and one shift, each with
        /// a display name built from CodUsuario followed by the trimmed first name, paternal and
        /// maternal surnames. The generic CajeroDto is materialized by column name, so its
        /// properties must match the selected columns.
        /// </summary>
        public List<CajeroDto> obtieneCajerosEstadistica<CajeroDto>(DateTime pfechaIni, DateTime pfechaFin, string psucursal, Boolean pturno,Boolean pRepFinanciero, EVNETECEntities contexto)
        {
            String sql = string.Empty;
            if(pRepFinanciero)
            {
                if (pturno)
                {
                        // Style 112 turns both sides into yyyymmdd strings, so any time on that
                        // calendar day matches. The LEFT JOIN keeps cashiers with no Personal row,
                        // but under SQL Server's default null concatenation their Nombre comes
                        // back NULL. UNION also drops duplicate rows.
                        sql =
                         @"
                    SELECT DISTINCT A.CodUsuarioCajero, 
			                    B.CodUsuario + ' ' + RTRIM(B.Nombre) + ' ' + 
			                    RTRIM(B.Paterno) + ' ' + RTRIM(B.Materno) AS Nombre,A.NroHabilitacionCajero,A.Turno
		                    FROM SOLTENIX.Cajeros A LEFT JOIN SOLTENIX.Personal B
		                    ON A.CodUsuarioCajero = B.CodUsuario 
		                    WHERE CONVERT(VARCHAR(8), FechaHora, 112) = CONVERT(VARCHAR(8), @pfechaIni, 112)  
		                    AND A.CodSucursal = @psucursal AND Turno = 1
		                    UNION
		                    SELECT '0000' CodUsuarioCajero, 
			                    'TODOS' AS Nombre, 0 NroHabilitacionCajero, cast( 1 as bit) as Turno
                    ";
                }
                else 
                {
                    // This is the same text as the shift-1 query except for the Turno = 0 filter.
                    sql =
                        @"
                    SELECT DISTINCT A.CodUsuarioCajero, 
			                    B.CodUsuario + ' ' + RTRIM(B.Nombre) + ' ' + 
			                    RTRIM(B.Paterno) + ' ' + RTRIM(B.Materno) AS Nombre,A.NroHabilitacionCajero,A.Turno
		                    FROM SOLTENIX.Cajeros A LEFT JOIN SOLTENIX.Personal B
		                    ON A.CodUsuarioCajero = B.CodUsuario 
		                    WHERE CONVERT(VARCHAR(8), FechaHora, 112) = CONVERT(VARCHAR(8), @pfechaIni, 112)  
		                    AND A.CodSucursal = @psucursal AND Turno = 0
		                    UNION
		                    SELECT '0000' CodUsuarioCajero, 
			                    'TODOS' AS Nombre, 0 NroHabilitacionCajero, cast( 1 as bit) as Turno
                    ";
                }
            }
            else{
                if (pturno)
                {
                    // Because yyyymmdd strings sort in calendar order, the >= and <= string
                    // comparisons give an inclusive day range, ignoring the time parts of all
                    // three values.
                    sql =
                        @"
                        SELECT DISTINCT A.CodUsuarioCajero, 
			                        B.CodUsuario + ' ' + RTRIM(B.Nombre) + ' ' + 
			                        RTRIM(B.Paterno) + ' ' + RTRIM(B.Materno) AS Nombre 
		                        FROM SOLTENIX.Cajeros A LEFT JOIN SOLTENIX.Personal B
		                        ON A.CodUsuarioCajero = B.CodUsuario 
		                        WHERE CONVERT(VARCHAR(8), FechaHora, 112) >= CONVERT(VARCHAR(8), @pfechaIni, 112)
		                        AND CONVERT(VARCHAR(8), FechaHora, 112) <= CONVERT(VARCHAR(8), @pfechaFin, 112)
		                        AND A.CodSucursal = @psucursal AND A.turno = 1
                    ";
                }
                else
                {
                    sql =
                        @"
                        SELECT DISTINCT A.CodUsuarioCajero, 
			                        B.CodUsuario + ' ' + RTRIM(B.Nombre) + ' ' + 
			                        RTRIM(B.Paterno) + ' ' + RTRIM(B.Materno) AS Nombre 
		                        FROM SOLTENIX.Cajeros A LEFT JOIN SOLTENIX.Personal B
		                        ON A.CodUsuarioCajero = B.CodUsuario 
		                        WHERE CONVERT(VARCHAR(8), FechaHora, 112) >= CONVERT(VARCHAR(8), @pfechaIni, 112)
		                        AND CONVERT(VARCHAR(8), FechaHora, 112) <= CONVERT(VARCHAR(8), @pfechaFin, 112)
		                        AND A.CodSucursal = @psucursal AND A.turno = 0
                    ";
                }             
            }

            // All three parameters are built for every query variant, although the financial texts
            // never reference @pfechaFin.
            SqlParameter iniParam = new SqlParameter("@pfechaIni ",pfechaIni);
            SqlParameter finParam = new SqlParameter("@pfechaFin",pfechaFin);
            SqlParameter sucParam = new SqlParameter("@psucursal",psucursal);

            Object[] parameters = new Object[] { iniParam, finParam, sucParam };

            // SqlQuery maps result columns onto CajeroDto properties by name. ToList runs the
            // query at once, so the returned list no longer depends on contexto being open.
            var consulta = contexto.Database.SqlQuery<CajeroDto>(sql, parameters).ToList();
            return consulta;
        }
    }
}
