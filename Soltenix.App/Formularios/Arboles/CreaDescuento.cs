/*
 * Dialog for creating a new discount or editing an existing one and assigning it to branches. On
 * load it reads a configuration value and fills the branch grid with every branch unchecked. It
 * then either loads the discount named by Codigo, when Modifica is true, or requests a new code
 * and checks every branch. Grabar turns each grid row into a DescuentosSucursalesDto, saves the
 * header and branches in one InsertUpdateTipoDescuento call and, only if that returns "OK", runs
 * ejecutaSSISDescuento for the code. Codigo and Modifica must be set before the form is shown,
 * because Load reads them.
 */
using Soltenix.App.Controles;
using Soltenix.App.Formularios;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soltenix.App.Formularios.Arboles
{
    public class CreaDescuento : Form
    {
        DescuentosManager _DescuentosManager;
        ConfiguracionManager _ConfiguracionManager;
        PaquetesManager _PaquetesManager;
        /// <summary>
        /// Set to true on load and on cancel, and to false once a confirmed save attempt finishes.
        /// </summary>
        private bool Cancelar;
        private IContainer components;
        private GroupBox groupBox1;
        private CheckBox chkActivo;
        private TextBox txtporcentaje;
        private Button btnCancelar;
        private Button btnGrabar;
        internal Label label1;
        private TextBox txtNombre;
        private TextBox txtCodigo;
        internal Label label4;
        internal Label label11;
        internal Label label7;
        private RadioButton rbtPorcentaje;
        private RadioButton rbtMonto;
        internal Label label2;
        private ComboBox cmbSucursal;
        internal Label label3;
        /// <summary>
        /// Four columns: 0 has zero width, 1 holds the hidden branch code, 2 is a checkbox whose
        /// text is "True" or "false", and 3 shows the branch name. Row 0 is a zero-height header,
        /// so data rows run from 1 to Rows-1.
        /// </summary>
        private FlexCell.Grid gridSucursales;
        private Button botnClose;
        /// <summary>
        /// Filled at load from the "WC_SUC" configuration key.
        /// </summary>
        private string _CodSuc = string.Empty;

        public CreaDescuento()
        {
            InitializeComponent();
            _DescuentosManager = new DescuentosManager();
            _ConfiguracionManager = new ConfiguracionManager();
            _PaquetesManager = new PaquetesManager();
        }

        /// <summary>
        /// Discount code to load; ObtenerDatos reads it only when Modifica is true.
        /// </summary>
        public string Codigo { get; set; }
        public Boolean Modifica { get; set; }

        private void CreaDescuento_Load(object sender, EventArgs e)
        {
            _CodSuc = _ConfiguracionManager.ObtieneValorConfig("WC_SUC");
            obtieneSucursales();
            Cancelar = true;
            // Obtenemos los datos 
            ObtenerDatos();
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            var listaDescuento = new List<DescuentosSucursalesDto>();
            // The list is built before the confirmation prompt, so answering No simply discards
            // it.
            for (int i = 1; i <= gridSucursales.Rows - 1; i++)
            {
                // Boolean.Parse ignores case, so both "True" and "false" written by this form
                // parse; any other cell text throws FormatException.
                listaDescuento.Add(new DescuentosSucursalesDto()
                {
                    CodDescuento = txtCodigo.Text.ToString().Trim(),
                    CodSucursal = gridSucursales.Cell(i, 1).Text,
                    Activo = Boolean.Parse(gridSucursales.Cell(i, 2).Text),
                });
            }

            if (MessageBox.Show("Esta seguro de realizar la Operación?.", "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                int conversion;
                // Non-numeric or empty text becomes 0. MaxLength 2 on the box limits typed values
                // to 0..99.
                conversion = int.TryParse(txtporcentaje.Text, out conversion) ? conversion : 0;
                // rbtMonto.Checked is sent as the type flag, matching item.Tipo, which
                // ObtenerDatos maps back to the Monto radio button.
                string respuesta = _DescuentosManager.InsertUpdateTipoDescuento(txtCodigo.Text, txtNombre.Text, conversion, rbtMonto.Checked, listaDescuento);
                if (respuesta == "OK")
                {
                    string xxxrespuesta = _PaquetesManager.ejecutaSSISDescuento(txtCodigo.Text.ToString().Trim());
                    // The response is trimmed before comparing, so padded text still counts as
                    // success.
                    if (xxxrespuesta.Trim() == "PROCESO CONCLUIDO")
                    {
                        Principal.Mensaje = new CuadroMensaje(true, "Proceso debidamente grabado e Informacion enviada satifactoriamente", false, "");
                        Principal.Mensaje.ShowDialog();
                    }
                    else
                        MessageBox.Show("Proceso debidamente grabado pero no se pudo enviar la informacion \nMotivo: " + xxxrespuesta, "Mensaje al usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                    MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + respuesta + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any confirmed attempt closes the form, including one whose save failed.
                Cancelar = false;
                Close();
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Cancelar = true;
            Close();
        }

        private void CreaDescuento_FormClosing(object sender, FormClosingEventArgs e)
        {
            // FormClosing runs on every exit path (Cancelar, botnClose, after a save), so
            // ArbolBase.ArbBase always becomes visible again.
            ArbolBase.ArbBase.Visible = true;
        }

        private void txtporcentaje_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// This handler is the only code that enables Grabar, which starts disabled. Even in edit
        /// mode, the user must leave the name box before saving.
        /// </summary>
        private void txtNombre_Leave(object sender, EventArgs e)
        {
            if (txtNombre.Text != "")
            {
                btnGrabar.Enabled = true;
            }
            else
            {
                btnGrabar.Enabled = false;
            }
        }

        public string obtenerCodigoDescuento()
        {
            // Obtenemos el codigo del descuento
            return _DescuentosManager.ObtenerCodigoDescuento();
        }

        private void obtieneSucursales()
        {
            // Obtenemos la lista de sucursales. 
            List<SucursalDto> lista = _DescuentosManager.ObtieneSucursales();
            // Ajustamos el tamaño de la grilla. 
            gridSucursales.Rows = lista.Count + 1;
            // Ajustamos el tipo de celda para boleans.
            gridSucursales.Column(2).CellType = FlexCell.CellTypeEnum.CheckBox;
            // Ocultamos la columna de la pk y ocultamos los encabezados
            gridSucursales.Column(0).Width = 0;
            gridSucursales.Column(2).Width = 30;
            gridSucursales.Column(3).Width = 100;
            gridSucursales.Row(0).Height = 0;
            // LLenamos la grilla de sucursales. 
            int i = 0;
            // Writes each branch's Activo flag, which the loop below then overwrites with "false".
            foreach (SucursalDto sucursal in lista)
            {
                gridSucursales.Cell(i + 1, 1).Text = sucursal.CodSucursal;
                gridSucursales.Cell(i + 1, 2).Text = sucursal.Activo.ToString();
                gridSucursales.Cell(i + 1, 3).Text = sucursal.NombreSucursal;
                i++;
            }
            // For example, with 3 branches, rows 1..3 all start unchecked. ObtenerDatos then
            // decides which rows to check.
            for (int i1 = 1; i1 <= lista.Count; i1++)
            {
                gridSucursales.Cell(i1, 2).Text = "false";
            }
            gridSucursales.Column(1).Visible = false;
        }

        private void ObtenerDatos()
        {
            // Modifica selects edit mode. Otherwise a fresh code is generated and every branch is
            // checked.
            if (this.Modifica)
            {
                // Obtenemos el descuento filtrando por codigo. 
                List<DescuentoDto> listFiltrada = _DescuentosManager.FiltrarDescuento(this.Codigo, false);
                // LLenamos el formulario con los datos del descto
                foreach (DescuentoDto item in listFiltrada)
                {
                    // If the filter returns several items, the fields end up with the values of
                    // the last one.
                    txtCodigo.Text = item.CodDescuento;
                    txtNombre.Text = item.Descripcion;
                    txtporcentaje.Text = item.Porcentaje.ToString();
                    // When Tipo is false, the designer default (Porcentaje checked) stays in
                    // place.
                    if (item.Tipo)
                    {
                        rbtMonto.Checked = true;
                        rbtPorcentaje.Checked = false;
                    }
                    txtCodigo.Enabled = false;

                }
                // Obtenemos las sucursales activas del descuento
                List<DescuentosSucursalesDto> listSucActivas = _DescuentosManager.ObtenerSucursalesConDescuento(this.Codigo);
                if (listSucActivas.Count > 0)
                {
                    foreach (DescuentosSucursalesDto itemSucactivas in listSucActivas)
                    {
                        for (int i = 1; i <= gridSucursales.Rows - 1; i++)
                        {
                            // Rows are matched by the hidden code in column 1. Only active
                            // assignments check a box, and the search stops at the first matching
                            // row.
                            if (itemSucactivas.CodSucursal == gridSucursales.Cell(i, 1).Text && itemSucactivas.Activo == true)
                            {
                                gridSucursales.Cell(i, 2).Text = "True";
                                break;
                            }
                        }
                    }
                }

            }
            else
            {
                txtCodigo.Text = obtenerCodigoDescuento();
                List<SucursalDto> listSuc = _DescuentosManager.ObtieneSucursales();
                // The loop runs j = 0..Count, so with 3 branches it writes rows 0, 1, 2 and 3,
                // including the hidden header row 0.
                for (int j = 0; j <= listSuc.Count; j++)
                {
                    gridSucursales.Cell(j, 2).Text = "True";
                }
            }
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            this.Close();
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
        /// Builds the controls. ControlBox is off, so the orange botnClose strip across the top
        /// acts as the title bar and close button. txtCodigo starts disabled, and the grid sits
        /// over cmbSucursal at the same location.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreaDescuento));
            this.groupBox1 = new GroupBox();
            this.gridSucursales = new FlexCell.Grid();
            this.cmbSucursal = new ComboBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.rbtPorcentaje = new RadioButton();
            this.rbtMonto = new RadioButton();
            this.txtporcentaje = new TextBox();
            this.label7 = new Label();
            this.label11 = new Label();
            this.chkActivo = new CheckBox();
            this.btnCancelar = new Button();
            this.btnGrabar = new Button();
            this.label1 = new Label();
            this.txtNombre = new TextBox();
            this.txtCodigo = new TextBox();
            this.label4 = new Label();
            this.botnClose = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.gridSucursales);
            this.groupBox1.Controls.Add(this.cmbSucursal);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.rbtPorcentaje);
            this.groupBox1.Controls.Add(this.rbtMonto);
            this.groupBox1.Controls.Add(this.txtporcentaje);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.btnCancelar);
            this.groupBox1.Controls.Add(this.btnGrabar);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtNombre);
            this.groupBox1.Controls.Add(this.txtCodigo);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new Point(7, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(308, 413);
            this.groupBox1.TabIndex = 73;
            this.groupBox1.TabStop = false;
            // 
            // gridSucursales
            // 
            this.gridSucursales.BackColorBkg = Color.White;
            this.gridSucursales.CheckedImage = (Bitmap)resources.GetObject("gridSucursales.CheckedImage");
            this.gridSucursales.Cols = 4;
            this.gridSucursales.DisplayRowNumber = true;
            this.gridSucursales.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gridSucursales.GridColor = Color.FromArgb(192, 192, 192);
            ((Control)this.gridSucursales).Location = new Point(80, 72);
            ((Control)this.gridSucursales).Name = "gridSucursales";
            this.gridSucursales.Rows = 3;
            ((Control)this.gridSucursales).Size = new Size(192, 185);
            ((Control)this.gridSucursales).TabIndex = 89;
            this.gridSucursales.UncheckedImage = (Bitmap)resources.GetObject("gridSucursales.UncheckedImage");
            // 
            // cmbSucursal
            // 
            this.cmbSucursal.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSucursal.FormattingEnabled = true;
            this.cmbSucursal.Location = new Point(80, 72);
            this.cmbSucursal.Name = "cmbSucursal";
            this.cmbSucursal.Size = new Size(114, 21);
            this.cmbSucursal.TabIndex = 88;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(12, 80);
            this.label3.Margin = new Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(59, 13);
            this.label3.TabIndex = 87;
            this.label3.Text = "Sucursales";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(43, 287);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(31, 13);
            this.label2.TabIndex = 86;
            this.label2.Text = "Valor";
            // 
            // rbtPorcentaje
            // 
            this.rbtPorcentaje.AutoSize = true;
            this.rbtPorcentaje.BackColor = Color.Transparent;
            this.rbtPorcentaje.Checked = true;
            this.rbtPorcentaje.Location = new Point(137, 287);
            this.rbtPorcentaje.Name = "rbtPorcentaje";
            this.rbtPorcentaje.Size = new Size(76, 17);
            this.rbtPorcentaje.TabIndex = 85;
            this.rbtPorcentaje.TabStop = true;
            this.rbtPorcentaje.Text = "&Porcentaje";
            this.rbtPorcentaje.UseVisualStyleBackColor = false;
            // 
            // rbtMonto
            // 
            this.rbtMonto.AutoSize = true;
            this.rbtMonto.BackColor = Color.Transparent;
            this.rbtMonto.Location = new Point(219, 287);
            this.rbtMonto.Name = "rbtMonto";
            this.rbtMonto.Size = new Size(55, 17);
            this.rbtMonto.TabIndex = 84;
            this.rbtMonto.Text = "Monto";
            this.rbtMonto.UseVisualStyleBackColor = false;
            // 
            // txtporcentaje
            // 
            this.txtporcentaje.CharacterCasing = CharacterCasing.Upper;
            this.txtporcentaje.Location = new Point(80, 286);
            this.txtporcentaje.MaxLength = 2;
            this.txtporcentaje.Name = "txtporcentaje";
            this.txtporcentaje.Size = new Size(51, 20);
            this.txtporcentaje.TabIndex = 75;
            this.txtporcentaje.Text = "0";
            this.txtporcentaje.TextAlign = HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = Color.DarkBlue;
            this.label7.Location = new Point(4, 350);
            this.label7.Margin = new Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new Size(116, 15);
            this.label7.TabIndex = 83;
            this.label7.Text = "* Datos Obligatorios";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = Color.Transparent;
            this.label11.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = Color.DarkBlue;
            this.label11.Location = new Point(294, 47);
            this.label11.Margin = new Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new Size(13, 16);
            this.label11.TabIndex = 82;
            this.label11.Text = "*";
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Location = new Point(80, 320);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.Size = new Size(56, 17);
            this.chkActivo.TabIndex = 76;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            this.chkActivo.Visible = false;
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new Point(183, 378);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(75, 23);
            this.btnCancelar.TabIndex = 78;
            this.btnCancelar.Text = "&Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // btnGrabar
            // 
            this.btnGrabar.Enabled = false;
            this.btnGrabar.Location = new Point(67, 378);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(75, 23);
            this.btnGrabar.TabIndex = 77;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(35, 20);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(40, 13);
            this.label1.TabIndex = 80;
            this.label1.Text = "Código";
            // 
            // txtNombre
            // 
            this.txtNombre.Location = new Point(80, 46);
            this.txtNombre.MaxLength = 20;
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(209, 20);
            this.txtNombre.TabIndex = 74;
            this.txtNombre.Leave += new EventHandler(this.txtNombre_Leave);
            // 
            // txtCodigo
            // 
            this.txtCodigo.CharacterCasing = CharacterCasing.Upper;
            this.txtCodigo.Enabled = false;
            this.txtCodigo.Location = new Point(80, 16);
            this.txtCodigo.MaxLength = 2;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(23, 20);
            this.txtCodigo.TabIndex = 73;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(12, 50);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(63, 13);
            this.label4.TabIndex = 79;
            this.label4.Text = "Descripción";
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
            this.botnClose.Size = new Size(324, 25);
            this.botnClose.TabIndex = 117;
            this.botnClose.Text = "Crea/Modifica Descuento           X ";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // CreaDescuento
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(323, 453);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaDescuento";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaDescuento_FormClosing);
            this.Load += new EventHandler(this.CreaDescuento_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
