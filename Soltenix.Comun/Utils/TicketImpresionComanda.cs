using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Soltenix.Comun.Utils
{
    public static partial class UtilFunciones
    {
        /// <summary>
        /// Kitchen order and coupon ticket drawn with GDI+. Lines print in the order they are added; each one is
        /// either normal (40 columns) or bold in a larger size (32 columns, the same paper width).
        /// </summary>
        public class TicketImpresionComanda
        {
            #region Campos
            List<Linea> lineas = new List<Linea>();
            int maxChar = 40;
            int maxCharNegrita = 32;
            string fontName = "Lucida Console";
            int fontSize = 8;
            int fontSizeNegrita = 10;
            System.Drawing.Font printFont;
            System.Drawing.Font boldFont;
            SolidBrush myBrush = new SolidBrush(Color.Black);

            private class Linea
            {
                public string Texto;
                public bool Negrita;
                public Linea(string texto, bool negrita) { Texto = texto; Negrita = negrita; }
            }
            #endregion

            #region Lineas
            /// <summary>Title line, centred in the width of its font (text already centred with centrarTexto is re-centred).</summary>
            public void AddHeaderLine(string line, bool negrita)
            {
                int ancho = negrita ? this.maxCharNegrita : this.maxChar;
                foreach (string l in CreaTicket.DividirTexto((line ?? "").Trim(), ancho))
                    this.lineas.Add(new Linea(CreaTicket.Centrar(l, ancho), negrita));
            }

            /// <summary>Left-aligned line, wrapped to the width of its font; "\n" alone is a blank line.</summary>
            public void AddSubHeaderLine(string line, bool negrita)
            {
                foreach (string l in CreaTicket.DividirTexto(line, negrita ? this.maxCharNegrita : this.maxChar))
                    this.lineas.Add(new Linea(l, negrita));
            }

            /// <summary>Closing line (customer data), laid out as a sub-header line.</summary>
            public void AddFooterLine(string line, bool negrita)
            {
                this.AddSubHeaderLine(line, negrita);
            }
            #endregion

            #region Formato
            /// <summary>The text wrapped to 40 columns, lines joined with "\n".</summary>
            public string ImpresionInicio(string texto)
            {
                return string.Join("\n", CreaTicket.DividirTexto(texto, this.maxChar));
            }

            /// <summary>The text wrapped to the 32 columns of the bold font.</summary>
            public string ImpresionInicioBold(string texto)
            {
                return string.Join("\n", CreaTicket.DividirTexto(texto, this.maxCharNegrita));
            }

            /// <summary>A line of '-' (returned, not added).</summary>
            public string LineasGuion()
            {
                return new string('-', this.maxChar);
            }

            public string centrarTexto(string texto)
            {
                return CreaTicket.Centrar(texto, this.maxChar);
            }

            public string centrarTextoNegrita(string texto)
            {
                return CreaTicket.Centrar(texto, this.maxCharNegrita);
            }
            #endregion

            #region Impresion
            /// <summary>Prints on the named printer, or on the default one when impresoraPredeterminada is true or the name is "".</summary>
            public void PrintTicket(string impresora, bool impresoraPredeterminada)
            {
                using (PrintDocument pr = new PrintDocument())
                using (this.printFont = CreaTicket.CrearFuente(this.fontName, this.fontSize, FontStyle.Regular))
                using (this.boldFont = CreaTicket.CrearFuente(this.fontName, this.fontSizeNegrita, FontStyle.Bold))
                {
                    if (!impresoraPredeterminada && !string.IsNullOrEmpty(impresora))
                        pr.PrinterSettings.PrinterName = impresora;
                    pr.PrintPage += new PrintPageEventHandler(this.pr_PrintPage);
                    pr.PrintController = new StandardPrintController();//quitar dialogo
                    pr.Print();
                }
            }

            private void pr_PrintPage(object sender, PrintPageEventArgs e)
            {
                // Device pixels: libgdiplus (Mono) places DrawString text in pixels whatever the PageUnit, so pixels are used throughout.
                e.Graphics.PageUnit = GraphicsUnit.Pixel;
                float y = 0;
                foreach (Linea l in this.lineas)
                {
                    System.Drawing.Font fuente = l.Negrita ? this.boldFont : this.printFont;
                    e.Graphics.DrawString(l.Texto, fuente, this.myBrush, 0, y, new StringFormat());
                    y += fuente.GetHeight(e.Graphics);
                }
            }
            #endregion
        }
    }
}
