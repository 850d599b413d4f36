/*
 * Shows a borderless, fixed-size submenu of large buttons, one of them hidden at start, with a
 * full-width orange bar at the top that acts as the close button. The constructor publishes the
 * instance through a static field, and every close makes the form held in
 * SubMenuRennonoTI.SMRennonoTI visible again.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace Soltenix.App.Formularios
{
    public class SubMenuConfiguracionEmpresas : Form
    {
        /// <summary>
        /// Holds the last constructed instance; nothing here resets it after the form closes.
        /// </summary>
        public static SubMenuConfiguracionEmpresas SMConfEmp;

        private System.ComponentModel.IContainer components;
        private Button btnConfSucursales;
        private Button btnEmpresas;
        private Button btnEmpresasProductos;
        private Button botnClose;

        public SubMenuConfiguracionEmpresas()
        {
            InitializeComponent();
            SMConfEmp = this;
        }

        private void SubMenuConfiguracionEmpresas_Load(object sender, EventArgs e)
        {
        }

        private void btnEmpresas_Click(object sender, EventArgs e)
        {
        }

        private void btnConfSucursales_Click(object sender, EventArgs e)
        {
        }

        private void SubMenuConfiguracionEmpresas_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every close, whether it starts from the top bar or elsewhere.
            SubMenuRennonoTI.SMRennonoTI.Visible = true;
        }

        private void btnEmpresasProductos_Click(object sender, EventArgs e)
        {
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which restores the other menu.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnConfSucursales = new Button();
            btnEmpresas = new Button();
            btnEmpresasProductos = new Button();
            botnClose = new Button();
            SuspendLayout();
            // 
            // btnConfSucursales
            // 
            btnConfSucursales.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnConfSucursales.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnConfSucursales.Location = new System.Drawing.Point(467, 218);
            btnConfSucursales.Name = "btnConfSucursales";
            btnConfSucursales.Size = new System.Drawing.Size(150, 90);
            btnConfSucursales.TabIndex = 32;
            btnConfSucursales.Text = "Configuración\r\n  Sucursales  ";
            btnConfSucursales.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnConfSucursales.UseVisualStyleBackColor = true;
            btnConfSucursales.Visible = false;
            btnConfSucursales.Click += btnConfSucursales_Click;
            // 
            // btnEmpresas
            // 
            btnEmpresas.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnEmpresas.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnEmpresas.Location = new System.Drawing.Point(145, 218);
            btnEmpresas.Name = "btnEmpresas";
            btnEmpresas.Size = new System.Drawing.Size(150, 90);
            btnEmpresas.TabIndex = 28;
            btnEmpresas.Text = "Empresas";
            btnEmpresas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnEmpresas.UseVisualStyleBackColor = true;
            btnEmpresas.Click += btnEmpresas_Click;
            // 
            // btnEmpresasProductos
            // 
            btnEmpresasProductos.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnEmpresasProductos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnEmpresasProductos.Location = new System.Drawing.Point(306, 350);
            btnEmpresasProductos.Name = "btnEmpresasProductos";
            btnEmpresasProductos.Size = new System.Drawing.Size(150, 90);
            btnEmpresasProductos.TabIndex = 34;
            btnEmpresasProductos.Text = "Empresas\r\nProductos";
            btnEmpresasProductos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnEmpresasProductos.UseVisualStyleBackColor = true;
            btnEmpresasProductos.Click += btnEmpresasProductos_Click;
            // 
            // botnClose
            // 
            botnClose.BackColor = System.Drawing.Color.FromArgb(255, 128, 70);
            botnClose.FlatAppearance.BorderSize = 0;
            botnClose.FlatStyle = FlatStyle.Flat;
            botnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            botnClose.ForeColor = System.Drawing.Color.WhiteSmoke;
            botnClose.Location = new System.Drawing.Point(1, 0);
            botnClose.Name = "botnClose";
            botnClose.Size = new System.Drawing.Size(807, 25);
            botnClose.TabIndex = 36;
            botnClose.Text = "Sub-Menu Configuración Empresas                                               X";
            botnClose.TextAlign = System.Drawing.ContentAlignment.TopRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += botnClose_Click;
            // 
            // SubMenuConfiguracionEmpresas
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Properties.Resources.Tapa_cara_menu;
            ClientSize = new System.Drawing.Size(809, 546);
            Controls.Add(botnClose);
            Controls.Add(btnEmpresasProductos);
            Controls.Add(btnConfSucursales);
            Controls.Add(btnEmpresas);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SubMenuConfiguracionEmpresas";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Sub-Menu Configuración Empresas";
            FormClosing += SubMenuConfiguracionEmpresas_FormClosing;
            Load += SubMenuConfiguracionEmpresas_Load;
            ResumeLayout(false);
        }
    }
}
