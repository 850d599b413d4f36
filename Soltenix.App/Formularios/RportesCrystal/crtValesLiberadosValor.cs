using CrystalDecisions.CrystalReports.Engine;

namespace Soltenix.App.Formularios.RportesCrystal
{
    /// <summary>
    /// Reporte: VALES LIBERADOS DE VALOR.
    /// </summary>
    public class crtValesLiberadosValor : ReportDocument
    {
        public crtValesLiberadosValor() : base("VALES LIBERADOS DE VALOR")
        {
        }
    }
}
