using CrystalDecisions.CrystalReports.Engine;

namespace Soltenix.Reportes
{
    /// <summary>
    /// Reporte: SALIDAS DE ALMACEN CENTRAL.
    /// </summary>
    public class crtSalidaAlmacenCentral : ReportDocument
    {
        public crtSalidaAlmacenCentral() : base("SALIDAS DE ALMACEN CENTRAL")
        {
        }
    }
}
