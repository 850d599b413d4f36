-- Soltenix: the seed rows every job needs to start (runs after 01_ schema, 02_ linked servers and
-- the procedures). It names no catalog, so it runs the same in each catalog that gets the schema.
--
-- One company with the central branch '00' and one branch '01'; this database is branch '01'
-- (Config WC_SUC). Every URL points at the web-API stand-in on http://127.0.0.1:5080/.
-- Dates are written 'yyyymmdd', which SQL Server reads the same under any DATEFORMAT.
--
-- Logins (Login.Pass holds Seguridad.Encrypt(plain), the value LoginManager.ValidaUsuario compares):
--   0001  administrador  Admin.2026   every access key, central and branch; jefe de turno
--   0002  cajero         Cajero.2026  the sale keys
-- Printer queues (PuntoDeVentaImpresora.ImpresoraFisica, the names of the CUPS queues):
--   Caja1   alias 1 CAJA for points of sale 01 and 02 (also the default printer: invoices print there)
--   Cocina  alias 3 COCINA for points of sale 01 and 02 (kitchen comandas)

-- ---------------------------------------------------------------------------
-- Config: the variables the code reads. Names are upper case (GestorConfig.ObtieneValorConfig
-- upper-cases the name it looks for); booleans are 'True'/'False' (Convert.ToBoolean).
-- Tipo follows the prefix: C text, N number, L logical.

INSERT INTO SOLTENIX.Config ([Variable], [Tipo], [Valor]) VALUES
    (N'WC_SUC', N'C', N'01'),
    (N'WC_NIT', N'C', N'1020304050'),
    (N'WC_TITULO1', N'C', N'SOLTENIX S.R.L.'),
    (N'WC_TITULO2', N'C', N'SUCURSAL PRADO'),
    (N'WC_DIR_EMPRESA', N'C', N'Av. Ballivián N° 555, Cochabamba'),
    (N'WC_TEL_EMPRESA', N'C', N'4-4251111'),
    (N'WC_CIUDAD', N'C', N'COCHABAMBA'),
    (N'WC_CIUDAD_CEN', N'C', N'COCHABAMBA'),
    (N'WC_ACT_ECO', N'C', N'SERVICIO DE RESTAURANTE'),
    (N'WC_DIR_COPIA', N'C', N'/tmp/soltenix/copias'),
    (N'WC_CONTA', N'C', N'0001'),
    (N'WC_PROD_COSTO', N'C', N'201001'),
    (N'WC_PAS_LIBVALES', N'C', N'AC7VqV/ORHuefaAzZsSvhw=='),
    (N'WC_KEYAES', N'C', N'SoltenixLlaveValesQR2026'),
    (N'WC_KEY_IVAES', N'C', N'SoltenixVectorQR'),
    (N'WC_LLAVEPORTAL', N'C', N'SoltenixPortal2026'),
    (N'WC_WEBAPIPORTAL', N'C', N'portal/api/pedidos/estado'),
    (N'WC_INT_PEDIDO', N'N', N'5'),
    (N'WN_NIVEL1', N'N', N'1'),
    (N'WN_NIVEL2', N'N', N'2'),
    (N'WN_TIME_KRAKEN', N'N', N'30000'),
    (N'WL_JSON', N'L', N'False'),
    (N'WL_COMANDANUEVO', N'L', N'False'),
    (N'WIMP_MSG_PROMO', N'L', N'False'),
    (N'WIMP_BOUCHER', N'L', N'False'),
    (N'WIMP_TEXTPIEFAC', N'L', N'True'),
    (N'WC_NITSINDATO', N'C', N'99002'),
    (N'WC_RAZONSINDATO', N'C', N'SIN NOMBRE'),
    (N'WC_URLAPIKRAKEN', N'C', N'http://127.0.0.1:5080'),
    (N'WEBAPI_FAC_CONT', N'C', N'http://127.0.0.1:5080'),
    (N'WC_URL_QR', N'C', N'http://127.0.0.1:5080/consulta/'),
    (N'WDOM_PUENTE_BCP', N'C', N'http://127.0.0.1:5080/'),
    (N'WURL_WEBAP_VALE', N'C', N'vales'),
    (N'WTOKEN_API_VALE', N'C', N'SoltenixTokenVales2026'),
    (N'WURL_WEBAPI_SOLTENIX', N'C', N'http://127.0.0.1:5080'),
    (N'WTOKEN_API_SOLTENIX', N'C', N'SoltenixTokenApi2026'),
    (N'WL_VALE_WEBAPI', N'L', N'False'),
    (N'WL_SIS_WEBAPI', N'L', N'False'),
    (N'WLFACT_FRQ_VALE', N'L', N'False'),
    (N'WCCLI_FRQ_VALE', N'C', N'0003'),
    (N'WCPROD_FRQ_VALE', N'C', N'201002'),
    (N'WN_TIMEOUTHILO', N'N', N'30'),
    (N'WN_TMP_CAMB_PUB', N'N', N'10'),
    (N'WC_DIR_IMG_PUBL', N'C', N'/tmp/soltenix/publicidad'),
    (N'WC_URL_FRMCÒRP', N'C', N'http://127.0.0.1:5080/farmacorp/'),
    (N'WC_SIGN_FRMCÒRP', N'C', N'X-Signature'),
    (N'WC_KEY_FRMCÒRP', N'C', N'SoltenixFarmacorp2026'),
    (N'WC_KEYS_FRMCÒRP', N'C', N'SoltenixFarmacorpFirma2026'),
    (N'WC_HEAD_FRMCÒRP', N'C', N'X-Member-Key'),
    (N'ACTIVASFE', N'L', N'False');
