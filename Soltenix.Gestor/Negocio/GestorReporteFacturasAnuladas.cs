/*
 * Lists the invoices whose ESTADO is 'A' and that have a MotivoAnulacionFactura row, within a day
 * range. The single method writes raw SQL and binds the two dates as parameters. SqlQuery then
 * maps each result column onto a FacturasAnuladasDto property by name, and ToList runs the query
 * at once.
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
    public class GestorReporteFacturasAnuladas : IGestorReporteFacturasAnuladas
    {
        public List<FacturasAnuladasDto> ReporteFacturasAnuladas(DateTime pFechaDesde, DateTime pFechaHasta, EVNETECEntities contexto)
        {
            // Dates are compared as yyyymmdd text (style 112), so the time part is ignored and
            // both end days are included in full. The inner join on IdFactur plus CodSucursal
            // drops invoices with no motive row and repeats an invoice once for each motive row.
            // USUARIO_ANULA comes from a subquery that must find at most one PERSONAL row per
            // M.CodUsuario. Names are joined with '+', so a NULL part gives a NULL name under SQL
            // Server's default CONCAT_NULL_YIELDS_NULL setting.
            var strSql = string.Format($@"SELECT S.NombreSucursal AS SUCURSAL, RTRIM(P.[NOMBRE]) + ' ' + RTRIM(P.[PATERNO]) + ' ' + RTRIM(P.[MATERNO]) AS CAJERO,
	                                        F.FechaHoraRegistro as FECHA_HORA_REGISTRO, F.FACTURA, COBRADO AS MONTO, M.FechaHora as FECHA_HORA,
	                                        @dtmFecha AS FECHA_DESDE, @dtmFechaHasta AS FECHA_HASTA, 
	                                        (SELECT RTRIM([NOMBRE]) + ' ' + RTRIM([PATERNO]) + ' ' + RTRIM([MATERNO]) FROM SOLTENIX.PERSONAL 
	                                        WHERE CodUsuario = M.CodUsuario) AS USUARIO_ANULA
                                        FROM [SOLTENIX].[FACTUR] F INNER JOIN SOLTENIX.PERSONAL P
                                        ON F.CodUsuario = P.CodUsuario
                                        INNER JOIN SOLTENIX.SUCURSALES S ON F.CodSucursal = S.CodSucursal
                                        INNER JOIN SOLTENIX.MotivoAnulacionFactura M 
                                        ON F.IdFactur = M.IdFactur AND F.CodSucursal = M.CodSucursal
                                        WHERE CONVERT(VARCHAR(8),F.[FECHA],112) >= CONVERT(VARCHAR(8),@dtmFecha,112)
                                        AND CONVERT(VARCHAR(8),F.[FECHA],112) <= CONVERT(VARCHAR(8),@dtmFechaHasta,112)
                                        AND F.[ESTADO] = 'A'
                                        ORDER BY F.FechaHoraRegistro,SUCURSAL, CAJERO");

            // Both dates are also echoed into every row as FECHA_DESDE and FECHA_HASTA.
            SqlParameter paramIdFact = new SqlParameter("@dtmFecha", pFechaDesde);
            SqlParameter param = new SqlParameter("@dtmFechaHasta", pFechaHasta);

            List<FacturasAnuladasDto> FacturasAnuladas = contexto.Database.SqlQuery<FacturasAnuladasDto>(strSql, paramIdFact, param).ToList();
            return FacturasAnuladas;
        }
    }
}
