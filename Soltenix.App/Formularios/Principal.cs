#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Soltenix.App.AppCode;
using Soltenix.App.Controles;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Managers;
using Soltenix.Gestor.Services;
using Soltenix.Poco.Modelos;

#endregion

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Ventana principal del programa: pide el usuario y su contraseña, carga la configuracion de
    /// SOLTENIX.Config en sus estaticos W*, y es el contenedor MDI de todas las demas formas. Tiene
    /// la barra de menus (menuPrin), armada con los accesos del usuario, y abre el menu de botones
    /// (MenuPrincipal) y, si hay una segunda pantalla, la pantalla de publicidad del cliente.
    /// </summary>
    public class Principal : Form
    {
        #region Attributes

        /// <summary>
        /// Codigo del usuario que ingreso.
        /// </summary>
        public static string idUsuarioPrincipal;

        /// <summary>
        /// El cuadro de mensaje que las formas crean y muestran.
        /// </summary>
        public static CuadroMensaje Mensaje;

        /// <summary>
        /// Verdadero cuando la forma abierta se abrio desde la barra de menus (menuPrin) y no desde
        /// un menu de botones; al cerrarse, la forma vuelve a MenuPrincipal.
        /// </summary>
        public static bool MenuBarras;

        /// <summary>
        /// La barra de menus. Los menus de botones la deshabilitan mientras estan abiertos.
        /// </summary>
        public static MenuStrip menuPrin;

        /// <summary>
        /// La pantalla de ventas abierta (la asigna quien la abre).
        /// </summary>
        public static Form FormFacturacion;

        public static HttpClient HttpClient = new HttpClient();

        /// <summary>
        /// Token del servicio de facturacion (Kraken); lo llena ObtenerTokenKraken.
        /// </summary>
        public static string TokenKraken = string.Empty;

        /// <summary>
        /// Facturacion electronica activa (variable ACTIVASFE).
        /// </summary>
        public static bool ActivaSfe;

        // Variables de SOLTENIX.Config (ver CargaConfiguracion).
        public static string WC_SUC = string.Empty;
        public static string WC_TITULO1 = string.Empty;
        public static string WC_NITSINDATO = string.Empty;
        public static string WC_RAZONSINDATO = string.Empty;
        public static string WC_URLAPIKRAKEN = string.Empty;
        public static string WC_URL_QR = string.Empty;
        public static string WC_DIR_IMG_PUBL = string.Empty;
        public static string WCCLI_FRQ_VALE = string.Empty;
        public static string WCPROD_FRQ_VALE = string.Empty;
        public static string WDOM_PUENTE_BCP = string.Empty;
        public static string WEBAPI_FAC_CONT = string.Empty;
        public static string WTOKEN_API_VALE = string.Empty;
        public static string WURL_WEBAP_VALE = string.Empty;
        public static string WTOKEN_API_SOLTENIX = string.Empty;
        public static string WURL_WEBAPI_SOLTENIX = string.Empty;
        public static string WC_URL_FRMCÒRP = string.Empty;
        public static string WC_SIGN_FRMCÒRP = string.Empty;
        public static string WC_KEY_FRMCÒRP = string.Empty;
        public static string WC_KEYS_FRMCÒRP = string.Empty;
        public static string WC_HEAD_FRMCÒRP = string.Empty;
        public static bool WLFACT_FRQ_VALE;
        public static bool WL_SIS_WEBAPI;
        public static bool WL_VALE_WEBAPI;
        public static int WN_TIMEOUTHILO = 30;
        public static int WN_TMP_CAMB_PUB = 10;
        public static int WN_TIME_KRAKEN;

        /// <summary>
        /// Codigo de ValidaUsuario que las formas toman como contraseña correcta.
        /// </summary>
        public const int IngresoCorrecto = 2;

        /// <summary>
        /// Codigo de ValidaUsuario para la contraseña correcta de quien debe elegir una nueva: su
        /// primer ingreso (sin SOLTENIX.HistorialLogin) o un reinicio pendiente.
        /// </summary>
        public const int PasswordPendiente = 3;

        private const string _TituloMensaje = "Mensaje al Usuario";

        #endregion

        private IContainer components = null;
        private Panel pnlIngreso;
        private Label lblTitulo;
        private Label lblUsuario;
        private Label lblPassword;
        private TextBox txtUsuario;
        private TextBox txtPassword;
        private Button btnIngresar;
        private Button btnSalir;

        public Principal()
        {
            InitializeComponent();
        }

        #region Ingreso

        /// <summary>
        /// Valida el usuario y la contraseña como lo hace HabilitacionCajero: la contraseña se
        /// cifra con Seguridad.Encrypt y LoginManager.ValidaUsuario la compara con SOLTENIX.Login.
        /// Devuelve el codigo de ValidaUsuario: 2 es correcto; -1 el usuario no existe, -2 la
        /// contraseña no es la suya, -4 esta bloqueado, -5 no esta activo, 3 (PasswordPendiente)
        /// debe elegir una contraseña nueva. Si la base de datos no responde, lanza la excepcion.
        /// </summary>
        public static int ValidaIngreso(string pUsuario, string pPassword)
        {
            string restore = string.Empty;
            return new LoginManager().ValidaUsuario(pUsuario.Trim(), Seguridad.Encrypt(pPassword ?? string.Empty), ref restore);
        }

        /// <summary>
        /// El mensaje que el programa muestra para un codigo de ValidaUsuario; null si es correcto.
        /// </summary>
        public static string MensajeIngreso(int pCodigo)
        {
            switch (pCodigo)
            {
                case IngresoCorrecto:
                    return null;
                case -1:
                    return "El usuario no existe, por favor revise.";
                case -4:
                    return "El usuario esta bloqueado, por favor informe al departamento de sistemas.";
                case -5:
                    return "El usuario no esta activo, por favor informe al departamento de sistemas.";
                case PasswordPendiente:
                    return "Es su primer ingreso o su contraseña fue reiniciada: elija una contraseña nueva para ingresar.";
                default:
                    return "Password incorrecto, por favor revise.";
            }
        }

        private void btnIngresar_Click(object sender, EventArgs e)
        {
            if (txtUsuario.Text.Trim() == string.Empty || txtPassword.Text == string.Empty)
            {
                MuestraMensaje(false, "Ingrese su usuario y su contraseña, por favor.");
                return;
            }

            int acceso;
            try
            {
                acceso = ValidaIngreso(txtUsuario.Text, txtPassword.Text);
            }
            catch (Exception ex)
            {
                MuestraMensaje(false, "No se pudo validar el usuario en la base de datos.\n" + ex.Message);
                return;
            }

            if (acceso == PasswordPendiente)
            {
                // La elige en CambiarPasswordIniciado, que graba la nueva (y el historial) y deja ingresar.
                MuestraMensaje(false, MensajeIngreso(acceso));
                idUsuarioPrincipal = txtUsuario.Text.Trim();
                if (new CambiarPasswordIniciado().ShowDialog(this) == DialogResult.OK)
                    acceso = IngresoCorrecto;
                idUsuarioPrincipal = null;
            }
            else if (acceso != IngresoCorrecto)
                MuestraMensaje(false, MensajeIngreso(acceso));

            if (acceso != IngresoCorrecto)
            {
                txtPassword.Text = string.Empty;
                txtPassword.Focus();
                return;
            }

            IniciaSesion(txtUsuario.Text.Trim());
        }

        private void txtPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                btnIngresar.PerformClick();
            }
        }

        private void txtUsuario_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                txtPassword.Focus();
            }
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Despues de un ingreso correcto: carga la configuracion, arma la barra de menus con los
        /// accesos del usuario y abre el menu principal (y la publicidad en la segunda pantalla).
        /// </summary>
        private void IniciaSesion(string pUsuario)
        {
            idUsuarioPrincipal = pUsuario;
            try
            {
                CargaConfiguracion();
                ObtenerTokenKraken();   // the NIT check (Facturar) asks Kraken with or without SFE
                CreaMenuBarras();
            }
            catch (Exception ex)
            {
                MuestraMensaje(false, "No se pudo cargar la configuracion del sistema.\n" + ex.Message);
                idUsuarioPrincipal = null;
                return;
            }

            pnlIngreso.Visible = false;
            AcceptButton = null;   // el Enter queda para la forma abierta (la busqueda de los arboles)
            txtPassword.Text = string.Empty;
            menuPrin.Visible = true;
            menuPrin.Enabled = true;
            Text = "Soltenix - " + WC_TITULO1 + " - Usuario: " + idUsuarioPrincipal;

            MenuPrincipal menuPrincipal = new MenuPrincipal();
            UtilFunciones.EjecutarForm(this, menuPrincipal);

            AbrePublicidad();
        }

        /// <summary>
        /// La pantalla de publicidad es para el cliente: sin borde y encima de todo, ocupa una
        /// pantalla entera. Se abre en una segunda pantalla que no se superpone a la principal;
        /// con una sola pantalla no se abre (la venta la busca entre las formas abiertas y sigue
        /// sin ella).
        /// </summary>
        private void AbrePublicidad()
        {
            Screen pantallaCliente = Screen.AllScreens.FirstOrDefault(s => !s.Primary && !s.Bounds.IntersectsWith(Screen.PrimaryScreen.Bounds));
            if (pantallaCliente == null)
                return;

            try
            {
                FrmPublicidad publicidad = FrmPublicidad.Instancia;
                publicidad.StartPosition = FormStartPosition.Manual;
                publicidad.Bounds = pantallaCliente.Bounds;
                publicidad.Show();
            }
            catch (Exception ex)
            {
                var error = ex.Message;
            }
        }

        private void MuestraMensaje(bool pCorrecto, string pTexto)
        {
            Mensaje = new CuadroMensaje(pCorrecto, pTexto, true, _TituloMensaje);
            Mensaje.ShowDialog(this);
        }

        #endregion

        #region Configuracion

        /// <summary>
        /// Verdadero en una sucursal, falso en la oficina central (WC_SUC '00'); es la columna
        /// Sucursal de SOLTENIX.Accesos que se lee.
        /// </summary>
        public static bool EsSucursal()
        {
            return WC_SUC.Trim() != "00";
        }

        /// <summary>
        /// Carga los estaticos W* de SOLTENIX.Config. WC_SUC tiene que existir; una variable que
        /// falta deja su valor por defecto.
        /// </summary>
        public static void CargaConfiguracion()
        {
            ConfiguracionManager configuracionManager = new ConfiguracionManager();

            WC_SUC = configuracionManager.ObtieneValorConfig("WC_SUC").Trim();
            WC_TITULO1 = LeeTexto(configuracionManager, "WC_TITULO1");
            WC_NITSINDATO = LeeTexto(configuracionManager, "WC_NITSINDATO");
            WC_RAZONSINDATO = LeeTexto(configuracionManager, "WC_RAZONSINDATO");
            WC_URLAPIKRAKEN = LeeTexto(configuracionManager, "WC_URLAPIKRAKEN");
            WC_URL_QR = LeeTexto(configuracionManager, "WC_URL_QR");
            WC_DIR_IMG_PUBL = LeeTexto(configuracionManager, "WC_DIR_IMG_PUBL");
            WCCLI_FRQ_VALE = LeeTexto(configuracionManager, "WCCLI_FRQ_VALE");
            WCPROD_FRQ_VALE = LeeTexto(configuracionManager, "WCPROD_FRQ_VALE");
            WDOM_PUENTE_BCP = LeeTexto(configuracionManager, "WDOM_PUENTE_BCP");
            WEBAPI_FAC_CONT = LeeTexto(configuracionManager, "WEBAPI_FAC_CONT");
            WTOKEN_API_VALE = LeeTexto(configuracionManager, "WTOKEN_API_VALE");
            WURL_WEBAP_VALE = LeeTexto(configuracionManager, "WURL_WEBAP_VALE");
            WTOKEN_API_SOLTENIX = LeeTexto(configuracionManager, "WTOKEN_API_SOLTENIX");
            WURL_WEBAPI_SOLTENIX = LeeTexto(configuracionManager, "WURL_WEBAPI_SOLTENIX");
            WC_URL_FRMCÒRP = LeeTexto(configuracionManager, "WC_URL_FRMCÒRP");
            WC_SIGN_FRMCÒRP = LeeTexto(configuracionManager, "WC_SIGN_FRMCÒRP");
            WC_KEY_FRMCÒRP = LeeTexto(configuracionManager, "WC_KEY_FRMCÒRP");
            WC_KEYS_FRMCÒRP = LeeTexto(configuracionManager, "WC_KEYS_FRMCÒRP");
            WC_HEAD_FRMCÒRP = LeeTexto(configuracionManager, "WC_HEAD_FRMCÒRP");
            WLFACT_FRQ_VALE = LeeLogico(configuracionManager, "WLFACT_FRQ_VALE");
            WL_SIS_WEBAPI = LeeLogico(configuracionManager, "WL_SIS_WEBAPI");
            WL_VALE_WEBAPI = LeeLogico(configuracionManager, "WL_VALE_WEBAPI");
            ActivaSfe = LeeLogico(configuracionManager, "ACTIVASFE");
            WN_TIMEOUTHILO = LeeNumero(configuracionManager, "WN_TIMEOUTHILO", 30);
            WN_TMP_CAMB_PUB = LeeNumero(configuracionManager, "WN_TMP_CAMB_PUB", 10);
            WN_TIME_KRAKEN = LeeNumero(configuracionManager, "WN_TIME_KRAKEN", 0);
        }

        private static string LeeTexto(ConfiguracionManager pConfiguracionManager, string pVariable)
        {
            try
            {
                string valor = pConfiguracionManager.ObtieneValorConfig(pVariable);
                return valor == null ? string.Empty : valor.Trim();
            }
            catch (Exception ex)
            {
                var error = ex.Message;
                return string.Empty;
            }
        }

        private static bool LeeLogico(ConfiguracionManager pConfiguracionManager, string pVariable)
        {
            bool valor;
            return bool.TryParse(LeeTexto(pConfiguracionManager, pVariable), out valor) && valor;
        }

        private static int LeeNumero(ConfiguracionManager pConfiguracionManager, string pVariable, int pDefecto)
        {
            int valor;
            return int.TryParse(LeeTexto(pConfiguracionManager, pVariable), out valor) ? valor : pDefecto;
        }

        #endregion

        #region Kraken

        /// <summary>
        /// Pide un token al servicio de facturacion (Kraken, WC_URLAPIKRAKEN) con el usuario y la
        /// contraseña de las appSettings KrakenUsuario y KrakenPass, y lo deja en TokenKraken.
        /// Devuelve falso si el servicio no da un token.
        /// </summary>
        public static bool ObtenerTokenKraken()
        {
            try
            {
                LoginKrakenDto loginKraken = new LoginKrakenDto
                {
                    username = ConfigurationManager.AppSettings["KrakenUsuario"],
                    password = ConfigurationManager.AppSettings["KrakenPass"],
                    rememberMe = false
                };

                FacturarKrakenServices facturarKrakenServices = WN_TIME_KRAKEN > 0
                    ? new FacturarKrakenServices(WN_TIME_KRAKEN)
                    : new FacturarKrakenServices();
                string respuesta = facturarKrakenServices.LoginKraken(WC_URLAPIKRAKEN, loginKraken);

                if (!string.IsNullOrEmpty(respuesta) && respuesta.Contains("id_token"))
                {
                    TokenKrakenDto token = SerializarJson.DesSerializar<TokenKrakenDto>(respuesta);
                    if (token != null && !string.IsNullOrEmpty(token.id_token))
                    {
                        TokenKraken = token.id_token;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message;
            }

            TokenKraken = string.Empty;
            return false;
        }

        #endregion

        #region Menu de barras

        /// <summary>
        /// Arma menuPrin con los nodos de SOLTENIX.Arbol a los que el usuario tiene acceso
        /// (LoginManager.CreaMenuPrincipal): los nodos raiz son los menus, y cada opcion abre la
        /// forma que su Evento nombra.
        /// </summary>
        private void CreaMenuBarras()
        {
            List<ArbolAccesosDto> nodos = new LoginManager().CreaMenuPrincipal(idUsuarioPrincipal, EsSucursal()) ?? new List<ArbolAccesosDto>();

            // Cada nodo una sola vez (CreaMenuPrincipal repite los padres comunes).
            nodos = nodos.Where(n => n.HijoBar != null)
                         .GroupBy(n => n.HijoBar.Trim())
                         .Select(g => g.First())
                         .OrderBy(n => n.HijoBar.Trim())
                         .ToList();

            menuPrin.Items.Clear();
            foreach (ArbolAccesosDto raiz in nodos.Where(n => (n.PadreBar ?? "").Trim() == "0"))
            {
                menuPrin.Items.Add(CreaOpcion(raiz, nodos));
            }
        }

        private ToolStripMenuItem CreaOpcion(ArbolAccesosDto pNodo, List<ArbolAccesosDto> pNodos)
        {
            ToolStripMenuItem opcion = new ToolStripMenuItem((pNodo.NombreBar ?? pNodo.Nombre ?? "").Trim());
            opcion.Tag = pNodo;
            opcion.ToolTipText = pNodo.Detalle;

            string codigo = pNodo.HijoBar.Trim();
            foreach (ArbolAccesosDto hijo in pNodos.Where(n => (n.PadreBar ?? "").Trim() == codigo && n.HijoBar.Trim() != codigo))
            {
                opcion.DropDownItems.Add(CreaOpcion(hijo, pNodos));
            }

            if (opcion.DropDownItems.Count == 0)
                opcion.Click += OpcionMenu_Click;

            return opcion;
        }

        /// <summary>
        /// Abre, como hija MDI, la forma que el Evento de la opcion nombra, con MenuBarras en
        /// verdadero: al cerrarse vuelve a habilitar la barra y a mostrar MenuPrincipal.
        /// </summary>
        private void OpcionMenu_Click(object sender, EventArgs e)
        {
            ArbolAccesosDto nodo = (sender as ToolStripMenuItem)?.Tag as ArbolAccesosDto;
            string evento = nodo?.Evento?.Trim();
            if (string.IsNullOrEmpty(evento))
                return;

            // La clave de acceso de Costo por zona (la que mira SubMenuZonas) no es el nombre de su forma.
            Type tipoForma = evento == "FrmZonaCosto" ? typeof(Configuracion.ZonaCosto) : typeof(Principal).Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == evento && typeof(Form).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
            if (tipoForma == null)
            {
                MuestraMensaje(false, "La opcion \"" + nodo.Nombre?.Trim() + "\" no esta disponible en este programa.");
                return;
            }

            if (!new LoginManager().ControlaAccesoUsuario(idUsuarioPrincipal, evento))
            {
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", _TituloMensaje);
                return;
            }

            // La venta se abre desde su sub-menu, que la prepara, vuelve a mostrarse al cerrarla y
            // al cerrarse vuelve al menu principal.
            bool subMenu = tipoForma == typeof(Facturacion);
            MenuBarras = !subMenu;
            Form forma = (Form)Activator.CreateInstance(subMenu ? typeof(SubMenuVentas) : tipoForma);
            if (MenuPrincipal.MPrincipal != null)
                MenuPrincipal.MPrincipal.Visible = false;
            UtilFunciones.EjecutarForm(this, forma);
            menuPrin.Enabled = false;
        }

        /// <summary>
        /// Bloquea (falso) o desbloquea (verdadero) la barra de menus; al desbloquearla vuelve a
        /// habilitar cada opcion segun los accesos actuales del usuario.
        /// </summary>
        public void BloqueaDesbloqueaMenu(bool pDesbloquea)
        {
            menuPrin.Enabled = pDesbloquea;
            if (pDesbloquea)
                FuncionesWin.HabilitarMenus();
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

        private void InitializeComponent()
        {
            menuPrin = new MenuStrip();
            this.pnlIngreso = new Panel();
            this.lblTitulo = new Label();
            this.lblUsuario = new Label();
            this.lblPassword = new Label();
            this.txtUsuario = new TextBox();
            this.txtPassword = new TextBox();
            this.btnIngresar = new Button();
            this.btnSalir = new Button();
            this.pnlIngreso.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuPrin
            // 
            menuPrin.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            menuPrin.Location = new Point(0, 0);
            menuPrin.Name = "menuPrin";
            menuPrin.Size = new Size(1024, 24);
            menuPrin.TabIndex = 0;
            menuPrin.Visible = false;
            // 
            // pnlIngreso
            // 
            this.pnlIngreso.Anchor = AnchorStyles.None;
            this.pnlIngreso.BackColor = Color.FromArgb(236, 236, 236);
            this.pnlIngreso.BorderStyle = BorderStyle.FixedSingle;
            this.pnlIngreso.Controls.Add(this.lblTitulo);
            this.pnlIngreso.Controls.Add(this.lblUsuario);
            this.pnlIngreso.Controls.Add(this.txtUsuario);
            this.pnlIngreso.Controls.Add(this.lblPassword);
            this.pnlIngreso.Controls.Add(this.txtPassword);
            this.pnlIngreso.Controls.Add(this.btnIngresar);
            this.pnlIngreso.Controls.Add(this.btnSalir);
            this.pnlIngreso.Location = new Point(312, 234);
            this.pnlIngreso.Name = "pnlIngreso";
            this.pnlIngreso.Size = new Size(400, 260);
            this.pnlIngreso.TabIndex = 1;
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.FromArgb(64, 64, 64);
            this.lblTitulo.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.ForeColor = Color.White;
            this.lblTitulo.Location = new Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new Size(398, 30);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "INGRESO AL SISTEMA";
            this.lblTitulo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblUsuario
            // 
            this.lblUsuario.BackColor = Color.Transparent;
            this.lblUsuario.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblUsuario.Location = new Point(40, 66);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Size = new Size(110, 24);
            this.lblUsuario.TabIndex = 1;
            this.lblUsuario.Text = "Usuario";
            // 
            // txtUsuario
            // 
            this.txtUsuario.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtUsuario.Location = new Point(160, 63);
            this.txtUsuario.MaxLength = 4;
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.Size = new Size(190, 24);
            this.txtUsuario.TabIndex = 2;
            this.txtUsuario.KeyPress += new KeyPressEventHandler(this.txtUsuario_KeyPress);
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = Color.Transparent;
            this.lblPassword.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new Point(40, 116);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(110, 24);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Contraseña";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword.Location = new Point(160, 113);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(190, 24);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.KeyPress += new KeyPressEventHandler(this.txtPassword_KeyPress);
            // 
            // btnIngresar
            // 
            this.btnIngresar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnIngresar.Location = new Point(80, 180);
            this.btnIngresar.Name = "btnIngresar";
            this.btnIngresar.Size = new Size(110, 40);
            this.btnIngresar.TabIndex = 5;
            this.btnIngresar.Text = "Ingresar";
            this.btnIngresar.UseVisualStyleBackColor = true;
            this.btnIngresar.Click += new EventHandler(this.btnIngresar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.Location = new Point(210, 180);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(110, 40);
            this.btnSalir.TabIndex = 6;
            this.btnSalir.Text = "Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            // 
            // Principal
            // 
            this.AcceptButton = this.btnIngresar;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1024, 728);
            this.Controls.Add(this.pnlIngreso);
            this.Controls.Add(menuPrin);
            this.IsMdiContainer = true;
            this.MainMenuStrip = menuPrin;
            this.Name = "Principal";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Soltenix";
            this.WindowState = FormWindowState.Maximized;
            this.pnlIngreso.ResumeLayout(false);
            this.pnlIngreso.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