GO

-- ---------------------------------------------------------------------------
-- NumeroDocumento: one counter per document; Actual is the last number used.

INSERT INTO SOLTENIX.NumeroDocumento ([Variable], [Actual], [Descripcion]) VALUES
    (N'FACTUR', 0, N'Registro de venta (IdFactur)'),
    (N'NUMERO CANJE', 0, N'Canje de vales'),
    (N'COMANDA', 0, N'Comanda del día'),
    (N'ASIGNACION MESA', 0, N'Asignación de atención en mesa'),
    (N'HABILITACION CAJERO', 0, N'Habilitación de cajero'),
    (N'NRO_CIERRE_TURNO', 0, N'Cierre de turno'),
    (N'JORNALIZACION', 0, N'Jornalización'),
    (N'NUM_REFRIGERIO', 0, N'Refrigerio del personal'),
    (N'NUM_CONTROL_CALIDAD', 0, N'Control de calidad'),
    (N'EVENTOS', 0, N'Eventos'),
    (N'ASIGNA PRODUCTO INSUMO', 0, N'Asignación de productos e insumos a eventos'),
    (N'CRONOGRAMA EVENTOS', 0, N'Cronograma de eventos'),
    (N'ENVIA EVENTOS', 0, N'Envío de eventos'),
    (N'SALIDA ALMACEN', 0, N'Salida de almacén'),
    (N'INGRESO MERCADERIA', 0, N'Ingreso de mercadería'),
    (N'PEDIDOS CENTRAL', 0, N'Pedidos a central'),
    (N'TRANSFERENCIA SUCURSAL', 0, N'Transferencia entre sucursales'),
    (N'RECLAMOS', 0, N'Reclamos de delivery');
GO

-- ---------------------------------------------------------------------------
-- Lookup rows the code matches by literal.

-- PromocionManager: .First(x => x.Descripcion.Equals("..."))
INSERT INTO SOLTENIX.MetodosPago ([IdMetodoPago], [Descripcion]) VALUES
    (1, N'Efectivo'),
    (2, N'Tarjeta'),
    (3, N'Cheques'),
    (4, N'Otros Pagos'),
    (5, N'Cuentas por cobrar');
GO

INSERT INTO SOLTENIX.TipoMontoPromocion ([IdTipoMontoPromocion], [DescripcionTipoPromo]) VALUES
    (1, N'Descuento'),
    (2, N'Monto Exacto'),
    (3, N'Monto mayor que'),
    (4, N'Monto múltiplo');
GO

-- Days of the week numbered as DATEFIRST 1 numbers them.
INSERT INTO SOLTENIX.Dia ([IdDia], [Descripcion]) VALUES
    (1, N'Lunes'),
    (2, N'Martes'),
    (3, N'Miércoles'),
    (4, N'Jueves'),
    (5, N'Viernes'),
    (6, N'Sábado'),
    (7, N'Domingo');
GO

-- MaterialUsoProduccion: F, V, P sales; R staff meal; C quality control.
INSERT INTO SOLTENIX.TipoProduccion ([CodTipoProduccion], [Descripcion]) VALUES
    (N'F', N'Venta facturada'),
    (N'V', N'Venta con vale'),
    (N'P', N'Venta por pedido'),
    (N'R', N'Refrigerio del personal'),
    (N'C', N'Control de calidad');
GO

-- Tipo '1' stock in, '2' stock out (ReporteEgresoCentral lists Tipo "2"); '06' is the event exit.
INSERT INTO SOLTENIX.MotivoSalidaIngreso ([CodMotivo], [Descripcion], [Tipo], [Activo]) VALUES
    (N'01', N'INGRESO POR COMPRA', N'1', 1),
    (N'02', N'SALIDA POR DESPERDICIO', N'2', 1),
    (N'06', N'SALIDA PARA EVENTOS', N'2', 1);
GO

INSERT INTO SOLTENIX.Unidades ([CodUnidad], [DescripcionUnidad], [Activo]) VALUES
    (N'01', N'UNIDAD', 1),
    (N'02', N'KILOGRAMO', 1);
GO

-- Factur.CodVale '1' value voucher, '2' product voucher.
INSERT INTO SOLTENIX.TipoVale ([CodTipoVale], [Descripcion], [Activo]) VALUES
    (N'1', N'VALE POR VALOR', 1),
    (N'2', N'VALE POR PRODUCTO', 1);
GO

INSERT INTO SOLTENIX.TipoCliente ([CodTipoCliente], [Descripcion], [Activo]) VALUES
    (N'01', N'CLIENTE CREDITO', 1),
    (N'02', N'PERSONAL', 1);
GO

