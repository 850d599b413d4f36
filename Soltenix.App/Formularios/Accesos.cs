/*
 * Lets the user pick an active user and a profile, replace that user's accesses with the
 * profile's, and review the result in a grid. On load, both combo boxes are filled from
 * PersonalManager and the current accesses are shown. Each change of user and each successful
 * assignment re-reads the user's current profile and active accesses. On closing, the form
 * restores the menu that Principal.MenuBarras points to.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Login;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Asignacion de accesos: da a un usuario los accesos de un perfil (reemplazan los que tenia)
    /// y muestra los procesos que el usuario puede abrir en esta sucursal o en central.
    /// </summary>
    public class Accesos : Form
    {
        #region Attributes

        private readonly PersonalManager _PersonalManager;

        #endregion

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblUsuario;
        private ComboBox cmbUsuario;
        private Label lblPerfilActual;
        private Label lblPerfil;
        private ComboBox cmbPerfil;
        private Button btnAsignar;
        private DataGridView dgvAccesos;
        private Button btnSalir;

        public Accesos()
        {
            InitializeComponent();
            _PersonalManager = new PersonalManager();
        }

        #region Eventos

        private void Accesos_Load(object sender, EventArgs e)
        {
            // A null list from the manager becomes an empty one, because MuestraAccesos casts this
            // DataSource back to List<PerfilesDto>.
            cmbPerfil.DataSource = _PersonalManager.obtienePerfiles() ?? new List<PerfilesDto>();
            cmbPerfil.DisplayMember = "Nombre";
            cmbPerfil.ValueMember = "CodPerfil";

            // The displayed text is the trimmed user code, then " - ", then the full name. The
            // value keeps CodUsuario untrimmed, and AsignaPerfil trims it before saving.
            var usuarios = (_PersonalManager.obtieneListadoPersonalActivo() ?? new List<PersonalDto>())
                .OrderBy(p => p.CodUsuario)
                .Select(p => new { p.CodUsuario, Nombre = p.CodUsuario.Trim() + " - " + p.NombreCompleto })
                .ToList();
            // Setting DataSource raises SelectedIndexChanged. The handler is detached during
            // binding so the accesses load once, through the explicit call below.
            cmbUsuario.SelectedIndexChanged -= cmbUsuario_SelectedIndexChanged;
            cmbUsuario.DataSource = usuarios;
            cmbUsuario.DisplayMember = "Nombre";
            cmbUsuario.ValueMember = "CodUsuario";
            cmbUsuario.SelectedIndexChanged += cmbUsuario_SelectedIndexChanged;
            MuestraAccesos();
        }

        private void cmbUsuario_SelectedIndexChanged(object sender, EventArgs e)
        {
            MuestraAccesos();
        }

        private void btnAsignar_Click(object sender, EventArgs e)
        {
            // Nothing happens when either combo box has no selection, for example when it was
            // bound to an empty list.
            if (cmbUsuario.SelectedValue == null || cmbPerfil.SelectedValue == null)
                return;
            if (MessageBox.Show("El usuario " + cmbUsuario.Text + " recibira los accesos del perfil " + cmbPerfil.Text + " en lugar de los que tiene. Desea continuar?",
                                "Mensaje al Usuario", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            string resultado = AsignaPerfil(cmbUsuario.SelectedValue.ToString(), (int)cmbPerfil.SelectedValue);
            // Any text other than "OK" is the error reason returned by AsignaPerfil, and it is
            // shown in the error message.
            if (resultado == "OK")
            {
                Principal.Mensaje = new CuadroMensaje(true);
                Principal.Mensaje.ShowDialog();
                // Refreshing here makes the label and the grid show the accesses that were just
                // assigned.
                MuestraAccesos();
            }
            else
                MessageBox.Show("Hubo problemas en la grabacion \n Motivo: " + resultado + " \n Por favor informe del error al departamento de sistemas.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Accesos_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When MenuBarras is set, the menu bar is re-enabled, the main button menu is shown
            // and the flag is cleared. Otherwise, the profiles submenu is shown again.
            if (Principal.MenuBarras)
            {
                Principal.menuPrin.Enabled = true;
                MenuPrincipal.MPrincipal.Visible = true;
                Principal.MenuBarras = false;
            }
            else
                SubMenuPerfiles.SMPer.Visible = true;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Da al usuario los accesos activos del perfil, en lugar de los que tenia. Devuelve "OK" o
        /// el motivo del error.
        /// </summary>
        public static string AsignaPerfil(string pCodUsuario, int pCodPerfil)
        {
            // Trimming matters because the combo box value is the raw CodUsuario.
            return new PersonalManager().InsertaAccesosPorPerfil(pCodUsuario.Trim(), pCodPerfil);
        }

        private void MuestraAccesos()
        {
            // This returns early when the user list is empty, so the label and grid keep their
            // previous contents.
            if (cmbUsuario.SelectedValue == null)
                return;
            string usuario = cmbUsuario.SelectedValue.ToString();

            // Only the first profile returned is used. With no profile, or with a code that is not
            // in cmbPerfil's list, the label shows "(ninguno)" and the current profile selection
            // is left as it is.
            PerfilesDto perfil = (_PersonalManager.ObtieneCodigoPerfilUsuario(usuario) ?? new List<PerfilesDto>()).FirstOrDefault();
            // The cast depends on cmbPerfil being bound first, which Accesos_Load does before
            // calling this method.
            PerfilesDto nombrePerfil = perfil == null ? null : ((List<PerfilesDto>)cmbPerfil.DataSource).FirstOrDefault(p => p.CodPerfil == perfil.CodPerfil);
            lblPerfilActual.Text = "Perfil actual: " + (nombrePerfil == null ? "(ninguno)" : nombrePerfil.Nombre.Trim());
            if (nombrePerfil != null)
                cmbPerfil.SelectedItem = nombrePerfil;

            DataTable accesos = new DataTable();
            accesos.Columns.Add("Proceso", typeof(string));
            accesos.Columns.Add("Nombre", typeof(string));
            accesos.Columns.Add("Grabar", typeof(bool));
            accesos.Columns.Add("Modificar", typeof(bool));
            accesos.Columns.Add("Eliminar", typeof(bool));
            // "S" is sent when Principal.EsSucursal() is true and "C" otherwise. Comparing with
            // true drops accesses whose Activo is null or false. Likewise, a null Grabar,
            // Modificar or Eliminar is shown as false.
            foreach (AccesosPorUsuarioDto acceso in (_PersonalManager.ObtenerAccesosPorUsuario(usuario, Principal.EsSucursal() ? "S" : "C") ?? new List<AccesosPorUsuarioDto>())
                         .Where(a => a.Activo == true).OrderBy(a => a.Hijo))
            {
                accesos.Rows.Add((acceso.Hijo ?? "").Trim(), (acceso.Nombre ?? "").Trim(), acceso.Grabar == true, acceso.Modificar == true, acceso.Eliminar == true);
            }
            // A new table is bound on each call, replacing the previous rows. The Nombre column
            // then fills the remaining width.
            dgvAccesos.DataSource = accesos;
            dgvAccesos.Columns["Nombre"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        #endregion

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The close button turns red while the pointer is over it and goes back to transparent
        /// when the pointer leaves.
        /// </summary>
        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.FromArgb(180, 5, 5);
        }

        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.Transparent;
        }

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
            this.lblUsuario = new Label();
            this.cmbUsuario = new ComboBox();
            this.lblPerfilActual = new Label();
            this.lblPerfil = new Label();
            this.cmbPerfil = new ComboBox();
            this.btnAsignar = new Button();
            this.dgvAccesos = new DataGridView();
            this.btnSalir = new Button();
            ((ISupportInitialize)(this.dgvAccesos)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(702, 30);
            this.lblTitulo.TabIndex = 20;
            this.lblTitulo.Text = "ASIGNACION DE ACCESOS";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.Cursor = Cursors.Hand;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(702, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(48, 30);
            this.botnClose.TabIndex = 21;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // lblUsuario
            // 
            this.lblUsuario.BackColor = Color.Transparent;
            this.lblUsuario.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblUsuario.Location = new Point(20, 48);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Size = new Size(80, 22);
            this.lblUsuario.TabIndex = 0;
            this.lblUsuario.Text = "Usuario";
            // 
            // cmbUsuario
            // 
            this.cmbUsuario.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUsuario.Location = new Point(105, 46);
            this.cmbUsuario.Name = "cmbUsuario";
            this.cmbUsuario.Size = new Size(330, 21);
            this.cmbUsuario.TabIndex = 1;
            // 
            // lblPerfilActual
            // 
            this.lblPerfilActual.BackColor = Color.Transparent;
            this.lblPerfilActual.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPerfilActual.Location = new Point(450, 48);
            this.lblPerfilActual.Name = "lblPerfilActual";
            this.lblPerfilActual.Size = new Size(280, 22);
            this.lblPerfilActual.TabIndex = 2;
            // 
            // lblPerfil
            // 
            this.lblPerfil.BackColor = Color.Transparent;
            this.lblPerfil.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPerfil.Location = new Point(20, 85);
            this.lblPerfil.Name = "lblPerfil";
            this.lblPerfil.Size = new Size(80, 22);
            this.lblPerfil.TabIndex = 3;
            this.lblPerfil.Text = "Perfil";
            // 
            // cmbPerfil
            // 
            this.cmbPerfil.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPerfil.Location = new Point(105, 83);
            this.cmbPerfil.Name = "cmbPerfil";
            this.cmbPerfil.Size = new Size(330, 21);
            this.cmbPerfil.TabIndex = 4;
            // 
            // btnAsignar
            // 
            this.btnAsignar.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAsignar.Location = new Point(450, 79);
            this.btnAsignar.Name = "btnAsignar";
            this.btnAsignar.Size = new Size(280, 28);
            this.btnAsignar.TabIndex = 5;
            this.btnAsignar.Text = "Asignar el perfil al usuario";
            this.btnAsignar.UseVisualStyleBackColor = true;
            this.btnAsignar.Click += new EventHandler(this.btnAsignar_Click);
            // 
            // dgvAccesos
            // 
            this.dgvAccesos.AllowUserToAddRows = false;
            this.dgvAccesos.AllowUserToDeleteRows = false;
            this.dgvAccesos.BackgroundColor = Color.White;
            this.dgvAccesos.Location = new Point(20, 120);
            this.dgvAccesos.Name = "dgvAccesos";
            this.dgvAccesos.ReadOnly = true;
            this.dgvAccesos.RowHeadersWidth = 25;
            this.dgvAccesos.Size = new Size(710, 340);
            this.dgvAccesos.TabIndex = 6;
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(320, 475);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 40);
            this.btnSalir.TabIndex = 7;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // Accesos
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Tile;
            this.ClientSize = new Size(750, 550);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblUsuario);
            this.Controls.Add(this.cmbUsuario);
            this.Controls.Add(this.lblPerfilActual);
            this.Controls.Add(this.lblPerfil);
            this.Controls.Add(this.cmbPerfil);
            this.Controls.Add(this.btnAsignar);
            this.Controls.Add(this.dgvAccesos);
            this.Controls.Add(this.btnSalir);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Accesos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.Accesos_FormClosing);
            this.Load += new EventHandler(this.Accesos_Load);
            ((ISupportInitialize)(this.dgvAccesos)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
