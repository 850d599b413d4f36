/*
 * Lets the cashier pick the pieces, sodas and extras of one sold product within a fixed quota and
 * add a free note. On Load it reads the product's options through the managers and builds one
 * button per piece and soda, plus up to eight extra buttons. Each click merges the choice into a
 * "quantity name" list, rebuilds the underscore copy in the matching global field and lowers the
 * quota; the Limpiar buttons empty a list and restore the quota from the aux fields.
 * CodigoProducto and the quotas must be set before the form is shown, since Load and the clicks
 * read them.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Complementos de la linea elegida en la venta: presas (txt1), sodas (txt2) y extras
    /// (txtExtras), mas una nota libre (algomas). Cada boton de presa, soda o extra suma uno de ese
    /// articulo mientras quede cupo (CantidadProducto*); Limpiar devuelve el cupo completo
    /// (auxCantidadProducto*).
    /// Formatos que leen Facturacion y Facturar (FuncionClave): presas y sodas "2 PIERNA - 1 ALA"
    /// (txt1/txt2; txt1global y txt2global con "_" en lugar de los espacios de cada nombre, que
    /// ConvierteBarraBaja devuelve); extras "1 PAPAS FRITAS - 2 ENSALADA" (txtExtras;
    /// txtExtrasGlobal con "_"), cuyo nombre debe ser el Articulo del producto extra. n2 y nExtra
    /// muestran el cupo que queda de sodas y de extras. Aceptar lo atiende Facturacion.
    /// </summary>
    public class Agregados : Form
    {
        #region Atributos

        /// <summary>
        /// Matches the eight btnextras_N buttons; extras beyond this count get no button.
        /// </summary>
        private const int _MaximoBotonesExtras = 8;

        public string CodigoProducto;
        /// <summary>
        /// Remaining quota of each kind; a click is refused at zero or below. The aux fields hold
        /// the full quota that the Limpiar buttons restore.
        /// </summary>
        public int CantidadProductoPresa;
        public int CantidadProductoSoda;
        public int CantidadProductoExtra;
        public int auxCantidadProductoPresa;
        public int auxCantidadProductoSoda;
        public int auxCantidadProductoExtra;
        public string txt1global;
        public string txt2global;
        public string txtExtrasGlobal;

        private readonly PresasManager _PresasManager;
        private readonly SodasManager _SodasManager;
        private readonly ExtrasManager _ExtrasManager;
        private readonly PresasSodasDisponiblesManager _PresasSodasDisponiblesManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblPresas;
        private FlowLayoutPanel flpPresas;
        public TextBox txt1;
        private Button btnLimpiarPresas;
        private Label lblSodas;
        private FlowLayoutPanel flpSodas;
        public TextBox txt2;
        public TextBox n2;
        private Button btnLimpiarSodas;
        private Label lblExtras;
        public Button btnextras_1;
        public Button btnextras_2;
        public Button btnextras_3;
        public Button btnextras_4;
        public Button btnextras_5;
        public Button btnextras_6;
        public Button btnextras_7;
        public Button btnextras_8;
        public TextBox txtExtras;
        public TextBox nExtra;
        private Button btnLimpiarExtras;
        private Label lblAlgomas;
        public TextBox algomas;
        public Button Aceptar;

        #endregion

        #region Constructor

        public Agregados()
        {
            InitializeComponent();
            _PresasManager = new PresasManager();
            _SodasManager = new SodasManager();
            _ExtrasManager = new ExtrasManager();
            _PresasSodasDisponiblesManager = new PresasSodasDisponiblesManager();
        }

        #endregion

        #region Metodos publicos

        /// <summary>
        /// Devuelve los espacios a los nombres: "1 PECHO_ENTERO,2 ALA" da "1 PECHO ENTERO,2 ALA".
        /// </summary>
        public string ConvierteBarraBaja(string pCadena)
        {
            // A null input gives an empty string.
            return (pCadena ?? string.Empty).Replace('_', ' ');
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Arma los botones del producto: sus presas y sodas disponibles hoy y hasta ocho extras.
        /// Los botones de extras que sobran se ocultan; los que quedan conservan el Enabled que les
        /// dio Facturacion.
        /// </summary>
        private void Agregados_Load(object sender, EventArgs e)
        {
            try
            {
                // Trimmed once here; EsDelProducto compares it against trimmed row codes, so a
                // blank CodigoProducto matches rows whose codes are null or blank.
                string codigo = (CodigoProducto ?? string.Empty).Trim();

                // A null list from a manager becomes empty, so the filters below still run.
                var presasDisponibles = _PresasSodasDisponiblesManager.ObtenerPresasDsiponibles() ?? new List<Poco.Modelos.Configuracion.PresasDisponiblesDto>();
                // A piece is dropped only when an availability entry with its code is marked
                // inactive; pieces with no entry at all still get a button.
                var presas = (_PresasManager.ObtienePresasProducto(codigo) ?? new List<PresasDto>())
                    .Where(p => EsDelProducto(p.CodProducto, p.CodProducto2, codigo))
                    .Where(p => !presasDisponibles.Any(d => d.CodPresas == p.CodPresas && !d.Activo))
                    .ToList();
                foreach (var presa in presas)
                {
                    // A blank Titulo falls back to the availability name; with no match the name
                    // is null and CreaBotonOpcion gives the button empty text.
                    string nombre = !string.IsNullOrWhiteSpace(presa.Titulo)
                        ? presa.Titulo
                        : presasDisponibles.Where(d => d.CodPresas == presa.CodPresas).Select(d => d.Nombre).FirstOrDefault();
                    flpPresas.Controls.Add(CreaBotonOpcion(nombre, btnPresa_Click));
                }

                var sodasDisponibles = _PresasSodasDisponiblesManager.ObtenerSodasDsiponibles() ?? new List<Poco.Modelos.Configuracion.SodasDisponiblesDto>();
                // Filtered the same way as the pieces, matching soda availability by Codigo
                // against CodSodas.
                var sodas = (_SodasManager.ObtieneListaSodasProducto(codigo) ?? new List<SodasDto>())
                    .Where(s => EsDelProducto(s.CodProducto, s.CodProducto2, codigo))
                    .Where(s => !sodasDisponibles.Any(d => d.Codigo == s.CodSodas && !d.Activo))
                    .ToList();
                foreach (var soda in sodas)
                {
                    string nombre = !string.IsNullOrWhiteSpace(soda.Titulo)
                        ? soda.Titulo
                        : sodasDisponibles.Where(d => d.Codigo == soda.CodSodas).Select(d => d.Nombre).FirstOrDefault();
                    flpSodas.Controls.Add(CreaBotonOpcion(nombre, btnSoda_Click));
                }

                // Extras are not checked against availability; only the first eight matching rows
                // are kept, in the order the manager returns them.
                var extras = (_ExtrasManager.ObtieneExtraProducto(codigo) ?? new List<ExtrasDto>())
                    .Where(x => EsDelProducto(x.CodProducto, x.CodProducto2, codigo))
                    .Take(_MaximoBotonesExtras)
                    .ToList();
                Button[] botonesExtras = BotonesExtras();
                for (int i = 0; i < botonesExtras.Length; i++)
                {
                    if (i < extras.Count)
                    {
                        // This text is the name that SumaArticulo records when the button is
                        // clicked.
                        botonesExtras[i].Text = (extras[i].Titulo ?? string.Empty).Trim();
                        botonesExtras[i].Visible = true;
                    }
                    else
                    {
                        botonesExtras[i].Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading is shown in a box; buttons added before it stay on the
                // form.
                MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnPresa_Click(object sender, EventArgs e)
        {
            // The quota check comes before any change, so at zero the list, its global copy and
            // the count all stay as they are.
            if (CantidadProductoPresa <= 0)
            {
                MessageBox.Show("Ya eligió todas las presas del producto.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The button text is the name recorded: with "1 ALA" in the box, another ALA click
            // gives "2 ALA", and the global copy is rebuilt from the whole new list.
            txt1.Text = SumaArticulo(txt1.Text, ((Button)sender).Text, " - ");
            txt1global = AGlobal(txt1.Text, " - ");
            // Pieces have no counter box, so only the field drops.
            CantidadProductoPresa--;
        }

        private void btnSoda_Click(object sender, EventArgs e)
        {
            if (CantidadProductoSoda <= 0)
            {
                MessageBox.Show("Ya eligió todas las sodas del producto.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            txt2.Text = SumaArticulo(txt2.Text, ((Button)sender).Text, " - ");
            txt2global = AGlobal(txt2.Text, " - ");
            CantidadProductoSoda--;
            // n2 is refreshed after each soda so it shows the quota left.
            n2.Text = CantidadProductoSoda.ToString();
        }

        /// <summary>
        /// Same steps as the soda click, checked against the extras quota and shown in nExtra.
        /// </summary>
        private void btnextras_Click(object sender, EventArgs e)
        {
            if (CantidadProductoExtra <= 0)
            {
                MessageBox.Show("Ya eligió todos los extras del producto.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            txtExtras.Text = SumaArticulo(txtExtras.Text, ((Button)sender).Text, " - ");
            txtExtrasGlobal = AGlobal(txtExtras.Text, " - ");
            CantidadProductoExtra--;
            nExtra.Text = CantidadProductoExtra.ToString();
        }

        private void btnLimpiarPresas_Click(object sender, EventArgs e)
        {
            txt1.Text = string.Empty;
            txt1global = string.Empty;
            // Restores the full quota from the aux field; if that field was never set it is 0, and
            // every later click is refused.
            CantidadProductoPresa = auxCantidadProductoPresa;
        }

        private void btnLimpiarSodas_Click(object sender, EventArgs e)
        {
            txt2.Text = string.Empty;
            txt2global = string.Empty;
            CantidadProductoSoda = auxCantidadProductoSoda;
            n2.Text = CantidadProductoSoda.ToString();
        }

        private void btnLimpiarExtras_Click(object sender, EventArgs e)
        {
            txtExtras.Text = string.Empty;
            txtExtrasGlobal = string.Empty;
            CantidadProductoExtra = auxCantidadProductoExtra;
            nExtra.Text = CantidadProductoExtra.ToString();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// True when either product code of the row, trimmed, equals the given code; null codes
        /// count as empty.
        /// </summary>
        private static bool EsDelProducto(string pCodProducto, string pCodProducto2, string pCodigo)
        {
            return (pCodProducto ?? string.Empty).Trim() == pCodigo || (pCodProducto2 ?? string.Empty).Trim() == pCodigo;
        }

        private Button[] BotonesExtras()
        {
            // Fixed order, so extra row i goes to btnextras_(i+1).
            return new[] { btnextras_1, btnextras_2, btnextras_3, btnextras_4, btnextras_5, btnextras_6, btnextras_7, btnextras_8 };
        }

        /// <summary>
        /// Null text becomes empty; every piece and soda button shares the size, colour and font
        /// set here.
        /// </summary>
        private Button CreaBotonOpcion(string pTexto, EventHandler pClick)
        {
            var boton = new Button
            {
                Text = (pTexto ?? string.Empty).Trim(),
                Size = new Size(110, 40),
                BackColor = Color.Gainsboro,
                Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))),
                UseVisualStyleBackColor = false
            };
            boton.Click += pClick;
            return boton;
        }

        /// <summary>
        /// Suma uno al articulo en la lista "cantidad nombre" separada por pSeparador, o lo agrega
        /// al final con cantidad 1: ("2 ALA,1 PIERNA", "ALA") da "3 ALA,1 PIERNA".
        /// </summary>
        private static string SumaArticulo(string pLista, string pNombre, string pSeparador)
        {
            var items = new List<KeyValuePair<string, int>>();
            // Splits on the separator without its spaces, "-" for " - ", then trims each part, so
            // the spacing around the separator does not matter.
            foreach (string parte in (pLista ?? string.Empty).Split(new[] { pSeparador.Trim() }, StringSplitOptions.RemoveEmptyEntries))
            {
                string texto = parte.Trim();
                if (texto.Length == 0)
                    continue;
                int espacio = texto.IndexOf(' ');
                int cantidad;
                // A leading whole number followed by a space is the count; any other part counts
                // as 1, with its whole text as the name.
                if (espacio > 0 && int.TryParse(texto.Substring(0, espacio), out cantidad))
                    items.Add(new KeyValuePair<string, int>(texto.Substring(espacio + 1).Trim(), cantidad));
                else
                    items.Add(new KeyValuePair<string, int>(texto, 1));
            }

            // Names are compared exactly, case included, so "Ala" and "ALA" stay as separate
            // entries.
            int posicion = items.FindIndex(i => i.Key == pNombre);
            if (posicion >= 0)
                items[posicion] = new KeyValuePair<string, int>(pNombre, items[posicion].Value + 1);
            else
                items.Add(new KeyValuePair<string, int>(pNombre, 1));

            // Rebuilt with the full separator, keeping first-seen order: "2 PIERNA - 1 ALA" plus
            // PIERNA gives "3 PIERNA - 1 ALA".
            return string.Join(pSeparador, items.Select(i => i.Value + " " + i.Key));
        }

        /// <summary>
        /// La forma "global" de una lista: el espacio entre cantidad y nombre queda y los espacios
        /// de cada nombre pasan a "_".
        /// </summary>
        private static string AGlobal(string pLista, string pSeparador)
        {
            // Split on the full separator; each part keeps its first space and turns the later
            // ones into "_", so "1 PAPAS FRITAS" gives "1 PAPAS_FRITAS". A part with no space, or
            // one that starts with a space, is kept as it is.
            var partes = (pLista ?? string.Empty).Split(new[] { pSeparador }, StringSplitOptions.None)
                .Select(p =>
                {
                    int espacio = p.IndexOf(' ');
                    return espacio > 0 ? p.Substring(0, espacio + 1) + p.Substring(espacio + 1).Replace(' ', '_') : p;
                });
            return string.Join(pSeparador, partes);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, if there is one, before the base form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the eight extra buttons in two rows of four, 144 px apart, at y 272 and 318:
        /// index 5 lands at (156, 318). All of them share btnextras_Click; Aceptar gets no click
        /// handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblPresas = new Label();
            this.flpPresas = new FlowLayoutPanel();
            this.txt1 = new TextBox();
            this.btnLimpiarPresas = new Button();
            this.lblSodas = new Label();
            this.flpSodas = new FlowLayoutPanel();
            this.txt2 = new TextBox();
            this.n2 = new TextBox();
            this.btnLimpiarSodas = new Button();
            this.lblExtras = new Label();
            this.btnextras_1 = new Button();
            this.btnextras_2 = new Button();
            this.btnextras_3 = new Button();
            this.btnextras_4 = new Button();
            this.btnextras_5 = new Button();
            this.btnextras_6 = new Button();
            this.btnextras_7 = new Button();
            this.btnextras_8 = new Button();
            this.txtExtras = new TextBox();
            this.nExtra = new TextBox();
            this.btnLimpiarExtras = new Button();
            this.lblAlgomas = new Label();
            this.algomas = new TextBox();
            this.Aceptar = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteBoton = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(560, 30);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "PRESAS, SABORES Y EXTRAS";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(560, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 1;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // lblPresas
            // 
            this.lblPresas.BackColor = Color.Transparent;
            this.lblPresas.Font = fuenteEtiqueta;
            this.lblPresas.Location = new Point(12, 38);
            this.lblPresas.Name = "lblPresas";
            this.lblPresas.Size = new Size(120, 20);
            this.lblPresas.Text = "PRESAS";
            // 
            // flpPresas
            // 
            this.flpPresas.AutoScroll = true;
            this.flpPresas.BackColor = Color.Transparent;
            this.flpPresas.Location = new Point(12, 60);
            this.flpPresas.Name = "flpPresas";
            this.flpPresas.Size = new Size(576, 50);
            this.flpPresas.TabIndex = 2;
            // 
            // txt1
            // 
            this.txt1.Location = new Point(12, 114);
            this.txt1.Name = "txt1";
            this.txt1.ReadOnly = true;
            this.txt1.Size = new Size(470, 20);
            this.txt1.TabIndex = 3;
            // 
            // btnLimpiarPresas
            // 
            this.btnLimpiarPresas.Font = fuenteBoton;
            this.btnLimpiarPresas.Location = new Point(488, 112);
            this.btnLimpiarPresas.Name = "btnLimpiarPresas";
            this.btnLimpiarPresas.Size = new Size(100, 24);
            this.btnLimpiarPresas.TabIndex = 4;
            this.btnLimpiarPresas.Text = "LIMPIAR";
            this.btnLimpiarPresas.Click += new EventHandler(this.btnLimpiarPresas_Click);
            // 
            // lblSodas
            // 
            this.lblSodas.BackColor = Color.Transparent;
            this.lblSodas.Font = fuenteEtiqueta;
            this.lblSodas.Location = new Point(12, 144);
            this.lblSodas.Name = "lblSodas";
            this.lblSodas.Size = new Size(120, 20);
            this.lblSodas.Text = "SODAS";
            // 
            // flpSodas
            // 
            this.flpSodas.AutoScroll = true;
            this.flpSodas.BackColor = Color.Transparent;
            this.flpSodas.Location = new Point(12, 166);
            this.flpSodas.Name = "flpSodas";
            this.flpSodas.Size = new Size(576, 50);
            this.flpSodas.TabIndex = 5;
            // 
            // txt2
            // 
            this.txt2.Location = new Point(12, 220);
            this.txt2.Name = "txt2";
            this.txt2.ReadOnly = true;
            this.txt2.Size = new Size(420, 20);
            this.txt2.TabIndex = 6;
            // 
            // n2
            // 
            this.n2.Location = new Point(438, 220);
            this.n2.Name = "n2";
            this.n2.ReadOnly = true;
            this.n2.Size = new Size(44, 20);
            this.n2.TabIndex = 7;
            this.n2.TextAlign = HorizontalAlignment.Center;
            // 
            // btnLimpiarSodas
            // 
            this.btnLimpiarSodas.Font = fuenteBoton;
            this.btnLimpiarSodas.Location = new Point(488, 218);
            this.btnLimpiarSodas.Name = "btnLimpiarSodas";
            this.btnLimpiarSodas.Size = new Size(100, 24);
            this.btnLimpiarSodas.TabIndex = 8;
            this.btnLimpiarSodas.Text = "LIMPIAR";
            this.btnLimpiarSodas.Click += new EventHandler(this.btnLimpiarSodas_Click);
            // 
            // lblExtras
            // 
            this.lblExtras.BackColor = Color.Transparent;
            this.lblExtras.Font = fuenteEtiqueta;
            this.lblExtras.Location = new Point(12, 250);
            this.lblExtras.Name = "lblExtras";
            this.lblExtras.Size = new Size(120, 20);
            this.lblExtras.Text = "EXTRAS";
            // 
            // btnextras_1 .. btnextras_8 (dos filas de cuatro)
            // 
            Button[] extras = { this.btnextras_1, this.btnextras_2, this.btnextras_3, this.btnextras_4,
                                this.btnextras_5, this.btnextras_6, this.btnextras_7, this.btnextras_8 };
            for (int i = 0; i < extras.Length; i++)
            {
                extras[i].BackColor = Color.Gainsboro;
                extras[i].Font = fuenteBoton;
                extras[i].Location = new Point(12 + (i % 4) * 144, 272 + (i / 4) * 46);
                extras[i].Name = "btnextras_" + (i + 1);
                extras[i].Size = new Size(138, 40);
                extras[i].TabIndex = 9 + i;
                extras[i].UseVisualStyleBackColor = false;
                extras[i].Click += new EventHandler(this.btnextras_Click);
            }
            // 
            // txtExtras
            // 
            this.txtExtras.Location = new Point(12, 366);
            this.txtExtras.Name = "txtExtras";
            this.txtExtras.ReadOnly = true;
            this.txtExtras.Size = new Size(420, 20);
            this.txtExtras.TabIndex = 17;
            // 
            // nExtra
            // 
            this.nExtra.Location = new Point(438, 366);
            this.nExtra.Name = "nExtra";
            this.nExtra.ReadOnly = true;
            this.nExtra.Size = new Size(44, 20);
            this.nExtra.TabIndex = 18;
            this.nExtra.Text = "0";
            this.nExtra.TextAlign = HorizontalAlignment.Center;
            // 
            // btnLimpiarExtras
            // 
            this.btnLimpiarExtras.Font = fuenteBoton;
            this.btnLimpiarExtras.Location = new Point(488, 364);
            this.btnLimpiarExtras.Name = "btnLimpiarExtras";
            this.btnLimpiarExtras.Size = new Size(100, 24);
            this.btnLimpiarExtras.TabIndex = 19;
            this.btnLimpiarExtras.Text = "LIMPIAR";
            this.btnLimpiarExtras.Click += new EventHandler(this.btnLimpiarExtras_Click);
            // 
            // lblAlgomas
            // 
            this.lblAlgomas.BackColor = Color.Transparent;
            this.lblAlgomas.Font = fuenteEtiqueta;
            this.lblAlgomas.Location = new Point(12, 398);
            this.lblAlgomas.Name = "lblAlgomas";
            this.lblAlgomas.Size = new Size(200, 20);
            this.lblAlgomas.Text = "ALGO MAS";
            // 
            // algomas
            // 
            this.algomas.Location = new Point(12, 420);
            this.algomas.MaxLength = 100;
            this.algomas.Name = "algomas";
            this.algomas.Size = new Size(470, 20);
            this.algomas.TabIndex = 20;
            // 
            // Aceptar
            // 
            this.Aceptar.BackColor = Color.FromArgb(40, 140, 60);
            this.Aceptar.Font = fuenteEtiqueta;
            this.Aceptar.ForeColor = Color.White;
            this.Aceptar.Location = new Point(488, 410);
            this.Aceptar.Name = "Aceptar";
            this.Aceptar.Size = new Size(100, 40);
            this.Aceptar.TabIndex = 21;
            this.Aceptar.Text = "ACEPTAR";
            this.Aceptar.UseVisualStyleBackColor = false;
            // 
            // Agregados
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(600, 462);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblPresas);
            this.Controls.Add(this.flpPresas);
            this.Controls.Add(this.txt1);
            this.Controls.Add(this.btnLimpiarPresas);
            this.Controls.Add(this.lblSodas);
            this.Controls.Add(this.flpSodas);
            this.Controls.Add(this.txt2);
            this.Controls.Add(this.n2);
            this.Controls.Add(this.btnLimpiarSodas);
            this.Controls.Add(this.lblExtras);
            this.Controls.AddRange(extras);
            this.Controls.Add(this.txtExtras);
            this.Controls.Add(this.nExtra);
            this.Controls.Add(this.btnLimpiarExtras);
            this.Controls.Add(this.lblAlgomas);
            this.Controls.Add(this.algomas);
            this.Controls.Add(this.Aceptar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Agregados";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.Agregados_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