-- Factur.CodCliente '0001' eventual/credit customer, '0002' staff; '0003' franchise vouchers
-- (Config WCCLI_FRQ_VALE); '0004' a delivery company (FACTURA DELIVERY, the payment screen's Cliente
-- Empresa Delivery) with one online payment method; '0005' an agreement customer of the central
-- office (VALES EXTERNOS).
INSERT INTO SOLTENIX.ClientesCuentasPorCobrar ([CodCliente], [Nombres], [Paterno], [Materno], [Ci],
    [Credito], [Saldo], [Direccion], [Email], [Telefono], [Celular], [CodTipoCliente], [RazonSocial],
    [Nit], [Estado], [FechaCreacion], [Tarjeta], [FechaInicio], [CodSap], [ClienteCorporativo]) VALUES
    (N'0001', N'CLIENTE', N'EVENTUAL', N'', N'0', 0, 0, NULL, NULL, NULL, NULL, N'01', N'CLIENTE EVENTUAL',
     N'0', 1, '20260101', NULL, '20260101', NULL, 0),
    (N'0002', N'PERSONAL', N'SOLTENIX', N'', N'0', 0, 0, NULL, NULL, NULL, NULL, N'02', N'PERSONAL',
     N'0', 1, '20260101', NULL, '20260101', NULL, 0),
    (N'0003', N'FRANQUICIA', N'VALES', N'', N'0', 0, 0, NULL, NULL, NULL, NULL, N'01', N'FRANQUICIA VALES',
     N'1020304050', 1, '20260101', NULL, '20260101', NULL, 1),
    (N'0004', N'', N'', N'', N'0', 5000, 5000, NULL, NULL, NULL, NULL, N'01', N'PEDIDOS EN LINEA S.R.L.',
     N'4040404019', 1, '20260101', NULL, '20260101', NULL, 1),
    (N'0005', N'', N'', N'', N'0', 5000, 5000, NULL, NULL, NULL, NULL, N'01', N'CONVENIO SALUD S.A.',
     N'5050505015', 1, '20260101', NULL, '20260101', NULL, 1);
GO

INSERT INTO SOLTENIX.ClientesEmpresaDelivery ([CodCliente], [Nombre], [Nit], [Activo], [EmpresaDelivery], [NotaCredito]) VALUES
    (N'0004', N'PEDIDOS EN LINEA S.R.L.', N'4040404019', 1, 1, 0);
GO

INSERT INTO SOLTENIX.FormaPagosOnline ([FormaPagoOnlineId], [CodCliente], [Nombre], [Activo]) VALUES
    (1, N'0004', N'PAGO EN LA APLICACION', 1);
GO

INSERT INTO SOLTENIX.ClientesCentral ([CodCliente], [RazonSocial], [Ci], [Nit], [Activo]) VALUES
    (N'0005', N'CONVENIO SALUD S.A.', N'0', N'5050505015', 1);
GO

-- Payment types of online orders and the other payment methods (GestorMetodoPago: id + 50).
INSERT INTO SOLTENIX.TipoPagos ([TipoPagoId], [Nombre], [Activo], [PagoDiferido]) VALUES
    (1, N'EFECTIVO', 1, 0),
    (2, N'TARJETA', 1, 0),
    (3, N'PAGO QR', 1, 0);
GO

INSERT INTO SOLTENIX.FormasPago ([id], [NOMBRE], [Activo]) VALUES
    (1, N'PAGO QR', 1);
GO

INSERT INTO SOLTENIX.Descuentos ([CodDescuento], [Descripcion], [Porcentaje], [Tipo]) VALUES
    (N'01', N'DESCUENTO 10%', 10, 0);
GO

INSERT INTO SOLTENIX.GrupoPersonal ([CodGrupoPersonal], [Descripcion], [Activo]) VALUES
    (N'01', N'ADMINISTRACION', 1),
    (N'02', N'CAJEROS', 1);
GO

INSERT INTO SOLTENIX.TipoRestaurante ([CodTipoRest], [Nombre], [Activo]) VALUES
    (N'01', N'POLLERIA', 1);
GO

-- ---------------------------------------------------------------------------
-- Branches: the central '00' and the branch '01', their region and server.

INSERT INTO SOLTENIX.Regiones ([IdRegion], [NombreRegion], [Activo]) VALUES
    (1, N'REGION CENTRO', 1);
GO

INSERT INTO SOLTENIX.Servidores ([IdServidor], [IdRegion], [IpServidor], [NombreServidor], [Central], [Activo]) VALUES
    (1, 1, N'127.0.0.1', N'SERVIDOR PRINCIPAL', 1, 1);
GO

-- SucII is the branch number sent to the SFE service (branchNumber); Servidor of '00' is pinged.
INSERT INTO SOLTENIX.Sucursales ([CodSucursal], [NombreSucursal], [Activo], [Servidor], [Direccion],
    [Telefono], [SucII], [CodTipoRest], [IdRegion], [NroSillas]) VALUES
    (N'00', N'CENTRAL', 1, N'127.0.0.1', N'Av. Ballivián N° 100, Cochabamba', N'4-4250000', N'0', N'01', 1, 0),
    (N'01', N'SUCURSAL PRADO', 1, N'127.0.0.1', N'Av. Ballivián N° 555, Cochabamba', N'4-4251111', N'1', N'01', 1, 40);
GO

INSERT INTO SOLTENIX.DatosSucursal ([CodSucursal], [Correo1], [Correo2]) VALUES
    (N'00', N'central@soltenix.local', NULL),
    (N'01', N'prado@soltenix.local', NULL);
GO

INSERT INTO SOLTENIX.DescuentosSucursales ([CodSucursal], [CodDescuento], [Activo]) VALUES
    (N'01', N'01', 1);
GO

INSERT INTO SOLTENIX.Cardcode ([CodSucursal], [CardCode], [Nombre], [Warehousecode]) VALUES
    (N'01', N'C00001', N'SUCURSAL PRADO', N'ALM01');
GO

INSERT INTO SOLTENIX.Zona ([CodZona], [Descripcion], [CodSucursal], [Revisado], [FechaHoraRegistro], [Activo]) VALUES
    (1, N'ZONA CENTRAL', N'01', 1, '20260101', 1);
GO

INSERT INTO SOLTENIX.ZonaCosto ([CodSucursal], [CodZona], [Costo]) VALUES
    (N'01', 1, 10.00);
GO

-- ---------------------------------------------------------------------------
-- Points of sale, printer aliases and the physical printers (CUPS queues) per point of sale.
-- '02' PEDIDOS is the point of sale the sale screens fall back to without an enabled cashier.
-- Alias 2 (REFRESCOS) is the one the sale screen reads for products that carry a drink; it has
-- no products here, so no sale asks for one.

