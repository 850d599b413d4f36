/*
 * Runs the IGestorReporteFacturasAnuladas report for a date range, in a fresh EVNETECEntities
 * context per call on the connection string read when the manager is built.
 */
using System;
using System.Collections.Generic;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    public class ReporteFacturasAnuladasManager
    {
        private IGestorReporteFacturasAnuladas _GestorFacturasAnuladas;

        private readonly string _CadenaConexion;

        public ReporteFacturasAnuladasManager()
        {
            _GestorFacturasAnuladas = new GestorReporteFacturasAnuladas();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<FacturasAnuladasDto> ReporteFacturasAnuladas(DateTime pFechaDesde, DateTime pFechaHasta)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Both dates go to the gestor unchanged. No check is made here that
                    // pFechaDesde precedes pFechaHasta.
                    List<FacturasAnuladasDto> Retorno = _GestorFacturasAnuladas.ReporteFacturasAnuladas(pFechaDesde, pFechaHasta, db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    // Any exception gives null, so callers must test for it.
                    return null;
                }
            }
        }

    }
}
