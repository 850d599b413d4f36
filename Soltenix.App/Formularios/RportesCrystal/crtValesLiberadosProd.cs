using CrystalDecisions.CrystalReports.Engine;

namespace Soltenix.App.Formularios.RportesCrystal
{
    /// <summary>
    /// Reporte: VALES LIBERADOS DE PRODUCTO.
    /// </summary>
    public class crtValesLiberadosProd : ReportDocument
    {
        public crtValesLiberadosProd() : base("VALES LIBERADOS DE PRODUCTO")
        {
        }
    }
}