INSERT INTO SOLTENIX.PuntoDeVenta ([CodPuntoDeVenta], [Descripcion], [Activo]) VALUES
    (N'01', N'CAJA 1', 1),
    (N'02', N'PEDIDOS', 1);
GO

INSERT INTO SOLTENIX.Impresoras ([CodImpresora], [Alias], [Activo]) VALUES
    (1, N'CAJA', 1),
    (2, N'REFRESCOS', 1),
    (3, N'COCINA', 1);
GO

INSERT INTO SOLTENIX.PuntoDeVentaImpresora ([PuntoDeVenta], [CodImpresora], [ImpresoraFisica]) VALUES
    (N'01', 1, N'Caja1'),
    (N'01', 3, N'Cocina'),
    (N'02', 1, N'Caja1'),
    (N'02', 3, N'Cocina');
GO

-- ---------------------------------------------------------------------------
-- Staff and logins. User codes are four digits (HabilitacionCajero accepts only those).
-- HistorialLogin with Reinicio = 0 makes ValidaUsuario answer 2, the code the forms take as a
-- valid password.

INSERT INTO SOLTENIX.Personal ([CodUsuario], [Nombre], [Paterno], [Materno], [Direccion], [Ci], [CiExp],
    [Telefono], [FechaCrea], [FechaModif], [Activo], [CodSap], [Sexo], [CodGrupoPersonal], [Saldo], [Credito]) VALUES
    (N'0001', N'ADMINISTRADOR', N'SISTEMA', N'SOLTENIX', N'Av. Ballivián N° 555', N'1000001', N'CB',
     N'70000001', '20260101', NULL, 1, NULL, N'M', N'01', 0, 0),
    (N'0002', N'CAJERO', N'PRUEBA', N'UNO', N'Av. Ballivián N° 555', N'1000002', N'CB',
     N'70000002', '20260101', NULL, 1, NULL, N'F', N'02', 0, 0);
GO

INSERT INTO SOLTENIX.PersonalSucursal ([CodUsuario], [CodSucursal], [Activo]) VALUES
    (N'0001', N'00', 1),
    (N'0001', N'01', 1),
    (N'0002', N'01', 1);
GO

-- Pass = Seguridad.Encrypt("Admin.2026") / Seguridad.Encrypt("Cajero.2026").
INSERT INTO SOLTENIX.Login ([CodUsuario], [Pass], [Opciones], [FechaExp], [FechaMod], [Activo], [Bloqueado], [PassJefeTurno]) VALUES
    (N'0001', N'rUb0tSS5wxKp8snNHdTlMA==', N'0', '20991231', NULL, 1, 0, N'rUb0tSS5wxKp8snNHdTlMA=='),
    (N'0002', N'EE+xjUWVTI65cJGagREAZA==', N'0', '20991231', NULL, 1, 0, NULL);
GO

INSERT INTO SOLTENIX.HistorialLogin ([CodUsuario], [Terminal], [NroInstancia], [Fecha], [Reinicio]) VALUES
    (N'0001', N'SOLTENIX', 0, '20260101', 0),
    (N'0002', N'SOLTENIX', 0, '20260101', 0);
GO

INSERT INTO SOLTENIX.UsuarioServidores ([UsuarioServidorId], [CodUsuario], [IdRegion], [IpServidor], [Activo], [IdServidor]) VALUES
    (1, N'0001', 1, N'127.0.0.1', 1, 1);
GO

-- ---------------------------------------------------------------------------
-- Access tree: a process is an Arbol node; its Evento is the key the forms pass to
-- ControlaAccesoUsuario, and Accesos.Proceso names the node (Hijo). A node's code starts with its
-- root's one-character code; roots have Padre '0' and no Evento. Every node is flagged for both
-- the central office and the branch, so the keys work whatever WC_SUC says. The menu strip lists the
-- nodes with a bar code (PadreBar, HijoBar, NombreBar); the catalogue trees (Evento Arbol*), which
-- their sub-menus open as ArbolBase, have none.

