/*
 * Creates or edits a product in a three-level code tree, either in local stock or, through the
 * protected constructor, in the central catalog. Load reads the first two level lengths from
 * configuration, fills the group and unit lists, and when editing, fills the fields from the
 * record and locks the group. For a new product, each group choice asks the manager for the next
 * code. Guardar validates the fields, builds a StockProductoDto and sends it to the local or the
 * central insert/update, closing only on "OK".
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;

#endregion

namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica un producto (arbol "Stock") con StockManager: uno nuevo cuelga del grupo
    /// elegido, que da su codigo (un grupo principal nuevo, bajo "0", toma la letra siguiente).
    /// "Es el costo de envio" hace de el el producto de Config WC_PROD_COSTO. CreaProductosCentral
    /// es la misma forma sobre el catalogo central.
    /// ArbolBase asigna Codigo y Modifica antes de mostrarlo, y vuelve a verse (recargado) cuando
    /// este se cierra.
    /// </summary>
    public class CreaProductos : Form
    {
        #region Atributos

        /// <summary>
        /// Third-level code length passed to the code generators; unlike the first two levels, it
        /// is fixed here and not read from configuration.
        /// </summary>
        private const int _Nivel3 = 3;
        private readonly StockManager _StockManager;
        private readonly ConfiguracionManager _ConfiguracionManager;
        /// <summary>
        /// Set once in the constructor; every read and write below picks the central or the local
        /// manager call from it.
        /// </summary>
        private readonly bool _Central;
        /// <summary>
        /// _Nivel1 and _Nivel2 are the lengths of the first two code levels, read from WN_NIVEL1
        /// and WN_NIVEL2 in Load. CargaListas and the code generators use them, so they must be
        /// read before CargaListas runs.
        /// </summary>
        private int _Nivel1;
        private int _Nivel2;

        #endregion

        #region Controles

        private IContainer components = null;
        private Button botnClose;
        private GroupBox groupBox1;
        private Label lblGrupo;
        private ComboBox cmbGrupo;
        private Label lblCodigo;
        private TextBox txtCodigo;
        private Label lblDescripcion;
        private TextBox txtDescripcion;
        private Label lblPrecio;
        private TextBox txtPrecio;
        private Label lblUnidad;
        private ComboBox cmbUnidad;
        private Label lblCantidadReferencia;
        private TextBox txtCantidadReferencia;
        private Label lblCodSap;
        private TextBox txtCodSap;
        private CheckBox chkExtra;
        private CheckBox chkRefrigerio;
        private CheckBox chkCostoEnvio;
        private CheckBox chkActivo;
        private Button btnGuardar;
        private Button btnSalir;

        #endregion

        /// <summary>
        /// Public entry for the local stock tree.
        /// </summary>
        public CreaProductos()
            : this(false)
        {
        }

        /// <summary>
        /// pCentral: el catalogo central (StockProductoCentral), donde el costo de envio no se elige.
        /// </summary>
        protected CreaProductos(bool pCentral)
        {
            InitializeComponent();
            _Central = pCentral;
            _StockManager = new StockManager();
            _ConfiguracionManager = new ConfiguracionManager();
            if (pCentral)
            {
                // In the central catalog the shipping-cost box is hidden and Activo moves up into
                // its slot, so no gap is left.
                botnClose.Text = "Crea/Modifica Producto Central       X ";
                chkCostoEnvio.Visible = false;
                chkActivo.Top = chkCostoEnvio.Top;
            }
        }

        public string Codigo { get; set; }
        public bool Modifica { get; set; }

        #region Eventos

        private void CreaProductos_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing or non-numeric value makes int.Parse throw. The catch then shows the
                // read error, and CargaListas is never reached, so both lists stay empty.
                _Nivel1 = int.Parse(_ConfiguracionManager.ObtieneValorConfig("WN_NIVEL1"));
                _Nivel2 = int.Parse(_ConfiguracionManager.ObtieneValorConfig("WN_NIVEL2"));
                // The lists must be loaded before the edit data, so the SelectedValue assignments
                // below find their items. For a new product, binding selects the "0" entry, and
                // the change handler generates its code at once.
                CargaListas();
                if (!Modifica)
                    return;

                txtCodigo.Text = Codigo;
                // The handler also ignores group changes while editing, so the existing code is
                // never replaced.
                cmbGrupo.Enabled = false;
                // The box is checked when the trimmed code equals WC_PROD_COSTO. A missing setting
                // compares against an empty string.
                chkCostoEnvio.Checked = Codigo.Trim() == (_ConfiguracionManager.ObtieneValorConfig("WC_PROD_COSTO") ?? string.Empty).Trim();
                // The first row of the filter is taken as the product. With no rows, the form
                // keeps the code and the designer defaults.
                StockProductoDto producto = ((_Central
                    ? _StockManager.FiltrarDatosStockCentral<StockProductoDto>(Codigo, false)
                    : _StockManager.FiltrarDatosStock<StockProductoDto>(Codigo, false)) ?? new List<StockProductoDto>()).FirstOrDefault();
                if (producto == null)
                    return;

                // The parent is trimmed to match the trimmed codes loaded into the group list.
                cmbGrupo.SelectedValue = (producto.CodProductoPadre ?? string.Empty).Trim();
                txtDescripcion.Text = producto.Articulo;
                // Written with the invariant "0.00" format, so Guardar's invariant parse reads it
                // back; for example 12.5 shows as "12.50".
                txtPrecio.Text = producto.Precio.HasValue ? producto.Precio.Value.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
                // A null unit selects the blank first entry added in CargaListas.
                cmbUnidad.SelectedValue = producto.CodUnidad ?? string.Empty;
                txtCantidadReferencia.Text = producto.CantidadReferencia.HasValue ? producto.CantidadReferencia.Value.ToString() : string.Empty;
                txtCodSap.Text = producto.CodSap;
                chkExtra.Checked = producto.Extra;
                chkRefrigerio.Checked = producto.Refrigerio ?? false;
                chkActivo.Checked = producto.Activo;
            }
            catch (Exception ex)
            {
                MuestraMensaje(false, "No se pudieron leer los datos.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Un producto nuevo toma el codigo que sigue en el grupo elegido.
        /// </summary>
        private void cmbGrupo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips editing mode and any selection whose value is not a code string.
            if (Modifica || cmbGrupo.SelectedValue == null || !(cmbGrupo.SelectedValue is string))
                return;

            string grupo = cmbGrupo.SelectedValue.ToString();
            // A null answer clears the box, and Guardar then rejects the empty code.
            txtCodigo.Text = (_Central
                ? _StockManager.ObtieneCodigoStockCentral(grupo, _Nivel1, _Nivel2, _Nivel3)
                : _StockManager.ObtieneCodigoStock(grupo, _Nivel1, _Nivel2, _Nivel3)) ?? string.Empty;
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            string codigo = txtCodigo.Text.Trim();
            decimal precio = 0;
            int cantidad = 0;
            // A code of "0" is rejected as well as an empty code, a missing group or a blank
            // description.
            if (codigo == string.Empty || codigo == "0" || cmbGrupo.SelectedValue == null || txtDescripcion.Text.Trim() == string.Empty)
            {
                MuestraMensaje(false, "Elija el grupo e ingrese el articulo, por favor.");
                return;
            }
            // Empty price and quantity are allowed and stored as null; non-empty ones must parse.
            // The price uses the invariant culture with a dot for decimals, matching the format
            // Load writes. The quantity uses the current culture.
            if ((txtPrecio.Text.Trim() != string.Empty && !decimal.TryParse(txtPrecio.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out precio))
                || (txtCantidadReferencia.Text.Trim() != string.Empty && !int.TryParse(txtCantidadReferencia.Text.Trim(), out cantidad)))
            {
                MuestraMensaje(false, "El precio y la cantidad de referencia deben ser numeros.");
                return;
            }

            // precio and cantidad keep their initial 0 only when their text is empty, and in that
            // case null is stored instead.
            StockProductoDto producto = new StockProductoDto
            {
                CodProducto = codigo,
                CodProductoPadre = cmbGrupo.SelectedValue.ToString(),
                Articulo = txtDescripcion.Text.Trim(),
                Precio = txtPrecio.Text.Trim() == string.Empty ? (decimal?)null : precio,
                CodUnidad = cmbUnidad.SelectedValue == null || cmbUnidad.SelectedValue.ToString() == string.Empty ? null : cmbUnidad.SelectedValue.ToString(),
                CantidadReferencia = txtCantidadReferencia.Text.Trim() == string.Empty ? (int?)null : cantidad,
                CodSap = txtCodSap.Text.Trim(),
                Extra = chkExtra.Checked,
                Refrigerio = chkRefrigerio.Checked,
                Activo = chkActivo.Checked
            };
            // The central save always passes false for the shipping-cost flag, since that box is
            // hidden there. The local save passes the box's state.
            string respuesta = _Central
                ? _StockManager.InsertUpdateStockProductoCentral(producto, false)
                : _StockManager.InsertUpdateStockProducto(producto, chkCostoEnvio.Checked);
            if (respuesta != "OK")
            {
                MuestraMensaje(false, "Hubo problemas en la grabacion.\nMotivo: " + respuesta);
                return;
            }

            MuestraMensaje(true, null);
            Close();
        }

        /// <summary>
        /// UtilFunciones decides which keys pass; Guardar still parses both fields.
        /// </summary>
        private void txtDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.NumeroDecimal(e);
        }

        private void txtEntero_KeyPress(object sender, KeyPressEventArgs e)
        {
            UtilFunciones.solonumeros(e);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CreaProductos_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Se cierre como se cierre, el arbol vuelve a verse y se recarga.
            if (ArbolBase.ArbBase != null)
                ArbolBase.ArbBase.Visible = true;
        }

        #endregion

        /// <summary>
        /// Los grupos (productos de primer y segundo nivel, y "0" para un grupo principal nuevo) y
        /// las unidades.
        /// </summary>
        private void CargaListas()
        {
            // A null list from the manager becomes empty, leaving only the "0" entry to choose.
            List<StockLista> arbol = (_Central ? _StockManager.ObtenerListaStockCentral<StockLista>() : _StockManager.ObtenerListaStock<StockLista>())
                                     ?? new List<StockLista>();
            // Groups are the codes whose trimmed length is exactly one level or two levels. For
            // example, with lengths 2 and 3, "01" and "01001" qualify, but the 8-character
            // "01001005" does not.
            List<StockLista> grupos = arbol
                .Where(g => g.CodProducto.Trim().Length == _Nivel1 || g.CodProducto.Trim().Length == _Nivel1 + _Nivel2)
                .Select(g => new StockLista { CodProducto = g.CodProducto.Trim(), Articulo = g.Articulo })
                .OrderBy(g => g.CodProducto)
                .ToList();
            // Added after sorting, so "0" is always the first and default entry.
            grupos.Insert(0, new StockLista { CodProducto = "0", Articulo = "0 GRUPO PRINCIPAL" });
            // Con ValueMember antes que DataSource, la primera seleccion ya da el codigo del grupo.
            cmbGrupo.DisplayMember = "Articulo";
            cmbGrupo.ValueMember = "CodProducto";
            cmbGrupo.DataSource = grupos;

            // A null answer from the unit filter becomes an empty list.
            List<UnidadesDto> unidades = new UnidadesManager().FiltrarUnidad<UnidadesDto>(string.Empty, true) ?? new List<UnidadesDto>();
            // The blank first entry lets a product have no unit; Load selects it when CodUnidad is
            // null.
            unidades.Insert(0, new UnidadesDto { CodUnidad = string.Empty, DescripcionUnidad = string.Empty });
            // No handler reads this box on change, so it does not matter that DataSource is set
            // before the members here.
            cmbUnidad.DataSource = unidades;
            cmbUnidad.DisplayMember = "DescripcionUnidad";
            cmbUnidad.ValueMember = "CodUnidad";
        }

        /// <summary>
        /// ShowDialog blocks, so a following Close runs only after the user dismisses the message.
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
        /// Enter saves and Escape closes. chkActivo starts checked, so new products default to
        /// active. txtCodigo is disabled, so the code comes only from the group choice or from
        /// Codigo.
        /// </summary>
        private void InitializeComponent()
        {
            this.botnClose = new Button();
            this.groupBox1 = new GroupBox();
            this.lblGrupo = new Label();
            this.cmbGrupo = new ComboBox();
            this.lblCodigo = new Label();
            this.txtCodigo = new TextBox();
            this.lblDescripcion = new Label();
            this.txtDescripcion = new TextBox();
            this.lblPrecio = new Label();
            this.txtPrecio = new TextBox();
            this.lblUnidad = new Label();
            this.cmbUnidad = new ComboBox();
            this.lblCantidadReferencia = new Label();
            this.txtCantidadReferencia = new TextBox();
            this.lblCodSap = new Label();
            this.txtCodSap = new TextBox();
            this.chkExtra = new CheckBox();
            this.chkRefrigerio = new CheckBox();
            this.chkCostoEnvio = new CheckBox();
            this.chkActivo = new CheckBox();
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
            this.botnClose.Size = new Size(421, 25);
            this.botnClose.TabIndex = 14;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "Crea/Modifica Producto       X ";
            this.botnClose.TextAlign = ContentAlignment.TopRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.lblGrupo);
            this.groupBox1.Controls.Add(this.cmbGrupo);
            this.groupBox1.Controls.Add(this.lblCodigo);
            this.groupBox1.Controls.Add(this.txtCodigo);
            this.groupBox1.Controls.Add(this.lblDescripcion);
            this.groupBox1.Controls.Add(this.txtDescripcion);
            this.groupBox1.Controls.Add(this.lblPrecio);
            this.groupBox1.Controls.Add(this.txtPrecio);
            this.groupBox1.Controls.Add(this.lblUnidad);
            this.groupBox1.Controls.Add(this.cmbUnidad);
            this.groupBox1.Controls.Add(this.lblCantidadReferencia);
            this.groupBox1.Controls.Add(this.txtCantidadReferencia);
            this.groupBox1.Controls.Add(this.lblCodSap);
            this.groupBox1.Controls.Add(this.txtCodSap);
            this.groupBox1.Controls.Add(this.chkExtra);
            this.groupBox1.Controls.Add(this.chkRefrigerio);
            this.groupBox1.Controls.Add(this.chkCostoEnvio);
            this.groupBox1.Controls.Add(this.chkActivo);
            this.groupBox1.Controls.Add(this.btnGuardar);
            this.groupBox1.Controls.Add(this.btnSalir);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(396, 351);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblGrupo
            // 
            this.lblGrupo.BackColor = Color.Transparent;
            this.lblGrupo.Location = new Point(6, 20);
            this.lblGrupo.Name = "lblGrupo";
            this.lblGrupo.Size = new Size(112, 20);
            this.lblGrupo.Text = "Grupo";
            this.lblGrupo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbGrupo
            // 
            this.cmbGrupo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGrupo.FormattingEnabled = true;
            this.cmbGrupo.Location = new Point(124, 20);
            this.cmbGrupo.Name = "cmbGrupo";
            this.cmbGrupo.Size = new Size(260, 21);
            this.cmbGrupo.TabIndex = 0;
            this.cmbGrupo.SelectedIndexChanged += new EventHandler(this.cmbGrupo_SelectedIndexChanged);
            // 
            // lblCodigo
            // 
            this.lblCodigo.BackColor = Color.Transparent;
            this.lblCodigo.Location = new Point(6, 47);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(112, 20);
            this.lblCodigo.Text = "Código";
            this.lblCodigo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodigo
            // 
            this.txtCodigo.CharacterCasing = CharacterCasing.Upper;
            this.txtCodigo.Enabled = false;
            this.txtCodigo.Location = new Point(124, 47);
            this.txtCodigo.MaxLength = 20;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.Size = new Size(80, 20);
            this.txtCodigo.TabIndex = 1;
            // 
            // lblDescripcion
            // 
            this.lblDescripcion.BackColor = Color.Transparent;
            this.lblDescripcion.Location = new Point(6, 74);
            this.lblDescripcion.Name = "lblDescripcion";
            this.lblDescripcion.Size = new Size(112, 20);
            this.lblDescripcion.Text = "Artículo";
            this.lblDescripcion.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.CharacterCasing = CharacterCasing.Upper;
            this.txtDescripcion.Location = new Point(124, 74);
            this.txtDescripcion.MaxLength = 100;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(260, 20);
            this.txtDescripcion.TabIndex = 2;
            // 
            // lblPrecio
            // 
            this.lblPrecio.BackColor = Color.Transparent;
            this.lblPrecio.Location = new Point(6, 101);
            this.lblPrecio.Name = "lblPrecio";
            this.lblPrecio.Size = new Size(112, 20);
            this.lblPrecio.Text = "Precio";
            this.lblPrecio.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtPrecio
            // 
            this.txtPrecio.CharacterCasing = CharacterCasing.Upper;
            this.txtPrecio.Location = new Point(124, 101);
            this.txtPrecio.MaxLength = 14;
            this.txtPrecio.Name = "txtPrecio";
            this.txtPrecio.Size = new Size(80, 20);
            this.txtPrecio.TabIndex = 3;
            this.txtPrecio.TextAlign = HorizontalAlignment.Right;
            this.txtPrecio.KeyPress += new KeyPressEventHandler(this.txtDecimal_KeyPress);
            // 
            // lblUnidad
            // 
            this.lblUnidad.BackColor = Color.Transparent;
            this.lblUnidad.Location = new Point(6, 128);
            this.lblUnidad.Name = "lblUnidad";
            this.lblUnidad.Size = new Size(112, 20);
            this.lblUnidad.Text = "Unidad";
            this.lblUnidad.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cmbUnidad
            // 
            this.cmbUnidad.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUnidad.FormattingEnabled = true;
            this.cmbUnidad.Location = new Point(124, 128);
            this.cmbUnidad.Name = "cmbUnidad";
            this.cmbUnidad.Size = new Size(160, 21);
            this.cmbUnidad.TabIndex = 4;
            // 
            // lblCantidadReferencia
            // 
            this.lblCantidadReferencia.BackColor = Color.Transparent;
            this.lblCantidadReferencia.Location = new Point(6, 155);
            this.lblCantidadReferencia.Name = "lblCantidadReferencia";
            this.lblCantidadReferencia.Size = new Size(112, 20);
            this.lblCantidadReferencia.Text = "Cant. referencia";
            this.lblCantidadReferencia.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCantidadReferencia
            // 
            this.txtCantidadReferencia.CharacterCasing = CharacterCasing.Upper;
            this.txtCantidadReferencia.Location = new Point(124, 155);
            this.txtCantidadReferencia.MaxLength = 8;
            this.txtCantidadReferencia.Name = "txtCantidadReferencia";
            this.txtCantidadReferencia.Size = new Size(80, 20);
            this.txtCantidadReferencia.TabIndex = 5;
            this.txtCantidadReferencia.TextAlign = HorizontalAlignment.Right;
            this.txtCantidadReferencia.KeyPress += new KeyPressEventHandler(this.txtEntero_KeyPress);
            // 
            // lblCodSap
            // 
            this.lblCodSap.BackColor = Color.Transparent;
            this.lblCodSap.Location = new Point(6, 182);
            this.lblCodSap.Name = "lblCodSap";
            this.lblCodSap.Size = new Size(112, 20);
            this.lblCodSap.Text = "Código SAP";
            this.lblCodSap.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtCodSap
            // 
            this.txtCodSap.CharacterCasing = CharacterCasing.Upper;
            this.txtCodSap.Location = new Point(124, 182);
            this.txtCodSap.MaxLength = 20;
            this.txtCodSap.Name = "txtCodSap";
            this.txtCodSap.Size = new Size(120, 20);
            this.txtCodSap.TabIndex = 6;
            // 
            // chkExtra
            // 
            this.chkExtra.AutoSize = true;
            this.chkExtra.BackColor = Color.Transparent;
            this.chkExtra.Location = new Point(124, 211);
            this.chkExtra.Name = "chkExtra";
            this.chkExtra.TabIndex = 7;
            this.chkExtra.Text = "Extra";
            this.chkExtra.UseVisualStyleBackColor = false;
            // 
            // chkRefrigerio
            // 
            this.chkRefrigerio.AutoSize = true;
            this.chkRefrigerio.BackColor = Color.Transparent;
            this.chkRefrigerio.Location = new Point(124, 235);
            this.chkRefrigerio.Name = "chkRefrigerio";
            this.chkRefrigerio.TabIndex = 8;
            this.chkRefrigerio.Text = "Refrigerio";
            this.chkRefrigerio.UseVisualStyleBackColor = false;
            // 
            // chkCostoEnvio
            // 
            this.chkCostoEnvio.AutoSize = true;
            this.chkCostoEnvio.BackColor = Color.Transparent;
            this.chkCostoEnvio.Location = new Point(124, 259);
            this.chkCostoEnvio.Name = "chkCostoEnvio";
            this.chkCostoEnvio.TabIndex = 9;
            this.chkCostoEnvio.Text = "Es el costo de envío";
            this.chkCostoEnvio.UseVisualStyleBackColor = false;
            // 
            // chkActivo
            // 
            this.chkActivo.AutoSize = true;
            this.chkActivo.BackColor = Color.Transparent;
            this.chkActivo.Checked = true;
            this.chkActivo.CheckState = CheckState.Checked;
            this.chkActivo.Location = new Point(124, 283);
            this.chkActivo.Name = "chkActivo";
            this.chkActivo.TabIndex = 10;
            this.chkActivo.Text = "Activo";
            this.chkActivo.UseVisualStyleBackColor = false;
            // 
            // btnGuardar
            // 
            this.btnGuardar.Location = new Point(103, 311);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(85, 26);
            this.btnGuardar.TabIndex = 11;
            this.btnGuardar.Text = "&Guardar";
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new Point(208, 311);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(85, 26);
            this.btnSalir.TabIndex = 12;
            this.btnSalir.Text = "&Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // CreaProductos
            // 
            this.AcceptButton = this.btnGuardar;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(420, 407);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreaProductos";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.CreaProductos_FormClosing);
            this.Load += new EventHandler(this.CreaProductos_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
