/*
 * Edits one hamburger record. On load it fills the product combo, then either asks
 * HamburguesasManager for the next code (new) or shows the description and first linked product of
 * the code in Codigo (modify). Saving checks the description and product, sends code, description
 * and product code to InsertUpdateHamburguesas, and closes only when the answer is "OK". Codigo
 * and Modifica must be set before the form is shown, because Load reads them once.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers.Arboles;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica una hamburguesa y el producto que la lleva (arbol "Hamburguesa") con
    /// HamburguesasManager. El producto de una hamburguesa ya grabada no se cambia: es parte de la
    /// clave de ProductosHamburguesa, que el Manager no reemplaza.
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaHamburguesas : Form
    {
        #region Atributos

        /// <summary>
        /// One manager instance serves both the load and the save for the life of the form.
        /// </summary>
        private readonly HamburguesasManager _HamburguesasManager;

        #endregion

        #region Controles

        private IContainer components = null;
        private Button botnClose;
        private GroupBox groupBox1;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Label lblDescripcion;
        private TextBox txtDescripcion;
        private Label lblProducto;
        private ComboBox cmbProducto;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        public CreaHamburguesas()
        {
            InitializeComponent();
            _HamburguesasManager = new HamburguesasManager();
        }

        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        #region Eventos

        private void CreaHamburguesas_Load(object sender, EventArgs e)
        {
            try
            {
                // The combo is bound first so that modify mode can later select a product by its
                // CodProducto value.
                cmbProducto.DataSource = _HamburguesasManager.ObtenerListaProductosComboHamburguesa();
                cmbProducto.DisplayMember = "Articulo";
                cmbProducto.ValueMember = "CodProducto";

                if (!Modifica)
                {
                    // Parsing and reprinting normalises the code the manager returns, so "007"
                    // shows as "7". A non-numeric value throws and is reported by the catch below.
                    txtCodigo.Text = int.Parse(_HamburguesasManager.ObtieneCodigoHamburguesa()).ToString();
                    // A new hamburger stops here, with a blank description and the combo enabled
                    // on its first item.
                    return;
                }

                txtCodigo.Text = Codigo;
                // A null list from the filter counts as empty. Only the first match is used, and
                // with no match the description stays blank.
                HamburguesasDto hamburguesa = (_HamburguesasManager.FiltrarHamburguesas<HamburguesasDto>(Codigo, false) ?? new System.Collections.Generic.List<HamburguesasDto>()).FirstOrDefault();
                if (hamburguesa != null)
                    txtDescripcion.Text = hamburguesa.Descripcion;

                // Only the first product row is shown. Its CodProducto is compared as a string
                // against the combo's ValueMember.
                DataTable productos = _HamburguesasManager.ObtenerProductosPorHamburguesa(int.Parse(Codigo));
                if (productos != null && productos.Rows.Count > 0)
                    cmbProducto.SelectedValue = productos.Rows[0]["CodProducto"].ToString();
                // The combo is disabled even when no product row was found, and in that case it
                // keeps its first item.
                cmbProducto.Enabled = false;
            }
            catch (Exception ex)
            {
                // Any failure while loading leaves the form open with whatever was already filled.
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // SelectedValue is null when the product list came back empty, so an empty catalogue
            // blocks saving.
            if (txtDescripcion.Text.Trim() == string.Empty || cmbProducto.SelectedValue == null)
            {
                MuestraMensaje(false, "Ingrese la descripcion y elija el producto, por favor.");
                return;
            }

            // The code comes from the disabled text box set at load, so it is either the manager's
            // next code or the code being modified.
            string respuesta = _HamburguesasManager.InsertUpdateHamburguesas(int.Parse(txtCodigo.Text.Trim()), txtDescripcion.Text.Trim(), cmbProducto.SelectedValue.ToString());
            // Any answer other than "OK" is shown as the reason, and the form stays open for
            // another try.
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            // The success box is modal, so the form closes only after the user dismisses it.
            MuestraMensaje(true, null);
            Close();
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CreaHamburguesas_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        /// <summary>
        /// Replaces Principal.Mensaje with a new box and shows it modally, blocking until the user
        /// closes it.
        /// </summary>
        private static void MuestraMensaje(bool pCorrecto, string pMensaje)
        {
            Principal.Mensaje = new CuadroMensaje(pCorrecto, pMensaje, false, null);
            Principal.Mensaje.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton maps Enter to Guardar and CancelButton maps Escape to Salir. The code box
        /// is disabled, so only the code can set it.
        /// </summary>
        private void InitializeComponent()
        {
            this.botnClose = new Button();
            this.groupBox1 = new GroupBox();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.lblDescripcion = new Label();
            this.txtDescripcion = new TextBox();
            this.lblProducto = new Label();
            this.cmbProducto = new ComboBox();
            this.btnGuardar = new Button();
            this.btnSalir = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.FromArgb(255, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(-1, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(401, 25);
            this.botnClose.TabIndex = 6;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Hamburguesa       X ";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.lblCodigo);
            this.groupBox1.Controls.Add(this.txtCodigo);
            this.groupBox1.Controls.Add(this.lblDescripcion);
            this.groupBox1.Controls.Add(this.txtDescripcion);
            this.groupBox1.Controls.Add(this.lblProducto);
            this.groupBox1.Controls.Add(this.cmbProducto);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(376, 147);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblCodigo
            // 
            this.lblCodigo.BackColor = Color.Transparent;
            this.lblCodigo.Location = new Point(6, 20);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(112, 20);
            this.lblCodigo.Text = "Código";
            this.lblCodigo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodigo
            // 
            this.txtCodigo.CharacterCasing = CharacterCasing.Upper;
            this.txtCodigo.Enabled = false;
            this.txtCodigo.Location = new Point(124, 20);
            this.txtCodigo.MaxLength = 10;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(60, 20);
            this.txtCodigo.TabIndex = 0;
            // 
            // lblDescripcion
            // 
            this.lblDescripcion.BackColor = Color.Transparent;
            this.lblDescripcion.Location = new Point(6, 47);
            this.lblDescripcion.Name = "lblDescripcion";
            this.lblDescripcion.Size = new Size(112, 20);
            this.lblDescripcion.Text = "Descripción";
            this.lblDescripcion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.CharacterCasing = CharacterCasing.Upper;
            this.txtDescripcion.Location = new Point(124, 47);
            this.txtDescripcion.MaxLength = 200;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(240, 20);
            this.txtDescripcion.TabIndex = 1;
            // 
            // lblProducto
            // 
            this.lblProducto.BackColor = Color.Transparent;
            this.lblProducto.Location = new Point(6, 74);
            this.lblProducto.Name = "lblProducto";
            this.lblProducto.Size = new Size(112, 20);
            this.lblProducto.Text = "Producto";
            this.lblProducto.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbProducto
            // 
            this.cmbProducto.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProducto.FormattingEnabled = true;
            this.cmbProducto.Location = new Point(124, 74);
            this.cmbProducto.Name = "cmbProducto";
            this.cmbProducto.Size = new Size(240, 21);
            this.cmbProducto.TabIndex = 2;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(93, 107);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 3;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(198, 107);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 4;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaHamburguesas
            // 
            this.AcceptButton = this.btnGuardar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(400, 203);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaHamburguesas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaHamburguesas_FormClosing);
            this.Load += new EventHandler(this.CreaHamburguesas_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
