/*
 * Runs two stored-procedure reports against an EF context supplied by the caller and returns their
 * rows as DTO lists. Each method builds EXEC text that names SQL parameters, creates one
 * SqlParameter per argument and passes them to Database.SqlQuery. ToList runs the query before
 * returning, so the context must still be open.
 */
namespace Soltenix.Gestor.Negocio
{
    using Soltenix.Gestor.Interfaces;
    using Soltenix.Poco.Entity_Manager;
    using Soltenix.Poco.Modelos;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;

    public class GestorKardex : IGestorKardex
    {
        public List<KardexDto> KardexLIst(string pFechaInicio, string pFechaFin, string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            StringBuilder builder = new StringBuilder();
            // The text holds no braces, so formatting with an empty argument array leaves it
            // unchanged. The order of names in EXEC decides which procedure parameter, by
            // position, receives each value.
            builder.AppendFormat("EXEC [SOLTENIX].[spKardexList]  @chrCOD_SUCURSAL, @chrFECHAINI, @chrFECHAFIN, @vchCOD_INSUMO", new object[0]);
            SqlParameter sucursal = new SqlParameter("@chrCOD_SUCURSAL", pCodSucursal);
            SqlParameter fechaIni = new SqlParameter("@chrFECHAINI", pFechaInicio);
            SqlParameter fechaFin = new SqlParameter("@chrFECHAFIN", pFechaFin);
            SqlParameter insumo = new SqlParameter("@vchCOD_INSUMO", pCodInsumo);
            // The array order differs from the EXEC text because values bind by parameter name, so
            // only the names must match.
            return contexto.Database.SqlQuery<KardexDto>(builder.ToString(), new object[] { fechaIni, fechaFin, insumo, sucursal }).ToList<KardexDto>();
        }

        public List<KardexProfundidadDto> ProfundidadKardexList(string pFechaIni, string pFechaFin, string pCodInsumo, string pCodSucursal, string pCodMotivo, string pCodTipo, EVNETECEntities contexto)
        {
            string consulta = string.Format("EXEC [SOLTENIX].[spProfundidadKardexList] @chrTIPO, @chrCOD_SUCURSAL, @chrFECHAINI, @chrFECHAFIN, @vchCOD_INSUMO, @chrCOD_MOTIVO", new object[0]);
            SqlParameter sucursal = new SqlParameter("@chrCOD_SUCURSAL", pCodSucursal);
            SqlParameter fechaIni = new SqlParameter("@chrFECHAINI", pFechaIni);
            SqlParameter fechaFin = new SqlParameter("@chrFECHAFIN", pFechaFin);
            SqlParameter insumo = new SqlParameter("@vchCOD_INSUMO", pCodInsumo);
            SqlParameter motivo = new SqlParameter("@chrCOD_MOTIVO", pCodMotivo);
            SqlParameter tipo = new SqlParameter("@chrTIPO", pCodTipo);
            // Values bind by name here as well, and the EXEC text passes the tipo value to the
            // procedure first.
            return contexto.Database.SqlQuery<KardexProfundidadDto>(consulta, new object[] { tipo, sucursal, fechaIni, fechaFin, insumo, motivo }).ToList<KardexProfundidadDto>();
        }
    }
}
