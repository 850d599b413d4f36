/*
 * Shows the business units from ConfiguracionManager in a FlexCell grid and saves them through
 * UnidadesManager, either as edits to every listed row or as one new unit. Loading converts the
 * list to a DataTable, armaGrid copies that table into the grid, and generaCodigo proposes the
 * next code from the grid's last row. The grid, not the table, is what saving reads. A successful
 * save repeats the same load, fill and propose sequence and disables Grabar again. Closing the
 * form shows again either the main menu or the submenu, depending on Principal.MenuBarras.
 */
using Soltenix.App.AppCode;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FlexCell;

namespace Soltenix.App.Formularios.Configuracion
{
    public class ConfiguracionUnidadNegocio : Form
    {
        /// <summary>
        /// Built once in the constructor and used for the first load and for the reload after every
        /// successful save.
        /// </summary>
        ConfiguracionManager configuracionManager;
        /// <summary>
        /// Replaced on every reload and read only by armaGrid; edits made in the grid never flow
        /// back into it.
        /// </summary>
        DataTable dtdatos;
        private IContainer components;
        private Button btnGrabar;
        private Button btnSalir;
        /// <summary>
        /// Has four columns: 0 shows row numbers, 1 the code, 2 the name and 3 the Activo checkbox.
        /// </summary>
        private Grid grdProductos;
        private TextBox txtCodigo;
        private TextBox txtNombre;
        private Label label1;
        private Label label2;
        private GroupBox groupBox1;
        private Button btnModificar;

        public ConfiguracionUnidadNegocio()
        {
            InitializeComponent();
            configuracionManager = new ConfiguracionManager();
        }

        private void ConfiguracionUnidadNegocio_Load(object sender, EventArgs e)
        {
            // armaGrid reads columns 0 to 2 by position as code, name and active flag.
            dtdatos=UtilFunciones.ConvertirListaDataTable(configuracionManager.ObtieneUnidades(false));
            armaGrid();
            // Must run after armaGrid, because generaCodigo reads the filled grid.
            txtCodigo.Text = generaCodigo();
            FuncionesWin.HabilitarMenus();
        }

        private void btnModificar_Click(object sender, EventArgs e)
        {
            // true selects the path that sends every grid row rather than the new unit typed in
            // the boxes.
            grabaDatos(true);
        }

