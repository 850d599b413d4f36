/*
 * A Windows Forms submenu for zone settings, where each click handler first checks the current
 * user's access to one option in the database. If access is granted, the handler opens that
 * option's form in the MDI parent and hides this menu. If access is denied, it shows a message
 * instead. Closing the menu shows the parent menu again through that menu's static instance. The
 * constructor stores the access manager and connection string that every handler uses.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public class SubMenuZonas : Form
    {
        /// <summary>
        /// Set by the constructor, and nothing here clears it, so it keeps referring to this
        /// instance even after the form closes.
        /// </summary>
        public static SubMenuZonas SMZonas;

        /// <summary>
        /// Read once in the constructor and reused by each click handler to open its own
        /// short-lived context.
        /// </summary>
        private string _CadenaConexion;

        /// <summary>
        /// Answers, for a user id and an option key, whether that user may open the option, using
        /// the context it is given.
        /// </summary>
        private readonly IGestorAcceso gestorAcceso;

        private System.ComponentModel.IContainer components = null;
        private Button btnDefinicion;
        private Button btnCosto;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private Button btnRegiones;
        private Button btnUsserServidor;

        public SubMenuZonas()
        {
            // Controls are built before the fields below. No handler can run until the constructor
            // returns, so the fields are set before any click uses them.
            InitializeComponent();
            // Each new instance replaces this static reference, so it always points to the most
            // recently constructed menu.
            SMZonas = this;
            gestorAcceso = new GestorAcceso();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        private void SubMenuZonas_Load(object sender, EventArgs e)
        {
        }

        private void btnDefinicion_Click(object sender, EventArgs e)
        {
            // A new context is opened for each click and disposed right after the access check;
            // the opened form does not receive it.
            using (EVNETECEntities ctx = new EVNETECEntities(_CadenaConexion))
            {
                // The option key decides which permission is checked. Each handler passes its own
                // key, and the true or false result alone picks the branch.
                if (gestorAcceso.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "Arbol_Zonas", ctx))
                {
                    // ArbolBase serves both trees; the string chooses which one, and
                    // btnRegiones_Click passes "Regiones".
                    Arboles.ArbolBase ArbolzonasForm = new Arboles.ArbolBase("Zonas");
                    UtilFunciones.EjecutarForm(this.MdiParent, ArbolzonasForm);
                    // The menu is hidden rather than closed, so FormClosing does not run yet and
                    // the parent menu stays hidden while the child form is open.
                    this.Visible = false;
                }
                else
                {
                    // On denial no form opens and this menu stays visible.
                    MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise",
                        "Mensaje al Usuario");
                }
            }
        }

        private void btnCosto_Click(object sender, EventArgs e)
        {
            using (EVNETECEntities ctx = new EVNETECEntities(_CadenaConexion))
            {
                // Same flow as btnDefinicion_Click, with the permission key for the zone cost
                // form.
                if (gestorAcceso.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "FrmZonaCosto", ctx))
                {
                    Configuracion.ZonaCosto ArbolCostosZonas = new Configuracion.ZonaCosto();
                    UtilFunciones.EjecutarForm(this.MdiParent, ArbolCostosZonas);
                    this.Visible = false;
                }
                else
                {
                    MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise",
                        "Mensaje al Usuario");
                }
            }
        }

        /// <summary>
        /// The handler ignores e.CloseReason, so the parent menu is shown again whatever caused the
        /// close.
        /// </summary>
        private void SubMenuZonas_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This needs the parent menu's static instance to be set before this form closes, or
            // this line throws NullReferenceException.
            SubMemuAltasBajasCambios.SMSltasBajasCambios.Visible = true;
        }

        private void btnRegiones_Click(object sender, EventArgs e)
        {
            using (EVNETECEntities ctx = new EVNETECEntities(_CadenaConexion))
            {
                // Same flow as the zone tree, but with its own key and the "Regiones" tree.
                if (gestorAcceso.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ArbolRegiones", ctx))
                {
                    Arboles.ArbolBase ArbolzonasForm = new Arboles.ArbolBase("Regiones");
                    UtilFunciones.EjecutarForm(this.MdiParent, ArbolzonasForm);
                    this.Visible = false;
                }
                else
                {
                    MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise",
                        "Mensaje al Usuario");
                }
            }
        }

        /// <summary>
        /// InitializeComponent never assigns components, so here only base.Dispose releases
        /// anything. The null check keeps this from throwing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SuspendLayout and BeginInit hold layout and picture box setup until every property is
        /// set. ResumeLayout and EndInit then apply it in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDefinicion = new Button();
            this.btnCosto = new Button();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.btnRegiones = new Button();
            this.btnUsserServidor = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDefinicion
            // 
            this.btnDefinicion.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnDefinicion.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnDefinicion.Location = new Point(482, 336);
            this.btnDefinicion.Name = "btnDefinicion";
            this.btnDefinicion.Size = new Size(150, 90);
            this.btnDefinicion.TabIndex = 0;
            this.btnDefinicion.Text = "Definición\r\nde\r\nZonas";
            this.btnDefinicion.TextAlign = ContentAlignment.MiddleRight;
            this.btnDefinicion.UseVisualStyleBackColor = true;
            this.btnDefinicion.Click += new EventHandler(this.btnDefinicion_Click);
            // 
            // btnCosto
            // 
            this.btnCosto.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCosto.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCosto.Location = new Point(136, 336);
            this.btnCosto.Name = "btnCosto";
            this.btnCosto.Size = new Size(150, 90);
            this.btnCosto.TabIndex = 1;
            this.btnCosto.Text = "Costo\r\npor\r\nZonas";
            this.btnCosto.TextAlign = ContentAlignment.MiddleRight;
            this.btnCosto.UseVisualStyleBackColor = true;
            this.btnCosto.Click += new EventHandler(this.btnCosto_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.Transparent;
            this.pictureBox2.Location = new Point(307, 134);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(183, 41);
            this.pictureBox2.TabIndex = 35;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(705, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(88, 48);
            this.pictureBox1.TabIndex = 34;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new Point(-1, 2);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(88, 48);
            this.pictureBox3.TabIndex = 32;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Location = new Point(-1, 2);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(794, 132);
            this.pictureBox4.TabIndex = 33;
            this.pictureBox4.TabStop = false;
            // 
            // btnRegiones
            // 
            this.btnRegiones.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnRegiones.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnRegiones.Location = new Point(307, 220);
            this.btnRegiones.Name = "btnRegiones";
            this.btnRegiones.Size = new Size(150, 90);
            this.btnRegiones.TabIndex = 3;
            this.btnRegiones.Text = "Definición\r\nde\r\n Regiones";
            this.btnRegiones.TextAlign = ContentAlignment.MiddleRight;
            this.btnRegiones.UseVisualStyleBackColor = true;
            this.btnRegiones.Click += new EventHandler(this.btnRegiones_Click);
            // 
            // btnUsserServidor
            // 
            this.btnUsserServidor.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnUsserServidor.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnUsserServidor.Location = new Point(307, 336);
            this.btnUsserServidor.Name = "btnUsserServidor";
            this.btnUsserServidor.Size = new Size(150, 90);
            this.btnUsserServidor.TabIndex = 2;
            this.btnUsserServidor.Text = "Usuarios\r\nServidores";
            this.btnUsserServidor.TextAlign = ContentAlignment.MiddleRight;
            this.btnUsserServidor.UseVisualStyleBackColor = true;
            this.btnUsserServidor.Visible = false;
            // 
            // SubMenuZonas
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(793, 507);
            this.Controls.Add(this.btnUsserServidor);
            this.Controls.Add(this.btnRegiones);
            this.Controls.Add(this.btnDefinicion);
            this.Controls.Add(this.btnCosto);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox4);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuZonas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Sub-Menú Zonas";
            this.FormClosing += new FormClosingEventHandler(this.SubMenuZonas_FormClosing);
            this.Load += new EventHandler(this.SubMenuZonas_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