INSERT INTO SOLTENIX.Arbol ([PadreBar], [HijoBar], [Hijo], [Padre], [NombreBar], [Nombre], [Evento], [Detalle],
    [Grabar], [Modificar], [Eliminar], [Central], [Sucursal]) VALUES
    (N'0', N'1', N'1', N'0', N'SISTEMAS', N'SISTEMAS', N'', N'Configuración del sistema', 1, 1, 1, 1, 1),
    (N'1', N'101', N'101', N'1', N'Modificación de cotización', N'Modificación de cotización', N'ModificacionCotizacion', N'Cotización del dólar', 1, 1, 1, 1, 1),
    (N'1', N'102', N'102', N'1', N'Creación de recetas', N'Creación de recetas', N'CreacionRecetas', N'Recetas de los productos', 1, 1, 1, 1, 1),
    (N'1', N'103', N'103', N'1', N'Menú de ventas', N'Menú de ventas', N'MenuVentas', N'Menú de la pantalla de ventas', 1, 1, 1, 1, 1),
    (N'1', N'104', N'104', N'1', N'Presas y sodas disponibles', N'Presas y sodas disponibles', N'PresasSodasDisponibles', N'Presas y sodas disponibles', 1, 1, 1, 1, 1),
    (N'1', N'105', N'105', N'1', N'Cambiar contraseña', N'Cambiar contraseña', N'CambiarPasswordIniciado', N'Cambio de la contraseña propia', 1, 1, 1, 1, 1),
    (N'1', N'106', N'106', N'1', N'Perfiles', N'Perfiles', N'Perfiles', N'Creación de perfiles', 1, 1, 1, 1, 1),
    (N'1', N'107', N'107', N'1', N'Accesos', N'Accesos', N'Accesos', N'Accesos por perfil', 1, 1, 1, 1, 1),
    (N'0', N'2', N'2', N'0', N'ALTAS, BAJAS Y CAMBIOS', N'ALTAS, BAJAS Y CAMBIOS', N'', N'Catálogos', 1, 1, 1, 1, 1),
    (NULL, NULL, N'201', N'2', NULL, N'Clientes', N'ArbolClientes', N'Ficha de clientes', 1, 1, 1, 1, 1),
    (NULL, NULL, N'202', N'2', NULL, N'Tipos de cliente', N'Arbol_Tipo_Cliente', N'Tipos de cliente', 1, 1, 1, 1, 1),
    (N'2', N'203', N'203', N'2', N'Formas de pago online', N'Formas de pago online', N'ConfigFormasPagoOnline', N'Formas de pago por empresa de delivery', 1, 1, 1, 1, 1),
    (NULL, NULL, N'204', N'2', NULL, N'Personal', N'ArbolPersonal', N'Ficha y grupos del personal', 1, 1, 1, 1, 1),
    (N'2', N'205', N'205', N'2', N'Usuarios de servidores', N'Usuarios de servidores', N'UsuariosServidores', N'Servidores por usuario', 1, 1, 1, 1, 1),
    (NULL, NULL, N'206', N'2', NULL, N'Servidores', N'ArbolServidores', N'Configuración de servidores', 1, 1, 1, 1, 1),
    (N'2', N'207', N'207', N'2', N'Reporte de versiones', N'Reporte de versiones', N'ReporteVersionesRennonoPos', N'Versiones del punto de venta', 1, 1, 1, 1, 1),
    (NULL, NULL, N'208', N'2', NULL, N'Zonas', N'Arbol_Zonas', N'Zonas de delivery', 1, 1, 1, 1, 1),
    (N'2', N'209', N'209', N'2', N'Costo por zona', N'Costo por zona', N'FrmZonaCosto', N'Costo de envío por zona', 1, 1, 1, 1, 1),
    (NULL, NULL, N'210', N'2', NULL, N'Regiones', N'ArbolRegiones', N'Regiones', 1, 1, 1, 1, 1),
    (N'2', N'211', N'211', N'2', N'Unidad de negocio', N'Unidad de negocio', N'ConfiguracionUnidadNegocio', N'Configuración de la unidad de negocio', 1, 1, 1, 1, 1),
    (NULL, NULL, N'212', N'2', NULL, N'Descuentos', N'ArbolDescuentos', N'Descuentos', 1, 1, 1, 1, 1),
    (N'0', N'3', N'3', N'0', N'VENTAS', N'VENTAS', N'', N'Ventas y caja', 1, 1, 1, 1, 1),
    (N'3', N'301', N'301', N'3', N'Habilitación de cajeros', N'Habilitación de cajeros', N'HabilitacionCajero', N'Habilitación de cajeros', 1, 1, 1, 1, 1),
    (N'3', N'302', N'302', N'3', N'Cambio de punto de venta', N'Cambio de punto de venta', N'CambioPuntoVentaTurnoCajero', N'Cambio de punto de venta y turno', 1, 1, 1, 1, 1),
    (N'3', N'303', N'303', N'3', N'Facturación', N'Facturación', N'Facturacion', N'Pantalla de ventas', 1, 1, 1, 1, 1),
    (N'3', N'304', N'304', N'3', N'Clientes delivery', N'Clientes delivery', N'ClientesDelivery', N'Clientes y pedidos delivery', 1, 1, 1, 1, 1),
    (N'0', N'4', N'4', N'0', N'ALMACENES', N'ALMACENES', N'', N'Almacenes e inventarios', 1, 1, 1, 1, 1),
    (N'4', N'401', N'401', N'4', N'Ingreso de mercadería', N'Ingreso de mercadería', N'IngresoMercaderia', N'Registro de ingresos', 1, 1, 1, 1, 1),
    (N'4', N'402', N'402', N'4', N'Reporte de ingresos de sucursal', N'Reporte de ingresos de sucursal', N'ReporteIngresoSucursal', N'Ingresos de la sucursal', 1, 1, 1, 1, 1),
    (N'4', N'403', N'403', N'4', N'Reporte de ingresos de central', N'Reporte de ingresos de central', N'ReporteIngresoCentral', N'Ingresos de central', 1, 1, 1, 1, 1),
    (N'4', N'404', N'404', N'4', N'Pedidos a central', N'Pedidos a central', N'PedidosCentral', N'Pedidos manuales a central', 1, 1, 1, 1, 1),
    (N'4', N'405', N'405', N'4', N'Confirmación de pedidos', N'Confirmación de pedidos', N'PedidosCentralCentralGabo', N'Confirmación de pedidos automáticos', 1, 1, 1, 1, 1),
    (N'4', N'406', N'406', N'4', N'Salidas de almacén', N'Salidas de almacén', N'SalidaAlmacenes', N'Salidas de almacén', 1, 1, 1, 1, 1),
    (N'4', N'407', N'407', N'4', N'Reporte de egresos de central', N'Reporte de egresos de central', N'ReporteEgresoCentral', N'Egresos de central', 1, 1, 1, 1, 1),
    (N'4', N'408', N'408', N'4', N'Inventarios', N'Inventarios', N'Inventarios', N'Conteo de inventarios', 1, 1, 1, 1, 1),
    (N'0', N'5', N'5', N'0', N'VALES', N'VALES', N'', N'Vales', 1, 1, 1, 1, 1),
    (N'5', N'501', N'501', N'5', N'Reimpresión de vales', N'Reimpresión de vales', N'ReimpresionVales', N'Liberación y reimpresión de vales', 1, 1, 1, 1, 1),
    (N'5', N'502', N'502', N'5', N'Reporte de vales', N'Reporte de vales', N'ReporteVales', N'Vales liberados', 1, 1, 1, 1, 1),
    (N'5', N'503', N'503', N'5', N'Anulación de vales', N'Anulación de vales', N'AnulacionValeSfe', N'Anulación de vales', 1, 1, 1, 1, 1),
    (NULL, NULL, N'504', N'5', NULL, N'Series de vales', N'ArbolValesSeries', N'Series de vales', 1, 1, 1, 1, 1);
