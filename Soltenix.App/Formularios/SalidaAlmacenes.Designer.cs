namespace Soltenix.App.Formularios
{
  partial class SalidaAlmacenes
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

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SalidaAlmacenes));
      this.grdNuevos = new FlexCell.Grid();
      this.label1 = new System.Windows.Forms.Label();
      this.dtpfecha = new System.Windows.Forms.DateTimePicker();
      this.label2 = new System.Windows.Forms.Label();
      this.txtreferencia = new System.Windows.Forms.TextBox();
      this.cmbsalidaingreso = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.btnBorrarFila = new System.Windows.Forms.Button();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.lstBuscaInsumos = new System.Windows.Forms.ListView();
      this.ColCodigo = new System.Windows.Forms.ColumnHeader();
      this.ColCodigoSap = new System.Windows.Forms.ColumnHeader();
      this.ColArticulo = new System.Windows.Forms.ColumnHeader();
      this.ColUnidadReceta = new System.Windows.Forms.ColumnHeader();
      this.label17 = new System.Windows.Forms.Label();
      this.txtBuscaInsumos = new System.Windows.Forms.TextBox();
      this.btnAceptar = new System.Windows.Forms.Button();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.btnExportarExcel = new System.Windows.Forms.Button();
      this.dtpfecha3 = new System.Windows.Forms.DateTimePicker();
      this.cmbregistro2 = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.dtpfecha2 = new System.Windows.Forms.DateTimePicker();
      this.label5 = new System.Windows.Forms.Label();
      this.grdReportes = new FlexCell.Grid();
      this.botnClose = new System.Windows.Forms.Button();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.SuspendLayout();
      // 
      // grdNuevos
      // 
      this.grdNuevos.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(180)))));
      this.grdNuevos.BackColorBkg = System.Drawing.Color.White;
      this.grdNuevos.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grdNuevos.CheckedImage")));
      this.grdNuevos.DisplayRowNumber = true;
      this.grdNuevos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.grdNuevos.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.grdNuevos.Location = new System.Drawing.Point(69, 207);
      this.grdNuevos.Name = "grdNuevos";
      this.grdNuevos.Rows = 1;
      this.grdNuevos.Size = new System.Drawing.Size(706, 338);
      this.grdNuevos.TabIndex = 0;
      this.grdNuevos.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grdNuevos.UncheckedImage")));
      this.grdNuevos.DoubleClick += new FlexCell.Grid.DoubleClickEventHandler(this.gridProductosElegidos_DoubleClick);
      this.grdNuevos.ButtonClick += new FlexCell.Grid.ButtonClickEventHandler(this.gridProductosElegidos_ButtonClick);
      this.grdNuevos.CellChange += new FlexCell.Grid.CellChangeEventHandler(this.gridProductosElegidos_CellChange);
      this.grdNuevos.CellChanging += new FlexCell.Grid.CellChangingEventHandler(this.gridProductosElegidos_CellChanging);
      this.grdNuevos.OwnerDrawCell += new FlexCell.Grid.OwnerDrawCellEventHandler(this.grdNuevos_OwnerDrawCell);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Location = new System.Drawing.Point(3, 16);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(37, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Fecha";
      // 
      // dtpfecha
      // 
      this.dtpfecha.Enabled = false;
      this.dtpfecha.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dtpfecha.Location = new System.Drawing.Point(46, 13);
      this.dtpfecha.Name = "dtpfecha";
      this.dtpfecha.Size = new System.Drawing.Size(96, 20);
      this.dtpfecha.TabIndex = 2;
      this.dtpfecha.Value = new System.DateTime(2011, 3, 27, 0, 0, 0, 0);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Location = new System.Drawing.Point(3, 42);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(78, 13);
      this.label2.TabIndex = 3;
      this.label2.Text = "Observaciones";
      // 
      // txtreferencia
      // 
      this.txtreferencia.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.txtreferencia.Location = new System.Drawing.Point(6, 70);
      this.txtreferencia.Multiline = true;
      this.txtreferencia.Name = "txtreferencia";
      this.txtreferencia.Size = new System.Drawing.Size(347, 123);
      this.txtreferencia.TabIndex = 4;
      this.txtreferencia.TextChanged += new System.EventHandler(this.txtreferencia_TextChanged);
      this.txtreferencia.Leave += new System.EventHandler(this.txtreferencia_Leave);
      // 
      // cmbsalidaingreso
      // 
      this.cmbsalidaingreso.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbsalidaingreso.FormattingEnabled = true;
      this.cmbsalidaingreso.Location = new System.Drawing.Point(193, 13);
      this.cmbsalidaingreso.Name = "cmbsalidaingreso";
      this.cmbsalidaingreso.Size = new System.Drawing.Size(277, 21);
      this.cmbsalidaingreso.TabIndex = 6;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.BackColor = System.Drawing.Color.Transparent;
      this.label3.Location = new System.Drawing.Point(148, 16);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(39, 13);
      this.label3.TabIndex = 7;
      this.label3.Text = "Motivo";
      // 
      // btnBorrarFila
      // 
      this.btnBorrarFila.Location = new System.Drawing.Point(561, 551);
      this.btnBorrarFila.Name = "btnBorrarFila";
      this.btnBorrarFila.Size = new System.Drawing.Size(80, 35);
      this.btnBorrarFila.TabIndex = 11;
      this.btnBorrarFila.Text = "Borrar Fila";
      this.btnBorrarFila.UseVisualStyleBackColor = true;
      this.btnBorrarFila.Click += new System.EventHandler(this.btnBorrarFila_Click);
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.Location = new System.Drawing.Point(11, 38);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(853, 618);
      this.tabControl1.TabIndex = 12;
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.lstBuscaInsumos);
      this.tabPage1.Controls.Add(this.label17);
      this.tabPage1.Controls.Add(this.txtBuscaInsumos);
      this.tabPage1.Controls.Add(this.btnAceptar);
      this.tabPage1.Controls.Add(this.label1);
      this.tabPage1.Controls.Add(this.btnBorrarFila);
      this.tabPage1.Controls.Add(this.grdNuevos);
      this.tabPage1.Controls.Add(this.dtpfecha);
      this.tabPage1.Controls.Add(this.label3);
      this.tabPage1.Controls.Add(this.label2);
      this.tabPage1.Controls.Add(this.cmbsalidaingreso);
      this.tabPage1.Controls.Add(this.txtreferencia);
      this.tabPage1.Location = new System.Drawing.Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage1.Size = new System.Drawing.Size(845, 592);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "Salidas";
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // lstBuscaInsumos
      // 
      this.lstBuscaInsumos.BackColor = System.Drawing.Color.White;
      this.lstBuscaInsumos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColCodigo,
            this.ColCodigoSap,
            this.ColArticulo,
            this.ColUnidadReceta});
      this.lstBuscaInsumos.FullRowSelect = true;
      this.lstBuscaInsumos.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.lstBuscaInsumos.HideSelection = false;
      this.lstBuscaInsumos.LabelWrap = false;
      this.lstBuscaInsumos.Location = new System.Drawing.Point(405, 40);
      this.lstBuscaInsumos.Name = "lstBuscaInsumos";
      this.lstBuscaInsumos.Size = new System.Drawing.Size(434, 153);
      this.lstBuscaInsumos.TabIndex = 125;
      this.lstBuscaInsumos.UseCompatibleStateImageBehavior = false;
      this.lstBuscaInsumos.View = System.Windows.Forms.View.Details;
      this.lstBuscaInsumos.DoubleClick += new System.EventHandler(this.lstBuscaInsumos_DoubleClick);
      // 
      // ColCodigo
      // 
      this.ColCodigo.Text = "Codigo";
      this.ColCodigo.Width = 50;
      // 
      // ColCodigoSap
      // 
      this.ColCodigoSap.Text = "Codigo Sap";
      this.ColCodigoSap.Width = 69;
      // 
      // ColArticulo
      // 
      this.ColArticulo.Text = "Articulo";
      this.ColArticulo.Width = 226;
      // 
      // ColUnidadReceta
      // 
      this.ColUnidadReceta.Text = "Unidad";
      this.ColUnidadReceta.Width = 72;
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.Location = new System.Drawing.Point(476, 14);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(77, 13);
      this.label17.TabIndex = 124;
      this.label17.Text = "Buscar Insumo";
      // 
      // txtBuscaInsumos
      // 
      this.txtBuscaInsumos.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.txtBuscaInsumos.Location = new System.Drawing.Point(559, 11);
      this.txtBuscaInsumos.Name = "txtBuscaInsumos";
      this.txtBuscaInsumos.Size = new System.Drawing.Size(188, 20);
      this.txtBuscaInsumos.TabIndex = 123;
      this.txtBuscaInsumos.TextChanged += new System.EventHandler(this.txtBuscaInsumos_TextChanged);
      // 
      // btnAceptar
      // 
      this.btnAceptar.Enabled = false;
      this.btnAceptar.Location = new System.Drawing.Point(203, 552);
      this.btnAceptar.Name = "btnAceptar";
      this.btnAceptar.Size = new System.Drawing.Size(80, 34);
      this.btnAceptar.TabIndex = 12;
      this.btnAceptar.Text = "Aceptar";
      this.btnAceptar.UseVisualStyleBackColor = true;
      this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.btnExportarExcel);
      this.tabPage2.Controls.Add(this.dtpfecha3);
      this.tabPage2.Controls.Add(this.cmbregistro2);
      this.tabPage2.Controls.Add(this.label4);
      this.tabPage2.Controls.Add(this.dtpfecha2);
      this.tabPage2.Controls.Add(this.label5);
      this.tabPage2.Controls.Add(this.grdReportes);
      this.tabPage2.Location = new System.Drawing.Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(845, 592);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "Reportes";
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // btnExportarExcel
      // 
      this.btnExportarExcel.Location = new System.Drawing.Point(379, 552);
      this.btnExportarExcel.Name = "btnExportarExcel";
      this.btnExportarExcel.Size = new System.Drawing.Size(87, 34);
      this.btnExportarExcel.TabIndex = 21;
      this.btnExportarExcel.Text = "Exportar Excel";
      this.btnExportarExcel.UseVisualStyleBackColor = true;
      this.btnExportarExcel.Click += new System.EventHandler(this.btnExportarExcel_Click);
      // 
      // dtpfecha3
      // 
      this.dtpfecha3.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dtpfecha3.Location = new System.Drawing.Point(191, 13);
      this.dtpfecha3.Name = "dtpfecha3";
      this.dtpfecha3.Size = new System.Drawing.Size(96, 20);
      this.dtpfecha3.TabIndex = 20;
      this.dtpfecha3.Value = new System.DateTime(2011, 3, 27, 0, 0, 0, 0);
      this.dtpfecha3.ValueChanged += new System.EventHandler(this.dtpfecha3_ValueChanged);
      // 
      // cmbregistro2
      // 
      this.cmbregistro2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbregistro2.FormattingEnabled = true;
      this.cmbregistro2.Location = new System.Drawing.Point(599, 12);
      this.cmbregistro2.Name = "cmbregistro2";
      this.cmbregistro2.Size = new System.Drawing.Size(176, 21);
      this.cmbregistro2.TabIndex = 19;
      this.cmbregistro2.SelectedIndexChanged += new System.EventHandler(this.cmbregistro2_SelectedIndexChanged);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.BackColor = System.Drawing.Color.Transparent;
      this.label4.Location = new System.Drawing.Point(492, 15);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(101, 13);
      this.label4.TabIndex = 18;
      this.label4.Text = "Número de Registro";
      // 
      // dtpfecha2
      // 
      this.dtpfecha2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.dtpfecha2.Location = new System.Drawing.Point(46, 13);
      this.dtpfecha2.Name = "dtpfecha2";
      this.dtpfecha2.Size = new System.Drawing.Size(96, 20);
      this.dtpfecha2.TabIndex = 17;
      this.dtpfecha2.Value = new System.DateTime(2011, 3, 27, 0, 0, 0, 0);
      this.dtpfecha2.ValueChanged += new System.EventHandler(this.dtpfecha2_ValueChanged);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.BackColor = System.Drawing.Color.Transparent;
      this.label5.Location = new System.Drawing.Point(3, 16);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(37, 13);
      this.label5.TabIndex = 16;
      this.label5.Text = "Fecha";
      // 
      // grdReportes
      // 
      this.grdReportes.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(180)))));
      this.grdReportes.BackColorBkg = System.Drawing.Color.White;
      this.grdReportes.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grdReportes.CheckedImage")));
      this.grdReportes.DisplayRowNumber = true;
      this.grdReportes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.grdReportes.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
      this.grdReportes.Location = new System.Drawing.Point(69, 41);
      this.grdReportes.Name = "grdReportes";
      this.grdReportes.Size = new System.Drawing.Size(706, 505);
      this.grdReportes.TabIndex = 15;
      this.grdReportes.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grdReportes.UncheckedImage")));
      // 
      // botnClose
      // 
      this.botnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(190)))), ((int)(((byte)(70)))));
      this.botnClose.FlatAppearance.BorderSize = 0;
      this.botnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.botnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.botnClose.ForeColor = System.Drawing.Color.WhiteSmoke;
      this.botnClose.Location = new System.Drawing.Point(0, 0);
      this.botnClose.Name = "botnClose";
      this.botnClose.Size = new System.Drawing.Size(867, 26);
      this.botnClose.TabIndex = 135;
      this.botnClose.Text = "Salida Almacenes                                                                   X";
      this.botnClose.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.botnClose.UseVisualStyleBackColor = false;
      this.botnClose.Click += new System.EventHandler(this.botnClose_Click);
      // 
      // SalidaAlmacenes
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = global::Soltenix.App.Properties.Resources.Tapa_cara_menu;
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.ClientSize = new System.Drawing.Size(868, 662);
      this.ControlBox = false;
      this.Controls.Add(this.botnClose);
      this.Controls.Add(this.tabControl1);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SalidaAlmacenes";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SalidaAlmacenes_FormClosing);
      this.Load += new System.EventHandler(this.SalidaAlmacenes_Load);
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.tabPage1.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.tabPage2.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private FlexCell.Grid grdNuevos;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.DateTimePicker dtpfecha;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txtreferencia;
    private System.Windows.Forms.ComboBox cmbsalidaingreso;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button btnBorrarFila;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.ComboBox cmbregistro2;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.DateTimePicker dtpfecha2;
    private System.Windows.Forms.Label label5;
    private FlexCell.Grid grdReportes;
    private System.Windows.Forms.DateTimePicker dtpfecha3;
    private System.Windows.Forms.Button btnAceptar;
    private System.Windows.Forms.ListView lstBuscaInsumos;
    private System.Windows.Forms.ColumnHeader ColCodigo;
    private System.Windows.Forms.ColumnHeader ColCodigoSap;
    private System.Windows.Forms.ColumnHeader ColArticulo;
    private System.Windows.Forms.ColumnHeader ColUnidadReceta;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.TextBox txtBuscaInsumos;
    private System.Windows.Forms.Button btnExportarExcel;
    private System.Windows.Forms.Button botnClose;
  }
}
