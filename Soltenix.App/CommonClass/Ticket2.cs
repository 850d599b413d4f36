/*
 * Builds a fixed-width text receipt and sends it to a Windows printer, and also formats helper
 * strings and writes a one-image PDF. Callers fill the header, subheader, item, total, summary and
 * footer lists through the Add methods, optionally set an image, then call PrintTicket, which
 * creates the font and prints a single page. The page handler draws the sections in a fixed order:
 * summary, then image, then footer last. All sections share gfx, printFont and the row counter
 * count, so each one starts on the row where the previous one stopped. Rows are placed in
 * millimeters, computed from count, the font height and imageHeight.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace CommonClass
{
    public class Ticket2
    {
        /// <summary>
        /// Optional image, drawn by DrawImage after the summary and before the footer rather than
        /// at the top, and disposed after the page is printed.
        /// </summary>
        System.Drawing.Image headerImage = null;
        /// <summary>
        /// Each list keeps its lines in the order they were added; the lists are only read while
        /// the page is drawn.
        /// </summary>
        ArrayList headerLines = new ArrayList();
        ArrayList subHeaderLines = new ArrayList();
        ArrayList items = new ArrayList();
        ArrayList totales = new ArrayList();
        ArrayList footerLines = new ArrayList();
        ArrayList sumaryLines = new ArrayList();
        /// <summary>
        /// Number of text rows drawn so far; it is only ever incremented, and YPosition turns it
        /// into the vertical offset of the next row.
        /// </summary>
        int count = 0;
        /// <summary>
        /// Line width in characters used for wrapping, the dashed rule and right alignment; header
        /// centering uses a fixed 40 instead.
        /// </summary>
        int maxChar = 40;
        int maxCharDescription = 17;
        /// <summary>
        /// Vertical offset in millimeters added to every row; it starts at 10 and DrawImage
        /// replaces it with the scaled image height plus 3.
        /// </summary>
        int imageHeight = 10;
        float leftMargin = 0;
        /// <summary>
        /// Left position of the image, in millimeters once the page unit is set.
        /// </summary>
        float leftMarginImage = 10;
        float topMargin = 1;
        System.Drawing.Font printFont;
        Graphics gfx;
        string line = null;
        string fontName = "Lucida Console";
        /// <summary>
        /// The default size comes from Funciones.UF.fuenteImpresion when the object is created;
        /// FontSize can change it before PrintTicket.
        /// </summary>
        int fontSize = Funciones.UF.fuenteImpresion;
        SolidBrush myBrush = new SolidBrush(Color.Black);
        public Ticket2()
        {
        }

        /// <summary>
        /// Sets and gets the Bitmap for the header of the ticket.
        /// </summary> 
        public System.Drawing.Image HeaderImage
        {
            set
            {
                if (this.headerImage != value)
                    headerImage = value;
            }
            get { return this.headerImage; }
        }

        /// <summary>
        /// Setts and gets the number of characters that can hold the ticket.
        /// </summary> 
        public int MaxChar
        {
            set
            {
                if (value != this.maxChar)
                    this.maxChar = value;
            }
            get { return this.maxChar; }
        }
        /// <summary>
        /// Setts and gets the number of characters that can hold the ticket.
        /// </summary> 
        public int MaxCharDescription
        {
            // Width of each piece an item name is cut into in DrawItems; the default 17 fills
            // columns 6 to 22, ending just before the unit price column.
            set
            {
                if (value != this.maxCharDescription)
                    this.maxCharDescription = value;
            }
            get { return this.maxCharDescription; }
        }
        /// <summary>
        /// Font name and size are read only when PrintTicket builds printFont, so set them before
        /// that call.
        /// </summary>
        public int FontSize
        {
            set
            {
                if (value != this.fontSize)
                    this.fontSize = value;
            }
            get { return this.fontSize; }
        }
        public string FontName
        {
            set
            {
                if (value != this.fontName)
                    this.fontName = value;
            }
            get { return this.fontName; }
        }
        /// <summary>
        /// Adds string and their propertys to the Header.
        /// </summary> 
        public void AddHeaderLine(string line)
        {
            // Header lines are centered at the moment they are added, against 40 columns
            // regardless of MaxChar.
            this.headerLines.Add(centrarTexto(line));
        }

        /// <summary>
        /// Subheader lines are stored as given and wrapped only when drawn.
        /// </summary>
        public void AddSubHeaderLine(string line)
        {
            this.subHeaderLines.Add(line);
        }

        /// <summary>
        /// Adds values to the Items
        /// </summary> 
        public void AddItem(string cantidad, string item, string price, string unit)
        {
            // items holds only the strings GenerateItem returns; DrawItems reads the fields back
            // through an OrderItem built with the same (char)255 argument.
            OrderItem itm = new OrderItem((char)255);
            this.items.Add(itm.GenerateItem(cantidad, item, price, unit));

        }
        /// <summary>
        /// Does the same as AddItem.
        /// </summary>
        public void AddItemvacio(string cantidad, string item, string price, string unit)
        {
            OrderItem itm = new OrderItem((char)255);
            this.items.Add(itm.GenerateItem(cantidad, item, price, unit));

        }

        /// <summary>
        /// Adds values fot total item.
        /// </summary> 
        public void AddTotal(string name, string price)
        {
            // As with items, totals are stored as the string from GenerateTotal and read back in
            // DrawTotales through an OrderTotal built with (char)255.
            OrderTotal tot = new OrderTotal((char)255);
            this.totales.Add(tot.GenerateTotal(name, price));
        }

        /// <summary>
        /// Adds string and their propertys to the Footer.
        /// </summary> 
        public void AddFooterLine(string line)
        {
            this.footerLines.Add(line);
        }
        /// <summary>
        /// Summary lines are drawn after the totals and before the image.
        /// </summary>
        public void AddSumaryLine(string line)
        {

            this.sumaryLines.Add(line);
        }

        /// <summary>
        /// Alignes to right acording to the size of the lenght.
        /// </summary> 
        private string AlignRightText(int lenght)
        {
            // Returns maxChar minus lenght spaces, so a value with this prefix ends at the last
            // column; a 5-character amount with maxChar 40 gets 35 spaces. When lenght is at least
            // maxChar, the loop does not run and the result is empty.
            string espacios = "";
            int spaceleft = this.maxChar - lenght;
            for (int i = 0; i < spaceleft; i++)
            {
                espacios += " ";
            }
            return espacios;
        }

        private string DottedLine()
        {
            // A row of maxChar dashes, drawn under the item list.
            string temp = "";
            for (int i = 0; i < this.maxChar; i++)
            {
                temp += "-";
            }
            return temp;
        }


        /// <summary>
        /// verificar si la impresora existe
        /// </summary> 
        public bool PrinterExists(string impresora)
        {
            // Exact, case-sensitive match against the names of the installed printers.
            foreach (System.String strPrinter in PrinterSettings.InstalledPrinters)
            {
                if (impresora == strPrinter)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Prints the ticket.
        /// </summary> 
        public void PrintTicket(string impresora)
        {
            PrintDocument pr = new PrintDocument();
            // The font is created here, so the Draw methods and YPosition rely on PrintTicket
            // being the entry point.
            this.printFont = new System.Drawing.Font(this.fontName, this.fontSize, System.Drawing.FontStyle.Regular);
            pr.PrinterSettings.PrinterName = impresora;
            // pr_PrintPage draws everything and never sets HasMorePages, so the job has one page.
            pr.PrintPage += new PrintPageEventHandler(this.pr_PrintPage);
            pr.PrintController = new System.Drawing.Printing.StandardPrintController();//quitar dialogo            
            pr.Print();
        }


        public string NombreImpresora()
        {
            // A new PrintDocument's settings point at the system default printer, so this returns
            // that printer's name.
            PrintDocument pr = new PrintDocument();
            string impre;
            impre = pr.PrinterSettings.PrinterName;

            pr.Dispose();

            return impre;
        }

        /// <summary>
        /// Draws the Ticket
        /// </summary> 
        private void pr_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // From here on, all positions and GetHeight results are in millimeters.
            e.Graphics.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
            this.gfx = e.Graphics;
            // Order matters: each call continues at the row count left by the previous one, and
            // DrawImage changes imageHeight before the footer is drawn.
            this.DrawHeader();
            this.DrawSubHeader();
            this.DrawItems();
            this.DrawTotales();
            this.DrawSumary();
            this.DrawImage();
            this.DrawFooter();

            // The image is released after the page has been drawn.
            if (this.headerImage != null)
            {
                this.HeaderImage.Dispose();
                this.headerImage.Dispose();
            }
        }

        private float YPosition()
        {
            // Offset of the next row is topMargin plus count rows of font height plus imageHeight;
            // with a 4 mm line height, count 5 gives 1 + 5*4 + 10 = 31 mm.
            return this.topMargin + (this.count * this.printFont.GetHeight(this.gfx) + this.imageHeight);
        }



        /// <summary>
        /// Draws the header of the ticket
        /// </summary> 
        private void DrawHeader()
        {


            // Lines longer than maxChar are cut into maxChar pieces, one per row. With maxChar 40
            // and a 95-character line, i = 95 draws characters 0 to 39 and i = 55 draws 40 to 79.
            // At i = 15 the loop ends, and the last 15 characters go on a third row. A line of
            // exactly 80 characters gives two full rows.
            foreach (string l in this.headerLines)
            {
                if (l.Length > this.maxChar)
                {
                    int cut = 0;
                    for (int i = l.Length; i > this.maxChar; i -= this.maxChar)
                    {
                        this.line = l.Substring(cut, this.maxChar);
                        this.gfx.DrawString(this.line, this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                        this.count++;
                        cut += this.maxChar;
                    }
                    this.line = l;
                    this.gfx.DrawString(this.line.Substring(cut, (this.line.Length - cut)), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }
                else
                {
                    this.line = l;
                    this.gfx.DrawString(this.line, this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }

            }

        }

        private void DrawSubHeader()
        {


            // Same wrapping as DrawHeader, applied to subheader lines.
            foreach (string l in this.subHeaderLines)
            {
                if (l.Length > this.maxChar)
                {
                    int cut = 0;
                    for (int i = l.Length; i > this.maxChar; i -= this.maxChar)
                    {
                        this.line = l;
                        this.gfx.DrawString(this.line.Substring(cut, this.maxChar), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                        this.count++;
                        cut += this.maxChar;
                    }
                    this.line = l;
                    this.gfx.DrawString(this.line.Substring(cut, (this.line.Length - cut)), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }
                else
                {
                    this.line = l;
                    this.gfx.DrawString(this.line, this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }

            }
        }

        /// <summary>
        /// Draws the item list of the ticket
        /// </summary> 
        private void DrawItems()
        {
            OrderItem itemLine = new OrderItem((char)255);

            // Column heading; every item row below is laid out on the same character grid.
            this.gfx.DrawString("Cant  Articulo           P.Unit  Importe", this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

            this.count++;

            foreach (string l in this.items)
            {
                // Quantity, unit price and amount are all drawn on the same row, because count is
                // not advanced until the name has been drawn.
                this.line = itemLine.GetItemCantidad(l);
                gfx.DrawString(line, printFont, myBrush, leftMargin, YPosition(), new StringFormat());

                this.line = itemLine.GetItemPriceUnit(l);

                // The unit price is left-padded to 8 characters and placed after 23 spaces, so a
                // short price fills columns 23 to 30.
                if (line.Length < 8)
                {
                    line = line.PadLeft(8);
                }

                gfx.DrawString("                       " + this.line, printFont, myBrush, leftMargin, YPosition(), new StringFormat());
                this.line = itemLine.GetItemPrice(l);
                // The amount is right-aligned so that it ends at column maxChar.
                this.line = this.AlignRightText(this.line.Length) + this.line;
                gfx.DrawString(this.line, printFont, myBrush, leftMargin, YPosition(), new StringFormat());

                string it = itemLine.GetItemName(l);
                leftMargin = 0;

                // The name starts at column 6 and is cut into maxCharDescription pieces. A
                // 40-character name gives rows of 17, 17 and 6 characters, and the first of them
                // shares the row with the prices.
                if (it.Length > this.maxCharDescription)
                {
                    int cut = 0;
                    for (int i = it.Length; i > this.maxCharDescription; i -= this.maxCharDescription)
                    {
                        this.line = itemLine.GetItemName(l);
                        this.gfx.DrawString("      " + this.line.Substring(cut, this.maxCharDescription), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                        this.count++;
                        cut += this.maxCharDescription;
                    }
                    this.gfx.DrawString("      " + it.Substring(cut), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }
                else
                {
                    this.gfx.DrawString("      " + itemLine.GetItemName(l), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }


            }
            leftMargin = 0;
            // A dashed rule closes the item list.
            this.line = this.DottedLine();
            this.gfx.DrawString(this.line, this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

            this.count++;
        }

        /// <summary>
        /// Draws the total list of the ticket
        /// </summary> 
        private void DrawTotales()
        {
            OrderTotal totalLine = new OrderTotal((char)255);

            foreach (string t in this.totales)
            {
                // Each total puts its right-aligned amount and its indented name on one row before
                // count advances.
                this.line = totalLine.GetTotalCantidad(t);
                this.line = this.AlignRightText(this.line.Length) + this.line;
                gfx.DrawString(this.line, this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                leftMargin = 0;
                this.line = "      " + totalLine.GetTotalName(t);

                this.gfx.DrawString(this.line, this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                this.count++;

            }
            leftMargin = 0;

        }

        /// <summary>
        /// Draws the footer of the ticket.
        /// </summary> 
        private void DrawFooter()
        {
            // Same wrapping as DrawHeader; after the footer, one blank row is added.
            foreach (string l in this.footerLines)
            {
                if (l.Length > this.maxChar)
                {
                    int cut = 0;
                    for (int i = l.Length; i > this.maxChar; i -= this.maxChar)
                    {
                        this.line = l;
                        this.gfx.DrawString(this.line.Substring(cut, this.maxChar), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                        this.count++;
                        cut += this.maxChar;
                    }
                    this.line = l;
                    this.gfx.DrawString(this.line.Substring(cut, (this.line.Length - cut)), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }
                else
                {
                    this.line = l;
                    this.gfx.DrawString(this.line, this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }

            }
            this.leftMargin = 0;

            this.DrawEspacio();
        }

        private void DrawSumary()
        {
            // Same wrapping as DrawHeader, applied to summary lines.
            foreach (string l in this.sumaryLines)
            {
                if (l.Length > this.maxChar)
                {
                    int cut = 0;
                    for (int i = l.Length; i > this.maxChar; i -= this.maxChar)
                    {
                        this.line = l;
                        this.gfx.DrawString(this.line.Substring(cut, this.maxChar), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                        this.count++;
                        cut += this.maxChar;
                    }
                    this.line = l;
                    this.gfx.DrawString(this.line.Substring(cut, (this.line.Length - cut)), this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }
                else
                {
                    this.line = l;
                    this.gfx.DrawString(this.line, this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

                    this.count++;
                }
            }
            leftMargin = 0;
        }

        private void DrawImage()
        {
            if (this.headerImage != null)
            {
                // Any failure while drawing is ignored, and imageHeight keeps its previous value.
                try
                {
                    // Drawn at the next row position, 10 mm from the left; the Point truncates
                    // both coordinates to whole millimeters.
                    this.gfx.DrawImage(this.headerImage, new Point((int)this.leftMarginImage, (int)this.YPosition()));

                    // Scales the pixel height by 15/58 and adds 3. A 116-pixel image gives 30 + 3
                    // = 33, so the next row moves 23 mm lower, because the new value replaces the
                    // earlier 10 instead of adding to it.
                    double height = this.headerImage.Height / 58.0 * 15.0;
                    this.imageHeight = (int)Math.Round(height) + 3;

                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Adds one blank row by drawing an empty string and advancing count.
        /// </summary>
        private void DrawEspacio()
        {
            this.line = "";

            this.gfx.DrawString(this.line, this.printFont, this.myBrush, this.leftMargin, this.YPosition(), new StringFormat());

            this.count++;
        }



        /// <summary>
        /// Generates a string the address of the printer.
        /// </summary> 
        public string RutaImpresora(string Ruta)
        {
            string strOut = "";
            // Walks the path one character at a time. Backslashes are doubled, letters, digits and
            // punctuation are copied, and the control characters below become their escape text,
            // so a tab becomes a backslash followed by t. Anything else, such as a space, is
            // dropped.
            for (int i = 0; i < Ruta.Trim().Length; i++)
            {
                // Backslash recived?
                if (Ruta != "" && Ruta[i] == '\\')
                    strOut = strOut + Ruta.Substring(i, 1) + "\\";  // Add an extra and turn it to plural '\' is the escape character
                else if (Ruta != "" && char.IsLetterOrDigit(Ruta[i]) || (Ruta != "" && char.IsPunctuation(Ruta[i])))
                    strOut += Ruta.Substring(i, 1);
                else
                {
                    if (Ruta[i] == 7)
                        strOut += "\\a";
                    if (Ruta[i] == 8)
                        strOut += "\\b";
                    if (Ruta[i] == 12)
                        strOut += "\\f";
                    if (Ruta[i] == '\n')
                        strOut += "\\n";
                    if (Ruta[i] == '\t')
                        strOut += "\\t";
                    if (Ruta[i] == 11)
                        strOut += "\\v";
                    if (Ruta[i] == '\r')
                        strOut += "\\r";
                }
            }
            // The whole result is lowercased.
            return strOut.ToLower();
        }


        public string textoDecimal(decimal valor)
        {
            // Formats the value to two decimals, so 3.456 gives 3.46; the decimal separator
            // follows the current culture.
            string strTotal = string.Format("{0:0.00}", (Decimal.Parse((valor).ToString(), NumberStyles.Currency)));
            return strTotal.ToString();
        }

        public string centrarTexto(string par1)
        {
            //40 caracteres en total
            string par2 = par1;
            int largo = par1.Length;
            if (largo > 40)
            { //PASA DE LOS 40
                int sobra = largo - 40;
                par1.Remove(40, sobra);//QUITA LOS CARACTERES EN EXCESO
            }
            else
            {
                par2 = par1;
            }
            // Pads on the left with half the free space of 40 columns, so a 6-character line gets
            // 17 spaces. Lines over 40 characters get no padding because largo is negative.
            largo = (40 - par2.Length) / 2;
            for (int i = 0; i < largo; i++)
            {
                par2 = " " + par2;
            }

            return par2;

        }

        public void exportarPdf(string cfecha, string autoriz, string fact)
        {

            Paragraph p = new Paragraph();
            Document document = new Document();
            // Writes autoriz_fact.PDF into a folder named after cfecha under c:\xmlpos.
            // FileMode.Create replaces an existing file, and the folder must already exist.
            PdfWriter.GetInstance(document, new FileStream(@"c:\xmlpos\\" + cfecha + "\\\\" + autoriz.Trim() + "_" + fact.Trim() + ".PDF", FileMode.Create));
            Chunk c = new Chunk();
            document.Open();
            p.Clear();
            // The PDF holds only this one image, read from a fixed path.
            iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(@"C:\xmlpos\imagen.jpg");
            document.Add(img);
            document.Close();
            document.Dispose();
            p.Clear();
        }





    }
}
