// Stand-in for the Crystal Reports engine's report object
// (CrystalDecisions.CrystalReports.Engine.ReportDocument). It renders nothing: it keeps the table
// given to SetDataSource so that CrystalReportViewer can show its rows under the report's title.
// The program's typed reports (crt*) derive from it and pass their title to the constructor.
// PrintToPrinter prints the title and each row (text columns as "NAME: value" lines, byte[] columns
// as pictures, e.g. a voucher's QR) through System.Drawing.Printing to the default printer.
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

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

        /// <summary>
        /// Prints the report on the default printer (nCopies copies; the page range is not used):
        /// the title, then each row as its column lines and pictures.
        /// </summary>
        public virtual void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            using (PrintDocument documento = new PrintDocument())
            using (Font titulo = new Font(FontFamily.GenericSansSerif, 12F, FontStyle.Bold))
            using (Font texto = new Font(FontFamily.GenericMonospace, 8F))
            {
                documento.DocumentName = _Titulo;
                documento.PrinterSettings.Copies = (short)Math.Max(1, nCopies);
                int fila = 0;
                documento.PrintPage += (sender, e) =>
                {
                    float y = e.MarginBounds.Top;
                    float x = e.MarginBounds.Left;
                    using (Bitmap cabecera = new Bitmap(1300, (int)(titulo.GetHeight(100F) * 4)))
                    using (Graphics g = Graphics.FromImage(cabecera))
                    {
                        g.Clear(Color.White);
                        g.ScaleTransform(2F, 2F);
                        g.DrawString(_Titulo, titulo, Brushes.Black, 0, 0);
                        e.Graphics.DrawImage(cabecera, new RectangleF(x, y, 650F, titulo.GetHeight(100F) * 2));
                    }
                    y += titulo.GetHeight(100F) * 2;
                    int filas = _Datos != null ? _Datos.Rows.Count : 0;
                    while (fila < filas)
                    {
                        float alto = AltoFila(_Datos.Rows[fila], texto, e.Graphics);
                        if (y + alto > e.MarginBounds.Bottom && y > e.MarginBounds.Top + titulo.GetHeight(100F) * 2)
                        {
                            e.HasMorePages = true;
                            return;
                        }
                        y = DibujaFila(_Datos.Rows[fila], texto, e.Graphics, x, y);
                        fila++;
                    }
                    e.HasMorePages = false;
                };
                documento.Print();
            }
        }

        private static float AltoFila(DataRow pFila, Font pTexto, Graphics pGraficos)
        {
            float alto = pTexto.GetHeight(100F) * 2;
            foreach (DataColumn columna in pFila.Table.Columns)
                alto += pFila[columna] is byte[] ? 110 : pTexto.GetHeight(100F) * Math.Max(1, Convert.ToString(pFila[columna]).Split('\n').Length);
            return alto;
        }

        /// <summary>
        /// Draws one row as a picture (its lines of text and its images) and puts it on the page:
        /// on Mono a printer page places text and images at different scales, so both go through
        /// one bitmap (two pixels a hundredth of an inch).
        /// </summary>
        private static float DibujaFila(DataRow pFila, Font pTexto, Graphics pGraficos, float pX, float pY)
        {
            const float ancho = 650F;
            float alto = AltoFila(pFila, pTexto, pGraficos);
            using (Bitmap hoja = new Bitmap((int)(ancho * 2), (int)(alto * 2)))
            using (Graphics g = Graphics.FromImage(hoja))
            {
                g.Clear(Color.White);
                g.ScaleTransform(2F, 2F);
                float y = 0;
                foreach (DataColumn columna in pFila.Table.Columns)
                {
                    byte[] bytes = pFila[columna] as byte[];
                    if (bytes != null)
                    {
                        try
                        {
                            using (MemoryStream flujo = new MemoryStream(bytes))
                            using (Image imagen = Image.FromStream(flujo))
                            {
                                g.DrawImage(imagen, 0, y, 100, 100);
                            }
                        }
                        catch (ArgumentException)
                        {
                            // Bytes that are not a picture are left out.
                        }
                        y += 110;
                        continue;
                    }
                    string valor = columna.ColumnName + ": " + Convert.ToString(pFila[columna]);
                    g.DrawString(valor, pTexto, Brushes.Black, 0, y);
                    y += pTexto.GetHeight(100F) * Math.Max(1, valor.Split('\n').Length);
                }
                g.DrawLine(Pens.Black, 0, y + 2, 400, y + 2);
                pGraficos.DrawImage(hoja, new RectangleF(pX, pY, ancho, alto));
            }
            return pY + alto;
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
