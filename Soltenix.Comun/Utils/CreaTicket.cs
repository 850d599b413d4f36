using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Soltenix.Comun.Utils
{
    public static partial class UtilFunciones
    {
        /// <summary>
        /// Plain-text receipt of 40 columns. The text builds up in <see cref="ticket"/>, one line per "\n";
        /// ImprimirTodo adds it to the print job and CortaTicket sends the job to the printer through GDI+.
        /// </summary>
        public class CreaTicket
        {
            #region Campos
            /// <summary>Text added since the last ImprimirTodo. Callers copy it into the invoice rows and reset it with "".</summary>
            public string ticket = "";

            string impresora;
            string pendiente = "";
            string[] lineasImpresion;
            int maxChar = 40;
            int maxCharDescription = 17;
            string fontName = "Lucida Console";
            int fontSize = 8;
            System.Drawing.Font printFont;
            SolidBrush myBrush = new SolidBrush(Color.Black);
            #endregion

            /// <summary>
            /// impresoraPredeterminada true, or an empty name, prints on the default printer; otherwise on the printer
            /// named (as RutaImpresoraporAlias returns it).
            /// </summary>
            public CreaTicket(bool impresoraPredeterminada, string impresora = "")
            {
                this.impresora = impresoraPredeterminada || impresora == null ? "" : impresora;
            }

            /// <summary>Name of the default printer.</summary>
            public static string NombreImpresora()
            {
                return new PrinterSettings().PrinterName;
            }

            #region Texto
            public void TextoIzquierda(string texto)
            {
                // The text keeps its own spacing (columns, underlines); past 40 characters it is cut onto the next line.
                string resto = texto ?? "";
                while (resto.Length > this.maxChar)
                {
                    this.AgregaLinea(resto.Substring(0, this.maxChar));
                    resto = resto.Substring(this.maxChar);
                }
                this.AgregaLinea(resto);
            }

            public void TextoCentro(string texto)
            {
                // Trimmed first, so text already centred with centrarTexto is not pushed off-centre.
                foreach (string l in DividirTexto((texto ?? "").Trim(), this.maxChar))
                    this.AgregaLinea(Centrar(l, this.maxChar));
            }

            /// <summary>izquierda at the left edge and derecha at the right edge of the same line.</summary>
            public void TextoExtremos(string izquierda, string derecha)
            {
                izquierda = izquierda ?? "";
                derecha = derecha ?? "";
                int espacios = this.maxChar - izquierda.Length - derecha.Length;
                if (espacios < 1)
                {
                    // No room for both: the left text goes on its own line and derecha stays right-aligned below it.
                    this.TextoIzquierda(izquierda);
                    izquierda = "";
                    espacios = this.maxChar - derecha.Length;
                }
                this.TextoIzquierda(izquierda + new string(' ', System.Math.Max(espacios, 0)) + derecha);
            }

            /// <summary>Long text (address, notes, legend) wrapped at word boundaries to the ticket width.</summary>
            public void ImpresionInicio(string texto)
            {
                foreach (string l in DividirTexto(texto, this.maxChar))
                    this.AgregaLinea(l);
            }

            /// <summary>Long text such as "SON: ..." or the company name, wrapped like ImpresionInicio.</summary>
            public void LiteralImporte(string texto)
            {
                this.ImpresionInicio(texto);
            }

            public void LineasGuion()
            {
                this.AgregaLinea(new string('-', this.maxChar));
            }

            public void LineasAsterisco()
            {
                this.AgregaLinea(new string('*', this.maxChar));
            }

            /// <summary>Rule over the amount column, before the totals.</summary>
            public void LineasTotales()
            {
                this.AgregaLinea(new string(' ', this.maxChar - 10) + new string('-', 10));
            }

            public void AgregaSaltoLinea()
            {
                this.AgregaLinea("");
            }
            #endregion

            #region Detalle
            /// <summary>Heading of the item rows of AgregaArticulo and DetalleCuentasPorCobrar; conSeparador adds a rule below it.</summary>
            public void EncabezadoVenta(bool conSeparador)
            {
                this.AgregaColumnas("ARTICULO", this.maxCharDescription, "CANT".PadLeft(5) + "PRECIO".PadLeft(8) + "IMPORTE".PadLeft(10));
                if (conSeparador)
                    this.LineasGuion();
            }

            /// <summary>Row: article (wrapped in its 17-column slot), quantity, unit price and amount with two decimals.</summary>
            public void AgregaArticulo(string articulo, int cantidad, double precio, double importe)
            {
                this.AgregaColumnas(articulo, this.maxCharDescription,
                    cantidad.ToString().PadLeft(5) + precio.ToString("0.00").PadLeft(8) + importe.ToString("0.00").PadLeft(10));
            }

            /// <summary>Receivable slip row, laid out as an item row.</summary>
            public void DetalleCuentasPorCobrar(string articulo, int cantidad, double precio, double importe)
            {
                this.AgregaArticulo(articulo, cantidad, precio, importe);
            }

            /// <summary>Electronic-invoice (SFE) item heading: quantity x unit price - discount, and the subtotal.</summary>
            public void EncabezadoVentaSfe()
            {
                this.TextoExtremos("CANT. X P.UNIT - DESC.", "SUBTOTAL");
            }

            /// <summary>SFE item: "codigo - descripcion", its unit of measure, then the quantity line with the subtotal at the right.</summary>
            public void AgregaArticuloSinIceSfe(string cantidad, string codigo, string descripcion, string precioUnit, string descuento, string subtotal, string unidad)
            {
                this.ImpresionInicio(codigo + " - " + descripcion);
                this.TextoIzquierda("Unidad de Medida: " + unidad);
                this.TextoExtremos(cantidad + " X " + precioUnit + " - " + descuento, subtotal);
            }

            /// <summary>Voucher heading; columna is the title of the last column ("CANT." or "MONTO").</summary>
            public void EncabezadoVeles(string columna)
            {
                this.AgregaColumnas("DESCRIPCION", 18, "NUMERO".PadLeft(11) + columna.PadLeft(11));
            }

            public void DetalleVales(string descripcion, string numero, decimal monto)
            {
                this.AgregaColumnas(descripcion, 18, numero.PadLeft(11) + monto.ToString("0.00").PadLeft(11));
            }

            /// <summary>Label at the left and the total, with two decimals, right-aligned.</summary>
            public void AgregaTotales(string texto, double total)
            {
                this.TextoExtremos(texto, total.ToString("0.00"));
            }
            #endregion

            #region Impresion
            /// <summary>Adds the text built so far to the print job and empties <see cref="ticket"/>.</summary>
            public void ImprimirTodo()
            {
                this.pendiente += this.ticket;
                this.ticket = "";
            }

            /// <summary>
            /// A GDI printer cuts at the end of each job, so the cut is the end of the job: the text gathered by
            /// ImprimirTodo is printed now as one job. With nothing gathered (the text went out through a
            /// TicketImpresionComanda, whose own job already ended) there is nothing left to cut.
            /// </summary>
            public void CortaTicket()
            {
                if (this.pendiente.Length == 0)
                    return;
                // Every line ends in "\n"; only the last one is dropped, so blank lines left for the feed still print.
                string texto = this.pendiente.EndsWith("\n") ? this.pendiente.Substring(0, this.pendiente.Length - 1) : this.pendiente;
                this.pendiente = "";
                this.lineasImpresion = texto.Split('\n');
                using (PrintDocument pr = new PrintDocument())
                using (this.printFont = CrearFuente(this.fontName, this.fontSize, FontStyle.Regular))
                {
                    if (this.impresora != "")
                        pr.PrinterSettings.PrinterName = this.impresora;
                    pr.PrintPage += new PrintPageEventHandler(this.pr_PrintPage);
                    pr.PrintController = new StandardPrintController();//quitar dialogo
                    pr.Print();
                }
            }

            /// <summary>
            /// Without a raw spooler (none under Mono) no ESC/POS kick can be sent: a drawer wired to a GDI receipt
            /// printer is opened by its driver with the print job (driver setting), i.e. by the ticket that follows.
            /// </summary>
            public void AbreCajon()
            {
            }

            private void pr_PrintPage(object sender, PrintPageEventArgs e)
            {
                // Device pixels: libgdiplus (Mono) places DrawString text in pixels whatever the PageUnit, so pixels are used throughout.
                e.Graphics.PageUnit = GraphicsUnit.Pixel;
                float y = 0;
                float alto = this.printFont.GetHeight(e.Graphics);
                foreach (string l in this.lineasImpresion)
                {
                    e.Graphics.DrawString(l, this.printFont, this.myBrush, 0, y, new StringFormat());
                    y += alto;
                }
            }
            #endregion

            #region Auxiliares
            private void AgregaLinea(string linea)
            {
                this.ticket += linea + "\n";
            }

            /// <summary>Description wrapped inside its column; the other columns go on the first row.</summary>
            private void AgregaColumnas(string descripcion, int anchoDescripcion, string columnas)
            {
                List<string> partes = DividirTexto(descripcion, anchoDescripcion - 1);
                this.TextoIzquierda(partes[0].PadRight(anchoDescripcion) + columnas);
                for (int i = 1; i < partes.Count; i++)
                    this.TextoIzquierda(partes[i]);
            }

            /// <summary>
            /// Splits at line breaks and wraps each part to ancho columns, at the last space that fits (a word longer
            /// than the line is cut). A final "\n" adds no extra line, so "\n" alone is one blank line.
            /// </summary>
            internal static List<string> DividirTexto(string texto, int ancho)
            {
                List<string> lineas = new List<string>();
                string[] partes = (texto ?? "").Replace("\r", "").Split('\n');
                int total = partes.Length > 1 && partes[partes.Length - 1].Length == 0 ? partes.Length - 1 : partes.Length;
                for (int i = 0; i < total; i++)
                {
                    string resto = partes[i].TrimEnd();
                    while (resto.Length > ancho)
                    {
                        int corte = resto.LastIndexOf(' ', ancho);
                        if (corte <= 0 || resto.Substring(0, corte).Trim().Length == 0)
                            corte = ancho;
                        lineas.Add(resto.Substring(0, corte).TrimEnd());
                        resto = resto.Substring(corte).TrimStart();
                    }
                    lineas.Add(resto);
                }
                return lineas;
            }

            /// <summary>Leading spaces to centre the text in ancho columns; longer text is returned as it is.</summary>
            internal static string Centrar(string texto, int ancho)
            {
                texto = (texto ?? "").Trim();
                return texto.Length >= ancho ? texto : new string(' ', (ancho - texto.Length) / 2) + texto;
            }

            /// <summary>The named font, or the generic monospaced one where it is not installed (Lucida Console under Mono).</summary>
            internal static System.Drawing.Font CrearFuente(string nombre, float tamano, FontStyle estilo)
            {
                System.Drawing.Font fuente = new System.Drawing.Font(nombre, tamano, estilo);
                if (fuente.Name == nombre)
                    return fuente;
                fuente.Dispose();
                return new System.Drawing.Font(FontFamily.GenericMonospace, tamano, estilo);
            }
            #endregion
        }
    }
}
