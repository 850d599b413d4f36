// Stand-in for the Crystal Reports engine's report object
// (CrystalDecisions.CrystalReports.Engine.ReportDocument). It renders nothing: it keeps the table
// given to SetDataSource so that CrystalReportViewer can show its rows under the report's title.
// The program's typed reports (crt*) derive from it and pass their title to the constructor.
using System.Data;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        #region Atributos
        private readonly string _Titulo;
        private DataTable _Datos;
        #endregion

        #region Constructores
        /// <summary>A report titled with its class name.</summary>
        public ReportDocument()
            : this(null)
        {
        }

        /// <summary>A report with the title the viewer shows above its rows.</summary>
        protected ReportDocument(string pTitulo)
        {
            _Titulo = string.IsNullOrEmpty(pTitulo) ? GetType().Name : pTitulo;
        }
        #endregion

        #region Metodos
        /// <summary>Keeps the table whose rows the report shows; a later call replaces it.</summary>
        public virtual void SetDataSource(DataTable dataTable)
        {
            _Datos = dataTable;
        }

        /// <summary>The title shown above the rows.</summary>
        internal string Titulo
        {
            get { return _Titulo; }
        }

        /// <summary>The table last given to SetDataSource, or null.</summary>
        internal DataTable Datos
        {
            get { return _Datos; }
        }
        #endregion
    }
}
