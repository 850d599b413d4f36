-- Soltenix: tables that only the invoicing, cash, voucher, SFE-contingency and bank-QR procedures
-- use (10_procedimientos_facturacion.sql, 11_procedimientos_vales.sql). No entity class maps them and
-- no raw SQL of the code names them; their columns come from the DTOs the procedures receive or return.

-- ---------------------------------------------------------------------------
-- Electronic invoicing (SFE) through the Kraken web service.

-- Control row of every invoice sent to Kraken: spSfe_ControlFacturasKrakenInsertUpdate option 1 numbers
-- it (FacturaId is the externalId sent to Kraken), option 2 marks it validated once the sale is saved.
CREATE TABLE SOLTENIX.Sfe_ControlFacturasKraken (
    [CodSucursal] nvarchar(2) NOT NULL,
    [FacturaId] nvarchar(50) NOT NULL,
    [Correlativo] int NOT NULL,
    [Fecha] nvarchar(10) NULL,
    [NroHabilitacionCajero] int NOT NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [FechaHoraValidacion] datetime NULL,
    [ValidadoSin] bit NOT NULL,
    CONSTRAINT [PK_Sfe_ControlFacturasKraken] PRIMARY KEY ([CodSucursal], [FacturaId])
);
GO

-- Request and response of each call to Kraken (LogKrakenDto; options 3 and 4 of the procedure above).
CREATE TABLE SOLTENIX.Sfe_LogKraken (
    [IdLog] int IDENTITY(1,1) NOT NULL,
    [CodSucursal] nvarchar(2) NOT NULL,
    [FacturaId] nvarchar(50) NOT NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [Request] nvarchar(max) NULL,
    [Response] nvarchar(max) NULL,
    [FechaHoraRecepcion] datetime NULL,
    [Recepcionado] bit NOT NULL,
    [Url] nvarchar(500) NULL,
    CONSTRAINT [PK_Sfe_LogKraken] PRIMARY KEY ([IdLog])
);
GO

-- Kraken's answer for an emitted invoice (FacturaKrakenResponseDto): CUF, CUFD, QR text and legend.
-- ExternalId is the FacturaId of Sfe_ControlFacturasKraken; CodSucursal/IdFactur link it to the invoice
-- once the sale is saved (spVentaInsertUpdate), and stay empty when only the answer was stored
-- (SPInsertUpdateFacturaKrakenResponse).
CREATE TABLE SOLTENIX.Sfe_Facturas (
    [ExternalId] nvarchar(50) NOT NULL,
    [KrakenId] bigint NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    [IdFactur] int NULL,
    [Cuf] nvarchar(100) NULL,
    [EmissionDateTexto] nvarchar(50) NULL,
    [EmissionDate] datetime NULL,
    [EmissionType] nvarchar(50) NULL,
    [Cufd] nvarchar(200) NULL,
    [InvoiceNumber] int NOT NULL,
    [QrcodeString] nvarchar(max) NULL,
    [Legend] nvarchar(500) NULL,
    [TipoMetodoPago] int NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_Sfe_Facturas] PRIMARY KEY ([ExternalId])
);
GO

-- Electronic invoices voided locally whose annulment is still to be sent to Kraken
-- (spSfe_FacturasAnuladasKrakenInsertUpdate writes, spFacturasParaAnularConsultas options 2, 3 and 5 read).
CREATE TABLE SOLTENIX.Sfe_FacturasAnuladasKraken (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [ExternalId] nvarchar(50) NULL,
    [InvoiceNumber] int NOT NULL,
    [Procesado] bit NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    [FechaProcesado] datetime NULL,
    CONSTRAINT [PK_Sfe_FacturasAnuladasKraken] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

-- SFE contingency events (EventoContingenciaDto): a period in which invoices are issued offline.
CREATE TABLE SOLTENIX.Sfe_EventoContingencias (
    [CodSucursal] nvarchar(2) NOT NULL,
    [EventoContingenciaId] int NOT NULL,
    [CodigoEvento] int NOT NULL,
    [CodigoCufd] nvarchar(200) NULL,
    [FechaInicio] datetime NOT NULL,
    [FechaFinal] datetime NULL,
    [FechaEmisionFactura] datetime NULL,
    [FechaRegistro] datetime NOT NULL,
    [Cerrado] bit NOT NULL,
    [Cafc] nvarchar(50) NULL,
    CONSTRAINT [PK_Sfe_EventoContingencias] PRIMARY KEY ([CodSucursal], [EventoContingenciaId])
);
GO

-- ---------------------------------------------------------------------------
-- The sale (spVentaInsertUpdate): what a sale carries that FacturTemp has no column for.

-- Transaction types of sales (TipoTransaccionPagoDto: Id, Nombre); spTiposTransaccionConsultas lists them.
CREATE TABLE SOLTENIX.TiposTransaccion (
    [TipoTranId] int NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_TiposTransaccion] PRIMARY KEY ([TipoTranId])
);
GO

