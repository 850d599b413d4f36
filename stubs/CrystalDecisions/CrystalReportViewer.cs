// Stand-in for the Crystal Reports Windows Forms viewer
// (CrystalDecisions.Windows.Forms.CrystalReportViewer): a control that shows the title of the
// report given as ReportSource and the rows of its data source in a read-only DataGridView.
// The layout members are the ones the forms' designer code sets; the tool panel is not drawn.
// The "Imprimir" button (PrintReport) prints the report through ReportDocument.PrintToPrinter.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    /// <summary>What the viewer's side panel shows; this stand-in has no side panel.</summary>
    public enum ToolPanelViewType
    {
        None
    }

    public class CrystalReportViewer : Control
    {
        #region Atributos
        private readonly Label _lblTitulo;
        private readonly DataGridView _grdFilas;
        private readonly Button _btnImprimir;
        private object _ReportSource;
        private BorderStyle _BorderStyle = BorderStyle.None;
        #endregion

        #region Constructor
        public CrystalReportViewer()
        {
            _grdFilas = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
                BackgroundColor = SystemColors.Window,
                RowHeadersVisible = false,
                Name = "grdFilas"
            };
            _lblTitulo = new Label
            {
                Dock = DockStyle.Top,
                Height = 32,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 12F, FontStyle.Bold),
                Name = "lblTitulo"
            };
            _btnImprimir = new Button
            {
                Dock = DockStyle.Left,
                Width = 90,
                Text = "Imprimir",
                Name = "btnImprimir"
            };
            _btnImprimir.Click += (sender, e) => PrintReport();
            _lblTitulo.Controls.Add(_btnImprimir);
            // A cell the grid cannot show (say, bytes that are not an image) stays blank instead of
            // raising the grid's error dialog.
            _grdFilas.DataError += (sender, e) => e.ThrowException = false;
            // The grid is added first so that the docked title keeps the top strip.
            Controls.Add(_grdFilas);
            Controls.Add(_lblTitulo);
        }
        #endregion

        #region Propiedades
        /// <summary>Index of the view shown first; kept only (-1 means none chosen).</summary>
        public int ActiveViewIndex { get; set; }

        public BorderStyle BorderStyle
        {
            get { return _BorderStyle; }
            set
            {
                _BorderStyle = value;
                _grdFilas.BorderStyle = value;
            }
        }

        /// <summary>Kept only: this stand-in has no side panel.</summary>
        public ToolPanelViewType ToolPanelView { get; set; }

        /// <summary>Kept only: this stand-in has no side panel.</summary>
        public int ToolPanelWidth { get; set; }

        /// <summary>
        /// The report to show. For a ReportDocument the viewer shows its title and the rows of the
        /// table given to its SetDataSource; anything else is shown by name with no rows.
        /// </summary>
        public object ReportSource
        {
            get { return _ReportSource; }
            set
            {
                _ReportSource = value;
                MostrarReporte();
            }
        }
        #endregion

        #region Metodos
        /// <summary>Prints the report shown (a ReportDocument) on the default printer.</summary>
        public void PrintReport()
        {
            ReportDocument reporte = _ReportSource as ReportDocument;
            if (reporte != null)
                reporte.PrintToPrinter(1, false, 0, 0);
        }

        private void MostrarReporte()
        {
            ReportDocument reporte = _ReportSource as ReportDocument;
            DataTable datos = reporte != null ? reporte.Datos : null;
            if (reporte != null)
            {
                _lblTitulo.Text = reporte.Titulo;
            }
            else
            {
                _lblTitulo.Text = _ReportSource != null ? _ReportSource.ToString() : string.Empty;
            }
            _grdFilas.DataSource = datos;
        }
        #endregion
    }
}
