/*
 * Shows the branch's active discounts in a grid and turns the active row into the static Tipo and
 * Valor, read back from the grid cells rather than the DataTable. Tipo and Valor go back to no
 * discount in the constructor, on X and when no valid row is active, so a reader gets either the
 * chosen discount or zero. Double-clicking a row goes through Aceptar.PerformClick, so every Click
 * handler on Aceptar runs just as with the button.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Soltenix.Gestor.Managers;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Eleccion del descuento de la venta entre los activos en la sucursal
    /// (DescuentosManager.ObtenerDescuentosSucursal). Deja en Tipo si es un monto (verdadero) o un
    /// porcentaje, y en Valor el monto o porcentaje; despues Facturar atiende Aceptar, aplica el
    /// descuento y cierra esta forma. Facturar se deshabilita al abrirla; la X la cierra sin
    /// descuento y vuelve a habilitar Facturar.
    /// </summary>
    public class Descuentos : Form
    {
        #region Atributos

        /// <summary>
        /// Verdadero: Valor es un monto en bolivianos; falso: un porcentaje.
        /// </summary>
        public static bool Tipo;
        /// <summary>
        /// Text of the Valor cell with invariant formatting, e.g. 10.5; "0" means no discount.
        /// </summary>
        public static string Valor;

        private readonly DescuentosManager _DescuentosManager;
        /// <summary>
        /// Kept so Aceptar_Click can bound the active row by the number of loaded discounts.
        /// </summary>
        private DataTable _DtDescuentos;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private FlexCell.Grid grdDescuentos;
        public Button Aceptar;

        #endregion

        #region Constructor

        public Descuentos()
        {
            InitializeComponent();
            _DescuentosManager = new DescuentosManager();
            // Statics are reset on each new instance so a previous choice doesn't carry over.
            Tipo = false;
            Valor = "0";
        }

        #endregion

        #region Eventos

        private void Descuentos_Load(object sender, EventArgs e)
        {
            grdDescuentos.Cols = 5;
            grdDescuentos.Rows = 1;
            grdDescuentos.Column(0).Width = 0;
            grdDescuentos.Cell(0, 1).Text = "Código";
            grdDescuentos.Cell(0, 2).Text = "Descuento";
            grdDescuentos.Cell(0, 3).Text = "Tipo";
            grdDescuentos.Cell(0, 4).Text = "Valor";
            grdDescuentos.Column(1).Width = 60;
            grdDescuentos.Column(2).Width = 200;
            grdDescuentos.Column(3).Width = 70;
            grdDescuentos.Column(4).Width = 60;
            grdDescuentos.Locked = true;
            grdDescuentos.SelectionMode = FlexCell.SelectionModeEnum.ByRow;

            _DtDescuentos = _DescuentosManager.ObtenerDescuentosSucursal(Principal.WC_SUC);
            // With nothing to offer, Aceptar is disabled and the grid keeps only its header row.
            if (_DtDescuentos == null || _DtDescuentos.Rows.Count == 0)
            {
                Aceptar.Enabled = false;
                MessageBox.Show("La sucursal no tiene descuentos activos.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            foreach (DataRow descuento in _DtDescuentos.Rows)
            {
                grdDescuentos.Rows = grdDescuentos.Rows + 1;
                int fila = grdDescuentos.Rows - 1;
                // True is shown as MONTO and false as %; Aceptar_Click maps that text back to
                // Tipo.
                bool esMonto = Convert.ToBoolean(descuento["Tipo"]);
                grdDescuentos.Cell(fila, 1).Text = descuento["CodDescuento"].ToString().Trim();
                grdDescuentos.Cell(fila, 2).Text = descuento["Descripcion"].ToString().Trim();
                grdDescuentos.Cell(fila, 3).Text = esMonto ? "MONTO" : "%";
                // Invariant culture keeps a dot decimal separator whatever the machine's culture.
                grdDescuentos.Cell(fila, 4).Text = Convert.ToString(descuento["Porcentaje"], CultureInfo.InvariantCulture);
            }
            // Preselects the first discount so Aceptar works without clicking a row.
            grdDescuentos.Range(1, 1, 1, 4).SelectCells();
        }

        /// <summary>
        /// Corre antes que el Aceptar de Facturar: deja Tipo y Valor del descuento elegido.
        /// </summary>
        private void Aceptar_Click(object sender, EventArgs e)
        {
            // Grid row n holds table row n-1, since rows were added in table order; the header row
            // or a row past the table resets to no discount.
            int fila = grdDescuentos.ActiveCell.Row;
            if (_DtDescuentos == null || fila < 1 || fila > _DtDescuentos.Rows.Count)
            {
                Tipo = false;
                Valor = "0";
                return;
            }
            // Tipo is recovered by comparing the shown text, so this string and the one written in
            // Load must stay identical.
            Tipo = grdDescuentos.Cell(fila, 3).Text == "MONTO";
            Valor = grdDescuentos.Cell(fila, 4).Text;
        }

        private void grdDescuentos_DoubleClick(object Sender, EventArgs e)
        {
            Aceptar.PerformClick();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Tipo = false;
            Valor = "0";
            // Skips re-enabling when the calling form is already gone or disposed.
            if (Facturar.frmFacturar != null && !Facturar.frmFacturar.IsDisposed)
                Facturar.frmFacturar.Enabled = true;
            Close();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.grdDescuentos = new FlexCell.Grid();
            this.Aceptar = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(380, 30);
            this.lblTitulo.Text = "DESCUENTOS";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(380, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 2;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // grdDescuentos
            // 
            this.grdDescuentos.Location = new Point(12, 40);
            this.grdDescuentos.Name = "grdDescuentos";
            this.grdDescuentos.Size = new Size(396, 200);
            this.grdDescuentos.TabIndex = 0;
            this.grdDescuentos.DoubleClick += new FlexCell.Grid.DoubleClickEventHandler(this.grdDescuentos_DoubleClick);
            // 
            // Aceptar
            // 
            this.Aceptar.BackColor = Color.FromArgb(40, 140, 60);
            this.Aceptar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Aceptar.ForeColor = Color.White;
            this.Aceptar.Location = new Point(288, 250);
            this.Aceptar.Name = "Aceptar";
            this.Aceptar.Size = new Size(120, 38);
            this.Aceptar.TabIndex = 1;
            this.Aceptar.Text = "ACEPTAR";
            this.Aceptar.UseVisualStyleBackColor = false;
            this.Aceptar.Click += new EventHandler(this.Aceptar_Click);
            // 
            // Descuentos
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(420, 300);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.grdDescuentos);
            this.Controls.Add(this.Aceptar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Descuentos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.Descuentos_Load);
            this.ResumeLayout(false);
        }
    }
}