-- Transaction type of each invoice (VentaTipoTransaccionTempDto): the sale's own row (TipoRegistro 'V')
-- and the adjustments made later (TipoRegistro 'A', spVentaTipoTransaccionInsertUpdate); the row in force
-- has Activo = 1.
CREATE TABLE SOLTENIX.VentaTipoTransaccion (
    [VentaTipoTransaccionId] int IDENTITY(1,1) NOT NULL,
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [TipoTranId] int NOT NULL,
    [UsuarioId] nvarchar(20) NULL,
    [TipoRegistro] nvarchar(1) NOT NULL,
    [Estado] nvarchar(20) NULL,
    [Activo] bit NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_VentaTipoTransaccion] PRIMARY KEY ([VentaTipoTransaccionId])
);
GO

-- Sale to a delivery company's customer (VentaEmpresaDeliveryDto).
CREATE TABLE SOLTENIX.VentaEmpresaDelivery (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodCliente] nvarchar(20) NULL,
    [FormaPagoId] int NOT NULL,
    [MontoPromocion] decimal(18,2) NOT NULL,
    [Facturado] bit NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_VentaEmpresaDelivery] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

-- Online payment method of a sale (VentaFormaPagoOnlineDto).
CREATE TABLE SOLTENIX.VentaFormaPagoOnline (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodCliente] nvarchar(20) NULL,
    [FormaPagoOnlineId] int NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_VentaFormaPagoOnline] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

-- Other payment form of a sale (OtrosPagosVentaDto; FacturTempDto.FormaPagoId and IdExterno: 1 is the
-- bank QR and IdExterno its QR id).
CREATE TABLE SOLTENIX.OtrosPagosVenta (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [FormaPagoId] int NOT NULL,
    [IdExterno] nvarchar(50) NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    CONSTRAINT [PK_OtrosPagosVenta] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

-- Origin of a sale as GrabaVentaJson sends it (@pEstadoOrigen) and the delivery order it came from.
CREATE TABLE SOLTENIX.VentaOrigen (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [EstadoOrigen] int NOT NULL,
    [NroPedidoDelivery] int NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_VentaOrigen] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

-- ---------------------------------------------------------------------------
-- Bank (BCP) QR payments.

-- Settings of a bank web service (EmpresaServiciosWebApiDto), by service code ("BCPQR").
CREATE TABLE SOLTENIX.EmpresaServiciosWebApi (
    [CodigoServicio] nvarchar(20) NOT NULL,
    [AppUserId] nvarchar(100) NULL,
    [UserName] nvarchar(100) NULL,
    [Password] nvarchar(200) NULL,
    [UrlDominio] nvarchar(500) NULL,
    [CertificadoPfx] nvarchar(max) NULL,
    [PasswordCertificado] nvarchar(200) NULL,
    [CuentaEmpresa] nvarchar(50) NULL,
    [BusinessCode] nvarchar(50) NULL,
    [PublicToken] nvarchar(500) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_EmpresaServiciosWebApi] PRIMARY KEY ([CodigoServicio])
);
GO

-- Bank business code of each branch (ListaBusinessCodeBcpDto); the company is Empresas.Nit.
CREATE TABLE SOLTENIX.BusinessCodeBcp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [Nit] nvarchar(20) NULL,
    [BusinessCode] nvarchar(50) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_BusinessCodeBcp] PRIMARY KEY ([CodSucursal])
);
GO

-- QRs generated by the bank (QrResponseDto), kept in the central catalog with their state and the
-- invoice they paid.
CREATE TABLE SOLTENIX.PagosQrBcp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [Id] nvarchar(50) NOT NULL,
    [QrImage] nvarchar(max) NULL,
    [ExpirationDate] nvarchar(30) NULL,
    [Status] nvarchar(5) NULL,
    [Description] nvarchar(500) NULL,
    [OperationNumber] bigint NULL,
    [ReceiverAccount] nvarchar(50) NULL,
    [ReceiverName] nvarchar(200) NULL,
    [ReceiverDocument] nvarchar(50) NULL,
    [Cajero] nvarchar(20) NULL,
    [IdFactur] int NOT NULL,
    [Factura] int NOT NULL,
    [Monto] decimal(18,2) NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    [FechaModificacion] datetime NULL,
    CONSTRAINT [PK_PagosQrBcp] PRIMARY KEY ([CodSucursal], [Id])
);
GO

-- ---------------------------------------------------------------------------
-- Vouchers.

