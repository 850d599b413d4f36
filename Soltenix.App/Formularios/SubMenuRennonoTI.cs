/*
 * Shows an administration submenu whose buttons open other screens inside the same MDI parent,
 * some of them only after a per-user permission check. Loading disables the static main menu of
 * Principal, each successful navigation hides this form, and closing it shows MenuPrincipal again
 * and re-enables the parent's menus. Before opening the sales menu, the form can ask an external
 * invoicing service, using a token held by Principal, whether the active stock products are
 * registered, and refuses while any are not. Permission checks go through LoginManager, except the
 * exchange-rate screen, which uses GestorAcceso with a database context opened for that click.
 */
using Soltenix.App.Formularios.Configuracion;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Interfaces.Services;
using Soltenix.Gestor.Managers;
using Soltenix.Gestor.Negocio;
using Soltenix.Gestor.Services;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Soltenix.App.Formularios
{
    /// <summary>
    /// Administration submenu. It disables the main menu while loaded and hands control to child
    /// screens by hiding itself rather than closing.
    /// </summary>
    public class SubMenuRennonoTI : Form
    {
        /// <summary>
        /// The constructor also assigns this field, so it always points to the most recently
        /// constructed instance, not only this initial one.
        /// </summary>
        public static SubMenuRennonoTI SMRennonoTI = new SubMenuRennonoTI();
        /// <summary>
        /// Checks access by a screen key and the current user id for the recipes, sales,
        /// availability and password buttons.
        /// </summary>
        LoginManager _LoginManager;
        /// <summary>
        /// Supplies the stock rows whose codes are sent for the registration check.
        /// </summary>
        readonly StockManager _StockManager;        

        /// <summary>
        /// Client that sends product codes to the invoicing API and returns the raw JSON response
        /// string.
        /// </summary>
        IFacturarKrakenServices _FacturarKrakenServices;
        /// <summary>
        /// Read once in the constructor and used to open a new EVNETECEntities context on each
        /// exchange-rate click.
        /// </summary>
        string _CadenaConexion;
        /// <summary>
        /// Access checker that, unlike LoginManager, needs an open database context passed to each
        /// call.
        /// </summary>
        private readonly IGestorAcceso gestorAcceso;

        private IContainer components = null;
        private Button btnAltasBajas;
        private Button btnTextoPantalla;
        private Button btnPerfiles;
        private Button btnActSaldoClientePerosnal;
        private Button btnEmpresas;
        private Button btnCambioPassword;
        private Button btnZonas;
        private Button btnCalles;
        private Button btnConfigImpresoras;
        private Button btnMenuVentas;
        private Button btnPreSab;
        private Button btnDolar;
        private Button btnRecetas;
        private Button botnClose;

        /// <summary>
        /// Every instance, including the one built by the static initializer, creates its own
        /// managers and reads the connection string after the controls exist.
        /// </summary>
        public SubMenuRennonoTI()
        {
            InitializeComponent();
            SMRennonoTI = this;

            _LoginManager = new LoginManager();
            _StockManager = new StockManager();
            gestorAcceso = new GestorAcceso();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
            _FacturarKrakenServices = new FacturarKrakenServices();
        }

        private void SubMenuConfiguraciones_Load(object sender, EventArgs e)
        {
            // The FormClosing handler re-enables this menu, so the two handlers must stay paired
            // or the main menu is left disabled.
            Principal.menuPrin.Enabled = false;            
        }

        private void btnAltasBajas_Click(object sender, EventArgs e)
        {
            SubMemuAltasBajasCambios subMemuAltasBajasCambios = new SubMemuAltasBajasCambios();
            UtilFunciones.EjecutarForm(MdiParent, subMemuAltasBajasCambios);
            // Hiding instead of closing skips FormClosing, so the main menu stays disabled while
            // the child screen is open.
            Visible = false;
        }

        private void btnDolar_Click(object sender, EventArgs e)
        {
            // The context is disposed when the handler returns, so it lives only for the access
            // check and is not handed to the opened screen.
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                // On refusal the message is shown and this form stays visible, with no screen
                // opened.
                if (gestorAcceso.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "ModificacionCotizacion", db))
                {
                    ModificacionCotizacion modificacionCotizacion = new ModificacionCotizacion();
                    UtilFunciones.EjecutarForm(MdiParent, modificacionCotizacion);
                    Visible = false;
                }
                else
                    MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
            }
        }

        private void btnRecetas_Click(object sender, EventArgs e)
        {
            // Same pattern as the other checked buttons, but LoginManager takes no database
            // context.
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "CreacionRecetas"))
            {
                CreacionRecetas creacionRecetas = new CreacionRecetas();
                UtilFunciones.EjecutarForm(MdiParent, creacionRecetas);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        /// <summary>
        /// Precondition: the form must be shown as an MDI child of Principal, because the cast
        /// below needs MdiParent to be one. This handler undoes the disabling done on load.
        /// </summary>
        private void SubMenuConfiguraciones_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restores in order: the main menu form is shown, the parent's menus are unlocked,
            // then Principal's static menu is enabled again.
            MenuPrincipal.MPrincipal.Visible = true;
            ((Principal)MdiParent).BloqueaDesbloqueaMenu(true);
            Principal.menuPrin.Enabled = true;
        }

        private void btnMenuVentas_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "MenuVentas"))
            {
                // Left unassigned here because only the two branches that open the sales menu
                // assign it.
                MenuVentas menuVentas;

                // With ActivaSfe set, the sales menu opens only when the check returns null or an
                // empty list. Any returned entry blocks it and is listed instead.
                if (Principal.ActivaSfe == true)
                {
                    List<ProductosPromocionOnlineListDto> listaProductosHomologados = ObtenerListaProductosHomologados();

                    // Starts empty and grows by one line per unregistered product.
                    string productosNoHomologados = "";
                    if (listaProductosHomologados != null && listaProductosHomologados.Count > 0)
                    {
                        foreach (var itemProductosNoHomologados in listaProductosHomologados)
                        {
                            // Each product becomes its own line of the message, for example "A01
                            // Empanada \n".
                            productosNoHomologados += itemProductosNoHomologados.CodProducto.Trim() + " " + itemProductosNoHomologados.Articulo.Trim() + " " + "\n";
                        }
                        // After the warning this form stays visible and the sales menu is not
                        // opened.
                        MessageBox.Show("Los siguientes Productos no estan Homologados: " + "\n" + productosNoHomologados + "Regularice los mismos por favor.", "mensaje al Usuario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        menuVentas = new MenuVentas();
                        UtilFunciones.EjecutarForm(MdiParent, menuVentas);
                        Visible = false;
                    }
                }
                else
                {
                    // Without ActivaSfe the invoicing service is not contacted at all.
                    menuVentas = new MenuVentas();
                    UtilFunciones.EjecutarForm(MdiParent, menuVentas);
                    Visible = false;
                }
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        /// <summary>
        /// Returns stock products the invoicing service reports without an id. Returns null when
        /// the token cannot be obtained or when no product lacks an id.
        /// </summary>
        private List<ProductosPromocionOnlineListDto> ObtenerListaProductosHomologados()
        {
            // The generic call maps stock rows to StockProductoDto, and the whole result is
            // filtered on the next line.
            List<StockProductoDto> stockProductos = _StockManager.ObtenerDatosStockProdFinal<StockProductoDto>("");
            // Only active products with Refrigerio false are sent for the check. Others never
            // block the sales menu.
            stockProductos = stockProductos.Where(x => x.Activo == true && x.Refrigerio == false).ToList();
            // Codes keep stock order, and a code that appears twice in stock is sent twice.
            List<string> productsSOLTENIX = new List<string>();
            foreach (StockProductoDto productInfo in stockProductos)
            {
                productsSOLTENIX.Add(productInfo.CodProducto);
            }

            // Without a token the service is not queried and null comes back.
            if (Principal.ObtenerTokenKraken() == true)
            {
                // Sends the base URL, the code list and the token, and gets back a JSON string
                // that is deserialized into one entry per product.
                var getListConsultaPedidos = _FacturarKrakenServices.ValidaProductosHomologados(Principal.WC_URLAPIKRAKEN, productsSOLTENIX, Principal.TokenKraken);
                List<ProductosHomologadosResponseKrakenDto> productosHomologadosKraken = SerializarJson.DesSerializar<List<ProductosHomologadosResponseKrakenDto>>(getListConsultaPedidos);
                // An entry with a null id is taken as not registered with the service.
                productosHomologadosKraken = productosHomologadosKraken.Where(x => x.id == null).ToList();

                if (productosHomologadosKraken != null && productosHomologadosKraken.Count > 0)
                {
                    // The join brings back the article name from local stock. Codes missing from
                    // the filtered stock list drop out. A code present twice in stock yields two
                    // rows.
                    var productosNOH = (from t1 in productosHomologadosKraken
                                        join
                                        t2 in stockProductos on t1.productCode equals t2.CodProducto
                                        select new
                                        {
                                            // estadoProduc and manejaArticulos are fixed values on
                                            // every row, so only the code and name vary between
                                            // rows.
                                            codigoProducto = t2.CodProducto,
                                            nombreProducto = t2.Articulo,
                                            estadoProduc = 1,
                                            manejaArticulos = true
                                        }).AsQueryable();

                    // Materialized as a list so the caller can test Count and iterate it.
                    return UtilFunciones.TransformarIQueryableADto<ProductosPromocionOnlineListDto>(productosNOH).ToList();
                }
            }

            // Reached when the token fails, or when every returned entry carries an id.
            return null;
        }

        private void btnConfigImpresoras_Click(object sender, EventArgs e)
        {
            // Opens without a permission check, like the profiles and registrations buttons.
            SubMenuImpresoras subMenuImpresoras = new SubMenuImpresoras();
            UtilFunciones.EjecutarForm(MdiParent, subMenuImpresoras);
            Visible = false;
        }

        private void btnPerfiles_Click(object sender, EventArgs e)
        {
            SubMenuPerfiles subMenuPerfiles = new SubMenuPerfiles();
            UtilFunciones.EjecutarForm(MdiParent, subMenuPerfiles);
            Visible = false;
        }

        private void btnTextoPantalla_Click(object sender, EventArgs e)
        {
        }

        private void btnActSaldoClientePerosnal_Click(object sender, EventArgs e)
        {

        }

        private void btnProdSodas_Click(object sender, System.EventArgs e)
        {

        }

        private void btnEmpresas_Click(object sender, System.EventArgs e)
        {

        }

        private void btnCalles_Click(object sender, System.EventArgs e)
        {

        }

        private void btnZonas_Click(object sender, EventArgs e)
        {

        }

        private void btnPreSab_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "PresasSodasDisponibles"))
            {
                PresasSodasDisponibles presasSodasDisponibles = new PresasSodasDisponibles();                
                UtilFunciones.EjecutarForm(MdiParent, presasSodasDisponibles);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        private void btnCambioPassword_Click(object sender, EventArgs e)
        {
            if (_LoginManager.ControlaAccesoUsuario(Principal.idUsuarioPrincipal, "CambiarPasswordIniciado"))
            {
                CambiarPasswordIniciado cambiarPasswordIniciado = new CambiarPasswordIniciado();
                UtilFunciones.EjecutarForm(MdiParent, cambiarPasswordIniciado);
                Visible = false;
            }
            else
                MessageBox.Show("Usted No tienen Acceso a esta opcion, por favor revise", "Mensaje al Usuario");
        }

        private void botnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which is where the main menu and the parent's menus are
            // restored.
            Close();
        }

        private void botnClose_MouseEnter(object sender, EventArgs e)
        {
            // On hover the close strip turns red with white text.
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            botnClose.BackColor = Color.FromArgb(180, 5, 5);
        }

        private void botnClose_MouseLeave(object sender, EventArgs e)
        {
            // The fore colour stays white in both states, so only the back colour changes.
            botnClose.ForeColor = Color.FromArgb(255, 255, 255);
            // This restores the transparent back colour set in the designer, so the strip blends
            // with the form background again.
            botnClose.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Only the components container is disposed here, and the base class handles the controls.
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
        /// Lays out eight visible buttons, five of them large with stretched background images,
        /// plus five smaller buttons hidden at start whose handlers do nothing. The close strip
        /// spans the full 808-pixel width at the top, and since ControlBox is false, it is the
        /// form's only close control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SubMenuRennonoTI));
            this.btnAltasBajas = new Button();
            this.btnTextoPantalla = new Button();
            this.btnPerfiles = new Button();
            this.btnActSaldoClientePerosnal = new Button();
            this.btnEmpresas = new Button();
            this.btnCambioPassword = new Button();
            this.btnZonas = new Button();
            this.btnCalles = new Button();
            this.btnConfigImpresoras = new Button();
            this.btnMenuVentas = new Button();
            this.btnPreSab = new Button();
            this.btnDolar = new Button();
            this.btnRecetas = new Button();
            this.botnClose = new Button();
            this.SuspendLayout();
            // 
            // btnAltasBajas
            // 
            this.btnAltasBajas.BackgroundImage = ((Image)(resources.GetObject("btnAltasBajas.BackgroundImage")));
            this.btnAltasBajas.Text = "Altas, Bajas\r\ny Cambios";
            this.btnAltasBajas.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnAltasBajas.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAltasBajas.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnAltasBajas.Location = new Point(61, 189);
            this.btnAltasBajas.Name = "btnAltasBajas";
            this.btnAltasBajas.Size = new Size(200, 110);
            this.btnAltasBajas.TabIndex = 0;
            this.btnAltasBajas.TextAlign = ContentAlignment.MiddleRight;
            this.btnAltasBajas.UseVisualStyleBackColor = true;
            this.btnAltasBajas.Click += new EventHandler(this.btnAltasBajas_Click);
            // 
            // btnTextoPantalla
            // 
            this.btnTextoPantalla.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnTextoPantalla.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnTextoPantalla.Location = new Point(138, 476);
            this.btnTextoPantalla.Name = "btnTextoPantalla";
            this.btnTextoPantalla.Size = new Size(150, 90);
            this.btnTextoPantalla.TabIndex = 9;
            this.btnTextoPantalla.Text = "Texto\r\npara\r\nPantalla\r\nde Cocina";
            this.btnTextoPantalla.TextAlign = ContentAlignment.MiddleRight;
            this.btnTextoPantalla.UseVisualStyleBackColor = true;
            this.btnTextoPantalla.Visible = false;
            this.btnTextoPantalla.Click += new EventHandler(this.btnTextoPantalla_Click);
            // 
            // btnPerfiles
            // 
            this.btnPerfiles.BackgroundImage = ((Image)(resources.GetObject("btnPerfiles.BackgroundImage")));
            this.btnPerfiles.Text = "Perfiles";
            this.btnPerfiles.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnPerfiles.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnPerfiles.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnPerfiles.Location = new Point(308, 190);
            this.btnPerfiles.Name = "btnPerfiles";
            this.btnPerfiles.Size = new Size(200, 110);
            this.btnPerfiles.TabIndex = 1;
            this.btnPerfiles.TextAlign = ContentAlignment.MiddleRight;
            this.btnPerfiles.UseVisualStyleBackColor = true;
            this.btnPerfiles.Click += new EventHandler(this.btnPerfiles_Click);
            // 
            // btnActSaldoClientePerosnal
            // 
            this.btnActSaldoClientePerosnal.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnActSaldoClientePerosnal.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnActSaldoClientePerosnal.Location = new Point(296, 476);
            this.btnActSaldoClientePerosnal.Name = "btnActSaldoClientePerosnal";
            this.btnActSaldoClientePerosnal.Size = new Size(150, 90);
            this.btnActSaldoClientePerosnal.TabIndex = 25;
            this.btnActSaldoClientePerosnal.Text = "Actualizacion\r\n    de Saldo\r\n     Clientes\r\n    Personal";
            this.btnActSaldoClientePerosnal.TextAlign = ContentAlignment.MiddleRight;
            this.btnActSaldoClientePerosnal.UseVisualStyleBackColor = true;
            this.btnActSaldoClientePerosnal.Visible = false;
            this.btnActSaldoClientePerosnal.Click += new EventHandler(this.btnActSaldoClientePerosnal_Click);
            // 
            // btnEmpresas
            // 
            this.btnEmpresas.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnEmpresas.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnEmpresas.Location = new Point(452, 476);
            this.btnEmpresas.Name = "btnEmpresas";
            this.btnEmpresas.Size = new Size(150, 90);
            this.btnEmpresas.TabIndex = 29;
            this.btnEmpresas.Text = "Configuración\r\n   Empresas   ";
            this.btnEmpresas.TextAlign = ContentAlignment.MiddleRight;
            this.btnEmpresas.UseVisualStyleBackColor = true;
            this.btnEmpresas.Visible = false;
            this.btnEmpresas.Click += new EventHandler(this.btnEmpresas_Click);
            // 
            // btnCambioPassword
            // 
            this.btnCambioPassword.BackgroundImage = ((Image)(resources.GetObject("btnCambioPassword.BackgroundImage")));
            this.btnCambioPassword.Text = "Cambio de\r\nContraseña";
            this.btnCambioPassword.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnCambioPassword.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCambioPassword.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCambioPassword.Location = new Point(560, 189);
            this.btnCambioPassword.Name = "btnCambioPassword";
            this.btnCambioPassword.Size = new Size(200, 110);
            this.btnCambioPassword.TabIndex = 30;
            this.btnCambioPassword.TextAlign = ContentAlignment.MiddleRight;
            this.btnCambioPassword.UseVisualStyleBackColor = true;
            this.btnCambioPassword.Click += new EventHandler(this.btnCambioPassword_Click);
            // 
            // btnZonas
            // 
            this.btnZonas.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnZonas.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnZonas.Location = new Point(646, 476);
            this.btnZonas.Name = "btnZonas";
            this.btnZonas.Size = new Size(150, 90);
            this.btnZonas.TabIndex = 32;
            this.btnZonas.Text = "Modifica\r\n   Zonas";
            this.btnZonas.TextAlign = ContentAlignment.MiddleRight;
            this.btnZonas.UseVisualStyleBackColor = true;
            this.btnZonas.Visible = false;
            this.btnZonas.Click += new EventHandler(this.btnZonas_Click);
            // 
            // btnCalles
            // 
            this.btnCalles.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCalles.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCalles.Location = new Point(646, 486);
            this.btnCalles.Name = "btnCalles";
            this.btnCalles.Size = new Size(150, 90);
            this.btnCalles.TabIndex = 31;
            this.btnCalles.Text = "Modifica\r\n   Calles";
            this.btnCalles.TextAlign = ContentAlignment.MiddleRight;
            this.btnCalles.UseVisualStyleBackColor = true;
            this.btnCalles.Visible = false;
            this.btnCalles.Click += new EventHandler(this.btnCalles_Click);
            // 
            // btnConfigImpresoras
            // 
            this.btnConfigImpresoras.BackgroundImage = ((Image)(resources.GetObject("btnConfigImpresoras.BackgroundImage")));
            this.btnConfigImpresoras.Text = "Impresoras";
            this.btnConfigImpresoras.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnConfigImpresoras.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnConfigImpresoras.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnConfigImpresoras.Location = new Point(61, 351);
            this.btnConfigImpresoras.Name = "btnConfigImpresoras";
            this.btnConfigImpresoras.Size = new Size(200, 110);
            this.btnConfigImpresoras.TabIndex = 34;
            this.btnConfigImpresoras.TextAlign = ContentAlignment.MiddleRight;
            this.btnConfigImpresoras.UseVisualStyleBackColor = true;
            this.btnConfigImpresoras.Click += new EventHandler(this.btnConfigImpresoras_Click);
            // 
            // btnMenuVentas
            // 
            this.btnMenuVentas.BackgroundImage = ((Image)(resources.GetObject("btnMenuVentas.BackgroundImage")));
            this.btnMenuVentas.Text = "Menu de\r\nVentas";
            this.btnMenuVentas.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnMenuVentas.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnMenuVentas.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnMenuVentas.Location = new Point(308, 351);
            this.btnMenuVentas.Name = "btnMenuVentas";
            this.btnMenuVentas.Size = new Size(200, 110);
            this.btnMenuVentas.TabIndex = 35;
            this.btnMenuVentas.TextAlign = ContentAlignment.MiddleRight;
            this.btnMenuVentas.UseVisualStyleBackColor = true;
            this.btnMenuVentas.Click += new EventHandler(this.btnMenuVentas_Click);
            // 
            // btnPreSab
            // 
            this.btnPreSab.BackgroundImage = ((Image)(resources.GetObject("btnPreSab.BackgroundImage")));
            this.btnPreSab.Text = "Presas y Sodas\r\nDisponibles";
            this.btnPreSab.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnPreSab.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnPreSab.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnPreSab.Location = new Point(560, 351);
            this.btnPreSab.Name = "btnPreSab";
            this.btnPreSab.Size = new Size(200, 110);
            this.btnPreSab.TabIndex = 36;
            this.btnPreSab.TextAlign = ContentAlignment.MiddleRight;
            this.btnPreSab.UseVisualStyleBackColor = true;
            this.btnPreSab.Click += new EventHandler(this.btnPreSab_Click);
            // 
            // btnDolar
            // 
            this.btnDolar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnDolar.Location = new Point(61, 470);
            this.btnDolar.Name = "btnDolar";
            this.btnDolar.Size = new Size(200, 45);
            this.btnDolar.TabIndex = 38;
            this.btnDolar.Text = "Cotizacion del Dolar";
            this.btnDolar.UseVisualStyleBackColor = true;
            this.btnDolar.Click += new EventHandler(this.btnDolar_Click);
            // 
            // btnRecetas
            // 
            this.btnRecetas.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnRecetas.Location = new Point(308, 470);
            this.btnRecetas.Name = "btnRecetas";
            this.btnRecetas.Size = new Size(200, 45);
            this.btnRecetas.TabIndex = 39;
            this.btnRecetas.Text = "Recetas";
            this.btnRecetas.UseVisualStyleBackColor = true;
            this.btnRecetas.Click += new EventHandler(this.btnRecetas_Click);
            // 
            // botnClose
            // 
            this.botnClose.BackColor = Color.Transparent;
            this.botnClose.BackgroundImageLayout = ImageLayout.None;
            this.botnClose.Cursor = Cursors.Hand;
            this.botnClose.FlatAppearance.BorderSize = 0;
            this.botnClose.FlatStyle = FlatStyle.Flat;
            this.botnClose.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.botnClose.ForeColor = Color.White;
            this.botnClose.Location = new Point(0, 0);
            this.botnClose.Name = "botnClose";
            this.botnClose.Size = new Size(808, 30);
            this.botnClose.TabIndex = 37;
            this.botnClose.Text = "X";
            this.botnClose.TextAlign = ContentAlignment.MiddleRight;
            this.botnClose.UseVisualStyleBackColor = false;
            this.botnClose.Click += new EventHandler(this.botnClose_Click);
            this.botnClose.MouseEnter += new EventHandler(this.botnClose_MouseEnter);
            this.botnClose.MouseLeave += new EventHandler(this.botnClose_MouseLeave);
            // 
            // SubMenuRennonoTI
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(808, 544);
            this.ControlBox = false;
            this.Controls.Add(this.botnClose);
            this.Controls.Add(this.btnPreSab);
            this.Controls.Add(this.btnDolar);
            this.Controls.Add(this.btnRecetas);
            this.Controls.Add(this.btnMenuVentas);
            this.Controls.Add(this.btnConfigImpresoras);
            this.Controls.Add(this.btnZonas);
            this.Controls.Add(this.btnCalles);
            this.Controls.Add(this.btnCambioPassword);
            this.Controls.Add(this.btnEmpresas);
            this.Controls.Add(this.btnActSaldoClientePerosnal);
            this.Controls.Add(this.btnTextoPantalla);
            this.Controls.Add(this.btnPerfiles);
            this.Controls.Add(this.btnAltasBajas);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubMenuRennonoTI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.SubMenuConfiguraciones_FormClosing);
            this.Load += new EventHandler(this.SubMenuConfiguraciones_Load);
            this.ResumeLayout(false);
        }
    }
}
