/*
 * Loads the active accounts of one kind, filters and sorts them in memory for the grid, and on
 * acceptance copies the chosen account into public and static fields. CargaCuentas fills _Cuentas,
 * MuestraCuentas builds _Visibles from it and redraws the grid, and CuentaElegida maps the grid's
 * active row back to _Visibles, so grid row n always matches _Visibles[n-1]. PrecioProductos
 * should be set before Load, because the first saldo colouring already compares against it.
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
    /// Cargo de la venta a una cuenta por cobrar (credito) de un cliente o de un funcionario,
    /// leidas del servidor central (ClientesCuentasPorCobrarManager, PersonalManager): se busca la
    /// cuenta, se ve su saldo y se elige el documento (NIT o CI) de la factura. Su propio Aceptar
    /// valida que el saldo cubra PrecioProductos y deja pasa y los datos de la cuenta (y
    /// ClienteoPersonal y Cod_Usuario_Venta, que Facturar usa para bajar el saldo al grabar);
    /// despues Facturar atiende btnAceptarCxC y esta forma se cierra. Facturar se deshabilita al
    /// abrirla y se vuelve a habilitar al cerrarse esta forma.
    /// </summary>
    public class CuentasporCobrar : Form
    {
        #region Atributos

        /// <summary>
        /// Verdadero: cuenta de un cliente (ClientesCuentasPorCobrar); falso: de un funcionario.
        /// </summary>
        public static bool ClienteoPersonal;
        /// <summary>
        /// Codigo del cliente o del funcionario al que se carga la venta.
        /// </summary>
        public static string Cod_Usuario_Venta;

        /// <summary>
        /// Set true only at the end of a successful btnAceptarCxC_Click and reset at the start of
        /// each attempt, so any failed check leaves it false.
        /// </summary>
        public bool pasa;
        public string NIT;
        public string CI;
        public string Complemento;
        public string Email;
        public string RazonSocial;
        /// <summary>
        /// Saldo formatted with group separators and two decimals in the current culture, e.g.
        /// 1234.5 shows as 1,234.50 where comma groups and dot decimals apply.
        /// </summary>
        public string SaldoActual;
        /// <summary>
        /// Sale total set by the caller; cast to decimal and compared with each account's Saldo,
        /// both for the label colour and for acceptance.
        /// </summary>
        public double PrecioProductos;

        private readonly ClientesCuentasPorCobrarManager _ClientesCuentasPorCobrarManager;
        private readonly PersonalManager _PersonalManager;
        /// <summary>
        /// _Cuentas holds every account loaded for the current kind; _Visibles is the filtered,
        /// name-sorted subset, in the same order as the grid's data rows.
        /// </summary>
        private List<Cuenta> _Cuentas = new List<Cuenta>();
        private List<Cuenta> _Visibles = new List<Cuenta>();

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private RadioButton rbtClientes;
        private RadioButton rbtPersonal;
        private TextBox txtBuscar;
        private Button btnBuscar;
        private FlexCell.Grid grdCuentas;
        private Label lblMonto;
        public TextBox Monto;
        private Label lblSaldo;
        private GroupBox gbxDocumento;
        public RadioButton rbtNit;
        public RadioButton rbtCi;
        public Button btnAceptarCxC;

        #endregion

        #region Constructor

        public CuentasporCobrar()
        {
            InitializeComponent();
            _ClientesCuentasPorCobrarManager = new ClientesCuentasPorCobrarManager();
            _PersonalManager = new PersonalManager();
            pasa = false;
        }

        #endregion

        #region Eventos

        private void CuentasporCobrar_Load(object sender, EventArgs e)
        {
            // Column 0 gets zero width so only columns 1 to 5 show; row 0 holds the headers, so
            // data rows start at 1.
            grdCuentas.Cols = 6;
            grdCuentas.Rows = 1;
            grdCuentas.Column(0).Width = 0;
            grdCuentas.Cell(0, 1).Text = "Código";
            grdCuentas.Cell(0, 2).Text = "Nombre";
            grdCuentas.Cell(0, 3).Text = "NIT";
            grdCuentas.Cell(0, 4).Text = "CI";
            grdCuentas.Cell(0, 5).Text = "Saldo";
            grdCuentas.Column(1).Width = 60;
            grdCuentas.Column(2).Width = 200;
            grdCuentas.Column(3).Width = 90;
            grdCuentas.Column(4).Width = 90;
            grdCuentas.Column(5).Width = 80;
            // Locked keeps cells from being edited, and ByRow selects whole rows, so the active
            // row stands for one account.
            grdCuentas.Locked = true;
            grdCuentas.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
            // rbtClientes starts checked in InitializeComponent, so clients are loaded first.
            CargaCuentas();
        }

        /// <summary>
        /// Both kind radios share this handler; CheckedChanged also fires on the radio being
        /// unchecked, so the Checked test reloads only once per switch.
        /// </summary>
        private void rbtClientes_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
                CargaCuentas();
        }

        /// <summary>
        /// Filters the list already in memory without querying the server again.
        /// </summary>
        private void btnBuscar_Click(object sender, EventArgs e)
        {
            MuestraCuentas();
        }

        /// <summary>
        /// Row entry and click both refresh the saldo label and document choice, so keyboard and
        /// mouse moves stay in step.
        /// </summary>
        private void grdCuentas_EnterRow(object Sender, FlexCell.Grid.EnterRowEventArgs e)
        {
            MuestraCuentaElegida();
        }

        private void grdCuentas_Click(object Sender, EventArgs e)
        {
            MuestraCuentaElegida();
        }

        /// <summary>
        /// Corre antes que el Aceptar de Facturar: con una cuenta elegida y saldo suficiente deja
        /// pasa y los datos; la forma se cierra despues de que Facturar termine.
        /// </summary>
        private void btnAceptarCxC_Click(object sender, EventArgs e)
        {
            // Reset first so every early return leaves pasa false.
            pasa = false;
            Cuenta cuenta = CuentaElegida();
            if (cuenta == null)
            {
                MessageBox.Show("Elija la cuenta a la que se carga la venta.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Example: Saldo 100.00 against PrecioProductos 120.50 is rejected; an equal amount
            // passes.
            if (cuenta.Saldo < (decimal)PrecioProductos)
            {
                MessageBox.Show("El saldo de la cuenta (Bs " + cuenta.Saldo.ToString("##,##0.00") + ") no cubre la venta (Bs "
                                + PrecioProductos.ToString("##,##0.00") + ").", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Staff accounts always carry an empty Nit, so for them only C.I. passes this check.
            if (rbtNit.Checked && string.IsNullOrWhiteSpace(cuenta.Nit))
            {
                MessageBox.Show("La cuenta no tiene NIT; elija C.I.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Static, so these stay readable after this instance is closed and disposed.
            ClienteoPersonal = cuenta.EsCliente;
            Cod_Usuario_Venta = cuenta.Codigo;
            NIT = cuenta.Nit;
            CI = cuenta.Ci;
            // Always cleared, since Cuenta has no complement field.
            Complemento = string.Empty;
            Email = cuenta.Email;
            RazonSocial = cuenta.RazonSocial;
            SaldoActual = cuenta.Saldo.ToString("##,##0.00");
            Facturacion.NombreClienteCxC = cuenta.Nombre;
            pasa = true;
            // BeginInvoke posts Close to the message queue, so the form closes only after every
            // Click handler of this button has returned and read these fields.
            BeginInvoke((Action)Close);
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CuentasporCobrar_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Skips re-enabling when the calling form is already gone or disposed.
            if (Facturar.frmFacturar != null && !Facturar.frmFacturar.IsDisposed)
                Facturar.frmFacturar.Enabled = true;
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Las cuentas activas del tipo elegido, del servidor central.
        /// </summary>
        private void CargaCuentas()
        {
            // Cleared first so a failed load shows an empty grid rather than the other kind's
            // accounts.
            _Cuentas = new List<Cuenta>();
            try
            {
                if (rbtClientes.Checked)
                {
                    // A null result is treated as no accounts.
                    var clientes = _ClientesCuentasPorCobrarManager.ObtieneDatodClienteCxCPorCodigo(string.Empty, 0) ?? new List<ClienteCxCDatosPorCodigoDto>();
                    // Every text is trimmed and null becomes empty, which MuestraCuentas relies on
                    // for Contains and ToUpperInvariant; a blank RazonSocial falls back to the
                    // full name and a null Saldo counts as 0.
                    _Cuentas = clientes.Select(c => new Cuenta
                    {
                        EsCliente = true,
                        Codigo = (c.CodCliente ?? string.Empty).Trim(),
                        Nombre = (c.NombreCompleto ?? string.Empty).Trim(),
                        Nit = (c.Nit ?? string.Empty).Trim(),
                        Ci = (c.Ci ?? string.Empty).Trim(),
                        Email = (c.Email ?? string.Empty).Trim(),
                        RazonSocial = string.IsNullOrWhiteSpace(c.RazonSocial) ? (c.NombreCompleto ?? string.Empty).Trim() : c.RazonSocial.Trim(),
                        Saldo = c.Saldo ?? 0
                    }).ToList();
                }
                else
                {
                    var personal = _PersonalManager.obtieneListadoPersonalActivoCxC() ?? new List<PersonalDto>();
                    // Name joins Nombre, Paterno and Materno with spaces and trims the ends, e.g.
                    // ANA, PEREZ, ROJAS gives ANA PEREZ ROJAS; staff get no NIT or Email.
                    _Cuentas = personal.Select(p => new Cuenta
                    {
                        EsCliente = false,
                        Codigo = (p.CodUsuario ?? string.Empty).Trim(),
                        Nombre = ((p.Nombre ?? string.Empty).Trim() + " " + (p.Paterno ?? string.Empty).Trim() + " " + (p.Materno ?? string.Empty).Trim()).Trim(),
                        Nit = string.Empty,
                        Ci = (p.Ci ?? string.Empty).Trim(),
                        Email = string.Empty,
                        Saldo = p.Saldo
                    }).ToList();
                    // Set after the list is built, from the assembled name.
                    _Cuentas.ForEach(c => c.RazonSocial = c.Nombre);
                }
            }
            catch (Exception ex)
            {
                // Shows the error and carries on, so the grid is still redrawn from whatever
                // _Cuentas holds.
                MessageBox.Show(ex.Message, "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            MuestraCuentas();
        }

        private void MuestraCuentas()
        {
            // Only the name match uses upper-casing; code, NIT and CI are matched with ordinal,
            // case-sensitive Contains on the text as typed, which txtBuscar already upper-cases.
            string texto = txtBuscar.Text.Trim().ToUpperInvariant();
            // An empty search keeps all accounts; e.g. ROJ matches the name ANA ROJAS and any
            // code, NIT or CI containing ROJ.
            _Visibles = _Cuentas.Where(c => texto.Length == 0
                                            || c.Nombre.ToUpperInvariant().Contains(texto)
                                            || c.Codigo.Contains(texto) || c.Nit.Contains(texto) || c.Ci.Contains(texto))
                                .OrderBy(c => c.Nombre).ToList();
            // Setting Rows to 1 drops every data row and keeps only the header.
            grdCuentas.Rows = 1;
            foreach (Cuenta cuenta in _Visibles)
            {
                grdCuentas.Rows = grdCuentas.Rows + 1;
                // The new row's index is its position in _Visibles plus one.
                int fila = grdCuentas.Rows - 1;
                grdCuentas.Cell(fila, 1).Text = cuenta.Codigo;
                grdCuentas.Cell(fila, 2).Text = cuenta.Nombre;
                grdCuentas.Cell(fila, 3).Text = cuenta.Nit;
                grdCuentas.Cell(fila, 4).Text = cuenta.Ci;
                grdCuentas.Cell(fila, 5).Text = cuenta.Saldo.ToString("##,##0.00");
            }
            // Makes row 1 active so the first visible account is chosen; with no matches _Visibles
            // is empty and CuentaElegida finds nothing in range.
            if (_Visibles.Count > 0)
                grdCuentas.Range(1, 1, 1, 5).SelectCells();
            MuestraCuentaElegida();
        }

        private Cuenta CuentaElegida()
        {
            // Row 1 maps to index 0; the header row or any row beyond the list gives null.
            int fila = grdCuentas.ActiveCell.Row;
            return fila >= 1 && fila <= _Visibles.Count ? _Visibles[fila - 1] : null;
        }

        private void MuestraCuentaElegida()
        {
            Cuenta cuenta = CuentaElegida();
            if (cuenta == null)
            {
                // Only the label is cleared; the NIT/C.I. choice keeps its last state.
                lblSaldo.Text = string.Empty;
                return;
            }
            lblSaldo.Text = cuenta.Nombre + " - Saldo: Bs " + cuenta.Saldo.ToString("##,##0.00");
            // Dark red when the saldo can't cover the sale, the same test that btnAceptarCxC_Click
            // rejects on.
            lblSaldo.ForeColor = cuenta.Saldo < (decimal)PrecioProductos ? Color.FromArgb(180, 5, 5) : Color.Black;
            // With a NIT, NIT is preselected; without one NIT is disabled and C.I. forced, so
            // staff accounts always bill by C.I.
            rbtNit.Enabled = cuenta.Nit.Length > 0;
            if (cuenta.Nit.Length > 0)
                rbtNit.Checked = true;
            else
                rbtCi.Checked = true;
        }

        /// <summary>
        /// Una cuenta por cobrar, de cliente o de funcionario, como la muestra la grilla.
        /// </summary>
        private class Cuenta
        {
            public bool EsCliente;
            public string Codigo;
            public string Nombre;
            public string Nit;
            public string Ci;
            public string Email;
            public string RazonSocial;
            public decimal Saldo;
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

        /// <summary>
        /// Builds the controls in code; rbtClientes and rbtNit start checked, and both kind radios
        /// are wired to one CheckedChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.rbtClientes = new RadioButton();
            this.rbtPersonal = new RadioButton();
            this.txtBuscar = new TextBox();
            this.btnBuscar = new Button();
            this.grdCuentas = new FlexCell.Grid();
            this.lblMonto = new Label();
            this.Monto = new TextBox();
            this.lblSaldo = new Label();
            this.gbxDocumento = new GroupBox();
            this.rbtNit = new RadioButton();
            this.rbtCi = new RadioButton();
            this.btnAceptarCxC = new Button();
            this.gbxDocumento.SuspendLayout();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(520, 30);
            this.lblTitulo.Text = "CUENTAS POR COBRAR";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(520, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 9;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // rbtClientes / rbtPersonal
            // 
            this.rbtClientes.BackColor = Color.Transparent;
            this.rbtClientes.Checked = true;
            this.rbtClientes.Font = fuenteEtiqueta;
            this.rbtClientes.Location = new Point(12, 40);
            this.rbtClientes.Name = "rbtClientes";
            this.rbtClientes.Size = new Size(90, 22);
            this.rbtClientes.TabIndex = 1;
            this.rbtClientes.TabStop = true;
            this.rbtClientes.Text = "Clientes";
            this.rbtClientes.UseVisualStyleBackColor = false;
            this.rbtClientes.CheckedChanged += new EventHandler(this.rbtClientes_CheckedChanged);
            this.rbtPersonal.BackColor = Color.Transparent;
            this.rbtPersonal.Font = fuenteEtiqueta;
            this.rbtPersonal.Location = new Point(106, 40);
            this.rbtPersonal.Name = "rbtPersonal";
            this.rbtPersonal.Size = new Size(90, 22);
            this.rbtPersonal.TabIndex = 2;
            this.rbtPersonal.Text = "Personal";
            this.rbtPersonal.UseVisualStyleBackColor = false;
            this.rbtPersonal.CheckedChanged += new EventHandler(this.rbtClientes_CheckedChanged);
            // 
            // txtBuscar / btnBuscar
            // 
            this.txtBuscar.CharacterCasing = CharacterCasing.Upper;
            this.txtBuscar.Location = new Point(206, 40);
            this.txtBuscar.Name = "txtBuscar";
            this.txtBuscar.Size = new Size(250, 20);
            this.txtBuscar.TabIndex = 3;
            this.btnBuscar.Font = fuenteEtiqueta;
            this.btnBuscar.Location = new Point(462, 36);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new Size(86, 28);
            this.btnBuscar.TabIndex = 4;
            this.btnBuscar.Text = "BUSCAR";
            this.btnBuscar.Click += new EventHandler(this.btnBuscar_Click);
            // 
            // grdCuentas
            // 
            this.grdCuentas.Location = new Point(12, 72);
            this.grdCuentas.Name = "grdCuentas";
            this.grdCuentas.Size = new Size(536, 200);
            this.grdCuentas.TabIndex = 5;
            this.grdCuentas.Click += new FlexCell.Grid.ClickEventHandler(this.grdCuentas_Click);
            this.grdCuentas.EnterRow += new FlexCell.Grid.EnterRowEventHandler(this.grdCuentas_EnterRow);
            // 
            // lblSaldo
            // 
            this.lblSaldo.BackColor = Color.Transparent;
            this.lblSaldo.Font = fuenteEtiqueta;
            this.lblSaldo.Location = new Point(12, 278);
            this.lblSaldo.Name = "lblSaldo";
            this.lblSaldo.Size = new Size(536, 20);
            // 
            // lblMonto / Monto
            // 
            this.lblMonto.BackColor = Color.Transparent;
            this.lblMonto.Font = fuenteEtiqueta;
            this.lblMonto.Location = new Point(12, 310);
            this.lblMonto.Name = "lblMonto";
            this.lblMonto.Size = new Size(90, 20);
            this.lblMonto.Text = "Monto Bs:";
            this.Monto.Font = fuenteTitulo;
            this.Monto.Location = new Point(102, 306);
            this.Monto.Name = "Monto";
            this.Monto.ReadOnly = true;
            this.Monto.Size = new Size(110, 26);
            this.Monto.TabStop = false;
            this.Monto.TextAlign = HorizontalAlignment.Right;
            // 
            // gbxDocumento
            // 
            this.gbxDocumento.BackColor = Color.Transparent;
            this.gbxDocumento.Controls.Add(this.rbtNit);
            this.gbxDocumento.Controls.Add(this.rbtCi);
            this.gbxDocumento.Font = fuenteEtiqueta;
            this.gbxDocumento.Location = new Point(224, 296);
            this.gbxDocumento.Name = "gbxDocumento";
            this.gbxDocumento.Size = new Size(180, 44);
            this.gbxDocumento.TabIndex = 6;
            this.gbxDocumento.TabStop = false;
            this.gbxDocumento.Text = "Facturar con";
            this.rbtNit.Checked = true;
            this.rbtNit.Location = new Point(10, 16);
            this.rbtNit.Name = "rbtNit";
            this.rbtNit.Size = new Size(70, 22);
            this.rbtNit.TabStop = true;
            this.rbtNit.Text = "NIT";
            this.rbtCi.Location = new Point(90, 16);
            this.rbtCi.Name = "rbtCi";
            this.rbtCi.Size = new Size(70, 22);
            this.rbtCi.Text = "C.I.";
            // 
            // btnAceptarCxC
            // 
            this.btnAceptarCxC.BackColor = Color.FromArgb(40, 140, 60);
            this.btnAceptarCxC.Font = fuenteEtiqueta;
            this.btnAceptarCxC.ForeColor = Color.White;
            this.btnAceptarCxC.Location = new Point(428, 300);
            this.btnAceptarCxC.Name = "btnAceptarCxC";
            this.btnAceptarCxC.Size = new Size(120, 40);
            this.btnAceptarCxC.TabIndex = 7;
            this.btnAceptarCxC.Text = "ACEPTAR";
            this.btnAceptarCxC.UseVisualStyleBackColor = false;
            this.btnAceptarCxC.Click += new EventHandler(this.btnAceptarCxC_Click);
            // 
            // CuentasporCobrar
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(560, 352);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.rbtClientes);
            this.Controls.Add(this.rbtPersonal);
            this.Controls.Add(this.txtBuscar);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.grdCuentas);
            this.Controls.Add(this.lblSaldo);
            this.Controls.Add(this.lblMonto);
            this.Controls.Add(this.Monto);
            this.Controls.Add(this.gbxDocumento);
            this.Controls.Add(this.btnAceptarCxC);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CuentasporCobrar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.CuentasporCobrar_FormClosed);
            this.Load += new EventHandler(this.CuentasporCobrar_Load);
            this.gbxDocumento.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