GO

INSERT INTO SOLTENIX.Perfiles ([CodPerfil], [Nombre], [FechaCrea]) VALUES
    (1, N'ADMINISTRADOR', '20260101'),
    (2, N'CAJERO', '20260101');
GO

-- The administrator's profile holds every process; the cashier's the sale ones.
INSERT INTO SOLTENIX.PerfilesAccesos ([CodPerfil], [Nombre], [Activo], [Grabar], [Modificar], [Eliminar], [Acceso], [CodAcceso])
    SELECT 1, [Nombre], 1, 1, 1, 1, N'SUCURSAL', [Hijo] FROM SOLTENIX.Arbol WHERE [Evento] <> N'';
GO

INSERT INTO SOLTENIX.PerfilesAccesos ([CodPerfil], [Nombre], [Activo], [Grabar], [Modificar], [Eliminar], [Acceso], [CodAcceso]) VALUES
    (2, N'Habilitación de cajeros', 1, 1, 1, 0, N'SUCURSAL', N'301'),
    (2, N'Cambio de punto de venta', 1, 1, 1, 0, N'SUCURSAL', N'302'),
    (2, N'Facturación', 1, 1, 1, 0, N'SUCURSAL', N'303');
GO

-- Accesos.Sucursal: 1 = rows read at a branch, 0 = rows read at the central office (WC_SUC '00').
INSERT INTO SOLTENIX.Accesos ([CodUsuario], [Proceso], [Activo], [Grabar], [Modificar], [Eliminar], [Fecha], [Sucursal], [CodPerfil])
    SELECT N'0001', [Hijo], 1, 1, 1, 1, '20260101', 1, 1 FROM SOLTENIX.Arbol WHERE [Evento] <> N'';
GO

INSERT INTO SOLTENIX.Accesos ([CodUsuario], [Proceso], [Activo], [Grabar], [Modificar], [Eliminar], [Fecha], [Sucursal], [CodPerfil])
    SELECT N'0001', [Hijo], 1, 1, 1, 1, '20260101', 0, 1 FROM SOLTENIX.Arbol WHERE [Evento] <> N'';
GO

INSERT INTO SOLTENIX.Accesos ([CodUsuario], [Proceso], [Activo], [Grabar], [Modificar], [Eliminar], [Fecha], [Sucursal], [CodPerfil]) VALUES
    (N'0002', N'301', 1, 1, 1, 0, '20260101', 1, 2),
    (N'0002', N'302', 1, 1, 1, 0, '20260101', 1, 2),
    (N'0002', N'303', 1, 1, 1, 0, '20260101', 1, 2);
GO

-- ---------------------------------------------------------------------------
-- Products and supplies. Codes are hierarchical (Config WN_NIVEL1 = 1, WN_NIVEL2 = 2): a
-- one-character root under '0', a three-character group, a six-character item. Sale products
-- have CantidadReferencia 1 (recipes are per that many units).

INSERT INTO SOLTENIX.StockProducto ([CodProducto], [CodProductoPadre], [Activo], [Articulo], [Precio], [CodUnidad],
    [CodSap], [CantidadReferencia], [Extra], [Refrigerio]) VALUES
    (N'1', N'0', 1, N'COMIDAS', NULL, NULL, NULL, NULL, 0, 0),
    (N'101', N'1', 1, N'POLLOS', NULL, NULL, NULL, NULL, 0, 0),
    (N'101001', N'101', 1, N'1/4 POLLO', 25.00, N'01', N'PT101001', 1, 0, 0),
    (N'101002', N'101', 1, N'1/2 POLLO', 45.00, N'01', N'PT101002', 1, 0, 0),
    (N'102', N'1', 1, N'BEBIDAS', NULL, NULL, NULL, NULL, 0, 0),
    (N'102001', N'102', 1, N'GASEOSA 500ML', 8.00, N'01', N'PT102001', 1, 0, 0),
    (N'2', N'0', 1, N'SERVICIOS', NULL, NULL, NULL, NULL, 0, 0),
    (N'201', N'2', 1, N'SERVICIOS', NULL, NULL, NULL, NULL, 0, 0),
    (N'201001', N'201', 1, N'COSTO DE ENVIO', 10.00, N'01', N'PT201001', 1, 0, 0),
    (N'201002', N'201', 1, N'VALE FRANQUICIA', 50.00, N'01', N'PT201002', 1, 0, 0);
GO

