using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    public partial class Facturar : Form
    {
        /// <summary>
        /// rbtNit and rbtSinDatos share one CheckedChanged handler; rbtCi has none.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Facturar));
            this.btonEfectivo = new Button();
            this.btonTarjeta = new Button();
            this.txtNit = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtMontoBs = new TextBox();
            this.gbxInformacionCliente = new GroupBox();
            this.btonClientesDelivery = new Button();
            this.lblEmail = new Label();
            this.txtEmail = new TextBox();
            this.label12 = new Label();
            this.txtComplemento = new TextBox();
            this.gbxTipoDocumento = new GroupBox();
            this.rbtSinDatos = new RadioButton();
            this.rbtCi = new RadioButton();
            this.rbtNit = new RadioButton();
            this.cmbNIT = new ComboBox();
            this.btonBuscar = new Button();
            this.label6 = new Label();
            this.label5 = new Label();
            this.txtRazonSocial = new TextBox();
            this.txtCi = new TextBox();
            this.txtNombre = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.numero_6 = new TextBox();
            this.btonteclado = new Button();
            this.txtMontoUs = new TextBox();
            this.btn_11 = new Button();
            this.btonRetroceso = new Button();
            this.btonC = new Button();
            this.btn_10 = new Button();
            this.btn_1 = new Button();
            this.btn_2 = new Button();
            this.btn_3 = new Button();
            this.btn_4 = new Button();
            this.btn_5 = new Button();
            this.btn_6 = new Button();
            this.btn_7 = new Button();
            this.btn_8 = new Button();
            this.btn_9 = new Button();
            this.btn_12 = new Button();
            this.btonCancelar = new Button();
            this.label8 = new Label();
            this.txtCambio = new TextBox();
            this.txtTotal = new TextBox();
            this.txtEntregado = new TextBox();
            this.label9 = new Label();
            this.label10 = new Label();
            this.btonDescontar = new Button();
            this.txtTotal_Neto = new TextBox();
            this.txtPorcentaje = new TextBox();
            this.label11 = new Label();
            this.lblPorcentaje = new Label();
            this.btonAceptar = new Button();
            this.groupBox4 = new GroupBox();
            this.label15 = new Label();
            this.label14 = new Label();
            this.CostoE = new Label();
            this.txtCostodeEnvio = new TextBox();
            this.btonEliminarDescuento = new Button();
            this.txtCambio_Descuento = new TextBox();
            this.label7 = new Label();
            this.btonBorrarRegSuc = new Button();
            this.grdPagos = new FlexCell.Grid();
            this.btonCambiarMoneda = new Button();
            this.btonAgregar = new Button();
            this.btonCuentasPorCobrar = new Button();
            this.lblNumeroFactura = new Label();
            this.fac = new Label();
            this.label16 = new Label();
            this.txtsaldo = new TextBox();
            this.groupBox2 = new GroupBox();
            this.gbxPrioridadDelivery = new GroupBox();
            this.rbtPuedeEsperar = new RadioButton();
            this.rbtInmediata = new RadioButton();
            this.gbxModo = new GroupBox();
            this.rbtFacturar = new RadioButton();
            this.rbtReservaPedido = new RadioButton();
            this.btonOtraFormaPago = new Button();
            this.btonRegistrar = new Button();
            this.botnClose = new Button();
            this.botnPagoOnLine = new Button();
            this.lblPagoOnline = new Label();
            this.gbxNroTarjeta = new GroupBox();
            this.txtNroTarjetaInicial = new TextBox();
            this.txtNroTarjetaFinal = new TextBox();
            this.label23 = new Label();
            this.label22 = new Label();
            this.chkFacturaCorta = new CheckBox();
            this.gbxTipoFactura = new GroupBox();
            this.btnVerificacion = new Button();
            this.gbxInformacionCliente.SuspendLayout();
            this.gbxTipoDocumento.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbxPrioridadDelivery.SuspendLayout();
            this.gbxModo.SuspendLayout();
            this.gbxNroTarjeta.SuspendLayout();
            this.gbxTipoFactura.SuspendLayout();
            this.SuspendLayout();
            // 
            // btonEfectivo
            // 
            this.btonEfectivo.BackColor = Color.DodgerBlue;
            this.btonEfectivo.Location = new Point(20, 220);
            this.btonEfectivo.Name = "btonEfectivo";
            this.btonEfectivo.Size = new Size(80, 56);
            this.btonEfectivo.TabIndex = 1;
            this.btonEfectivo.Text = "EFECTIVO";
            this.btonEfectivo.UseVisualStyleBackColor = false;
            this.btonEfectivo.Click += new EventHandler(this.BtonEfectivo_Click);
            // 
            // btonTarjeta
            // 
            this.btonTarjeta.BackColor = Color.WhiteSmoke;
            this.btonTarjeta.Location = new Point(106, 220);
            this.btonTarjeta.Name = "btonTarjeta";
            this.btonTarjeta.Size = new Size(80, 56);
            this.btonTarjeta.TabIndex = 2;
            this.btonTarjeta.Text = "TARJETA";
            this.btonTarjeta.UseVisualStyleBackColor = false;
            this.btonTarjeta.Click += new EventHandler(this.BtonTarjeta_Click);
            // 
            // txtNit
            // 
            this.txtNit.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtNit.Location = new Point(106, 182);
            this.txtNit.Name = "txtNit";
            this.txtNit.Size = new Size(181, 26);
            this.txtNit.TabIndex = 2;
            this.txtNit.Visible = false;
            this.txtNit.Click += new EventHandler(this.txtNit_Click);
            this.txtNit.TextChanged += new EventHandler(this.txtNIt_TextChanged);
            this.txtNit.Enter += new EventHandler(this.TxtDatosClienteGenerico_Enter);
            this.txtNit.KeyPress += new KeyPressEventHandler(this.txtNit_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(13, 331);
            this.label1.Name = "label1";
            this.label1.Size = new Size(31, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "$us.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(13, 305);
            this.label2.Name = "label2";
            this.label2.Size = new Size(25, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Bs.";
            // 
            // txtMontoBs
            // 
            this.txtMontoBs.Location = new Point(46, 302);
            this.txtMontoBs.Name = "txtMontoBs";
            this.txtMontoBs.Size = new Size(87, 20);
            this.txtMontoBs.TabIndex = 6;
            this.txtMontoBs.TextAlign = HorizontalAlignment.Right;
            this.txtMontoBs.Click += new EventHandler(this.txtMontoBs_Click);
            this.txtMontoBs.Enter += new EventHandler(this.TxtDatosClienteGenerico_Enter);
            this.txtMontoBs.KeyPress += new KeyPressEventHandler(this.txtMontoBs_KeyPress);
            this.txtMontoBs.KeyUp += new KeyEventHandler(this.txtMontoBs_KeyUp);
            // 
            // gbxInformacionCliente
            // 
            this.gbxInformacionCliente.BackColor = Color.Transparent;
            this.gbxInformacionCliente.Controls.Add(this.btonClientesDelivery);
            this.gbxInformacionCliente.Controls.Add(this.lblEmail);
            this.gbxInformacionCliente.Controls.Add(this.txtEmail);
            this.gbxInformacionCliente.Controls.Add(this.label12);
            this.gbxInformacionCliente.Controls.Add(this.txtComplemento);
            this.gbxInformacionCliente.Controls.Add(this.gbxTipoDocumento);
            this.gbxInformacionCliente.Controls.Add(this.cmbNIT);
            this.gbxInformacionCliente.Controls.Add(this.btonBuscar);
            this.gbxInformacionCliente.Controls.Add(this.label6);
            this.gbxInformacionCliente.Controls.Add(this.label5);
            this.gbxInformacionCliente.Controls.Add(this.txtRazonSocial);
            this.gbxInformacionCliente.Controls.Add(this.txtCi);
            this.gbxInformacionCliente.Controls.Add(this.txtNombre);
            this.gbxInformacionCliente.Controls.Add(this.label4);
            this.gbxInformacionCliente.Controls.Add(this.label3);
            this.gbxInformacionCliente.Controls.Add(this.numero_6);
            this.gbxInformacionCliente.Controls.Add(this.txtNit);
            this.gbxInformacionCliente.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.gbxInformacionCliente.Location = new Point(7, 29);
            this.gbxInformacionCliente.Name = "gbxInformacionCliente";
            this.gbxInformacionCliente.Size = new Size(530, 184);
            this.gbxInformacionCliente.TabIndex = 0;
            this.gbxInformacionCliente.TabStop = false;
            this.gbxInformacionCliente.Text = "INFORMACION DEL CLIENTE";
            // 
            // btonClientesDelivery
            // 
            this.btonClientesDelivery.BackColor = SystemColors.ButtonHighlight;
            this.btonClientesDelivery.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btonClientesDelivery.ForeColor = SystemColors.ControlText;
            this.btonClientesDelivery.Location = new Point(9, 23);
            this.btonClientesDelivery.Name = "btonClientesDelivery";
            this.btonClientesDelivery.Size = new Size(119, 43);
            this.btonClientesDelivery.TabIndex = 67;
            this.btonClientesDelivery.Text = "Cliente Empresa Delivery";
            this.btonClientesDelivery.UseVisualStyleBackColor = false;
            this.btonClientesDelivery.Click += new EventHandler(this.btonClientesDelivery_Click);
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.Location = new Point(57, 155);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new Size(47, 16);
            this.lblEmail.TabIndex = 62;
            this.lblEmail.Text = "Email";
            // 
            // txtEmail
            // 
            this.txtEmail.CharacterCasing = CharacterCasing.Lower;
            this.txtEmail.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.Location = new Point(108, 151);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(312, 26);
            this.txtEmail.TabIndex = 5;
            this.txtEmail.Leave += new EventHandler(this.txtEmail_Leave);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new Point(316, 68);
            this.label12.Name = "label12";
            this.label12.Size = new Size(96, 15);
            this.label12.TabIndex = 60;
            this.label12.Text = "Complemento";
            // 
            // txtComplemento
            // 
            this.txtComplemento.Enabled = false;
            this.txtComplemento.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtComplemento.Location = new Point(318, 86);
            this.txtComplemento.MaxLength = 3;
            this.txtComplemento.Name = "txtComplemento";
            this.txtComplemento.Size = new Size(56, 26);
            this.txtComplemento.TabIndex = 2;
            this.txtComplemento.KeyPress += new KeyPressEventHandler(this.txtComplemento_KeyPress);
            // 
            // gbxTipoDocumento
            // 
            this.gbxTipoDocumento.Controls.Add(this.rbtSinDatos);
            this.gbxTipoDocumento.Controls.Add(this.rbtCi);
            this.gbxTipoDocumento.Controls.Add(this.rbtNit);
            this.gbxTipoDocumento.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.gbxTipoDocumento.Location = new Point(177, 14);
            this.gbxTipoDocumento.Name = "gbxTipoDocumento";
            this.gbxTipoDocumento.Size = new Size(249, 53);
            this.gbxTipoDocumento.TabIndex = 0;
            this.gbxTipoDocumento.TabStop = false;
            this.gbxTipoDocumento.Text = "Tipo Documento";
            // 
            // rbtSinDatos
            // 
            this.rbtSinDatos.Appearance = Appearance.Button;
            this.rbtSinDatos.AutoSize = true;
            this.rbtSinDatos.BackColor = SystemColors.Control;
            this.rbtSinDatos.FlatAppearance.BorderSize = 0;
            this.rbtSinDatos.FlatAppearance.CheckedBackColor = Color.FromArgb(255, 255, 128);
            this.rbtSinDatos.FlatStyle = FlatStyle.Flat;
            this.rbtSinDatos.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.rbtSinDatos.Location = new Point(113, 18);
            this.rbtSinDatos.Name = "rbtSinDatos";
            this.rbtSinDatos.Size = new Size(124, 25);
            this.rbtSinDatos.TabIndex = 2;
            this.rbtSinDatos.Text = "Cliente Genérico";
            this.rbtSinDatos.TextAlign = ContentAlignment.MiddleCenter;
            this.rbtSinDatos.UseVisualStyleBackColor = false;
            this.rbtSinDatos.CheckedChanged += new EventHandler(this.rbtNit_CheckedChanged);
            // 
            // rbtCi
            // 
            this.rbtCi.Appearance = Appearance.Button;
            this.rbtCi.AutoSize = true;
            this.rbtCi.BackColor = SystemColors.Control;
            this.rbtCi.FlatAppearance.BorderSize = 0;
            this.rbtCi.FlatAppearance.CheckedBackColor = Color.FromArgb(255, 255, 128);
            this.rbtCi.FlatStyle = FlatStyle.Flat;
            this.rbtCi.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.rbtCi.Location = new Point(60, 19);
            this.rbtCi.Name = "rbtCi";
            this.rbtCi.Size = new Size(38, 25);
            this.rbtCi.TabIndex = 1;
            this.rbtCi.Text = "C.I.";
            this.rbtCi.TextAlign = ContentAlignment.MiddleCenter;
            this.rbtCi.UseVisualStyleBackColor = false;
            // 
            // rbtNit
            // 
            this.rbtNit.Appearance = Appearance.Button;
            this.rbtNit.AutoSize = true;
            this.rbtNit.BackColor = Color.WhiteSmoke;
            this.rbtNit.Checked = true;
            this.rbtNit.FlatAppearance.BorderSize = 0;
            this.rbtNit.FlatAppearance.CheckedBackColor = Color.FromArgb(255, 255, 128);
            this.rbtNit.FlatStyle = FlatStyle.Flat;
            this.rbtNit.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.rbtNit.Location = new Point(10, 19);
            this.rbtNit.Name = "rbtNit";
            this.rbtNit.Size = new Size(35, 25);
            this.rbtNit.TabIndex = 0;
            this.rbtNit.TabStop = true;
            this.rbtNit.Text = "Nit";
            this.rbtNit.TextAlign = ContentAlignment.MiddleCenter;
            this.rbtNit.UseVisualStyleBackColor = false;
            this.rbtNit.CheckedChanged += new EventHandler(this.rbtNit_CheckedChanged);
            // 
            // cmbNIT
            // 
            this.cmbNIT.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbNIT.FormattingEnabled = true;
            this.cmbNIT.Location = new Point(106, 183);
            this.cmbNIT.MaxLength = 150;
            this.cmbNIT.Name = "cmbNIT";
            this.cmbNIT.Size = new Size(414, 28);
            this.cmbNIT.TabIndex = 55;
            this.cmbNIT.Visible = false;
            this.cmbNIT.SelectedIndexChanged += new EventHandler(this.cmbNIT_SelectedIndexChanged);
            this.cmbNIT.TextChanged += new EventHandler(this.cmbNIT_TextChanged);
            // 
            // btonBuscar
            // 
            this.btonBuscar.Location = new Point(446, 83);
            this.btonBuscar.Name = "btonBuscar";
            this.btonBuscar.Size = new Size(75, 32);
            this.btonBuscar.TabIndex = 3;
            this.btonBuscar.Text = "Buscar";
            this.btonBuscar.UseVisualStyleBackColor = true;
            this.btonBuscar.Click += new EventHandler(this.btonBuscar_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(426, 174);
            this.label6.Name = "label6";
            this.label6.Size = new Size(100, 16);
            this.label6.TabIndex = 7;
            this.label6.Text = "Razon Social";
            this.label6.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(483, 155);
            this.label5.Name = "label5";
            this.label5.Size = new Size(33, 16);
            this.label5.TabIndex = 8;
            this.label5.Text = "NIT";
            this.label5.Visible = false;
            // 
            // txtRazonSocial
            // 
            this.txtRazonSocial.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtRazonSocial.Location = new Point(106, 184);
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.Size = new Size(413, 26);
            this.txtRazonSocial.TabIndex = 3;
            this.txtRazonSocial.Visible = false;
            this.txtRazonSocial.Click += new EventHandler(this.txtRazonSocial_Click);
            this.txtRazonSocial.TextChanged += new EventHandler(this.txtRazonSocial_TextChanged);
            this.txtRazonSocial.Enter += new EventHandler(this.txtRazonSocial_Enter);
            // 
            // txtCi
            // 
            this.txtCi.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtCi.Location = new Point(107, 85);
            this.txtCi.Name = "txtCi";
            this.txtCi.Size = new Size(205, 26);
            this.txtCi.TabIndex = 1;
            this.txtCi.Click += new EventHandler(this.txtCi_Click);
            this.txtCi.TextChanged += new EventHandler(this.txtCi_TextChanged);
            this.txtCi.Enter += new EventHandler(this.TxtDatosClienteGenerico_Enter);
            this.txtCi.KeyDown += new KeyEventHandler(this.txtCi_KeyDown);
            this.txtCi.KeyPress += new KeyPressEventHandler(this.txtCi_KeyPress);
            this.txtCi.KeyUp += new KeyEventHandler(this.txtCi_KeyUp);
            this.txtCi.Leave += new EventHandler(this.txtCi_Leave);
            // 
            // txtNombre
            // 
            this.txtNombre.CharacterCasing = CharacterCasing.Upper;
            this.txtNombre.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtNombre.Location = new Point(107, 118);
            this.txtNombre.MaxLength = 150;
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(414, 26);
            this.txtNombre.TabIndex = 4;
            this.txtNombre.Click += new EventHandler(this.txtNombre_Click);
            this.txtNombre.TextChanged += new EventHandler(this.txtNombre_TextChanged);
            this.txtNombre.Enter += new EventHandler(this.txtNombre_Enter);
            this.txtNombre.KeyPress += new KeyPressEventHandler(this.txtNombre_KeyPress);
            this.txtNombre.KeyUp += new KeyEventHandler(this.txtNombre_KeyUp);
            this.txtNombre.Leave += new EventHandler(this.txtNombre_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(5, 124);
            this.label4.Name = "label4";
            this.label4.Size = new Size(100, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "Razon Social";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(52, 91);
            this.label3.Name = "label3";
            this.label3.Size = new Size(52, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "CI/NIT";
            // 
            // numero_6
            // 
            this.numero_6.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.numero_6.Location = new Point(106, 182);
            this.numero_6.Name = "numero_6";
            this.numero_6.Size = new Size(413, 26);
            this.numero_6.TabIndex = 50;
            this.numero_6.Visible = false;
            // 
            // btonteclado
            // 
            this.btonteclado.Location = new Point(696, 608);
            this.btonteclado.Name = "btonteclado";
            this.btonteclado.Size = new Size(75, 46);
            this.btonteclado.TabIndex = 54;
            this.btonteclado.Text = "TECLADO";
            this.btonteclado.UseVisualStyleBackColor = true;
            this.btonteclado.Visible = false;
            this.btonteclado.Click += new EventHandler(this.btonTeclado_Click);
            // 
            // txtMontoUs
            // 
            this.txtMontoUs.Enabled = false;
            this.txtMontoUs.Location = new Point(46, 328);
            this.txtMontoUs.MaxLength = 4;
            this.txtMontoUs.Name = "txtMontoUs";
            this.txtMontoUs.Size = new Size(87, 20);
            this.txtMontoUs.TabIndex = 7;
            this.txtMontoUs.TextAlign = HorizontalAlignment.Right;
            this.txtMontoUs.Click += new EventHandler(this.txtMontoUs_Click);
            this.txtMontoUs.Enter += new EventHandler(this.TxtDatosClienteGenerico_Enter);
            this.txtMontoUs.KeyPress += new KeyPressEventHandler(this.txtMontoUs_KeyPress);
            this.txtMontoUs.KeyUp += new KeyEventHandler(this.txtMontoUs_KeyUp);
            // 
            // btn_11
            // 
            this.btn_11.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_11.ForeColor = SystemColors.ControlText;
            this.btn_11.Location = new Point(705, 378);
            this.btn_11.Name = "btn_11";
            this.btn_11.Size = new Size(75, 85);
            this.btn_11.TabIndex = 47;
            this.btn_11.Text = ".";
            this.btn_11.UseVisualStyleBackColor = true;
            // 
            // btonRetroceso
            // 
            this.btonRetroceso.Font = new Font("Microsoft Sans Serif", 30F);
            this.btonRetroceso.ForeColor = SystemColors.ControlText;
            this.btonRetroceso.Location = new Point(624, 34);
            this.btonRetroceso.Name = "btonRetroceso";
            this.btonRetroceso.Size = new Size(156, 65);
            this.btonRetroceso.TabIndex = 46;
            this.btonRetroceso.Text = "←";
            this.btonRetroceso.UseVisualStyleBackColor = true;
            this.btonRetroceso.Click += new EventHandler(this.btonRetroceso_Click);
            // 
            // btonC
            // 
            this.btonC.Font = new Font("Microsoft Sans Serif", 30F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btonC.ForeColor = SystemColors.ControlText;
            this.btonC.Location = new Point(543, 34);
            this.btonC.Name = "btonC";
            this.btonC.Size = new Size(75, 65);
            this.btonC.TabIndex = 45;
            this.btonC.Text = "C";
            this.btonC.UseVisualStyleBackColor = true;
            this.btonC.Click += new EventHandler(this.btonC_Click);
            // 
            // btn_10
            // 
            this.btn_10.Font = new Font("Microsoft Sans Serif", 40F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btn_10.ForeColor = SystemColors.ControlText;
            this.btn_10.Location = new Point(543, 378);
            this.btn_10.Name = "btn_10";
            this.btn_10.Size = new Size(156, 85);
            this.btn_10.TabIndex = 34;
            this.btn_10.Text = "0";
            this.btn_10.UseVisualStyleBackColor = true;
            // 
            // btn_1
            // 
            this.btn_1.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_1.ForeColor = SystemColors.ControlText;
            this.btn_1.Location = new Point(543, 287);
            this.btn_1.Name = "btn_1";
            this.btn_1.Size = new Size(75, 85);
            this.btn_1.TabIndex = 35;
            this.btn_1.Tag = "";
            this.btn_1.Text = "1";
            this.btn_1.UseVisualStyleBackColor = true;
            // 
            // btn_2
            // 
            this.btn_2.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_2.ForeColor = SystemColors.ControlText;
            this.btn_2.Location = new Point(624, 287);
            this.btn_2.Name = "btn_2";
            this.btn_2.Size = new Size(75, 85);
            this.btn_2.TabIndex = 36;
            this.btn_2.Text = "2";
            this.btn_2.UseVisualStyleBackColor = true;
            // 
            // btn_3
            // 
            this.btn_3.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_3.ForeColor = SystemColors.ControlText;
            this.btn_3.Location = new Point(705, 287);
            this.btn_3.Name = "btn_3";
            this.btn_3.Size = new Size(75, 85);
            this.btn_3.TabIndex = 37;
            this.btn_3.Text = "3";
            this.btn_3.UseVisualStyleBackColor = true;
            // 
            // btn_4
            // 
            this.btn_4.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_4.ForeColor = SystemColors.ControlText;
            this.btn_4.Location = new Point(543, 196);
            this.btn_4.Name = "btn_4";
            this.btn_4.Size = new Size(75, 85);
            this.btn_4.TabIndex = 38;
            this.btn_4.Text = "4";
            this.btn_4.UseVisualStyleBackColor = true;
            // 
            // btn_5
            // 
            this.btn_5.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_5.ForeColor = SystemColors.ControlText;
            this.btn_5.Location = new Point(624, 196);
            this.btn_5.Name = "btn_5";
            this.btn_5.Size = new Size(75, 85);
            this.btn_5.TabIndex = 39;
            this.btn_5.Text = "5";
            this.btn_5.UseVisualStyleBackColor = true;
            // 
            // btn_6
            // 
            this.btn_6.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_6.ForeColor = SystemColors.ControlText;
            this.btn_6.Location = new Point(705, 196);
            this.btn_6.Name = "btn_6";
            this.btn_6.Size = new Size(75, 85);
            this.btn_6.TabIndex = 40;
            this.btn_6.Text = "6";
            this.btn_6.UseVisualStyleBackColor = true;
            // 
            // btn_7
            // 
            this.btn_7.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_7.ForeColor = SystemColors.ControlText;
            this.btn_7.Location = new Point(543, 105);
            this.btn_7.Name = "btn_7";
            this.btn_7.Size = new Size(75, 85);
            this.btn_7.TabIndex = 41;
            this.btn_7.Text = "7";
            this.btn_7.UseVisualStyleBackColor = true;
            // 
            // btn_8
            // 
            this.btn_8.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_8.ForeColor = SystemColors.ControlText;
            this.btn_8.Location = new Point(624, 105);
            this.btn_8.Name = "btn_8";
            this.btn_8.Size = new Size(75, 85);
            this.btn_8.TabIndex = 42;
            this.btn_8.Text = "8";
            this.btn_8.UseVisualStyleBackColor = true;
            // 
            // btn_9
            // 
            this.btn_9.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_9.ForeColor = SystemColors.ControlText;
            this.btn_9.Location = new Point(705, 105);
            this.btn_9.Name = "btn_9";
            this.btn_9.Size = new Size(75, 85);
            this.btn_9.TabIndex = 43;
            this.btn_9.Text = "9";
            this.btn_9.UseVisualStyleBackColor = true;
            // 
            // btn_12
            // 
            this.btn_12.Font = new Font("Microsoft Sans Serif", 40F);
            this.btn_12.ForeColor = SystemColors.ActiveCaptionText;
            this.btn_12.Location = new Point(621, 379);
            this.btn_12.Name = "btn_12";
            this.btn_12.Size = new Size(75, 85);
            this.btn_12.TabIndex = 48;
            this.btn_12.Text = "(:";
            this.btn_12.UseVisualStyleBackColor = true;
            this.btn_12.Visible = false;
            // 
            // btonCancelar
            // 
            this.btonCancelar.Location = new Point(678, 479);
            this.btonCancelar.Name = "btonCancelar";
            this.btonCancelar.Size = new Size(85, 65);
            this.btonCancelar.TabIndex = 13;
            this.btonCancelar.Text = "CANCELAR";
            this.btonCancelar.UseVisualStyleBackColor = true;
            this.btonCancelar.Click += new EventHandler(this.btonCancelar_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = Color.Red;
            this.label8.Location = new Point(211, 206);
            this.label8.Name = "label8";
            this.label8.Size = new Size(61, 16);
            this.label8.TabIndex = 6;
            this.label8.Text = "Cambio";
            // 
            // txtCambio
            // 
            this.txtCambio.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtCambio.ForeColor = Color.Red;
            this.txtCambio.Location = new Point(287, 202);
            this.txtCambio.Name = "txtCambio";
            this.txtCambio.ReadOnly = true;
            this.txtCambio.Size = new Size(102, 26);
            this.txtCambio.TabIndex = 12;
            this.txtCambio.TextAlign = HorizontalAlignment.Right;
            // 
            // txtTotal
            // 
            this.txtTotal.Enabled = false;
            this.txtTotal.Location = new Point(287, 169);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.Size = new Size(102, 20);
            this.txtTotal.TabIndex = 11;
            this.txtTotal.TextAlign = HorizontalAlignment.Right;
            // 
            // txtEntregado
            // 
            this.txtEntregado.Enabled = false;
            this.txtEntregado.Location = new Point(287, 143);
            this.txtEntregado.Name = "txtEntregado";
            this.txtEntregado.Size = new Size(102, 20);
            this.txtEntregado.TabIndex = 10;
            this.txtEntregado.TextAlign = HorizontalAlignment.Right;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new Point(211, 172);
            this.label9.Name = "label9";
            this.label9.Size = new Size(36, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Total";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new Point(211, 146);
            this.label10.Name = "label10";
            this.label10.Size = new Size(65, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Entregado";
            // 
            // btonDescontar
            // 
            this.btonDescontar.Location = new Point(15, 248);
            this.btonDescontar.Name = "btonDescontar";
            this.btonDescontar.Size = new Size(185, 30);
            this.btonDescontar.TabIndex = 1;
            this.btonDescontar.Text = "DESCONTAR";
            this.btonDescontar.UseVisualStyleBackColor = true;
            this.btonDescontar.Click += new EventHandler(this.btonDescontar_Click);
            // 
            // txtTotal_Neto
            // 
            this.txtTotal_Neto.Enabled = false;
            this.txtTotal_Neto.Location = new Point(300, 269);
            this.txtTotal_Neto.Name = "txtTotal_Neto";
            this.txtTotal_Neto.Size = new Size(89, 20);
            this.txtTotal_Neto.TabIndex = 14;
            this.txtTotal_Neto.TextAlign = HorizontalAlignment.Right;
            // 
            // txtPorcentaje
            // 
            this.txtPorcentaje.Enabled = false;
            this.txtPorcentaje.Location = new Point(300, 243);
            this.txtPorcentaje.Name = "txtPorcentaje";
            this.txtPorcentaje.Size = new Size(89, 20);
            this.txtPorcentaje.TabIndex = 13;
            this.txtPorcentaje.Text = "0.00";
            this.txtPorcentaje.TextAlign = HorizontalAlignment.Right;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new Point(211, 272);
            this.label11.Name = "label11";
            this.label11.Size = new Size(67, 13);
            this.label11.TabIndex = 1;
            this.label11.Text = "Total Neto";
            // 
            // lblPorcentaje
            // 
            this.lblPorcentaje.AutoSize = true;
            this.lblPorcentaje.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPorcentaje.Location = new Point(211, 246);
            this.lblPorcentaje.Name = "lblPorcentaje";
            this.lblPorcentaje.Size = new Size(89, 13);
            this.lblPorcentaje.TabIndex = 0;
            this.lblPorcentaje.Text = "Porcentaje (%)";
            // 
            // btonAceptar
            // 
            this.btonAceptar.Location = new Point(543, 479);
            this.btonAceptar.Name = "btonAceptar";
            this.btonAceptar.Size = new Size(85, 65);
            this.btonAceptar.TabIndex = 12;
            this.btonAceptar.Text = "ACEPTAR";
            this.btonAceptar.UseVisualStyleBackColor = true;
            this.btonAceptar.Click += new EventHandler(this.btonAceptar_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = Color.Transparent;
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.CostoE);
            this.groupBox4.Controls.Add(this.txtCostodeEnvio);
            this.groupBox4.Controls.Add(this.btonEliminarDescuento);
            this.groupBox4.Controls.Add(this.txtCambio_Descuento);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.btonDescontar);
            this.groupBox4.Controls.Add(this.txtTotal_Neto);
            this.groupBox4.Controls.Add(this.txtPorcentaje);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.txtCambio);
            this.groupBox4.Controls.Add(this.lblPorcentaje);
            this.groupBox4.Controls.Add(this.txtTotal);
            this.groupBox4.Controls.Add(this.btonBorrarRegSuc);
            this.groupBox4.Controls.Add(this.txtEntregado);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.grdPagos);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.Location = new Point(14, 355);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(413, 329);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "LISTA DE PAGOS";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new Point(26, 212);
            this.label15.Name = "label15";
            this.label15.Size = new Size(94, 20);
            this.label15.TabIndex = 21;
            this.label15.Text = "                 ";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new Point(26, 188);
            this.label14.Name = "label14";
            this.label14.Size = new Size(170, 20);
            this.label14.TabIndex = 20;
            this.label14.Text = "Cotización del Dolar";
            // 
            // CostoE
            // 
            this.CostoE.AutoSize = true;
            this.CostoE.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.CostoE.Location = new Point(27, 235);
            this.CostoE.Name = "CostoE";
            this.CostoE.Size = new Size(93, 13);
            this.CostoE.TabIndex = 18;
            this.CostoE.Text = "Costo de Envio";
            this.CostoE.Visible = false;
            // 
            // txtCostodeEnvio
            // 
            this.txtCostodeEnvio.Enabled = false;
            this.txtCostodeEnvio.Location = new Point(125, 232);
            this.txtCostodeEnvio.Name = "txtCostodeEnvio";
            this.txtCostodeEnvio.Size = new Size(80, 20);
            this.txtCostodeEnvio.TabIndex = 19;
            this.txtCostodeEnvio.TextAlign = HorizontalAlignment.Right;
            this.txtCostodeEnvio.Visible = false;
            // 
            // btonEliminarDescuento
            // 
            this.btonEliminarDescuento.Location = new Point(15, 284);
            this.btonEliminarDescuento.Name = "btonEliminarDescuento";
            this.btonEliminarDescuento.Size = new Size(185, 30);
            this.btonEliminarDescuento.TabIndex = 2;
            this.btonEliminarDescuento.Text = "ELIMINAR DESCUENTO";
            this.btonEliminarDescuento.UseVisualStyleBackColor = true;
            this.btonEliminarDescuento.Click += new EventHandler(this.btonEliminarDescuento_Click);
            // 
            // txtCambio_Descuento
            // 
            this.txtCambio_Descuento.Enabled = false;
            this.txtCambio_Descuento.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtCambio_Descuento.Location = new Point(300, 295);
            this.txtCambio_Descuento.Name = "txtCambio_Descuento";
            this.txtCambio_Descuento.Size = new Size(89, 26);
            this.txtCambio_Descuento.TabIndex = 16;
            this.txtCambio_Descuento.TextAlign = HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new Point(212, 300);
            this.label7.Name = "label7";
            this.label7.Size = new Size(61, 16);
            this.label7.TabIndex = 15;
            this.label7.Text = "Cambio";
            // 
            // btonBorrarRegSuc
            // 
            this.btonBorrarRegSuc.Location = new Point(15, 143);
            this.btonBorrarRegSuc.Name = "btonBorrarRegSuc";
            this.btonBorrarRegSuc.Size = new Size(190, 28);
            this.btonBorrarRegSuc.TabIndex = 0;
            this.btonBorrarRegSuc.Text = "Borrar RegSuc";
            this.btonBorrarRegSuc.UseVisualStyleBackColor = true;
            this.btonBorrarRegSuc.Click += new EventHandler(this.btonBorrarRegSuc_Click);
            // 
            // grdPagos
            // 
            this.grdPagos.BackColorBkg = Color.White;
            this.grdPagos.CheckedImage = ((Bitmap)(resources.GetObject("grdPagos.CheckedImage")));
            this.grdPagos.Cols = 8;
            this.grdPagos.DefaultFont = new Font("Tahoma", 9.75F);
            this.grdPagos.DisplayRowNumber = true;
            this.grdPagos.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.grdPagos.GridColor = Color.FromArgb(192, 192, 192);
            ((Control)this.grdPagos).Location = new Point(16, 19);
            this.grdPagos.MultiSelect = false;
            ((Control)this.grdPagos).Name = "grdPagos";
            this.grdPagos.Rows = 1;
            this.grdPagos.SelectionMode = FlexCell.SelectionModeEnum.ByRow;
            ((Control)this.grdPagos).Size = new Size(382, 114);
            ((Control)this.grdPagos).TabIndex = 13;
            this.grdPagos.UncheckedImage = ((Bitmap)(resources.GetObject("grdPagos.UncheckedImage")));
            // 
            // btonCambiarMoneda
            // 
            this.btonCambiarMoneda.Location = new Point(184, 301);
            this.btonCambiarMoneda.Name = "btonCambiarMoneda";
            this.btonCambiarMoneda.Size = new Size(64, 45);
            this.btonCambiarMoneda.TabIndex = 9;
            this.btonCambiarMoneda.Text = "Cambiar \r\nMoneda";
            this.btonCambiarMoneda.UseVisualStyleBackColor = true;
            this.btonCambiarMoneda.Click += new EventHandler(this.btonCambiarMoneda_Click);
            // 
            // btonAgregar
            // 
            this.btonAgregar.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btonAgregar.Location = new Point(274, 300);
            this.btonAgregar.Name = "btonAgregar";
            this.btonAgregar.Size = new Size(83, 48);
            this.btonAgregar.TabIndex = 8;
            this.btonAgregar.Text = "Agregar\r\n↓";
            this.btonAgregar.UseVisualStyleBackColor = true;
            this.btonAgregar.Click += new EventHandler(this.btonAgregar_Click);
            // 
            // btonCuentasPorCobrar
            // 
            this.btonCuentasPorCobrar.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btonCuentasPorCobrar.Location = new Point(455, 225);
            this.btonCuentasPorCobrar.Name = "btonCuentasPorCobrar";
            this.btonCuentasPorCobrar.Size = new Size(82, 59);
            this.btonCuentasPorCobrar.TabIndex = 3;
            this.btonCuentasPorCobrar.Text = "Cuentas por Cobrar";
            this.btonCuentasPorCobrar.UseVisualStyleBackColor = true;
            this.btonCuentasPorCobrar.Click += new EventHandler(this.btonCuentasPorCobrar_Click);
            // 
            // lblNumeroFactura
            // 
            this.lblNumeroFactura.BackColor = Color.Transparent;
            this.lblNumeroFactura.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblNumeroFactura.Location = new Point(536, 600);
            this.lblNumeroFactura.Name = "lblNumeroFactura";
            this.lblNumeroFactura.Size = new Size(160, 20);
            this.lblNumeroFactura.TabIndex = 59;
            this.lblNumeroFactura.Text = "Nro Factura:";
            // 
            // fac
            // 
            this.fac.AutoSize = true;
            this.fac.BackColor = Color.Transparent;
            this.fac.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.fac.Location = new Point(692, 600);
            this.fac.Name = "fac";
            this.fac.Size = new Size(17, 20);
            this.fac.TabIndex = 60;
            this.fac.Text = "  ";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(18, 23);
            this.label16.Name = "label16";
            this.label16.Size = new Size(34, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Saldo";
            this.label16.Visible = false;
            // 
            // txtsaldo
            // 
            this.txtsaldo.Enabled = false;
            this.txtsaldo.Location = new Point(54, 20);
            this.txtsaldo.Name = "txtsaldo";
            this.txtsaldo.Size = new Size(165, 20);
            this.txtsaldo.TabIndex = 1;
            this.txtsaldo.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.Controls.Add(this.txtsaldo);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Location = new Point(542, 551);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(230, 45);
            this.groupBox2.TabIndex = 54;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Cuentas por Cobrar";
            this.groupBox2.Visible = false;
            // 
            // gbxPrioridadDelivery
            // 
            this.gbxPrioridadDelivery.Controls.Add(this.rbtPuedeEsperar);
            this.gbxPrioridadDelivery.Controls.Add(this.rbtInmediata);
            this.gbxPrioridadDelivery.Enabled = false;
            this.gbxPrioridadDelivery.Location = new Point(532, 546);
            this.gbxPrioridadDelivery.Name = "gbxPrioridadDelivery";
            this.gbxPrioridadDelivery.Size = new Size(237, 45);
            this.gbxPrioridadDelivery.TabIndex = 62;
            this.gbxPrioridadDelivery.TabStop = false;
            this.gbxPrioridadDelivery.Text = "Prioridad";
            this.gbxPrioridadDelivery.Visible = false;
            // 
            // rbtPuedeEsperar
            // 
            this.rbtPuedeEsperar.AutoSize = true;
            this.rbtPuedeEsperar.Checked = true;
            this.rbtPuedeEsperar.Location = new Point(131, 18);
            this.rbtPuedeEsperar.Name = "rbtPuedeEsperar";
            this.rbtPuedeEsperar.Size = new Size(95, 17);
            this.rbtPuedeEsperar.TabIndex = 1;
            this.rbtPuedeEsperar.TabStop = true;
            this.rbtPuedeEsperar.Text = "Puede Esperar";
            this.rbtPuedeEsperar.UseVisualStyleBackColor = true;
            // 
            // rbtInmediata
            // 
            this.rbtInmediata.AutoSize = true;
            this.rbtInmediata.Location = new Point(13, 18);
            this.rbtInmediata.Name = "rbtInmediata";
            this.rbtInmediata.Size = new Size(71, 17);
            this.rbtInmediata.TabIndex = 0;
            this.rbtInmediata.Text = "Inmediata";
            this.rbtInmediata.UseVisualStyleBackColor = true;
            // 
            // gbxModo
            // 
            this.gbxModo.Controls.Add(this.rbtFacturar);
            this.gbxModo.Controls.Add(this.rbtReservaPedido);
            this.gbxModo.Location = new Point(316, 222);
            this.gbxModo.Name = "gbxModo";
            this.gbxModo.Size = new Size(106, 63);
            this.gbxModo.TabIndex = 5;
            this.gbxModo.TabStop = false;
            this.gbxModo.Text = "Modo";
            // 
            // rbtFacturar
            // 
            this.rbtFacturar.AutoSize = true;
            this.rbtFacturar.Location = new Point(6, 40);
            this.rbtFacturar.Name = "rbtFacturar";
            this.rbtFacturar.Size = new Size(64, 17);
            this.rbtFacturar.TabIndex = 1;
            this.rbtFacturar.TabStop = true;
            this.rbtFacturar.Text = "Facturar";
            this.rbtFacturar.UseVisualStyleBackColor = true;
            this.rbtFacturar.CheckedChanged += new EventHandler(this.rbtFacturar_CheckedChanged);
            // 
            // rbtReservaPedido
            // 
            this.rbtReservaPedido.AutoSize = true;
            this.rbtReservaPedido.Checked = true;
            this.rbtReservaPedido.Location = new Point(6, 19);
            this.rbtReservaPedido.Name = "rbtReservaPedido";
            this.rbtReservaPedido.Size = new Size(101, 17);
            this.rbtReservaPedido.TabIndex = 0;
            this.rbtReservaPedido.TabStop = true;
            this.rbtReservaPedido.Text = "Reserva Pedido";
            this.rbtReservaPedido.UseVisualStyleBackColor = true;
            // 
            // btonOtraFormaPago
            // 
            this.btonOtraFormaPago.BackColor = SystemColors.ButtonHighlight;
            this.btonOtraFormaPago.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btonOtraFormaPago.Location = new Point(357, 227);
            this.btonOtraFormaPago.Name = "btonOtraFormaPago";
            this.btonOtraFormaPago.Size = new Size(90, 56);
            this.btonOtraFormaPago.TabIndex = 64;
            this.btonOtraFormaPago.Text = "Otra Forma de Pago";
            this.btonOtraFormaPago.UseVisualStyleBackColor = false;
            this.btonOtraFormaPago.Click += new EventHandler(this.BtonOtraFormaPago_Click);
            // 
            // btonRegistrar
            // 
            this.btonRegistrar.Location = new Point(536, 480);
            this.btonRegistrar.Name = "btonRegistrar";
            this.btonRegistrar.Size = new Size(85, 65);
            this.btonRegistrar.TabIndex = 11;
            this.btonRegistrar.Text = "REGISTRAR";
            this.btonRegistrar.UseVisualStyleBackColor = true;
            this.btonRegistrar.Click += new EventHandler(this.btonRegistrar_Click);
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.FromArgb(255, 190, 70);
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.WhiteSmoke;
            this.botnClose.Location = new Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(788, 25);
            this.botnClose.TabIndex = 65;
            this.botnClose.Text = "Emisión de la Factura                                                                ";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            // 
            // botnPagoOnLine
            // 
            this.botnPagoOnLine.BackColor = SystemColors.ButtonHighlight;
            this.botnPagoOnLine.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.botnPagoOnLine.Location = new Point(433, 453);
            this.botnPagoOnLine.Name = "botnPagoOnLine";
            this.botnPagoOnLine.Size = new Size(90, 63);
            this.botnPagoOnLine.TabIndex = 66;
            this.botnPagoOnLine.Text = "Pago On Line";
            this.botnPagoOnLine.UseVisualStyleBackColor = false;
            this.botnPagoOnLine.Visible = false;
            this.botnPagoOnLine.Click += new EventHandler(this.btnPagoOnLine_Click);
            // 
            // lblPagoOnline
            // 
            this.lblPagoOnline.AutoSize = true;
            this.lblPagoOnline.BackColor = Color.Transparent;
            this.lblPagoOnline.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPagoOnline.ForeColor = Color.Red;
            this.lblPagoOnline.Location = new Point(370, 293);
            this.lblPagoOnline.Name = "lblPagoOnline";
            this.lblPagoOnline.Size = new Size(0, 15);
            this.lblPagoOnline.TabIndex = 56;
            this.lblPagoOnline.Visible = false;
            // 
            // gbxNroTarjeta
            // 
            this.gbxNroTarjeta.BackColor = Color.Transparent;
            this.gbxNroTarjeta.Controls.Add(this.txtNroTarjetaInicial);
            this.gbxNroTarjeta.Controls.Add(this.txtNroTarjetaFinal);
            this.gbxNroTarjeta.Controls.Add(this.label23);
            this.gbxNroTarjeta.Controls.Add(this.label22);
            this.gbxNroTarjeta.Enabled = false;
            this.gbxNroTarjeta.ForeColor = SystemColors.ControlText;
            this.gbxNroTarjeta.Location = new Point(204, 215);
            this.gbxNroTarjeta.Name = "gbxNroTarjeta";
            this.gbxNroTarjeta.Size = new Size(106, 75);
            this.gbxNroTarjeta.TabIndex = 4;
            this.gbxNroTarjeta.TabStop = false;
            this.gbxNroTarjeta.Text = "Nro. Tarjeta";
            // 
            // txtNroTarjetaInicial
            // 
            this.txtNroTarjetaInicial.CharacterCasing = CharacterCasing.Upper;
            this.txtNroTarjetaInicial.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtNroTarjetaInicial.ForeColor = Color.Black;
            this.txtNroTarjetaInicial.Location = new Point(51, 16);
            this.txtNroTarjetaInicial.MaxLength = 4;
            this.txtNroTarjetaInicial.Name = "txtNroTarjetaInicial";
            this.txtNroTarjetaInicial.Size = new Size(45, 26);
            this.txtNroTarjetaInicial.TabIndex = 58;
            this.txtNroTarjetaInicial.KeyPress += new KeyPressEventHandler(this.txtNroTarjetaInicial_KeyPress);
            // 
            // txtNroTarjetaFinal
            // 
            this.txtNroTarjetaFinal.CharacterCasing = CharacterCasing.Upper;
            this.txtNroTarjetaFinal.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtNroTarjetaFinal.ForeColor = Color.Black;
            this.txtNroTarjetaFinal.Location = new Point(51, 44);
            this.txtNroTarjetaFinal.MaxLength = 4;
            this.txtNroTarjetaFinal.Name = "txtNroTarjetaFinal";
            this.txtNroTarjetaFinal.Size = new Size(45, 26);
            this.txtNroTarjetaFinal.TabIndex = 66;
            this.txtNroTarjetaFinal.KeyPress += new KeyPressEventHandler(this.txtNroTarjetaInicial_KeyPress);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.BackColor = Color.Transparent;
            this.label23.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = SystemColors.ControlText;
            this.label23.Location = new Point(6, 46);
            this.label23.Name = "label23";
            this.label23.Size = new Size(38, 17);
            this.label23.TabIndex = 67;
            this.label23.Text = "Final";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.BackColor = Color.Transparent;
            this.label22.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = SystemColors.ControlText;
            this.label22.Location = new Point(6, 21);
            this.label22.Name = "label22";
            this.label22.Size = new Size(43, 17);
            this.label22.TabIndex = 58;
            this.label22.Text = "Inicial";
            // 
            // chkFacturaCorta
            // 
            this.chkFacturaCorta.AutoSize = true;
            this.chkFacturaCorta.BackColor = Color.Transparent;
            this.chkFacturaCorta.Checked = true;
            this.chkFacturaCorta.CheckState = CheckState.Checked;
            this.chkFacturaCorta.Location = new Point(6, 28);
            this.chkFacturaCorta.Name = "chkFacturaCorta";
            this.chkFacturaCorta.Size = new Size(103, 17);
            this.chkFacturaCorta.TabIndex = 67;
            this.chkFacturaCorta.Text = "Factura Corta";
            this.chkFacturaCorta.UseVisualStyleBackColor = false;
            // 
            // gbxTipoFactura
            // 
            this.gbxTipoFactura.BackColor = Color.Transparent;
            this.gbxTipoFactura.Controls.Add(this.chkFacturaCorta);
            this.gbxTipoFactura.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.gbxTipoFactura.ForeColor = SystemColors.ControlText;
            this.gbxTipoFactura.Location = new Point(413, 300);
            this.gbxTipoFactura.Name = "gbxTipoFactura";
            this.gbxTipoFactura.Size = new Size(110, 50);
            this.gbxTipoFactura.TabIndex = 68;
            this.gbxTipoFactura.TabStop = false;
            this.gbxTipoFactura.Text = "Tipo Impresión";
            // 
            // btnVerificacion
            // 
            this.btnVerificacion.Location = new Point(433, 394);
            this.btnVerificacion.Name = "btnVerificacion";
            this.btnVerificacion.Size = new Size(95, 53);
            this.btnVerificacion.TabIndex = 70;
            this.btnVerificacion.Text = "Verificar el Estado de la Ultima Factura";
            this.btnVerificacion.UseVisualStyleBackColor = true;
            this.btnVerificacion.Visible = false;
            this.btnVerificacion.Click += new EventHandler(this.btnVerificacion_Click);
            // 
            // Facturar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(788, 688);
            this.ControlBox = false;
            this.Controls.Add(this.btnVerificacion);
            this.Controls.Add(this.gbxTipoFactura);
            this.Controls.Add(this.gbxNroTarjeta);
            this.Controls.Add(this.lblPagoOnline);
            this.Controls.Add(this.btonOtraFormaPago);
            this.Controls.Add(this.btonteclado);
            this.Controls.Add(this.botnPagoOnLine);
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.gbxModo);
            this.Controls.Add(this.gbxPrioridadDelivery);
            this.Controls.Add(this.btonRegistrar);
            this.Controls.Add(this.fac);
            this.Controls.Add(this.lblNumeroFactura);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btonCuentasPorCobrar);
            this.Controls.Add(this.btonAgregar);
            this.Controls.Add(this.btonCambiarMoneda);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btonAceptar);
            this.Controls.Add(this.btonCancelar);
            this.Controls.Add(this.btn_11);
            this.Controls.Add(this.btonRetroceso);
            this.Controls.Add(this.txtMontoUs);
            this.Controls.Add(this.btonC);
            this.Controls.Add(this.btn_10);
            this.Controls.Add(this.btn_1);
            this.Controls.Add(this.txtMontoBs);
            this.Controls.Add(this.btn_2);
            this.Controls.Add(this.btn_3);
            this.Controls.Add(this.btn_4);
            this.Controls.Add(this.btn_5);
            this.Controls.Add(this.btn_6);
            this.Controls.Add(this.btn_7);
            this.Controls.Add(this.btn_8);
            this.Controls.Add(this.btn_9);
            this.Controls.Add(this.gbxInformacionCliente);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btonTarjeta);
            this.Controls.Add(this.btonEfectivo);
            this.Controls.Add(this.btn_12);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Facturar";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.Facturar_FormClosing);
            this.Load += new EventHandler(this.Facturar_Load);
            this.Shown += new EventHandler(this.Facturar_Shown);
            this.gbxInformacionCliente.ResumeLayout(false);
            this.gbxInformacionCliente.PerformLayout();
            this.gbxTipoDocumento.ResumeLayout(false);
            this.gbxTipoDocumento.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbxPrioridadDelivery.ResumeLayout(false);
            this.gbxPrioridadDelivery.PerformLayout();
            this.gbxModo.ResumeLayout(false);
            this.gbxModo.PerformLayout();
            this.gbxNroTarjeta.ResumeLayout(false);
            this.gbxNroTarjeta.PerformLayout();
            this.gbxTipoFactura.ResumeLayout(false);
            this.gbxTipoFactura.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
