/*
 * Lets the user edit the delivery customer and the delivery address of the current order, then
 * pushes the saved data back into the sale. Load fills the customer boxes from the first row of
 * DtClienteDelivery, binds the zone combo to the current branch's zones, and lists the customer's
 * addresses, preselecting the one whose id matches DireccionDeliveryId. Choosing an address copies
 * its phone, street, reference and zone into the editable boxes and updates DireccionDeliveryId.
 * Guardar validates the form and builds customer, phone and address entities, keeping from the old
 * row the columns the form does not show. On success it writes the same data into Facturacion's
 * static delivery fields before closing. The caller must set the public fields before showing the
 * form, because Load reads them.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Soltenix.App.Controles;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Modifica el cliente delivery del pedido en curso y su direccion de entrega (boton de retorno
    /// a delivery de la venta): nombre, documentos, correo y celular; la direccion elegida entre
    /// las suyas (DtDireccionesDelivery), su telefono, calle, referencia y zona.
    /// Guardar graba con ClientesDeliveryManager.InsertUpdateCLientesDelivery y deja los datos
    /// nuevos en los estaticos de delivery de Facturacion. Facturacion se oculta al abrirla y
    /// vuelve a la vista al cerrarse esta forma.
    /// </summary>
    public class ClientesDeliveryModif : Form
    {
        #region Atributos

        /// <summary>
        /// Customer key copied into all three saved entities, and into a new ClientesDeliveryDto
        /// when Facturacion has none.
        /// </summary>
        public string CodDelivery;
        /// <summary>
        /// Zone preselected only when no address ends up selected on load.
        /// </summary>
        public int CodZona;
        /// <summary>
        /// Address preselected on load; each address selection overwrites it, and its final value
        /// goes into the saved phone and address and into the order.
        /// </summary>
        public int DireccionDeliveryId;
        /// <summary>
        /// Only row 0 is read; it fills the boxes and also supplies the fields the form does not
        /// edit.
        /// </summary>
        public DataTable DtClienteDelivery;
        public DataTable DtDireccionesDelivery;
        /// <summary>
        /// Fallback phone, used when no address is selected or the selected address has a blank
        /// Telefono.
        /// </summary>
        public string Telefono;
        /// <summary>
        /// Zone text tried in the zone combo when the zone code matches no bound zone.
        /// </summary>
        public string TextoZona;

        private readonly ClientesDeliveryManager _ClientesDeliveryManager;
        private readonly ZonaCostoManager _ZonaCostoManager;
        private readonly ConfiguracionManager _ConfiguracionManager;

        private IContainer components = null;
        private Label lblTitulo;
        private Button botnClose;
        private Label lblNombre;
        private TextBox txtNombre;
        private TextBox txtPaterno;
        private TextBox txtMaterno;
        private Label lblCi;
        private TextBox txtCi;
        private Label lblNit;
        private TextBox txtNit;
        private Label lblRazonSocial;
        private TextBox txtRazonSocial;
        private Label lblEmail;
        private TextBox txtEmail;
        private Label lblCelular;
        private TextBox txtCelular;
        private Label lblDireccionElegida;
        private ComboBox cmbDireccion;
        private Label lblTelefono;
        private TextBox txtTelefono;
        private Label lblDireccion;
        private TextBox txtDireccion;
        private Label lblReferencia;
        private TextBox txtReferencia;
        private Label lblZona;
        private ComboBox cmbZona;
        private Button btnGuardar;

        #endregion

        #region Constructor

        public ClientesDeliveryModif()
        {
            InitializeComponent();
            _ClientesDeliveryManager = new ClientesDeliveryManager();
            _ZonaCostoManager = new ZonaCostoManager();
            _ConfiguracionManager = new ConfiguracionManager();
        }

        #endregion

        #region Eventos

        private void ClientesDeliveryModif_Load(object sender, EventArgs e)
        {
            // With no customer row the boxes stay empty, so Guardar will ask for a name.
            if (DtClienteDelivery != null && DtClienteDelivery.Rows.Count > 0)
            {
                DataRow cliente = DtClienteDelivery.Rows[0];
                txtNombre.Text = Valor(cliente, "Nombre");
                txtPaterno.Text = Valor(cliente, "Paterno");
                txtMaterno.Text = Valor(cliente, "Materno");
                txtCi.Text = Valor(cliente, "Ci");
                txtNit.Text = Valor(cliente, "Nit");
                txtRazonSocial.Text = Valor(cliente, "RazonSocial");
                txtEmail.Text = Valor(cliente, "Email");
                txtCelular.Text = Valor(cliente, "Celular");
            }

            // If this returns null the combo stays unbound, SelectedValue stays null, and Guardar
            // refuses to save.
            DataTable zonas = _ZonaCostoManager.ObtenerZonas(Principal.WC_SUC);
            if (zonas != null)
            {
                cmbZona.DisplayMember = "Descripcion";
                cmbZona.ValueMember = "CodZona";
                cmbZona.DataSource = zonas;
            }

            // Items are added in row order, so the combo index doubles as the row index that
            // cmbDireccion_SelectedIndexChanged reads.
            cmbDireccion.Items.Clear();
            if (DtDireccionesDelivery != null)
            {
                foreach (DataRow direccion in DtDireccionesDelivery.Rows)
                    cmbDireccion.Items.Add(Valor(direccion, "Direccion") + " - " + Valor(direccion, "Zona"));
                // FirstOrDefault yields null when no row matches, and IndexOf then returns -1.
                int indice = DtDireccionesDelivery.Rows.IndexOf(DtDireccionesDelivery.AsEnumerable()
                    .FirstOrDefault(d => Convert.ToInt32(d["DireccionDeliveryId"]) == DireccionDeliveryId));
                // Setting SelectedIndex raises SelectedIndexChanged, which fills phone, address,
                // reference and zone. Example: with rows of ids 7, 9 and 12 and
                // DireccionDeliveryId 9, index 1 is chosen. With id 15, index 0 is chosen and
                // DireccionDeliveryId becomes 7.
                cmbDireccion.SelectedIndex = indice >= 0 ? indice : (cmbDireccion.Items.Count > 0 ? 0 : -1);
            }
            // When no address is selected the handler never ran, so phone and zone come from the
            // public fields and the address box stays empty until the user types one.
            if (cmbDireccion.SelectedIndex < 0)
            {
                txtTelefono.Text = Telefono;
                SeleccionaZona(CodZona);
            }
        }

        private void cmbDireccion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also covers the -1 index that can occur while items are cleared or the list is
            // empty.
            if (DtDireccionesDelivery == null || cmbDireccion.SelectedIndex < 0)
                return;
            DataRow direccion = DtDireccionesDelivery.Rows[cmbDireccion.SelectedIndex];
            DireccionDeliveryId = Convert.ToInt32(direccion["DireccionDeliveryId"]);
            // Valor trims, so a phone made only of spaces counts as empty and Telefono is used
            // instead.
            txtTelefono.Text = Valor(direccion, "Telefono").Length > 0 ? Valor(direccion, "Telefono") : Telefono;
            txtDireccion.Text = Valor(direccion, "Direccion");
            txtReferencia.Text = Valor(direccion, "Referencia");
            SeleccionaZona(Convert.ToInt32(direccion["CodZona"]));
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // SelectedValue is null both when no zone is chosen and when no zones were bound.
            if (txtNombre.Text.Trim().Length == 0 || txtTelefono.Text.Trim().Length == 0 || txtDireccion.Text.Trim().Length == 0 || cmbZona.SelectedValue == null)
            {
                MessageBox.Show("Introduzca el nombre, el teléfono, la dirección y la zona.", "Mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The old row carries over the columns not on the form; without it they are all saved
            // as null.
            DataRow anterior = DtClienteDelivery != null && DtClienteDelivery.Rows.Count > 0 ? DtClienteDelivery.Rows[0] : null;
            int codZona = Convert.ToInt32(cmbZona.SelectedValue);

            var cliente = new Soltenix.Poco.Entity_Manager.ClientesDelivery
            {
                CodDelivery = CodDelivery,
                CodCliente = anterior == null ? null : Valor(anterior, "CodCliente"),
                Nombre = txtNombre.Text.Trim(),
                Paterno = txtPaterno.Text.Trim(),
                Materno = txtMaterno.Text.Trim(),
                Ci = txtCi.Text.Trim(),
                Nit = txtNit.Text.Trim(),
                RazonSocial = txtRazonSocial.Text.Trim(),
                Email = txtEmail.Text.Trim(),
                Celular = txtCelular.Text.Trim(),
                CodSap = anterior == null ? null : Valor(anterior, "CodSap"),
                Empresa = anterior == null ? null : Valor(anterior, "Empresa"),
                TelefonoEmpresa = anterior == null ? null : Valor(anterior, "TelefonoEmpresa"),
                Interno = anterior == null ? null : Valor(anterior, "Interno"),
                Ocupacion = anterior == null ? null : Valor(anterior, "Ocupacion"),
                Clientes = anterior == null ? null : Valor(anterior, "Clientes"),
                NroTarjeta = anterior == null ? null : Valor(anterior, "NroTarjeta"),
                ClaveTarjeta = anterior == null ? null : Valor(anterior, "ClaveTarjeta"),
                Edad = anterior == null ? (int?)null : Convert.ToInt32(anterior["Edad"]),
                Sexo = anterior == null ? (bool?)null : Convert.ToBoolean(anterior["Sexo"]),
                Fecha = anterior == null ? (DateTime?)null : Convert.ToDateTime(anterior["Fecha"]),
                FechaNacimiento = anterior == null ? (DateTime?)null : Convert.ToDateTime(anterior["FechaNacimiento"]),
                CodSucursal = Principal.WC_SUC
            };
            // Phone entity keyed by the same CodDelivery and DireccionDeliveryId as the address
            // below.
            var telefono = new Soltenix.Poco.Entity_Manager.DireccionesDelivery
            {
                CodDelivery = CodDelivery,
                DireccionDeliveryId = DireccionDeliveryId,
                Telefono = txtTelefono.Text.Trim(),
                Activo = true
            };
            // Registration time comes from ConfigurationManager's server date, not the local
            // clock.
            var direccion = new Soltenix.Poco.Entity_Manager.Direcciones
            {
                CodDelivery = CodDelivery,
                DireccionDeliveryId = DireccionDeliveryId,
                Descripcion = txtDireccion.Text.Trim(),
                Referencia = txtReferencia.Text.Trim(),
                CodZona = codZona,
                Activo = true,
                Revisado = false,
                FechaHoraRegistro = _ConfiguracionManager.FechaServidor(),
                CodSucursal = Principal.WC_SUC
            };

            // A null return is taken as failure: the form stays open and Facturacion is left
            // untouched.
            if (_ClientesDeliveryManager.InsertUpdateCLientesDelivery(cliente, telefono, direccion) == null)
            {
                Principal.Mensaje = new CuadroMensaje(false);
                Principal.Mensaje.ShowDialog();
                return;
            }

            // Runs before Close so the sale already holds the new data when FormClosed brings it
            // back into view.
            ActualizaPedido(cliente, codZona);
            Close();
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Al cerrarse, por Guardar o por la X, la venta vuelve a la vista.
        /// </summary>
        private void ClientesDeliveryModif_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Show on a disposed form throws ObjectDisposedException, hence the IsDisposed check.
            if (Facturacion.frmFacturacion != null && !Facturacion.frmFacturacion.IsDisposed)
                Facturacion.frmFacturacion.Show();
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// El pedido de Facturacion toma el cliente y la direccion grabados.
        /// </summary>
        private void ActualizaPedido(Soltenix.Poco.Entity_Manager.ClientesDelivery pCliente, int pCodZona)
        {
            // Reusing the existing DTO keeps any fields this method does not set; a new one starts
            // with only CodDelivery.
            ClientesDeliveryDto clienteDto = Facturacion.ClientesDeliveryDto ?? new ClientesDeliveryDto { CodDelivery = CodDelivery };
            clienteDto.Nombre = pCliente.Nombre;
            clienteDto.Paterno = pCliente.Paterno;
            clienteDto.Materno = pCliente.Materno;
            clienteDto.Ci = pCliente.Ci;
            clienteDto.Nit = pCliente.Nit;
            clienteDto.RazonSocial = pCliente.RazonSocial;
            clienteDto.Email = pCliente.Email;
            clienteDto.Celular = pCliente.Celular;
            Facturacion.ClientesDeliveryDto = clienteDto;

            // The address DTO is replaced whole rather than patched.
            Facturacion.DireccionesDeliveryDto = new DireccionesDeliveryDto
            {
                DireccionDeliveryId = DireccionDeliveryId,
                CodDelivery = CodDelivery,
                Telefono = txtTelefono.Text.Trim(),
                Referencia = txtReferencia.Text.Trim(),
                Direccion = txtDireccion.Text.Trim(),
                Activo = true,
                CodSucursal = Principal.WC_SUC
            };
            Facturacion.CodZona = pCodZona;
            Facturacion.varZona = cmbZona.Text.Trim();
            // Street and reference joined by a space; an empty reference leaves a trailing space,
            // so "AV. SUR" becomes "AV. SUR ".
            Facturacion.varDireccion = txtDireccion.Text.Trim() + " " + txtReferencia.Text.Trim();

            // The order record is updated only if the sale already has one.
            HistorialAtencionDeliveryDto pedido = Facturacion.HistorialAtencionDeliveryDto;
            if (pedido != null)
            {
                // Trim removes the spaces left by empty surnames, e.g. "JUAN", "", "" gives
                // "JUAN", but an empty middle part still leaves a double space inside.
                pedido.Nombre = (pCliente.Nombre + " " + pCliente.Paterno + " " + pCliente.Materno).Trim();
                pedido.Ci = pCliente.Ci;
                pedido.Nit = pCliente.Nit;
                pedido.RazonSocial = pCliente.RazonSocial;
                pedido.Telefono = txtTelefono.Text.Trim();
                pedido.DireccionId = DireccionDeliveryId;
                pedido.Direccion = txtDireccion.Text.Trim();
            }
        }

        /// <summary>
        /// When the code matches no bound zone, or zones are not bound, SelectedIndex stays below
        /// zero and TextoZona is tried.
        /// </summary>
        private void SeleccionaZona(int pCodZona)
        {
            if (cmbZona.DataSource != null)
                cmbZona.SelectedValue = pCodZona;
            if (cmbZona.SelectedIndex < 0 && !string.IsNullOrWhiteSpace(TextoZona))
                cmbZona.Text = TextoZona;
        }

        /// <summary>
        /// Never returns null: a missing column gives an empty string, Convert.ToString turns
        /// DBNull into an empty string, and the result is trimmed.
        /// </summary>
        private static string Valor(DataRow pFila, string pColumna)
        {
            return pFila.Table.Columns.Contains(pColumna) ? Convert.ToString(pFila[pColumna]).Trim() : string.Empty;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The nine left-hand labels are laid out in a loop over four parallel arrays, each label 2
        /// px below its row, so the arrays must keep the same length and order. txtCi is read-only,
        /// so the saved C.I. is always the loaded one.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitulo = new Label();
            this.botnClose = new Button();
            this.lblNombre = new Label();
            this.txtNombre = new TextBox();
            this.txtPaterno = new TextBox();
            this.txtMaterno = new TextBox();
            this.lblCi = new Label();
            this.txtCi = new TextBox();
            this.lblNit = new Label();
            this.txtNit = new TextBox();
            this.lblRazonSocial = new Label();
            this.txtRazonSocial = new TextBox();
            this.lblEmail = new Label();
            this.txtEmail = new TextBox();
            this.lblCelular = new Label();
            this.txtCelular = new TextBox();
            this.lblDireccionElegida = new Label();
            this.cmbDireccion = new ComboBox();
            this.lblTelefono = new Label();
            this.txtTelefono = new TextBox();
            this.lblDireccion = new Label();
            this.txtDireccion = new TextBox();
            this.lblReferencia = new Label();
            this.txtReferencia = new TextBox();
            this.lblZona = new Label();
            this.cmbZona = new ComboBox();
            this.btnGuardar = new Button();
            this.SuspendLayout();
            Font fuenteTitulo = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Font fuenteEtiqueta = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Transparent;
            this.lblTitulo.Font = fuenteTitulo;
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(520, 30);
            this.lblTitulo.Text = "MODIFICAR CLIENTE DELIVERY";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = fuenteTitulo;
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(520, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(40, 30);
            this.botnClose.TabIndex = 15;
            this.botnClose.TabStop = false;
            this.botnClose.Text = "X";
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            // 
            // Etiquetas (columna izquierda)
            // 
            Label[] etiquetas = { this.lblNombre, this.lblCi, this.lblRazonSocial, this.lblEmail, this.lblDireccionElegida, this.lblTelefono, this.lblDireccion, this.lblReferencia, this.lblZona };
            string[] nombres = { "lblNombre", "lblCi", "lblRazonSocial", "lblEmail", "lblDireccionElegida", "lblTelefono", "lblDireccion", "lblReferencia", "lblZona" };
            string[] textos = { "Nombre:", "C.I.:", "Razón social:", "Correo:", "Direcciones:", "Teléfono:", "Dirección:", "Referencia:", "Zona:" };
            int[] filas = { 42, 70, 98, 126, 162, 190, 218, 246, 274 };
            for (int i = 0; i < etiquetas.Length; i++)
            {
                etiquetas[i].BackColor = Color.Transparent;
                etiquetas[i].Font = fuenteEtiqueta;
                etiquetas[i].Location = new Point(12, filas[i] + 2);
                etiquetas[i].Name = nombres[i];
                etiquetas[i].Size = new Size(96, 20);
                etiquetas[i].Text = textos[i];
            }
            this.lblNit.BackColor = Color.Transparent;
            this.lblNit.Font = fuenteEtiqueta;
            this.lblNit.Location = new Point(290, 72);
            this.lblNit.Name = "lblNit";
            this.lblNit.Size = new Size(40, 20);
            this.lblNit.Text = "NIT:";
            this.lblCelular.BackColor = Color.Transparent;
            this.lblCelular.Font = fuenteEtiqueta;
            this.lblCelular.Location = new Point(290, 128);
            this.lblCelular.Name = "lblCelular";
            this.lblCelular.Size = new Size(60, 20);
            this.lblCelular.Text = "Celular:";
            // 
            // Cajas
            // 
            this.txtNombre.CharacterCasing = CharacterCasing.Upper;
            this.txtNombre.Location = new Point(110, 42);
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new Size(140, 20);
            this.txtNombre.TabIndex = 1;
            this.txtPaterno.CharacterCasing = CharacterCasing.Upper;
            this.txtPaterno.Location = new Point(256, 42);
            this.txtPaterno.Name = "txtPaterno";
            this.txtPaterno.Size = new Size(140, 20);
            this.txtPaterno.TabIndex = 2;
            this.txtMaterno.CharacterCasing = CharacterCasing.Upper;
            this.txtMaterno.Location = new Point(402, 42);
            this.txtMaterno.Name = "txtMaterno";
            this.txtMaterno.Size = new Size(146, 20);
            this.txtMaterno.TabIndex = 3;
            this.txtCi.Location = new Point(110, 70);
            this.txtCi.Name = "txtCi";
            this.txtCi.ReadOnly = true;
            this.txtCi.Size = new Size(170, 20);
            this.txtCi.TabStop = false;
            this.txtNit.Location = new Point(334, 70);
            this.txtNit.MaxLength = 20;
            this.txtNit.Name = "txtNit";
            this.txtNit.Size = new Size(214, 20);
            this.txtNit.TabIndex = 4;
            this.txtRazonSocial.CharacterCasing = CharacterCasing.Upper;
            this.txtRazonSocial.Location = new Point(110, 98);
            this.txtRazonSocial.MaxLength = 100;
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.Size = new Size(438, 20);
            this.txtRazonSocial.TabIndex = 5;
            this.txtEmail.Location = new Point(110, 126);
            this.txtEmail.MaxLength = 100;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(170, 20);
            this.txtEmail.TabIndex = 6;
            this.txtCelular.Location = new Point(352, 126);
            this.txtCelular.MaxLength = 50;
            this.txtCelular.Name = "txtCelular";
            this.txtCelular.Size = new Size(196, 20);
            this.txtCelular.TabIndex = 7;
            this.cmbDireccion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDireccion.Location = new Point(110, 162);
            this.cmbDireccion.Name = "cmbDireccion";
            this.cmbDireccion.Size = new Size(438, 21);
            this.cmbDireccion.TabIndex = 8;
            this.cmbDireccion.SelectedIndexChanged += new EventHandler(this.cmbDireccion_SelectedIndexChanged);
            this.txtTelefono.Location = new Point(110, 190);
            this.txtTelefono.MaxLength = 50;
            this.txtTelefono.Name = "txtTelefono";
            this.txtTelefono.Size = new Size(170, 20);
            this.txtTelefono.TabIndex = 9;
            this.txtDireccion.CharacterCasing = CharacterCasing.Upper;
            this.txtDireccion.Location = new Point(110, 218);
            this.txtDireccion.MaxLength = 200;
            this.txtDireccion.Name = "txtDireccion";
            this.txtDireccion.Size = new Size(438, 20);
            this.txtDireccion.TabIndex = 10;
            this.txtReferencia.CharacterCasing = CharacterCasing.Upper;
            this.txtReferencia.Location = new Point(110, 246);
            this.txtReferencia.MaxLength = 500;
            this.txtReferencia.Name = "txtReferencia";
            this.txtReferencia.Size = new Size(438, 20);
            this.txtReferencia.TabIndex = 11;
            this.cmbZona.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbZona.Location = new Point(110, 274);
            this.cmbZona.Name = "cmbZona";
            this.cmbZona.Size = new Size(250, 21);
            this.cmbZona.TabIndex = 12;
            // 
            // btnGuardar
            // 
            this.btnGuardar.BackColor = Color.FromArgb(40, 140, 60);
            this.btnGuardar.Font = fuenteEtiqueta;
            this.btnGuardar.ForeColor = Color.White;
            this.btnGuardar.Location = new Point(398, 306);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(150, 38);
            this.btnGuardar.TabIndex = 13;
            this.btnGuardar.Text = "GUARDAR";
            this.btnGuardar.UseVisualStyleBackColor = false;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            // 
            // ClientesDeliveryModif
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Tapa_cara_menu;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(560, 356);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.botnClose);
            this.Controls.AddRange(etiquetas);
            this.Controls.Add(this.lblNit);
            this.Controls.Add(this.lblCelular);
            this.Controls.Add(this.txtNombre);
            this.Controls.Add(this.txtPaterno);
            this.Controls.Add(this.txtMaterno);
            this.Controls.Add(this.txtCi);
            this.Controls.Add(this.txtNit);
            this.Controls.Add(this.txtRazonSocial);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtCelular);
            this.Controls.Add(this.cmbDireccion);
            this.Controls.Add(this.txtTelefono);
            this.Controls.Add(this.txtDireccion);
            this.Controls.Add(this.txtReferencia);
            this.Controls.Add(this.cmbZona);
            this.Controls.Add(this.btnGuardar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientesDeliveryModif";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.ClientesDeliveryModif_FormClosed);
            this.Load += new EventHandler(this.ClientesDeliveryModif_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