        private void btnGrabar_Click(object sender, EventArgs e)
        {
            grabaDatos(false);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs only when focus leaves the name box. Saving starts disabled, so an untouched name
        /// never enables it.
        /// </summary>
        private void txtNombre_Validating(object sender, CancelEventArgs e)
        {
            if (txtNombre.Text == "")
            {
                MessageBox.Show("Debe colocar el nombre, por favor revise", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                btnGrabar.Enabled = false;
            }
            else
            {
                btnGrabar.Enabled = true;
            }
        }

        private void ConfiguracionUnidadNegocio_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the flag is set, the main menu is enabled and shown and the flag is cleared;
            // otherwise the submenu is shown again.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
            {
                SubMemuAltasBajasCambios.SMSltasBajasCambios.Visible = true;
            }
        }

        public void armaGrid()
        {
            // Turns off repainting while the cells fill and turns it back on at the end.
            grdProductos.AutoRedraw = false;
            // Row 0 holds the headers, so data row n goes in grid row n + 1.
            grdProductos.Rows = dtdatos.Rows.Count + 1;
            for (int ren = 0; ren < dtdatos.Rows.Count; ren++)
            {
                grdProductos.Cell(ren + 1, 1).Text = dtdatos.Rows[ren][0].ToString();
                grdProductos.Cell(ren + 1, 2).Text = dtdatos.Rows[ren][1].ToString();
                grdProductos.Cell(ren + 1, 3).Text = dtdatos.Rows[ren][2].ToString();
            }
            grdProductos.Column(0).Width = 25;
            grdProductos.Column(1).Width = 50;
            grdProductos.Column(2).Width = 180;
            grdProductos.Column(3).Width = 60;
            // Column 3 is filled with the cell value's ToString, which grabaDatos later compares
            // with "True" to read the Activo state.
            grdProductos.Column(3).CellType = CellTypeEnum.CheckBox;

            grdProductos.Cell(0, 1).Text = "Codigo"; 
            grdProductos.Cell(0, 2).Text = "Nombre";
            grdProductos.Cell(0, 3).Text = "Activo";
            // Locking the code column means Modificar sends the codes as they were loaded; only
            // names and Activo can be edited in the grid.
            grdProductos.Column(1).Locked=true;
            grdProductos.AutoRedraw = true;
            grdProductos.Refresh();
        }

        /// <summary>
        /// Modificar (modifica) graba cada fila de la grilla con su nombre y su Activo; Grabar, la
        /// unidad nueva de txtCodigo y txtNombre, activa. Despues vuelve a leer las unidades.
        /// </summary>
        private void grabaDatos(bool modifica)
        {
            UnidadesManager unidadesManager = new UnidadesManager();
            string respuesta = "OK";
            if (modifica)
            {
                // Starting at 1 skips the header row. The loop stops at the first response other
                // than "OK", so rows before it have already been sent and later rows are not.
                for (int ren = 1; ren < grdProductos.Rows && respuesta == "OK"; ren++)
                    respuesta = unidadesManager.InsertUpdateUnidad(grdProductos.Cell(ren, 1).Text.Trim(), grdProductos.Cell(ren, 2).Text.Trim(), grdProductos.Cell(ren, 3).Text == "True");
            }
            else
                respuesta = unidadesManager.InsertUpdateUnidad(txtCodigo.Text.Trim(), txtNombre.Text.Trim(), true);

            // Returning here skips the reload, so the grid keeps the user's edits and the boxes
            // keep their text.
            if (respuesta != "OK")
            {
                MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + respuesta + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Principal.Mensaje = new CuadroMensaje(true);
            Principal.Mensaje.ShowDialog();
            dtdatos = UtilFunciones.ConvertirListaDataTable(configuracionManager.ObtieneUnidades(false));
            armaGrid();
            txtCodigo.Text = generaCodigo();
            // Keeps the same new unit from being sent twice; it stays disabled until the name box
            // is validated again with text in it.
            btnGrabar.Enabled = false;
        }

        /// <summary>
        /// Proposes the code after the one in the last grid row, not the highest code in the grid,
        /// so it relies on the rows arriving in code order. An empty table leaves only the header
        /// row, giving "01". Non-numeric text in that cell makes Convert.ToInt16 throw.
        /// </summary>
        private string generaCodigo()
        {
            string codigo = "";
            // With no data rows the last row is the header, whose column 1 text is "Codigo".
            if (grdProductos.Cell(grdProductos.Rows - 1, 1).Text != "Codigo")
            {
                // Example: a last code of "07" becomes 7, and the check below turns it into "08".
                short codigoI = Convert.ToInt16(grdProductos.Cell(grdProductos.Rows - 1, 1).Text);
                // Pads to two digits: 8 gives "09", 9 gives "10". From 99 the result has three
                // digits.
                if (codigoI < 9)
                {
                    codigo = "0" + (codigoI + 1).ToString();
                }
                else
                {
                    codigo = (codigoI + 1).ToString();
                }
            }
            else
            {
                codigo = "01";
            }
            return codigo;
        }

        protected override void Dispose(bool disposing)
        {
            // components is null when the designer registered no components, so there is nothing
            // extra to dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfiguracionUnidadNegocio));
            this.btnGrabar = new Button();
            this.btnSalir = new Button();
            this.grdProductos = new Grid();
            this.txtCodigo = new TextBox();
            this.txtNombre = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.btnModificar = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnGrabar
            // 
            this.btnGrabar.Enabled = false;
            this.btnGrabar.Location = new Point(10, 70);
            this.btnGrabar.Name = "btnGrabar";
            this.btnGrabar.Size = new Size(75, 23);
            this.btnGrabar.TabIndex = 0;
            this.btnGrabar.Text = "&Grabar";
            this.btnGrabar.UseVisualStyleBackColor = true;
            this.btnGrabar.Click += new EventHandler(this.btnGrabar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(235, 70);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(75, 23);
            this.btnSalir.TabIndex = 1;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // grdProductos
            // 
            this.grdProductos.BackColor2 = Color.Gainsboro;
            this.grdProductos.CheckedImage = ((Bitmap)(resources.GetObject("grdProductos.CheckedImage")));
            this.grdProductos.Cols = 4;
            this.grdProductos.DisplayRowNumber = true;
            this.grdProductos.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.grdProductos.GridColor = Color.FromArgb(192, 192, 192);
            this.grdProductos.HideGridLines = true;
            this.grdProductos.Location = new Point(12, 12);
            this.grdProductos.Name = "grdProductos";
            this.grdProductos.Size = new Size(327, 136);
            this.grdProductos.TabIndex = 2;
            this.grdProductos.UncheckedImage = ((Bitmap)(resources.GetObject("grdProductos.UncheckedImage")));
            // 
            // txtCodigo
            // 
            this.txtCodigo.Enabled = false;
            this.txtCodigo.Location = new Point(10, 36);
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(45, 20);
            this.txtCodigo.TabIndex = 3;
            // 
            // txtNombre
            // 
            this.txtNombre.CharacterCasing = CharacterCasing.Upper;
            this.txtNombre.Location = new Point(86, 36);
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(231, 20);
            this.txtNombre.TabIndex = 4;
            this.txtNombre.Validating += new CancelEventHandler(this.txtNombre_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(40, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Codigo";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(83, 20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(44, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nombre";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.txtCodigo);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtNombre);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Controls.Add(this.btnGrabar);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(12, 185);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(327, 103);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Nuevo";
            // 
            // btnModificar
            // 
            this.btnModificar.Location = new Point(12, 156);
            this.btnModificar.Name = "btnModificar";
            this.btnModificar.Size = new Size(75, 23);
            this.btnModificar.TabIndex = 7;
            this.btnModificar.Text = "&Modificar";
            this.btnModificar.UseVisualStyleBackColor = true;
            this.btnModificar.Click += new EventHandler(this.btnModificar_Click);
            // 
            // ConfiguracionUnidadNegocio
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(334, 323);
            this.ControlBox = false;
            this.Controls.Add(this.btnModificar);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grdProductos);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "ConfiguracionUnidadNegocio";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Configuracion Unidad Negocio";
            this.FormClosing += new FormClosingEventHandler(this.ConfiguracionUnidadNegocio_FormClosing);
            this.Load += new EventHandler(this.ConfiguracionUnidadNegocio_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