-- Header of each voucher lot (ValesLiberadosControlLotesDto). Dates are kept as the text the DTO carries.
CREATE TABLE SOLTENIX.ValesLiberadosControlLotes (
    [CodReferencia] nvarchar(20) NOT NULL,
    [CodCliente] nvarchar(20) NOT NULL,
    [NumLiberado] int NOT NULL,
    [CodTipoVale] nvarchar(20) NULL,
    [FechaInicio] nvarchar(30) NULL,
    [FechaExpiracion] nvarchar(30) NULL,
    [Anulado] bit NOT NULL,
    [NroFacturaRespaldo] int NOT NULL,
    [Facturado] bit NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [ValePorValor] bit NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_ValesLiberadosControlLotes] PRIMARY KEY ([CodReferencia], [CodCliente], [NumLiberado])
);
GO

-- Discount granted on the invoice that backs a voucher release (ValesLiberadosDescuentoDto).
CREATE TABLE SOLTENIX.ValesLiberadosDescuentos (
    [CodSucursal] nvarchar(2) NOT NULL,
    [CodReferencia] nvarchar(20) NOT NULL,
    [CodCliente] nvarchar(20) NOT NULL,
    [NroFacturaRespaldo] int NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    [MontoDescuento] decimal(18,2) NOT NULL,
    [MontoTotal] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_ValesLiberadosDescuentos] PRIMARY KEY ([CodSucursal], [CodReferencia], [CodCliente], [NroFacturaRespaldo])
);
GO

-- Log of vouchers redeemed at a branch and sent to the regional (central) catalog
-- (spValesCanjeadosRegionalInsertUpdate option 1).
CREATE TABLE SOLTENIX.ValesCanjeadosRegional (
    [IdLog] int IDENTITY(1,1) NOT NULL,
    [CodReferencia] nvarchar(20) NOT NULL,
    [CodVale] int NOT NULL,
    [CodCliente] nvarchar(20) NULL,
    [CodSucursal] nvarchar(2) NULL,
    [IdFactur] int NOT NULL,
    [NumCanje] int NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [IdRegion] tinyint NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_ValesCanjeadosRegional] PRIMARY KEY ([IdLog])
);
GO

-- Failed voucher replications, with the JSON that was sent (LogErrorReplicacionValeDto).
CREATE TABLE SOLTENIX.LogErrorReplicacionVale (
    [IdLog] int IDENTITY(1,1) NOT NULL,
    [IdFactur] int NOT NULL,
    [NumCanje] int NOT NULL,
    [TipoError] nvarchar(50) NULL,
    [MensajeError] nvarchar(max) NULL,
    [JsonEnviado] nvarchar(max) NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_LogErrorReplicacionVale] PRIMARY KEY ([IdLog])
);
GO

-- Audit of voucher and lot annulments (LogAnulacionAuditoriaDto).
CREATE TABLE SOLTENIX.LogAnulacionAuditoria (
    [IdLog] int IDENTITY(1,1) NOT NULL,
    [SucursalId] nvarchar(2) NULL,
    [CodUsuario] nvarchar(20) NULL,
    [CodVale] nvarchar(50) NULL,
    [CodReferencia] nvarchar(20) NULL,
    [NumLiberado] int NOT NULL,
    [TipoVale] nvarchar(20) NULL,
    [Operacion] nvarchar(100) NULL,
    [Proceso] nvarchar(500) NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_LogAnulacionAuditoria] PRIMARY KEY ([IdLog])
);
GO

-- External (FarmaCorp) vouchers taken as payment on a receivable (ValesExternosDto).
CREATE TABLE SOLTENIX.ValesExternos (
    [IdValeExterno] int NOT NULL,
    [CodSucursal] nvarchar(2) NOT NULL,
    [NroHabilitacionCajero] int NOT NULL,
    [IdFactur] int NULL,
    [Factura] int NULL,
    [Fecha] datetime NOT NULL,
    [FechaHoraEmision] datetime NOT NULL,
    [CodVale] nvarchar(100) NULL,
    [CodCliente] nvarchar(20) NULL,
    [CiClienteCanje] nvarchar(20) NULL,
    [NombreClienteCanje] nvarchar(200) NULL,
    [EstadoRedimido] bit NOT NULL,
    [FacturaValCraken] bit NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_ValesExternos] PRIMARY KEY ([IdValeExterno])
);
GO

-- Calls to the external-voucher service (LogValesExternosCanjeadosCxCDtos).
CREATE TABLE SOLTENIX.LogValesExternosCanjeadosCxC (
    [Id] int IDENTITY(1,1) NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [Request] nvarchar(max) NULL,
    [Response] nvarchar(max) NULL,
    [Url] nvarchar(500) NULL,
    [Proceso] nvarchar(100) NULL,
    [CodeQR] nvarchar(200) NULL,
    [EstadoRedimido] bit NULL,
    [IdProceso] int NOT NULL,
    CONSTRAINT [PK_LogValesExternosCanjeadosCxC] PRIMARY KEY ([Id])
);
GO
