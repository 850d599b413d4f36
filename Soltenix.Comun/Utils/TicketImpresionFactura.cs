using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Soltenix.Comun.Utils
{
    public static partial class UtilFunciones
    {
        /// <summary>
        /// Invoice receipt drawn with GDI+ in a monospaced font, 40 columns: header, sub-header, items, totals,
        /// summary, the QR image and the footer, in that order. PrintTicket chooses the classic or the SFE item layout.
        /// </summary>
        public class TicketImpresionFactura
        {
            #region Campos
            System.Drawing.Image headerImage = null;
            List<Linea> headerLines = new List<Linea>();
            List<string> subHeaderLines = new List<string>();
            List<string> items = new List<string>();
            List<string> itemsSfe = new List<string>();
            List<string> totales = new List<string>();
            List<string> sumaryLines = new List<string>();
            List<Linea> footerLines = new List<Linea>();
            int maxChar = 40;
            int maxCharDescription = 17;
            /// <summary>Top of the next row, in points.</summary>
            float posicionY = 0;
            string fontName = "Lucida Console";
            int fontSize = 8;
            int fontSizePedido = 12;
            System.Drawing.Font printFont;
            System.Drawing.Font boldFont;
            System.Drawing.Font pedidoFont;
            Graphics gfx;
            SolidBrush myBrush = new SolidBrush(Color.Black);

            /// <summary>A header or footer line and whether it is drawn in the bold (header) or order-number (footer) font.</summary>
            private class Linea
            {
                public string Texto;
                public bool Resaltada;
                public Linea(string texto, bool resaltada) { Texto = texto ?? ""; Resaltada = resaltada; }
            }
            #endregion

            public TicketImpresionFactura()
            {
            }

            /// <summary>QR image drawn between the summary and the footer. PrintTicket disposes it, releasing its file.</summary>
            public System.Drawing.Image HeaderImage
            {
                set { this.headerImage = value; }
                get { return this.headerImage; }
            }

            /// <summary>Point size of the AddFooterLinePedido lines.</summary>
            public int FontSizePedido
            {
                set { this.fontSizePedido = value; }
                get { return this.fontSizePedido; }
            }

            #region Lineas
            /// <summary>Centred header line.</summary>
            public void AddHeaderLine(string line)
            {
                this.headerLines.Add(new Linea(line, false));
            }

            /// <summary>Centred header line in bold.</summary>
            public void AddBoldHeaderLine(string line)
            {
                this.headerLines.Add(new Linea(line, true));
            }

            public void AddSubHeaderLine(string line)
            {
                this.subHeaderLines.Add(line);
            }

            /// <summary>
            /// Classic row: quantity, article, unit price and amount under "Cant  Articulo           P.Unit  Importe".
            /// price is the row amount and unit the unit price (the order FacturacionManager passes them in).
            /// </summary>
            public void AddItem(string cantidad, string item, string price, string unit)
            {
                List<string> partes = CreaTicket.DividirTexto(item, this.maxCharDescription - 1);
                this.items.Add((cantidad ?? "").PadRight(6) + partes[0].PadRight(this.maxCharDescription) + (unit ?? "").PadLeft(8) + (price ?? "").PadLeft(9));
                for (int i = 1; i < partes.Count; i++)
                    this.items.Add("      " + partes[i]);
            }

            /// <summary>SFE row: "codigo - descripcion", unit of measure, then quantity x unit price - discount, ICE and subtotal.</summary>
            public void AddItemSfe(string cantidad, string codigo, string descripcion, string precioUnit, string descuento, string ice, string subtotal, string unidad)
            {
                this.itemsSfe.AddRange(CreaTicket.DividirTexto(codigo + " - " + descripcion, this.maxChar));
                this.itemsSfe.Add("Unidad de Medida: " + unidad);
                string detalle = cantidad + " X " + precioUnit + " - " + descuento;
                if (detalle.Length > 22)
                {
                    this.itemsSfe.Add(detalle);
                    detalle = "";
                }
                this.itemsSfe.Add(detalle.PadRight(22) + (ice ?? "").PadLeft(8) + (subtotal ?? "").PadLeft(10));
            }

            /// <summary>Label at the left and the amount right-aligned on the same line.</summary>
            public void AddTotal(string name, string price)
            {
                name = name ?? "";
                price = price ?? "";
                int espacios = this.maxChar - name.Length - price.Length;
                if (espacios < 1 && price.Length > 0)
                {
                    this.totales.Add(name);
                    name = "";
                    espacios = this.maxChar - price.Length;
                }
                this.totales.Add(name + new string(' ', System.Math.Max(espacios, 0)) + price);
            }

            public void AddSumaryLine(string line)
            {
                this.sumaryLines.Add(line);
            }

            public void AddFooterLine(string line)
            {
                this.footerLines.Add(new Linea(line, false));
            }

            /// <summary>Footer line (the order number) in the FontSizePedido size, in bold.</summary>
            public void AddFooterLinePedido(string line)
            {
                this.footerLines.Add(new Linea(line, true));
            }
            #endregion

            #region Formato
            /// <summary>Leading spaces that centre the text in 40 columns; longer text is returned unpadded.</summary>
            public string centrarTexto(string par1)
            {
                return CreaTicket.Centrar(par1, this.maxChar);
            }

            /// <summary>Two decimals ("0.00"): 7.5 gives "7.50".</summary>
            public string textoDecimal(decimal valor)
            {
                return valor.ToString("0.00");
            }
            #endregion

            #region Impresion
            /// <summary>Name of the default printer.</summary>
            public string NombreImpresora()
            {
                return new PrinterSettings().PrinterName;
            }

            /// <summary>
            /// Prints on the named printer ("" = default). pTipoImpresion false draws the classic invoice items,
            /// true the electronic-invoice (SFE) items.
            /// </summary>
            public void PrintTicket(string impresora, bool pTipoImpresion)
            {
                try
                {
                    using (PrintDocument pr = new PrintDocument())
                    using (this.printFont = CreaTicket.CrearFuente(this.fontName, this.fontSize, FontStyle.Regular))
                    using (this.boldFont = CreaTicket.CrearFuente(this.fontName, this.fontSize, FontStyle.Bold))
                    using (this.pedidoFont = CreaTicket.CrearFuente(this.fontName, this.fontSizePedido, FontStyle.Bold))
                    {
                        if (!string.IsNullOrEmpty(impresora))
                            pr.PrinterSettings.PrinterName = impresora;
                        if (pTipoImpresion)
                            pr.PrintPage += new PrintPageEventHandler(this.pr_PrintPageSfe);
                        else
                            pr.PrintPage += new PrintPageEventHandler(this.pr_PrintPage);
                        pr.PrintController = new StandardPrintController();//quitar dialogo
                        pr.Print();
                    }
                }
                finally
                {
                    // The QR comes from Image.FromFile, which locks codigoqr.jpg until the image is disposed.
                    if (this.headerImage != null)
                    {
                        this.headerImage.Dispose();
                        this.headerImage = null;
                    }
                }
            }

            private void pr_PrintPage(object sender, PrintPageEventArgs e)
            {
                this.IniciarPagina(e);
                this.DrawHeader();
                this.DrawSubHeader();
                this.DrawItems();
                this.DrawTotales();
                this.DrawSumary();
                this.DrawImage();
                this.DrawFooter();
            }

            private void pr_PrintPageSfe(object sender, PrintPageEventArgs e)
            {
                this.IniciarPagina(e);
                this.DrawHeader();
                this.DrawSubHeader();
                this.DrawItemsSfe();
                this.DrawTotales();
                this.DrawSumary();
                this.DrawImage();
                this.DrawFooter();
            }

            private void IniciarPagina(PrintPageEventArgs e)
            {
                // Points: libgdiplus (Mono) places DrawString text in points whatever the PageUnit, and images in the PageUnit.
                e.Graphics.PageUnit = GraphicsUnit.Point;
                this.gfx = e.Graphics;
                this.posicionY = 0;
            }

            /// <summary>Draws the text wrapped to the width of its font, one row per line.</summary>
            private void DrawLinea(string texto, System.Drawing.Font fuente, bool centrado)
            {
                int ancho = this.maxChar * this.fontSize / (int)fuente.SizeInPoints;
                foreach (string l in CreaTicket.DividirTexto(centrado ? texto.Trim() : texto, ancho))
                {
                    this.gfx.DrawString(centrado ? CreaTicket.Centrar(l, ancho) : l, fuente, this.myBrush, 0, this.posicionY, new StringFormat());
                    this.posicionY += fuente.GetHeight(this.gfx);
                }
            }

            private void DrawHeader()
            {
                foreach (Linea l in this.headerLines)
                    this.DrawLinea(l.Texto, l.Resaltada ? this.boldFont : this.printFont, true);
            }

            private void DrawSubHeader()
            {
                foreach (string l in this.subHeaderLines)
                    this.DrawLinea(l, this.printFont, false);
            }

            private void DrawItems()
            {
                this.DrawLinea("Cant  Articulo           P.Unit  Importe", this.printFont, false);
                foreach (string l in this.items)
                    this.DrawLinea(l, this.printFont, false);
                this.DrawLinea(new string('-', this.maxChar), this.printFont, false);
            }

            private void DrawItemsSfe()
            {
                this.DrawLinea("CANT. X P.UNIT - DESC." + "ICE".PadLeft(8) + "SUBTOTAL".PadLeft(10), this.printFont, false);
                foreach (string l in this.itemsSfe)
                    this.DrawLinea(l, this.printFont, false);
                this.DrawLinea(new string('-', this.maxChar), this.printFont, false);
            }

            private void DrawTotales()
            {
                foreach (string l in this.totales)
                    this.DrawLinea(l, this.printFont, false);
            }

            private void DrawSumary()
            {
                foreach (string l in this.sumaryLines)
                    this.DrawLinea(l, this.printFont, false);
            }

            /// <summary>The QR, centred on the 40 columns at its own resolution, followed by a blank row.</summary>
            private void DrawImage()
            {
                if (this.headerImage == null)
                    return;
                // Image pixels to points, at the image's own resolution (96 dpi when it has none).
                float dpiX = this.headerImage.HorizontalResolution > 0 ? this.headerImage.HorizontalResolution : 96;
                float dpiY = this.headerImage.VerticalResolution > 0 ? this.headerImage.VerticalResolution : 96;
                float ancho = this.headerImage.Width / dpiX * 72;
                float alto = this.headerImage.Height / dpiY * 72;
                float anchoTicket = this.gfx.MeasureString(new string('0', this.maxChar), this.printFont).Width;
                this.gfx.DrawImage(this.headerImage, System.Math.Max(0, (anchoTicket - ancho) / 2), this.posicionY, ancho, alto);
                this.posicionY += alto + this.printFont.GetHeight(this.gfx);
            }

            private void DrawFooter()
            {
                foreach (Linea l in this.footerLines)
                    this.DrawLinea(l.Texto, l.Resaltada ? this.pedidoFont : this.printFont, false);
            }
            #endregion
        }
    }
}
