/*
 * Declares a report class that derives from ReportDocument and adds nothing but its constructor.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace Soltenix.App.Formularios.RportesCrystal
{
    /// <summary>
    /// Reporte: VALES DE PRODUCTO.
    /// </summary>
    public class crtValesImprimirProductoQR : ReportDocument
    {
        /// <summary>
        /// Passes a fixed title string to the base constructor and does no other setup.
        /// </summary>
        public crtValesImprimirProductoQR() : base("VALES DE PRODUCTO")
        {
        }
    }
}
