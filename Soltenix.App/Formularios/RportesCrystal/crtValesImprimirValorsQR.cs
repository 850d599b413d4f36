using CrystalDecisions.CrystalReports.Engine;

namespace Soltenix.App.Formularios.RportesCrystal
{
    /// <summary>
    /// Reporte: VALES DE VALOR.
    /// </summary>
    public class crtValesImprimirValorsQR : ReportDocument
    {
        public crtValesImprimirValorsQR() : base("VALES DE VALOR")
        {
        }
    }
}