INSERT INTO SOLTENIX.StockInsumo ([CodInsumo], [CodInsumoPadre], [Articulo], [Activo], [Equivalencia], [CodUnidad],
    [CodUnidad2], [CodSap], [CodProveedor]) VALUES
    (N'1', N'0', N'INSUMOS', 1, NULL, NULL, NULL, NULL, NULL),
    (N'101', N'1', N'CARNES', 1, NULL, NULL, NULL, NULL, NULL),
    (N'101001', N'101', N'POLLO ENTERO', 1, 1, N'01', N'01', N'IN101001', NULL),
    (N'102', N'1', N'VERDURAS', 1, NULL, NULL, NULL, NULL, NULL),
    (N'102001', N'102', N'PAPA', 1, 1, N'02', N'02', N'IN102001', NULL),
    (N'103', N'1', N'BEBIDAS', 1, NULL, NULL, NULL, NULL, NULL),
    (N'103001', N'103', N'GASEOSA 500ML', 1, 1, N'01', N'01', N'IN103001', NULL),
    (N'104', N'1', N'SERVICIOS', 1, NULL, NULL, NULL, NULL, NULL),
    (N'104001', N'104', N'SERVICIO DE ENVIO', 1, 1, N'01', N'01', N'IN104001', NULL);
GO

-- A product sells only when every supply of its recipe has enough balance at the branch.
INSERT INTO SOLTENIX.RecetasDetalle ([CodProducto], [CodInsumo], [Cantidad], [CodUsuario]) VALUES
    (N'101001', N'101001', 0.25, N'0001'),
    (N'101001', N'102001', 0.20, N'0001'),
    (N'101002', N'101001', 0.50, N'0001'),
    (N'101002', N'102001', 0.30, N'0001'),
    (N'102001', N'103001', 1, N'0001'),
    (N'201001', N'104001', 1, N'0001');
GO

INSERT INTO SOLTENIX.StockInsumoSaldoActual ([CodSucursal], [Cantidad], [CodInsumo], [StockMinimo], [StockMaximo]) VALUES
    (N'01', 200, N'101001', 10, 500),
    (N'01', 100, N'102001', 5, 300),
    (N'01', 500, N'103001', 24, 1000),
    (N'01', 100000, N'104001', 0, 100000);
GO

INSERT INTO SOLTENIX.Plantilla ([CodPlantilla], [DescripcionPlantilla], [Activo]) VALUES
    (N'01', N'PLANTILLA DIARIA', 1);
GO

INSERT INTO SOLTENIX.PlantillaStock ([CodPlantilla], [CodInsumo], [Activo]) VALUES
    (N'01', N'101001', 1),
    (N'01', N'102001', 1),
    (N'01', N'103001', 1);
GO

-- Which products each printer alias prints on the comanda (Grupo 1: a line of its own).
INSERT INTO SOLTENIX.ProductosImpresora ([NombreTexto], [CodTexto], [CodImpresora], [Grupo]) VALUES
    (N'1/4 POLLO', N'101001', 1, 1),
    (N'1/2 POLLO', N'101002', 1, 1),
    (N'GASEOSA 500ML', N'102001', 1, 1),
    (N'1/4 POLLO', N'101001', 3, 1),
    (N'1/2 POLLO', N'101002', 3, 1);
GO

-- Sale screen menu: families under '0', their products under the family code. CodProducto is
-- the eat-in code and CodProducto2 the take-away one. Family '02' is kept free: the screen treats
-- the family tagged '02' as the burgers.
-- A combo (Combo 'True') is a product entry whose own products hang under its code.
INSERT INTO SOLTENIX.MenusVentas ([CodMenusPadre], [CodMenus], [Titulo], [CodProducto], [Activo], [Combo],
    [Extras], [Presas], [Soda], [Articulo], [Grafico], [Numero], [CodProducto2], [Articulo2], [CantExtra]) VALUES
    (N'0', N'01', N'POLLOS', NULL, 1, N'False', 0, 0, 0, N'POLLOS', N'', 1, NULL, N'POLLOS', 0),
    (N'0', N'03', N'BEBIDAS', NULL, 1, N'False', 0, 0, 0, N'BEBIDAS', N'', 2, NULL, N'BEBIDAS', 0),
    (N'01', N'0101', N'1/4 POLLO', N'101001', 1, N'False', 0, 0, 0, N'1/4 POLLO', N'', 3, N'101001', N'1/4 POLLO', 0),
    (N'01', N'0102', N'1/2 POLLO', N'101002', 1, N'False', 0, 0, 0, N'1/2 POLLO', N'', 4, N'101002', N'1/2 POLLO', 0),
    (N'03', N'0301', N'GASEOSA 500ML', N'102001', 1, N'False', 0, 0, 0, N'GASEOSA 500ML', N'', 5, N'102001', N'GASEOSA 500ML', 0),
    (N'01', N'0103', N'COMBO 1/4 POLLO', NULL, 1, N'True', 0, 0, 0, N'COMBO 1/4 POLLO', N'', 6, NULL, N'COMBO 1/4 POLLO', 0),
    (N'0103', N'010301', N'1/4 POLLO', N'101001', 1, N'False', 0, 0, 0, N'1/4 POLLO', N'', 7, N'101001', N'1/4 POLLO', 0),
    (N'0103', N'010302', N'GASEOSA 500ML', N'102001', 1, N'False', 0, 0, 0, N'GASEOSA 500ML', N'', 8, N'102001', N'GASEOSA 500ML', 0);
GO

-- ---------------------------------------------------------------------------
-- Invoicing: the legend, the computerized authorization in use (next invoice number 1), a manual
-- one, the invoice footer text and the day's exchange rate.

INSERT INTO SOLTENIX.LeyendaRenta ([CodLeyenda], [Leyenda], [Activo]) VALUES
    (N'01', N'Ley N° 453: Tienes derecho a recibir información sobre las características de los productos que consumes.', 1);
GO

