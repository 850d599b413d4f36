namespace Soltenix.App.Formularios
{
    partial class CambioPuntoVentaTurnoCajero
    {
        private System.ComponentModel.IContainer components = null;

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
            cmbCajeros = new System.Windows.Forms.ComboBox();
            label5 = new System.Windows.Forms.Label();
            btnGrabar = new System.Windows.Forms.Button();
            btnCancelar = new System.Windows.Forms.Button();
            cmbPuntos = new System.Windows.Forms.ComboBox();
            label1 = new System.Windows.Forms.Label();
            grbTurno = new System.Windows.Forms.GroupBox();
            rbTurnoT = new System.Windows.Forms.RadioButton();
            rbTurnoM = new System.Windows.Forms.RadioButton();
            txtTurno = new System.Windows.Forms.TextBox();
            txtPunto = new System.Windows.Forms.TextBox();
            grbCambiar = new System.Windows.Forms.GroupBox();
            rbtPunto = new System.Windows.Forms.RadioButton();
            rbtTurno = new System.Windows.Forms.RadioButton();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            grbDatos = new System.Windows.Forms.GroupBox();
            grbModificar = new System.Windows.Forms.GroupBox();
            btnConfirmar = new System.Windows.Forms.Button();
            botnClose = new System.Windows.Forms.Button();
            grbTurno.SuspendLayout();
            grbCambiar.SuspendLayout();
            grbDatos.SuspendLayout();
            grbModificar.SuspendLayout();
            SuspendLayout();
            // 
            // cmbCajeros
            // 
            cmbCajeros.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbCajeros.FormattingEnabled = true;
            cmbCajeros.Location = new System.Drawing.Point(61, 15);
            cmbCajeros.Name = "cmbCajeros";
            cmbCajeros.Size = new System.Drawing.Size(262, 21);
            cmbCajeros.TabIndex = 110;
            cmbCajeros.SelectedIndexChanged += cmbCajeros_SelectedIndexChanged;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(13, 18);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(42, 13);
            label5.TabIndex = 109;
            label5.Text = "Cajeros";
            // 
            // btnGrabar
            // 
            btnGrabar.Location = new System.Drawing.Point(80, 267);
            btnGrabar.Name = "btnGrabar";
            btnGrabar.Size = new System.Drawing.Size(75, 23);
            btnGrabar.TabIndex = 111;
            btnGrabar.Text = "&Grabar";
            btnGrabar.UseVisualStyleBackColor = true;
            btnGrabar.Enabled = false;
            btnGrabar.Click += btnGrabar_Click;
            // 
            // btnCancelar
            // 
            btnCancelar.Location = new System.Drawing.Point(210, 267);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new System.Drawing.Size(75, 23);
            btnCancelar.TabIndex = 112;
            btnCancelar.Text = "&Cancelar";
            btnCancelar.UseVisualStyleBackColor = true;
            btnCancelar.Click += btnCancelar_Click;
            // 
            // cmbPuntos
            // 
            cmbPuntos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbPuntos.Enabled = false;
            cmbPuntos.FormattingEnabled = true;
            cmbPuntos.Location = new System.Drawing.Point(185, 38);
            cmbPuntos.Name = "cmbPuntos";
            cmbPuntos.Size = new System.Drawing.Size(141, 21);
            cmbPuntos.TabIndex = 113;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(184, 23);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(86, 13);
            label1.TabIndex = 114;
            label1.Text = "Puntos de Venta";
            // 
            // grbTurno
            // 
            grbTurno.BackColor = System.Drawing.Color.Transparent;
            grbTurno.Controls.Add(rbTurnoT);
            grbTurno.Controls.Add(rbTurnoM);
            grbTurno.Location = new System.Drawing.Point(11, 18);
            grbTurno.Name = "grbTurno";
            grbTurno.Size = new System.Drawing.Size(132, 41);
            grbTurno.TabIndex = 115;
            grbTurno.TabStop = false;
            grbTurno.Text = "Turno";
            // 
            // rbTurnoT
            // 
            rbTurnoT.AutoSize = true;
            rbTurnoT.Location = new System.Drawing.Point(76, 16);
            rbTurnoT.Name = "rbTurnoT";
            rbTurnoT.Size = new System.Drawing.Size(53, 17);
            rbTurnoT.TabIndex = 1;
            rbTurnoT.Text = "&Tarde";
            rbTurnoT.UseVisualStyleBackColor = true;
            // 
            // rbTurnoM
            // 
            rbTurnoM.AutoSize = true;
            rbTurnoM.Checked = true;
            rbTurnoM.Location = new System.Drawing.Point(6, 16);
            rbTurnoM.Name = "rbTurnoM";
            rbTurnoM.Size = new System.Drawing.Size(64, 17);
            rbTurnoM.TabIndex = 0;
            rbTurnoM.TabStop = true;
            rbTurnoM.Text = "&Mañana";
            rbTurnoM.UseVisualStyleBackColor = true;
            // 
            // txtTurno
            // 
            txtTurno.Enabled = false;
            txtTurno.Location = new System.Drawing.Point(61, 56);
            txtTurno.Name = "txtTurno";
            txtTurno.Size = new System.Drawing.Size(100, 20);
            txtTurno.TabIndex = 116;
            // 
            // txtPunto
            // 
            txtPunto.Enabled = false;
            txtPunto.Location = new System.Drawing.Point(222, 56);
            txtPunto.Name = "txtPunto";
            txtPunto.Size = new System.Drawing.Size(100, 20);
            txtPunto.TabIndex = 117;
            // 
            // grbCambiar
            // 
            grbCambiar.BackColor = System.Drawing.Color.Transparent;
            grbCambiar.Controls.Add(rbtPunto);
            grbCambiar.Controls.Add(rbtTurno);
            grbCambiar.Location = new System.Drawing.Point(86, 48);
            grbCambiar.Name = "grbCambiar";
            grbCambiar.Size = new System.Drawing.Size(207, 41);
            grbCambiar.TabIndex = 116;
            grbCambiar.TabStop = false;
            grbCambiar.Text = "Cambiar";
            // 
            // rbtPunto
            // 
            rbtPunto.AutoSize = true;
            rbtPunto.Location = new System.Drawing.Point(96, 16);
            rbtPunto.Name = "rbtPunto";
            rbtPunto.Size = new System.Drawing.Size(99, 17);
            rbtPunto.TabIndex = 1;
            rbtPunto.Text = "&Punto de Venta";
            rbtPunto.UseVisualStyleBackColor = true;
            // 
            // rbtTurno
            // 
            rbtTurno.AutoSize = true;
            rbtTurno.Checked = true;
            rbtTurno.Location = new System.Drawing.Point(10, 16);
            rbtTurno.Name = "rbtTurno";
            rbtTurno.Size = new System.Drawing.Size(53, 17);
            rbtTurno.TabIndex = 0;
            rbtTurno.TabStop = true;
            rbtTurno.Text = "&Turno";
            rbtTurno.UseVisualStyleBackColor = true;
            rbtTurno.CheckedChanged += rbtTurno_CheckedChanged;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(59, 40);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(35, 13);
            label2.TabIndex = 118;
            label2.Text = "Turno";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(219, 40);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(86, 13);
            label3.TabIndex = 119;
            label3.Text = "Puntos de Venta";
            // 
            // grbDatos
            // 
            grbDatos.BackColor = System.Drawing.Color.Transparent;
            grbDatos.Controls.Add(label3);
            grbDatos.Controls.Add(label2);
            grbDatos.Controls.Add(txtPunto);
            grbDatos.Controls.Add(txtTurno);
            grbDatos.Controls.Add(cmbCajeros);
            grbDatos.Controls.Add(label5);
            grbDatos.Location = new System.Drawing.Point(11, 94);
            grbDatos.Name = "grbDatos";
            grbDatos.Size = new System.Drawing.Size(339, 88);
            grbDatos.TabIndex = 120;
            grbDatos.TabStop = false;
            grbDatos.Text = "Datos";
            // 
            // grbModificar
            // 
            grbModificar.BackColor = System.Drawing.Color.Transparent;
            grbModificar.Controls.Add(grbTurno);
            grbModificar.Controls.Add(label1);
            grbModificar.Controls.Add(cmbPuntos);
            grbModificar.Location = new System.Drawing.Point(10, 189);
            grbModificar.Name = "grbModificar";
            grbModificar.Size = new System.Drawing.Size(339, 68);
            grbModificar.TabIndex = 121;
            grbModificar.TabStop = false;
            grbModificar.Text = "Modificar";
            // 
            // btnConfirmar
            // 
            btnConfirmar.Location = new System.Drawing.Point(-1, 267);
            btnConfirmar.Name = "btnConfirmar";
            btnConfirmar.Size = new System.Drawing.Size(75, 23);
            btnConfirmar.TabIndex = 122;
            btnConfirmar.Text = "&Confirmar";
            btnConfirmar.UseVisualStyleBackColor = true;
            btnConfirmar.Click += btnConfirmar_Click;
            // 
            // botnClose
            // 
            botnClose.BackColor = System.Drawing.Color.FromArgb(255, 190, 70);
            botnClose.FlatAppearance.BorderSize = 0;
            botnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            botnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            botnClose.ForeColor = System.Drawing.Color.WhiteSmoke;
            botnClose.Location = new System.Drawing.Point(0, 0);
            botnClose.Name = "botnClose";
            botnClose.Size = new System.Drawing.Size(360, 29);
            botnClose.TabIndex = 123;
            botnClose.Text = "Cambio Punto de Venta y Turno Cajero        X";
            botnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            botnClose.UseVisualStyleBackColor = false;
            botnClose.Click += btnCancelar_Click;
            // 
            // CambioPuntoVentaTurnoCajero
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = Properties.Resources.Tapa_cara_menu;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(360, 302);
            ControlBox = false;
            Controls.Add(botnClose);
            Controls.Add(btnConfirmar);
            Controls.Add(grbModificar);
            Controls.Add(grbDatos);
            Controls.Add(grbCambiar);
            Controls.Add(btnCancelar);
            Controls.Add(btnGrabar);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CambioPuntoVentaTurnoCajero";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            FormClosing += CambioPuntoVentaTurnoCajero_FormClosing;
            Load += CambioPuntoVentaTurnoCajero_Load;
            grbTurno.ResumeLayout(false);
            grbTurno.PerformLayout();
            grbCambiar.ResumeLayout(false);
            grbCambiar.PerformLayout();
            grbDatos.ResumeLayout(false);
            grbDatos.PerformLayout();
            grbModificar.ResumeLayout(false);
            grbModificar.PerformLayout();
            ResumeLayout(false);
        }

        public System.Windows.Forms.ComboBox cmbCajeros;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.Button btnGrabar;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.ComboBox cmbPuntos;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grbTurno;
        private System.Windows.Forms.RadioButton rbTurnoT;
        private System.Windows.Forms.RadioButton rbTurnoM;
        private System.Windows.Forms.TextBox txtTurno;
        private System.Windows.Forms.TextBox txtPunto;
        public System.Windows.Forms.GroupBox grbCambiar;
        private System.Windows.Forms.RadioButton rbtPunto;
        private System.Windows.Forms.RadioButton rbtTurno;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grbDatos;
        public System.Windows.Forms.GroupBox grbModificar;
        public System.Windows.Forms.Button btnConfirmar;
        private System.Windows.Forms.Button botnClose;
    }
}