INSERT INTO SOLTENIX.Dosificacion ([NumAutorizacion], [EnUso], [Actual], [FechaExpiracion], [Final], [Finalizada],
    [Inicio], [Llave], [RManual], [Numero], [Sfc], [CodUsuario], [Fecha], [CodSucursal], [CodLeyenda]) VALUES
    (N'290401100063', 1, 0, '20301231', NULL, 0, 1,
     N'Kq7#Tz2$Rm9&Wx4*Lp6!Vb1@Hn3^Jd5(Fs8)Gc0=Yu2+Ea7?Oi5~Pt9%Ne3#Sh6', 0, 1, N'1', N'0001', '20260101', N'01', N'01'),
    (N'290401100064', 1, 0, '20301231', 500, 0, 1, NULL, 1, 2, N'1', N'0001', '20260101', N'01', N'01');
GO

INSERT INTO SOLTENIX.TextoFactura ([IdTexto], [FechaInicio], [FechaFin]) VALUES
    (1, '20260101', NULL);
GO

INSERT INTO SOLTENIX.ConfigImpresionFactura ([IdTexto], [Seccion], [TextoLinea]) VALUES
    (1, 1, N'GRACIAS POR SU PREFERENCIA');
GO

INSERT INTO SOLTENIX.CotizacionDolar ([FechaCotizacion], [Cerrado], [Compra], [CodUsuario], [FechaRegistro]) VALUES
    (CAST(CAST(GETDATE() AS date) AS datetime), 0, 6.96, N'0001', GETDATE());
GO

-- ---------------------------------------------------------------------------
-- QR payments: the bank service (FormasPago 1, QR) with the bank-bridge stand-in's account, and branch 01's
-- business code under the company's NIT.

INSERT INTO SOLTENIX.EmpresaServiciosWebApi ([CodigoServicio], [AppUserId], [UserName], [Password], [UrlDominio],
    [CertificadoPfx], [PasswordCertificado], [CuentaEmpresa], [BusinessCode], [PublicToken], [Activo]) VALUES
    (N'BCPQR', N'SOLTENIX', N'soltenix', N'Bcp.2026', N'http://127.0.0.1:5080/', NULL, NULL, N'201-5012345-3-01',
     N'BC01', N'TOKEN-PUBLICO-01', 1);
GO

INSERT INTO SOLTENIX.BusinessCodeBcp ([CodSucursal], [Nit], [BusinessCode], [Activo]) VALUES
    (N'01', N'1020304050', N'BC01', 1);
GO

-- ---------------------------------------------------------------------------
-- Vouchers to try with, released to customer 0003: series VV01 of value vouchers (TipoVale '1',
-- Bs 50 each, QR 1001 and 1002) and series VP01 of product vouchers (TipoVale '2', Valor 0, QR 2001
-- and 2002, each for a 1/4 POLLO and a GASEOSA 500ML). The sale reads them in ValesLiberadosVigentes
-- of the central catalog; the reports, reprint and annulment in ValesLiberados.

INSERT INTO SOLTENIX.ValesSeries ([CodReferencia], [Fecha], [Activo]) VALUES
    (N'VV01', '20260101', 1),
    (N'VP01', '20260101', 1);
GO

INSERT INTO SOLTENIX.ValesLiberados ([CodReferencia], [CodVale], [CodTipoVale], [CodCliente], [NumLiberado], [Valor],
    [FechaInicio], [FechaExpiracion], [Autorizado], [Anulado], [Canjeado], [NumCanje], [CodUsuario], [IdFactur],
    [CodSucursal], [Observacion], [CodValeQr], [IdRegion], [FacturaRespaldo]) VALUES
    (N'VV01', 1, N'1', N'0003', 1, 50, '20260101', '20991231', 1, 0, 0, 0, N'0001', 0, N'', N'VALES DE VALOR', 1001, 1, 1),
    (N'VV01', 2, N'1', N'0003', 1, 50, '20260101', '20991231', 1, 0, 0, 0, N'0001', 0, N'', N'VALES DE VALOR', 1002, 1, 1),
    (N'VP01', 1, N'2', N'0003', 2, 0, '20260101', '20991231', 1, 0, 0, 0, N'0001', 0, N'', N'VALES POR PRODUCTO', 2001, 1, 2),
    (N'VP01', 2, N'2', N'0003', 2, 0, '20260101', '20991231', 1, 0, 0, 0, N'0001', 0, N'', N'VALES POR PRODUCTO', 2002, 1, 2);
GO

INSERT INTO SOLTENIX.ValesLiberadosVigentes ([CodReferencia], [CodVale], [CodTipoVale], [CodCliente], [NumLiberado], [Valor],
    [FechaInicio], [FechaExpiracion], [Autorizado], [Anulado], [Canjeado], [NumCanje], [CodUsuario], [IdFactur],
    [CodSucursal], [Observacion], [CodValeQr], [IdRegion], [FacturaRespaldo])
    SELECT [CodReferencia], [CodVale], [CodTipoVale], [CodCliente], [NumLiberado], [Valor], [FechaInicio], [FechaExpiracion],
        [Autorizado], [Anulado], [Canjeado], [NumCanje], [CodUsuario], [IdFactur], [CodSucursal], [Observacion], [CodValeQr],
        [IdRegion], [FacturaRespaldo]
    FROM SOLTENIX.ValesLiberados;
GO

INSERT INTO SOLTENIX.ValesProductos ([CodReferencia], [CodVale], [CodCliente], [CodProducto], [Cantidad]) VALUES
    (N'VP01', 1, N'0003', N'101001', 1),
    (N'VP01', 1, N'0003', N'102001', 1),
    (N'VP01', 2, N'0003', N'101001', 1),
    (N'VP01', 2, N'0003', N'102001', 1);
GO
