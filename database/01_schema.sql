-- Soltenix: the schema of the point-of-sale database.
-- Scripts run in order of their names: 01_ schema, 02_ linked-server tables, 10_ procedures,
-- 20_ seed rows. Both catalogs of the settings (DataBase and DataBaseCentral) get this schema.
--
-- The catalog's collation is case-insensitive (SQL_Latin1_General_CP1_CI_AS): the code writes the
-- same tables and columns as CAJEROS/Cajeros or FECHA/Fecha and compares text without regard to case.
-- Tables and columns follow the entity classes of Soltenix.Poco (Entity_Manager), which the EF model
-- (Entity Manager.SoltenixRennonoModel.csdl/.ssdl/.msl) maps to SOLTENIX.<Table>; the tables named
-- only by the raw SQL of the code come last. Numbers are assigned by the code (NumeroDocumento
-- counters, max + 1) except where a column is IDENTITY: there the code never sets the key.

CREATE SCHEMA SOLTENIX;
GO

CREATE TABLE SOLTENIX.Accesos (
    [CodUsuario] nvarchar(20) NOT NULL,
    [Proceso] nvarchar(100) NOT NULL,
    [Activo] bit NULL,
    [Grabar] bit NULL,
    [Modificar] bit NULL,
    [Eliminar] bit NULL,
    [Fecha] datetime NOT NULL,
    [Sucursal] bit NOT NULL,
    [CodPerfil] int NULL,
    CONSTRAINT [PK_Accesos] PRIMARY KEY ([CodUsuario], [Proceso], [Sucursal])
);
GO

CREATE TABLE SOLTENIX.ActualSap (
    [ActualSapId] int IDENTITY(1,1) NOT NULL,
    [Carcode] nvarchar(20) NULL,
    [DocDate] datetime NOT NULL,
    [ItemCode] nvarchar(50) NULL,
    [Quantity] float NOT NULL,
    [WareHouseCode] nvarchar(20) NULL,
    [Father] nvarchar(50) NULL,
    [TaxCode] nvarchar(20) NULL,
    [Tosbo] bit NULL,
    [FechaM] datetime NULL,
    [AccountCode] nvarchar(20) NULL,
    [CogsAccountCode] nvarchar(20) NULL,
    [FechaMsBo] nvarchar(20) NULL,
    [CostingCode] nvarchar(20) NULL,
    [RecordKey] decimal(18,0) NULL,
    [GTotal] decimal(18,2) NULL,
    [DiscTotal] decimal(18,2) NULL,
    [DiscPrcnt] decimal(18,2) NULL,
    [DocTotal] decimal(18,2) NULL,
    [JrnlMemo] nvarchar(100) NULL,
    [Price] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_ActualSap] PRIMARY KEY ([ActualSapId])
);
GO

CREATE TABLE SOLTENIX.AdicionDisponibles (
    [CodAdicion] nvarchar(20) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_AdicionDisponibles] PRIMARY KEY ([CodAdicion])
);
GO

CREATE TABLE SOLTENIX.AnteriorSap (
    [AnteriorSapId] int IDENTITY(1,1) NOT NULL,
    [Carcode] nvarchar(20) NULL,
    [DocDate] datetime NOT NULL,
    [ItemCode] nvarchar(50) NULL,
    [Quantity] float NOT NULL,
    [WareHouseCode] nvarchar(20) NULL,
    [Father] nvarchar(50) NULL,
    [TaxCode] nvarchar(20) NULL,
    [Tosbo] bit NULL,
    [FechaM] datetime NULL,
    [AccountCode] nvarchar(20) NULL,
    [CogsAccountCode] nvarchar(20) NULL,
    [FechaMsBo] nvarchar(20) NULL,
    [CostingCode] nvarchar(20) NULL,
    [RecordKey] decimal(18,0) NULL,
    [GTotal] decimal(18,2) NULL,
    [DiscTotal] decimal(18,2) NULL,
    [DiscPrcnt] decimal(18,2) NULL,
    [DocTotal] decimal(18,2) NULL,
    [JrnlMemo] nvarchar(100) NULL,
    [Price] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_AnteriorSap] PRIMARY KEY ([AnteriorSapId])
);
GO

CREATE TABLE SOLTENIX.AnulacionPedidoDelivery (
    [CodDelivery] nvarchar(20) NOT NULL,
    [Delivery] int NOT NULL,
    [CodUsuarioAutorizo] nvarchar(20) NULL,
    [Terminal] nvarchar(50) NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [Motivo] nvarchar(500) NULL,
    CONSTRAINT [PK_AnulacionPedidoDelivery] PRIMARY KEY ([CodDelivery], [Delivery])
);
GO

CREATE TABLE SOLTENIX.AnulacionTurnoAnterior (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [FechaTransaccion] datetime NOT NULL,
    [FacturaAnterior] int NOT NULL,
    [NumAutorizacion1] nvarchar(50) NULL,
    [Nit1] nvarchar(20) NULL,
    [Nombre1] nvarchar(100) NULL,
    [FacturaPosterior] int NOT NULL,
    [NumAutorizacion2] nvarchar(50) NULL,
    [CodSucursal2] nvarchar(2) NULL,
    [Nit2] nvarchar(20) NULL,
    [Nombre2] nvarchar(100) NULL,
    CONSTRAINT [PK_AnulacionTurnoAnterior] PRIMARY KEY ([CodSucursal], [IdFactur], [FechaTransaccion])
);
GO

CREATE TABLE SOLTENIX.Arbol (
    [PadreBar] nvarchar(100) NULL,
    [HijoBar] nvarchar(100) NULL,
    [Hijo] nvarchar(100) NOT NULL,
    [Padre] nvarchar(100) NULL,
    [NombreBar] nvarchar(100) NULL,
    [Nombre] nvarchar(100) NULL,
    [Evento] nvarchar(100) NULL,
    [Detalle] nvarchar(500) NULL,
    [Grabar] bit NULL,
    [Modificar] bit NULL,
    [Eliminar] bit NULL,
    [Central] bit NOT NULL,
    [Sucursal] bit NOT NULL,
    CONSTRAINT [PK_Arbol] PRIMARY KEY ([Hijo])
);
GO

CREATE TABLE SOLTENIX.AsignacionAtencionMesa (
    [AsignacionAtencionMesaId] int NOT NULL,
    [NroMesa] smallint NOT NULL,
    [Comanda] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Cantidad] int NULL,
    [PrecioUnitario] decimal(18,2) NULL,
    [Debe] decimal(18,2) NULL,
    [Presa] nvarchar(200) NULL,
    [Soda] nvarchar(200) NULL,
    [Producto] nvarchar(100) NULL,
    [Extras] nvarchar(200) NULL,
    [NombreCliente] nvarchar(100) NULL,
    [CodUsuario] nvarchar(20) NULL,
    CONSTRAINT [PK_AsignacionAtencionMesa] PRIMARY KEY ([AsignacionAtencionMesaId], [NroMesa], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.AsignacionAtencionMesaEliminacion (
    [AsignacionAtencionMesaId] int NOT NULL,
    [NroMesa] smallint NOT NULL,
    [Comanda] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Cantidad] int NULL,
    [PrecioUnitario] decimal(18,2) NULL,
    [Debe] decimal(18,2) NULL,
    [Presa] nvarchar(200) NULL,
    [Soda] nvarchar(200) NULL,
    [Producto] nvarchar(100) NULL,
    [Extras] nvarchar(200) NULL,
    [NombreCliente] nvarchar(100) NULL,
    [CodUsuario] nvarchar(20) NULL,
    [FechaRegistro] datetime NULL,
    CONSTRAINT [PK_AsignacionAtencionMesaEliminacion] PRIMARY KEY ([AsignacionAtencionMesaId], [NroMesa], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.AsignacionProductosInsumos (
    [AsignacionProductosInsumosId] int NOT NULL,
    [CodEvento] int NULL,
    [CodSucursal] nvarchar(2) NULL,
    [FechaRegistro] datetime NULL,
    [Cantidad] int NULL,
    [CodProducto] nvarchar(20) NULL,
    [CodInsumo] nvarchar(20) NULL,
    CONSTRAINT [PK_AsignacionProductosInsumos] PRIMARY KEY ([AsignacionProductosInsumosId])
);
GO

CREATE TABLE SOLTENIX.BeneficiosPromocion (
    [IdBeneficioPromocion] int IDENTITY(1,1) NOT NULL,
    [IdPromocion] int NULL,
    [Descuento] float NULL,
    [IdTipoMontoPromocion] int NULL,
    [MontoCompraPromocion] float NULL,
    [EsPorcentaje] bit NULL,
    CONSTRAINT [PK_BeneficiosPromocion] PRIMARY KEY ([IdBeneficioPromocion])
);
GO

CREATE TABLE SOLTENIX.Cajeros (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NroHabilitacionCajero] int NOT NULL,
    [CodUsuarioCajero] nvarchar(20) NULL,
    [Activo] bit NOT NULL,
    [Terminal] nvarchar(50) NULL,
    [FechaHora] datetime NOT NULL,
    [MontoInicio] decimal(18,2) NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Cerrado] bit NOT NULL,
    [FechaHoraCerrado] datetime NULL,
    [DeclaradoBs] decimal(18,2) NOT NULL,
    [DeclaradoUs] decimal(18,2) NOT NULL,
    [Turno] bit NOT NULL,
    [CodPuntoDeVenta] nvarchar(20) NULL,
    [CierreTurno] bit NOT NULL,
    [CotizCompra] decimal(18,2) NOT NULL,
    [Diferencia] decimal(18,4) NOT NULL,
    [AtencionMesa] bit NULL,
    [NroTurno] int NULL,
    CONSTRAINT [PK_Cajeros] PRIMARY KEY ([CodSucursal], [NroHabilitacionCajero])
);
GO

CREATE TABLE SOLTENIX.CajerosAnticipos (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NroHabilitacionCajero] int NOT NULL,
    [FechaHora] datetime NOT NULL,
    [AnticipoBs] decimal(18,2) NOT NULL,
    [AnticipoUs] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_CajerosAnticipos] PRIMARY KEY ([CodSucursal], [NroHabilitacionCajero], [FechaHora])
);
GO

CREATE TABLE SOLTENIX.Cardcode (
    [CodSucursal] nvarchar(2) NOT NULL,
    [CardCode] nvarchar(20) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Warehousecode] nvarchar(20) NULL,
    CONSTRAINT [PK_Cardcode] PRIMARY KEY ([CodSucursal], [CardCode])
);
GO

CREATE TABLE SOLTENIX.CierreTurno (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NroTurno] int NOT NULL,
    [Turno] bit NOT NULL,
    [Fecha] datetime NOT NULL,
    [Precinto] int NOT NULL,
    [Total] decimal(18,2) NOT NULL,
    [Bs200] int NOT NULL,
    [Bs100] int NOT NULL,
    [Bs50] int NOT NULL,
    [Bs20] int NOT NULL,
    [Bs10] int NOT NULL,
    [Bs5] int NOT NULL,
    [BS2] int NOT NULL,
    [Bs1] int NOT NULL,
    [Bs050] int NOT NULL,
    [Bs020] int NOT NULL,
    [Bs010] int NOT NULL,
    [Us20] int NOT NULL,
    [Us10] int NOT NULL,
    [Us5] int NOT NULL,
    [Us2] int NOT NULL,
    [Us1] int NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Observaciones] nvarchar(500) NULL,
    [CantPersonal] int NULL,
    [PerFaltante] int NULL,
    [PerLicencia] int NULL,
    CONSTRAINT [PK_CierreTurno] PRIMARY KEY ([CodSucursal], [NroTurno])
);
GO

CREATE TABLE SOLTENIX.ClientesCuentasPorCobrar (
    [CodCliente] nvarchar(20) NOT NULL,
    [Nombres] nvarchar(100) NULL,
    [Paterno] nvarchar(100) NULL,
    [Materno] nvarchar(100) NULL,
    [Ci] nvarchar(20) NULL,
    [Credito] decimal(18,2) NULL,
    [Saldo] decimal(18,4) NULL,
    [Direccion] nvarchar(500) NULL,
    [Email] nvarchar(100) NULL,
    [Telefono] nvarchar(50) NULL,
    [Celular] nvarchar(50) NULL,
    [CodTipoCliente] nvarchar(20) NULL,
    [RazonSocial] nvarchar(100) NULL,
    [Nit] nvarchar(20) NULL,
    [Estado] bit NOT NULL,
    [FechaCreacion] datetime NOT NULL,
    [Tarjeta] nvarchar(30) NULL,
    [FechaInicio] datetime NOT NULL,
    [CodSap] nvarchar(20) NULL,
    [ClienteCorporativo] bit NULL,
    CONSTRAINT [PK_ClientesCuentasPorCobrar] PRIMARY KEY ([CodCliente])
);
GO

CREATE TABLE SOLTENIX.ClientesDelivery (
    [CodDelivery] nvarchar(20) NOT NULL,
    [CodCliente] nvarchar(20) NULL,
    [Nombre] nvarchar(100) NULL,
    [Paterno] nvarchar(100) NULL,
    [Materno] nvarchar(100) NULL,
    [Ci] nvarchar(20) NULL,
    [Email] nvarchar(100) NULL,
    [Celular] nvarchar(50) NULL,
    [RazonSocial] nvarchar(100) NULL,
    [Nit] nvarchar(20) NULL,
    [CodSap] nvarchar(20) NULL,
    [Fecha] datetime NULL,
    [FechaNacimiento] datetime NULL,
    [Empresa] nvarchar(100) NULL,
    [TelefonoEmpresa] nvarchar(50) NULL,
    [Interno] nvarchar(20) NULL,
    [Ocupacion] nvarchar(100) NULL,
    [Edad] int NULL,
    [Sexo] bit NULL,
    [Clientes] nvarchar(100) NULL,
    [NroTarjeta] nvarchar(30) NULL,
    [ClaveTarjeta] nvarchar(100) NULL,
    [CodSucursal] nvarchar(2) NULL,
    CONSTRAINT [PK_ClientesDelivery] PRIMARY KEY ([CodDelivery])
);
GO

CREATE TABLE SOLTENIX.ClientesEventual (
    [Ci] nvarchar(20) NOT NULL,
    [Nit] nvarchar(20) NOT NULL,
    [CodCliente] nvarchar(20) NULL,
    [Nombre] nvarchar(100) NULL,
    [RazonSocial] nvarchar(100) NULL,
    [Fecha] datetime NULL,
    CONSTRAINT [PK_ClientesEventual] PRIMARY KEY ([Ci], [Nit])
);
GO

CREATE TABLE SOLTENIX.ComandasEnPantalla (
    [ComandasEnPantallaId] int NOT NULL,
    [Comanda] int NOT NULL,
    [Cantidad] int NOT NULL,
    [CodProducto] nvarchar(20) NULL,
    [FechaHora] datetime NOT NULL,
    [Texto] nvarchar(500) NULL,
    [Entregado] bit NOT NULL,
    [CodPuntoDeVenta] nvarchar(20) NULL,
    [Delivery] bit NOT NULL,
    [FacturaAnulada] bit NOT NULL,
    [Pantalla] nvarchar(50) NULL,
    [Factura] int NULL,
    [FechaHoraCierre] datetime NULL,
    CONSTRAINT [PK_ComandasEnPantalla] PRIMARY KEY ([ComandasEnPantallaId])
);
GO

CREATE TABLE SOLTENIX.Config (
    [Variable] nvarchar(50) NOT NULL,
    [Tipo] nvarchar(20) NULL,
    [Valor] nvarchar(500) NULL,
    CONSTRAINT [PK_Config] PRIMARY KEY ([Variable])
);
GO

CREATE TABLE SOLTENIX.ConfigImpresionFactura (
    [IdTexto] int NOT NULL,
    [Seccion] int NOT NULL,
    [TextoLinea] nvarchar(500) NULL,
    CONSTRAINT [PK_ConfigImpresionFactura] PRIMARY KEY ([IdTexto], [Seccion])
);
GO

CREATE TABLE SOLTENIX.ConteoPlantilla (
    [CodSucursal] nvarchar(2) NOT NULL,
    [Fecha] datetime NOT NULL,
    [CodPlantilla] nvarchar(20) NOT NULL,
    [Confirmado] bit NOT NULL,
    [FechaHoraConfirmacion] datetime NULL,
    [CodUsuario] nvarchar(20) NULL,
    [FechaHoraRegistro] datetime NULL,
    CONSTRAINT [PK_ConteoPlantilla] PRIMARY KEY ([CodSucursal], [Fecha], [CodPlantilla])
);
GO

CREATE TABLE SOLTENIX.ControlCalidad (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdControlCalidad] int NOT NULL,
    [FechaHora] datetime NOT NULL,
    [Observaciones] nvarchar(500) NULL,
    [CodUsuario] nvarchar(20) NULL,
    CONSTRAINT [PK_ControlCalidad] PRIMARY KEY ([CodSucursal], [IdControlCalidad])
);
GO

CREATE TABLE SOLTENIX.ControlCalidadDetalle (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdControlCalidad] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    CONSTRAINT [PK_ControlCalidadDetalle] PRIMARY KEY ([CodSucursal], [IdControlCalidad], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.CotizacionDolar (
    [FechaCotizacion] datetime NOT NULL,
    [Cerrado] bit NULL,
    [Compra] decimal(18,2) NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [FechaRegistro] datetime NULL,
    CONSTRAINT [PK_CotizacionDolar] PRIMARY KEY ([FechaCotizacion])
);
GO

CREATE TABLE SOLTENIX.CronogramaEventos (
    [CodEvento] int NOT NULL,
    [CronogramaEventosId] int NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    [Cantidad] int NULL,
    [CodProducto] nvarchar(20) NULL,
    [CodInsumo] nvarchar(20) NULL,
    [Encargado] nvarchar(100) NULL,
    [Ruta] nvarchar(100) NULL,
    [HoraSalida] nvarchar(20) NULL,
    [HoraLlegada] nvarchar(20) NULL,
    [FechaRegistro] datetime NOT NULL,
    [Nota] nvarchar(500) NULL,
    CONSTRAINT [PK_CronogramaEventos] PRIMARY KEY ([CronogramaEventosId])
);
GO

CREATE TABLE SOLTENIX.CuponPromo (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [NroCupon] nvarchar(20) NOT NULL,
    [IdPromo] nvarchar(20) NULL,
    [Enviado] bit NOT NULL,
    [Impreso] bit NOT NULL,
    CONSTRAINT [PK_CuponPromo] PRIMARY KEY ([CodSucursal], [IdFactur], [NroCupon])
);
GO

CREATE TABLE SOLTENIX.CuponPromoTemp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [NroCupon] nvarchar(20) NOT NULL,
    [IdPromo] nvarchar(20) NULL,
    [Enviado] bit NOT NULL,
    [Impreso] bit NOT NULL,
    CONSTRAINT [PK_CuponPromoTemp] PRIMARY KEY ([CodSucursal], [IdFactur], [NroCupon])
);
GO

CREATE TABLE SOLTENIX.DatosSucursal (
    [CodSucursal] nvarchar(2) NOT NULL,
    [Correo1] nvarchar(100) NULL,
    [Correo2] nvarchar(100) NULL,
    CONSTRAINT [PK_DatosSucursal] PRIMARY KEY ([CodSucursal])
);
GO

CREATE TABLE SOLTENIX.Desagregado (
    [CodProducto] nvarchar(20) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NULL,
    [DescripcionUnidad] nvarchar(200) NULL,
    CONSTRAINT [PK_Desagregado] PRIMARY KEY ([CodProducto], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.Descuentos (
    [CodDescuento] nvarchar(20) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Porcentaje] int NOT NULL,
    [Tipo] bit NOT NULL,
    CONSTRAINT [PK_Descuentos] PRIMARY KEY ([CodDescuento])
);
GO

CREATE TABLE SOLTENIX.DescuentosSucursales (
    [CodSucursal] nvarchar(2) NOT NULL,
    [CodDescuento] nvarchar(20) NOT NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_DescuentosSucursales] PRIMARY KEY ([CodSucursal], [CodDescuento])
);
GO

CREATE TABLE SOLTENIX.Dia (
    [IdDia] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    CONSTRAINT [PK_Dia] PRIMARY KEY ([IdDia])
);
GO

CREATE TABLE SOLTENIX.DiasPromocion (
    [IdDiaPromocion] int IDENTITY(1,1) NOT NULL,
    [IdPromocion] int NULL,
    [IdDia] int NULL,
    [EsActivo] bit NULL,
    CONSTRAINT [PK_DiasPromocion] PRIMARY KEY ([IdDiaPromocion])
);
GO

CREATE TABLE SOLTENIX.DireccionesDelivery (
    [CodDelivery] nvarchar(20) NOT NULL,
    [DireccionDeliveryId] int NOT NULL,
    [Telefono] nvarchar(50) NOT NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_DireccionesDelivery] PRIMARY KEY ([CodDelivery], [DireccionDeliveryId], [Telefono])
);
GO

CREATE TABLE SOLTENIX.Dosificacion (
    [NumAutorizacion] nvarchar(50) NOT NULL,
    [EnUso] bit NOT NULL,
    [Actual] int NOT NULL,
    [FechaExpiracion] datetime NOT NULL,
    [Final] int NULL,
    [Finalizada] bit NULL,
    [Inicio] int NOT NULL,
    [Llave] nvarchar(256) NULL,
    [RManual] bit NOT NULL,
    [Numero] int NOT NULL,
    [Sfc] nvarchar(100) NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Fecha] datetime NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    [CodLeyenda] nvarchar(20) NULL,
    CONSTRAINT [PK_Dosificacion] PRIMARY KEY ([NumAutorizacion])
);
GO

CREATE TABLE SOLTENIX.EmpresaProducto (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Nit] nvarchar(20) NULL,
    [CodProducto] nvarchar(20) NULL,
    [CodSucursal] nvarchar(2) NULL,
    [FechaInicio] datetime NOT NULL,
    [FechaFinal] datetime NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [Saldo] decimal(18,4) NOT NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_EmpresaProducto] PRIMARY KEY ([Id])
);
GO

CREATE TABLE SOLTENIX.EmpresaProductoFactura (
    [Id] int NOT NULL,
    [CodScursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [Fecha] datetime NOT NULL,
    [NroTransaccionBancaria] nvarchar(50) NULL,
    [NroCuentaOrigen] nvarchar(50) NULL,
    [NroCuentaDestino] nvarchar(50) NULL,
    [Importe] decimal(18,2) NOT NULL,
    [TipoTarjeta] nvarchar(20) NULL,
    [CiCliente] nvarchar(20) NULL,
    CONSTRAINT [PK_EmpresaProductoFactura] PRIMARY KEY ([Id], [CodScursal], [IdFactur])
);
GO

CREATE TABLE SOLTENIX.EmpresaProductoFacturaTemp (
    [Id] int NOT NULL,
    [CodScursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [Fecha] datetime NOT NULL,
    [NroTransaccionBancaria] nvarchar(50) NULL,
    [NroCuentaOrigen] nvarchar(50) NULL,
    [NroCuentaDestino] nvarchar(50) NULL,
    [Importe] decimal(18,2) NOT NULL,
    [TipoTarjeta] nvarchar(20) NULL,
    [CiCliente] nvarchar(20) NULL,
    CONSTRAINT [PK_EmpresaProductoFacturaTemp] PRIMARY KEY ([Id], [CodScursal], [IdFactur])
);
GO

CREATE TABLE SOLTENIX.EmpresaProductoLog (
    [FechaModificacion] datetime NOT NULL,
    [Id] int NOT NULL,
    [FechaFinal] datetime NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [Saldo] decimal(18,4) NOT NULL,
    [Activo] bit NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    CONSTRAINT [PK_EmpresaProductoLog] PRIMARY KEY ([Id], [FechaModificacion])
);
GO

CREATE TABLE SOLTENIX.Empresas (
    [Nit] nvarchar(20) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Direccion] nvarchar(500) NULL,
    [Telefono] nvarchar(50) NULL,
    [Activo] bit NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_Empresas] PRIMARY KEY ([Nit])
);
GO

CREATE TABLE SOLTENIX.EntregasParciales (
    [EntregasParcialesId] int IDENTITY(1,1) NOT NULL,
    [NumEntregaParcial] int NOT NULL,
    [NumPedido] int NOT NULL,
    [CodInsumo] nvarchar(20) NULL,
    [Fecha] datetime NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Anulado] bit NULL,
    CONSTRAINT [PK_EntregasParciales] PRIMARY KEY ([EntregasParcialesId])
);
GO

CREATE TABLE SOLTENIX.EnviaEvento (
    [EnviaEventoId] int NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    [CodEvento] int NOT NULL,
    [NombreEvento] nvarchar(100) NULL,
    [FechaEvento] nvarchar(20) NULL,
    [CodProducto] nvarchar(20) NULL,
    [CodInsumo] nvarchar(20) NULL,
    [Cantidad] int NOT NULL,
    [HoraSalida] nvarchar(20) NULL,
    [HoraLlegada] nvarchar(20) NULL,
    [Enviado] bit NOT NULL,
    [Encargado] nvarchar(100) NULL,
    [Ruta] nvarchar(100) NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_EnviaEvento] PRIMARY KEY ([EnviaEventoId])
);
GO

CREATE TABLE SOLTENIX.Errorlog (
    [IdError] int IDENTITY(1,1) NOT NULL,
    [NroError] int NOT NULL,
    [Severidad] int NOT NULL,
    [Estado] int NOT NULL,
    [Linea] int NOT NULL,
    [Procedimiento] nvarchar(128) NULL,
    [Mensaje] nvarchar(4000) NULL,
    [Aplicativo] nvarchar(100) NULL,
    [FechaHora] datetime NOT NULL,
    [Fecha] nvarchar(20) NULL,
    CONSTRAINT [PK_Errorlog] PRIMARY KEY ([IdError])
);
GO

CREATE TABLE SOLTENIX.EstadisticaPresasSabores (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [CodPresaSabor] nvarchar(20) NOT NULL,
    [Cantidad] int NOT NULL,
    [CantidadPresas] int NOT NULL,
    CONSTRAINT [PK_EstadisticaPresasSabores] PRIMARY KEY ([CodSucursal], [IdFactur], [CodProducto], [CodPresaSabor], [Cantidad])
);
GO

CREATE TABLE SOLTENIX.EstadisticaPresasSaboresTemp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [CodPresaSabor] nvarchar(20) NOT NULL,
    [Cantidad] int NOT NULL,
    [CantidadPresas] int NOT NULL,
    CONSTRAINT [PK_EstadisticaPresasSaboresTemp] PRIMARY KEY ([CodSucursal], [IdFactur], [CodProducto], [CodPresaSabor], [Cantidad])
);
GO

CREATE TABLE SOLTENIX.Eventos (
    [CodEvento] int NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    [Generado] bit NOT NULL,
    [NombreEvento] nvarchar(100) NULL,
    [Ubicacion] nvarchar(500) NULL,
    [FechaEvento] nvarchar(20) NULL,
    [HoraDesde] nvarchar(20) NULL,
    [HoraHasta] nvarchar(20) NULL,
    [InstalacionInicio] nvarchar(100) NULL,
    [InstalacionFinal] nvarchar(100) NULL,
    [Nit] nvarchar(20) NULL,
    [RazonSocial] nvarchar(100) NULL,
    [Notas] nvarchar(500) NULL,
    [FechaPedido] nvarchar(20) NULL,
    [Enviado] bit NOT NULL,
    CONSTRAINT [PK_Eventos] PRIMARY KEY ([CodEvento])
);
GO

CREATE TABLE SOLTENIX.ExistenciaDiaria (
    [CodSucursal] nvarchar(2) NOT NULL,
    [Fecha] datetime NOT NULL,
    [CodPlantilla] nvarchar(20) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Inicial] decimal(18,4) NOT NULL,
    [CantIngreso] decimal(18,4) NULL,
    [CantTraspaso] decimal(18,4) NULL,
    [CantDesperdiciada] decimal(18,4) NULL,
    [CantRefrigerio] decimal(18,4) NULL,
    [CantControlCalidad] decimal(18,4) NULL,
    [InventarioFinal] decimal(18,4) NOT NULL,
    [Uso] decimal(18,4) NOT NULL,
    [Ventas] decimal(18,4) NOT NULL,
    [Diferencia] decimal(18,4) NOT NULL,
    [CantVerificada] decimal(18,4) NULL,
    [Observaciones] nvarchar(500) NULL,
    [Procesado] bit NOT NULL,
    [Pendiente] bit NULL,
    [FechaConfirmacion] datetime NULL,
    CONSTRAINT [PK_ExistenciaDiaria] PRIMARY KEY ([CodSucursal], [Fecha], [CodPlantilla], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.Extras (
    [CodExtra] nvarchar(20) NOT NULL,
    [CodProducto] nvarchar(20) NULL,
    [Grafico] nvarchar(200) NULL,
    [Titulo] nvarchar(100) NULL,
    [CodProducto2] nvarchar(20) NULL,
    CONSTRAINT [PK_Extras] PRIMARY KEY ([CodExtra])
);
GO

CREATE TABLE SOLTENIX.Factur (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [NumAutorizacion] nvarchar(50) NULL,
    [Factura] int NOT NULL,
    [Comanda] int NOT NULL,
    [Fecha] datetime NOT NULL,
    [CodCliente] nvarchar(20) NULL,
    [CodControl] nvarchar(50) NULL,
    [Anotado] decimal(18,2) NULL,
    [Descuento] decimal(18,2) NULL,
    [Cobrado] decimal(18,2) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [TipoConsumo] nvarchar(20) NULL,
    [Vale] bit NULL,
    [NumCanje] int NULL,
    [CodDescuento] nvarchar(20) NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Nit] nvarchar(20) NULL,
    [Jornalizacion] int NULL,
    [FechaHoraJornalizacion] datetime NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [Estado] nvarchar(10) NULL,
    [Jornalizado] bit NULL,
    [CodReferencia] nvarchar(20) NULL,
    [CodVale] nvarchar(20) NULL,
    [CodPuntoDeVenta] nvarchar(20) NULL,
    [NroHabilitacionCajero] int NOT NULL,
    [Moneda] bit NOT NULL,
    [CuentasXCobrar] decimal(18,2) NOT NULL,
    [Vales] decimal(18,2) NOT NULL,
    [Tarjeta] decimal(18,2) NOT NULL,
    [CobradoUsd] decimal(18,2) NULL,
    [CodUsuarioVenta] nvarchar(20) NULL,
    [Cambio] decimal(18,2) NOT NULL,
    [Efectivo] decimal(18,2) NOT NULL,
    [CodDelivery] nvarchar(20) NULL,
    [NDireccion] int NULL,
    CONSTRAINT [PK_Factur] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

CREATE TABLE SOLTENIX.FacturacionAtencionMesa (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [Fecha] datetime NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [NroMesa] smallint NOT NULL,
    [NombreCliente] nvarchar(100) NULL,
    [CodUsuario] nvarchar(20) NULL,
    CONSTRAINT [PK_FacturacionAtencionMesa] PRIMARY KEY ([CodSucursal], [IdFactur], [CodProducto], [NroMesa])
);
GO

CREATE TABLE SOLTENIX.FacturacionAtencionMesaTemp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [Fecha] datetime NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [NroMesa] smallint NOT NULL,
    [NombreCliente] nvarchar(100) NULL,
    [CodUsuario] nvarchar(20) NULL,
    CONSTRAINT [PK_FacturacionAtencionMesaTemp] PRIMARY KEY ([CodSucursal], [IdFactur], [CodProducto], [NroMesa])
);
GO

CREATE TABLE SOLTENIX.FacturDetalle (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [Anotado] decimal(18,2) NOT NULL,
    [Descuento] decimal(18,2) NOT NULL,
    [Cobrado] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_FacturDetalle] PRIMARY KEY ([CodSucursal], [IdFactur], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.FacturDetalleTemp (
    [IdFactur] int NOT NULL,
    [CodSucursal] nvarchar(2) NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [Anotado] decimal(18,2) NOT NULL,
    [Descuento] decimal(18,2) NOT NULL,
    [Cobrado] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_FacturDetalleTemp] PRIMARY KEY ([CodSucursal], [IdFactur], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.FacturTemp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [NumAutorizacion] nvarchar(50) NULL,
    [Factura] int NOT NULL,
    [Comanda] int NOT NULL,
    [Fecha] datetime NOT NULL,
    [CodCliente] nvarchar(20) NULL,
    [CodControl] nvarchar(50) NULL,
    [Anotado] decimal(18,2) NULL,
    [Descuento] decimal(18,2) NULL,
    [Cobrado] decimal(18,2) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [TipoConsumo] nvarchar(20) NULL,
    [Vale] bit NULL,
    [NumCanje] int NULL,
    [CodDescuento] nvarchar(20) NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Nit] nvarchar(20) NULL,
    [Jornalizacion] int NULL,
    [FechaHoraJornalizacion] datetime NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [Estado] nvarchar(10) NULL,
    [Jornalizado] bit NULL,
    [CodReferencia] nvarchar(20) NULL,
    [CodVale] nvarchar(20) NULL,
    [CodPuntoDeVenta] nvarchar(20) NULL,
    [NroHabilitacionCajero] int NOT NULL,
    [Moneda] bit NOT NULL,
    [CuentasXCobrar] decimal(18,2) NOT NULL,
    [Vales] decimal(18,2) NOT NULL,
    [Tarjeta] decimal(18,2) NOT NULL,
    [CobradoUsd] decimal(18,2) NULL,
    [CodUsuarioVenta] nvarchar(20) NULL,
    [Cambio] decimal(18,2) NOT NULL,
    [Efectivo] decimal(18,2) NOT NULL,
    [CodDelivery] nvarchar(20) NULL,
    [NDireccion] int NULL,
    CONSTRAINT [PK_FacturTemp] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

CREATE TABLE SOLTENIX.GrupoPersonal (
    [CodGrupoPersonal] nvarchar(20) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_GrupoPersonal] PRIMARY KEY ([CodGrupoPersonal])
);
GO

CREATE TABLE SOLTENIX.HistorialAtencionDelivery (
    [CodDelivery] nvarchar(20) NOT NULL,
    [Delivery] int NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Ci] nvarchar(20) NULL,
    [Nit] nvarchar(20) NULL,
    [RazonSocial] nvarchar(100) NULL,
    [CostoEnvio] nvarchar(20) NULL,
    [Telefono] nvarchar(50) NULL,
    [DireccionId] int NOT NULL,
    [Direccion] nvarchar(500) NULL,
    [Transporte] nvarchar(100) NULL,
    [AtencionDelivery] bit NOT NULL,
    [CodTelefonista] nvarchar(20) NULL,
    [EnUso] bit NOT NULL,
    [Facturado] bit NOT NULL,
    [Entregado] decimal(18,2) NOT NULL,
    [Total] decimal(18,2) NOT NULL,
    [Cambio] decimal(18,2) NOT NULL,
    [CostoDeEnvio] decimal(18,2) NOT NULL,
    [TotalNeto] decimal(18,2) NOT NULL,
    [Cambio2] decimal(18,2) NOT NULL,
    [Prioridad] bit NOT NULL,
    [Comanda] int NULL,
    [CodSucursal] nvarchar(2) NULL,
    [IdFactur] int NULL,
    [FechaRegistro] datetime NOT NULL,
    [Reclamo] nvarchar(500) NULL,
    [Observaciones] nvarchar(500) NULL,
    [MontoTarjeta] decimal(18,2) NULL,
    CONSTRAINT [PK_HistorialAtencionDelivery] PRIMARY KEY ([CodDelivery], [Delivery])
);
GO

CREATE TABLE SOLTENIX.HistorialEliminacionFacturasManuales (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodUsuarioEliminacion] nvarchar(20) NULL,
    [Motivo] nvarchar(500) NULL,
    [FechaRegistro] datetime NOT NULL,
    [Enviado] bit NOT NULL,
    CONSTRAINT [PK_HistorialEliminacionFacturasManuales] PRIMARY KEY ([CodSucursal], [IdFactur], [FechaRegistro])
);
GO

CREATE TABLE SOLTENIX.HistorialEliminacionFacturasManualesTemp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodUsuarioEliminacion] nvarchar(20) NULL,
    [Motivo] nvarchar(500) NULL,
    [FechaRegistro] datetime NOT NULL,
    [Enviado] bit NOT NULL,
    CONSTRAINT [PK_HistorialEliminacionFacturasManualesTemp] PRIMARY KEY ([CodSucursal], [IdFactur], [FechaRegistro])
);
GO

CREATE TABLE SOLTENIX.HistorialEliminacionRecordkey (
    [Recordkey] decimal(18,0) NOT NULL,
    [Cardcode] nvarchar(20) NULL,
    [FechaHora] datetime NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Motivo] nvarchar(500) NULL,
    CONSTRAINT [PK_HistorialEliminacionRecordkey] PRIMARY KEY ([Recordkey], [FechaHora])
);
GO

CREATE TABLE SOLTENIX.HistorialLogin (
    [CodUsuario] nvarchar(20) NOT NULL,
    [Terminal] nvarchar(50) NULL,
    [NroInstancia] int NOT NULL,
    [Fecha] datetime NOT NULL,
    [Reinicio] bit NOT NULL,
    CONSTRAINT [PK_HistorialLogin] PRIMARY KEY ([CodUsuario])
);
GO

CREATE TABLE SOLTENIX.HistorialModificacionesVales (
    [FechaModificacion] datetime NOT NULL,
    [CodValeModificado] int NOT NULL,
    [CodReferenciaModificado] nvarchar(20) NOT NULL,
    [CodValeNuevo] int NOT NULL,
    [CodReferenciaNuevo] nvarchar(20) NULL,
    [FechaCanjeVale] datetime NOT NULL,
    [NumCanje] int NOT NULL,
    [CodUsuarioModificacion] nvarchar(20) NULL,
    [CodSucursal] nvarchar(2) NULL,
    CONSTRAINT [PK_HistorialModificacionesVales] PRIMARY KEY ([FechaModificacion], [CodValeModificado], [CodReferenciaModificado])
);
GO

CREATE TABLE SOLTENIX.HorasPromocion (
    [IdHoraPromo] int IDENTITY(1,1) NOT NULL,
    [IdDia] int NULL,
    [HoraInicio] nvarchar(20) NULL,
    [HoraFin] nvarchar(20) NULL,
    [TodoElDia] bit NULL,
    CONSTRAINT [PK_HorasPromocion] PRIMARY KEY ([IdHoraPromo])
);
GO

CREATE TABLE SOLTENIX.Impresoras (
    [CodImpresora] int NOT NULL,
    [Alias] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_Impresoras] PRIMARY KEY ([CodImpresora])
);
GO

CREATE TABLE SOLTENIX.IngresoSalidasAlmacen (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NroIngresoSalida] int NOT NULL,
    [Ingreso] bit NOT NULL,
    [Fecha] datetime NOT NULL,
    [NumFactura] int NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [CodMotivo] nvarchar(20) NULL,
    [CodProveedor] nvarchar(20) NULL,
    [Referencia] nvarchar(500) NULL,
    [CodInsumo] nvarchar(20) NULL, -- named only by the raw SQL of the stock-count reports (GestorReportesExistenciaDiaria)
    CONSTRAINT [PK_IngresoSalidasAlmacen] PRIMARY KEY ([CodSucursal], [NroIngresoSalida], [Ingreso])
);
GO

CREATE TABLE SOLTENIX.IngresoSalidasAlmacenDetalle (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NroIngresoSalida] int NOT NULL,
    [Ingreso] bit NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Fecha] datetime NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [SaldoActual] decimal(18,4) NOT NULL,
    CONSTRAINT [PK_IngresoSalidasAlmacenDetalle] PRIMARY KEY ([CodSucursal], [NroIngresoSalida], [Ingreso], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.Kardex (
    [KardexId] int IDENTITY(1,1) NOT NULL,
    [Tipo] nvarchar(20) NULL,
    [CodMotivo] nvarchar(20) NULL,
    [Descripcion] nvarchar(200) NULL,
    [Ingreso] decimal(18,4) NULL,
    [Salida] decimal(18,4) NULL,
    [Saldo] decimal(18,4) NULL,
    CONSTRAINT [PK_Kardex] PRIMARY KEY ([KardexId])
);
GO

CREATE TABLE SOLTENIX.LeyendaRenta (
    [CodLeyenda] nvarchar(20) NOT NULL,
    [Leyenda] nvarchar(500) NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_LeyendaRenta] PRIMARY KEY ([CodLeyenda])
);
GO

CREATE TABLE SOLTENIX.Login (
    [CodUsuario] nvarchar(20) NOT NULL,
    [Pass] nvarchar(200) NULL,
    [Opciones] nvarchar(100) NULL,
    [FechaExp] datetime NOT NULL,
    [FechaMod] datetime NULL,
    [Activo] bit NOT NULL,
    [Bloqueado] bit NOT NULL,
    [PassJefeTurno] nvarchar(200) NULL,
    CONSTRAINT [PK_Login] PRIMARY KEY ([CodUsuario])
);
GO

CREATE TABLE SOLTENIX.MaterialUsoProduccion (
    [Jornalizacion] int NOT NULL,
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [CodTipoProduccion] nvarchar(20) NOT NULL,
    [Fecha] datetime NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    CONSTRAINT [PK_MaterialUsoProduccion] PRIMARY KEY ([Jornalizacion], [CodSucursal], [IdFactur], [CodProducto], [CodInsumo], [CodTipoProduccion])
);
GO

CREATE TABLE SOLTENIX.MaterialUsoProduccionTemporal (
    [NroHabilitacionCajero] int NOT NULL,
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [CodTipoProduccion] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    CONSTRAINT [PK_MaterialUsoProduccionTemporal] PRIMARY KEY ([NroHabilitacionCajero], [CodSucursal], [IdFactur], [CodProducto], [CodInsumo], [CodTipoProduccion])
);
GO

CREATE TABLE SOLTENIX.MenusVentas (
    [CodMenusPadre] nvarchar(20) NOT NULL,
    [CodMenus] nvarchar(20) NOT NULL,
    [Titulo] nvarchar(100) NULL,
    [CodProducto] nvarchar(20) NULL,
    [Activo] bit NOT NULL,
    [Combo] nvarchar(100) NULL,
    [Extras] bit NOT NULL,
    [Presas] bit NOT NULL,
    [Soda] bit NOT NULL,
    [Articulo] nvarchar(100) NULL,
    [Grafico] nvarchar(200) NULL,
    [Numero] int NULL,
    [CodProducto2] nvarchar(20) NULL,
    [Articulo2] nvarchar(100) NULL,
    [CantExtra] int NULL,
    CONSTRAINT [PK_MenusVentas] PRIMARY KEY ([CodMenusPadre], [CodMenus])
);
GO

CREATE TABLE SOLTENIX.MetodosPago (
    [IdMetodoPago] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    CONSTRAINT [PK_MetodosPago] PRIMARY KEY ([IdMetodoPago])
);
GO

CREATE TABLE SOLTENIX.ModificaFacturasManuales (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [Factura] int NOT NULL,
    [NumAutorizacion] nvarchar(50) NULL,
    [CodUsuario] nvarchar(20) NULL,
    [FechaHora] datetime NOT NULL,
    [Nit] nvarchar(20) NULL,
    [RazonSocial] nvarchar(100) NULL,
    [Actualizado] bit NOT NULL,
    [Monto] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_ModificaFacturasManuales] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

CREATE TABLE SOLTENIX.MotivoAnulacionFactura (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Motivo] nvarchar(500) NULL,
    [FechaHora] datetime NOT NULL,
    CONSTRAINT [PK_MotivoAnulacionFactura] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

CREATE TABLE SOLTENIX.MotivoSalidaIngreso (
    [CodMotivo] nvarchar(20) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Tipo] nvarchar(20) NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_MotivoSalidaIngreso] PRIMARY KEY ([CodMotivo])
);
GO

CREATE TABLE SOLTENIX.NumeroDocumento (
    [Variable] nvarchar(50) NOT NULL,
    [Actual] int NOT NULL,
    [Descripcion] nvarchar(100) NULL,
    CONSTRAINT [PK_NumeroDocumento] PRIMARY KEY ([Variable])
);
GO

CREATE TABLE SOLTENIX.PagosQr (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [NumTransaccion] nvarchar(50) NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    CONSTRAINT [PK_PagosQr] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

CREATE TABLE SOLTENIX.PagosQrTemp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [NumTransaccion] nvarchar(50) NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    CONSTRAINT [PK_PagosQrTemp] PRIMARY KEY ([CodSucursal], [IdFactur])
);
GO

CREATE TABLE SOLTENIX.PantallaCocina (
    [PantallaCocinaId] int IDENTITY(1,1) NOT NULL,
    [CodProducto] nvarchar(20) NULL,
    [CantidadPreparar] decimal(18,4) NOT NULL,
    [FechaHoraInicio] datetime NOT NULL,
    [Terminado] bit NOT NULL,
    [Comanda] int NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    [DescripcionCocina] nvarchar(200) NULL,
    CONSTRAINT [PK_PantallaCocina] PRIMARY KEY ([PantallaCocinaId])
);
GO

CREATE TABLE SOLTENIX.Paquetes (
    [CodPaquete] int NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Servidor] nvarchar(100) NULL,
    [RutaEjecucion] nvarchar(500) NULL,
    [ScriptsEjecucion] nvarchar(500) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_Paquetes] PRIMARY KEY ([CodPaquete])
);
GO

CREATE TABLE SOLTENIX.ParametrosPaquetes (
    [CodPaquete] int NOT NULL,
    [Parametro] nvarchar(50) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Tipo] nvarchar(20) NULL,
    CONSTRAINT [PK_ParametrosPaquetes] PRIMARY KEY ([CodPaquete], [Parametro])
);
GO

CREATE TABLE SOLTENIX.PedidoEventos (
    [CodEvento] int NOT NULL,
    [CodSucursal] nvarchar(2) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [Adicional] decimal(18,2) NULL,
    [Enviado] bit NOT NULL,
    [CodProveedor] nvarchar(20) NULL,
    CONSTRAINT [PK_PedidoEventos] PRIMARY KEY ([CodEvento], [CodSucursal], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.PedidosCentral (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NumPedido] int NOT NULL,
    [Fecha] datetime NOT NULL,
    [Entregado] bit NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Confirmado] bit NOT NULL,
    [CodProveedor] nvarchar(20) NULL,
    [FechaConfirmada] datetime NULL,
    [Referencia] nvarchar(500) NULL,
    [CodInsumo] nvarchar(20) NULL, -- named only by the raw SQL of the stock-count reports (GestorReportesExistenciaDiaria)
    CONSTRAINT [PK_PedidosCentral] PRIMARY KEY ([CodSucursal], [NumPedido])
);
GO

CREATE TABLE SOLTENIX.PedidosCentralDetalle (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NumPedido] int NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [CantidadRecibida] decimal(18,4) NOT NULL,
    [Parcial] decimal(18,4) NOT NULL,
    [SaldoActual] decimal(18,4) NOT NULL,
    CONSTRAINT [PK_PedidosCentralDetalle] PRIMARY KEY ([CodSucursal], [NumPedido], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.PedidosCentralDetalleTemp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NumPedido] int NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [CantidadRecibida] decimal(18,4) NOT NULL,
    [Parcial] decimal(18,4) NOT NULL,
    [SaldoActual] decimal(18,4) NOT NULL,
    CONSTRAINT [PK_PedidosCentralDetalleTemp] PRIMARY KEY ([CodSucursal], [NumPedido], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.PedidosCentralTemp (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NumPedido] int NOT NULL,
    [Fecha] datetime NOT NULL,
    [Entregado] bit NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Confirmado] bit NOT NULL,
    [CodProveedor] nvarchar(20) NULL,
    [FechaConfirmada] datetime NULL,
    [Referencia] nvarchar(500) NULL,
    CONSTRAINT [PK_PedidosCentralTemp] PRIMARY KEY ([CodSucursal], [NumPedido])
);
GO

CREATE TABLE SOLTENIX.PedidosPostPago (
    [PedidosPostPagoId] int IDENTITY(1,1) NOT NULL,
    [Mesa] nvarchar(20) NULL,
    [CodProducto] nvarchar(20) NULL,
    [Cantidad] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [PrecioU] decimal(18,2) NOT NULL,
    [Debe] decimal(18,2) NOT NULL,
    [Presa] nvarchar(200) NULL,
    [Soda] nvarchar(200) NULL,
    CONSTRAINT [PK_PedidosPostPago] PRIMARY KEY ([PedidosPostPagoId])
);
GO

CREATE TABLE SOLTENIX.Perfiles (
    [CodPerfil] int NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [FechaCrea] datetime NOT NULL,
    CONSTRAINT [PK_Perfiles] PRIMARY KEY ([CodPerfil])
);
GO

CREATE TABLE SOLTENIX.PerfilesAccesos (
    [CodPerfil] int NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    [Grabar] bit NOT NULL,
    [Modificar] bit NOT NULL,
    [Eliminar] bit NOT NULL,
    [Acceso] nvarchar(100) NULL,
    [CodAcceso] nvarchar(100) NOT NULL,
    CONSTRAINT [PK_PerfilesAccesos] PRIMARY KEY ([CodPerfil], [CodAcceso])
);
GO

CREATE TABLE SOLTENIX.Personal (
    [CodUsuario] nvarchar(20) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Paterno] nvarchar(100) NULL,
    [Materno] nvarchar(100) NULL,
    [Direccion] nvarchar(500) NULL,
    [Ci] nvarchar(20) NULL,
    [CiExp] nvarchar(10) NULL,
    [Telefono] nvarchar(50) NULL,
    [FechaCrea] datetime NOT NULL,
    [FechaModif] datetime NULL,
    [Activo] bit NOT NULL,
    [CodSap] nvarchar(20) NULL,
    [Sexo] nvarchar(20) NULL,
    [CodGrupoPersonal] nvarchar(20) NULL,
    [Saldo] decimal(18,4) NULL,
    [Credito] decimal(18,2) NULL,
    CONSTRAINT [PK_Personal] PRIMARY KEY ([CodUsuario])
);
GO

CREATE TABLE SOLTENIX.PersonalSucursal (
    [CodUsuario] nvarchar(20) NOT NULL,
    [CodSucursal] nvarchar(2) NOT NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_PersonalSucursal] PRIMARY KEY ([CodUsuario], [CodSucursal])
);
GO

CREATE TABLE SOLTENIX.Plantilla (
    [CodPlantilla] nvarchar(20) NOT NULL,
    [DescripcionPlantilla] nvarchar(200) NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_Plantilla] PRIMARY KEY ([CodPlantilla])
);
GO

CREATE TABLE SOLTENIX.PlantillaStock (
    [CodPlantilla] nvarchar(20) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_PlantillaStock] PRIMARY KEY ([CodPlantilla], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.Presas (
    [CodPresas] nvarchar(20) NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Grafico] nvarchar(200) NULL,
    [Titulo] nvarchar(100) NULL,
    [CodProducto2] nvarchar(20) NULL,
    CONSTRAINT [PK_Presas] PRIMARY KEY ([CodPresas], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.PresasDisponibles (
    [CodPresas] nvarchar(20) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_PresasDisponibles] PRIMARY KEY ([CodPresas])
);
GO

CREATE TABLE SOLTENIX.ProductoQrTransaccionesTemp (
    [NroTransaccionBancaria] nvarchar(50) NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [NroHabilitacionCajero] int NOT NULL,
    [NroCuentaOrigen] nvarchar(50) NULL,
    [NroCuentaDestino] nvarchar(50) NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [Importe] decimal(18,2) NOT NULL,
    [CiCliente] nvarchar(20) NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [Facturado] bit NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    CONSTRAINT [PK_ProductoQrTransaccionesTemp] PRIMARY KEY ([NroTransaccionBancaria], [CodProducto], [NroHabilitacionCajero])
);
GO

CREATE TABLE SOLTENIX.ProductosClientesDelivery (
    [CodDelivery] nvarchar(20) NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Delivery] int NOT NULL,
    [Cantidad] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Precio] nvarchar(20) NULL,
    [Debe] nvarchar(20) NULL,
    [Presa] nvarchar(200) NULL,
    [Soda] nvarchar(200) NULL,
    [Producto] nvarchar(100) NULL,
    [LocalLlevar] nvarchar(20) NULL,
    [IdFactur] int NULL,
    [CodSucursal] nvarchar(2) NULL,
    [TextoExtra] nvarchar(500) NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    CONSTRAINT [PK_ProductosClientesDelivery] PRIMARY KEY ([CodDelivery], [Delivery], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.ProductosEventos (
    [CodEvento] int NOT NULL,
    [FechaRegistro] datetime NULL,
    [Cantidad] int NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    CONSTRAINT [PK_ProductosEventos] PRIMARY KEY ([CodEvento], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.ProductosImpresora (
    [NombreTexto] nvarchar(100) NULL,
    [CodTexto] nvarchar(20) NOT NULL,
    [CodImpresora] int NOT NULL,
    [Grupo] int NOT NULL,
    CONSTRAINT [PK_ProductosImpresora] PRIMARY KEY ([CodImpresora], [CodTexto])
);
GO

CREATE TABLE SOLTENIX.ProductosNroSodas (
    [CodProducto] nvarchar(20) NOT NULL,
    [NroSodas] tinyint NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_ProductosNroSodas] PRIMARY KEY ([CodProducto])
);
GO

CREATE TABLE SOLTENIX.Promocion (
    [IdPromocion] int IDENTITY(1,1) NOT NULL,
    [NombrePromocion] nvarchar(100) NULL,
    [FechaInicioPromocion] datetime NULL,
    [FechaFinPromocion] datetime NULL,
    [Habilitado] bit NULL,
    CONSTRAINT [PK_Promocion] PRIMARY KEY ([IdPromocion])
);
GO

CREATE TABLE SOLTENIX.Promociones (
    [IdPromo] nvarchar(20) NOT NULL,
    [NombrePromo] nvarchar(100) NULL,
    [FechaIni] datetime NOT NULL,
    [FechaFin] datetime NOT NULL,
    [Monto] decimal(18,2) NOT NULL,
    [Activo] bit NOT NULL,
    [CuponActual] int NOT NULL,
    CONSTRAINT [PK_Promociones] PRIMARY KEY ([IdPromo])
);
GO

CREATE TABLE SOLTENIX.PromocionMetodosPago (
    [IdPromMetPago] int IDENTITY(1,1) NOT NULL,
    [IdPromocion] int NULL,
    [IdMetodoPago] int NULL,
    CONSTRAINT [PK_PromocionMetodosPago] PRIMARY KEY ([IdPromMetPago])
);
GO

CREATE TABLE SOLTENIX.PromocionProducto (
    [IdPromoProducto] int IDENTITY(1,1) NOT NULL,
    [IdPromocion] int NULL,
    [IdProducto] nvarchar(20) NULL,
    CONSTRAINT [PK_PromocionProducto] PRIMARY KEY ([IdPromoProducto])
);
GO

CREATE TABLE SOLTENIX.Proveedores (
    [CodProveedor] nvarchar(20) NOT NULL,
    [NombreProveedor] nvarchar(100) NULL,
    [Direccion] nvarchar(500) NULL,
    [Telefono] nvarchar(50) NULL,
    [Observaciones] nvarchar(500) NULL,
    [CodSap] nvarchar(20) NULL,
    [Activo] bit NULL,
    [Produccion] bit NULL,
    CONSTRAINT [PK_Proveedores] PRIMARY KEY ([CodProveedor])
);
GO

CREATE TABLE SOLTENIX.PuntoDeVenta (
    [CodPuntoDeVenta] nvarchar(20) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_PuntoDeVenta] PRIMARY KEY ([CodPuntoDeVenta])
);
GO

CREATE TABLE SOLTENIX.PuntoDeVentaImpresora (
    [PuntoDeVenta] nvarchar(100) NOT NULL,
    [CodImpresora] int NOT NULL,
    [ImpresoraFisica] nvarchar(100) NULL,
    CONSTRAINT [PK_PuntoDeVentaImpresora] PRIMARY KEY ([PuntoDeVenta], [CodImpresora])
);
GO

CREATE TABLE SOLTENIX.PuntoDeVentaPantalla (
    [CodPuntoDeVenta] nvarchar(20) NOT NULL,
    [CodImpresora] int NOT NULL,
    [PantallaFisica] nvarchar(100) NULL,
    CONSTRAINT [PK_PuntoDeVentaPantalla] PRIMARY KEY ([CodPuntoDeVenta], [CodImpresora])
);
GO

CREATE TABLE SOLTENIX.RecetasDetalle (
    [CodProducto] nvarchar(20) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    CONSTRAINT [PK_RecetasDetalle] PRIMARY KEY ([CodProducto], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.RecetasHistorial (
    [Fecha] datetime NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    CONSTRAINT [PK_RecetasHistorial] PRIMARY KEY ([Fecha], [CodProducto], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.ReclamosDelivery (
    [CodDelivery] nvarchar(20) NOT NULL,
    [IdReclamo] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_ReclamosDelivery] PRIMARY KEY ([CodDelivery], [IdReclamo])
);
GO

CREATE TABLE SOLTENIX.Refrigerios (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NumRefrigerio] int NOT NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [Comanda] int NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Turno] bit NOT NULL,
    [Anulado] bit NOT NULL,
    CONSTRAINT [PK_Refrigerios] PRIMARY KEY ([CodSucursal], [NumRefrigerio])
);
GO

CREATE TABLE SOLTENIX.RefrigeriosDetalle (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NumRefrigerio] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Cantidad] int NOT NULL,
    [CodUsuarioRefrigerio] nvarchar(20) NOT NULL,
    CONSTRAINT [PK_RefrigeriosDetalle] PRIMARY KEY ([CodSucursal], [NumRefrigerio], [CodProducto], [CodUsuarioRefrigerio])
);
GO

CREATE TABLE SOLTENIX.RefrigeriosDetalleAnulado (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NumRefrigerio] int NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Cantidad] int NOT NULL,
    [CodUsuarioRefrigerio] nvarchar(20) NOT NULL,
    [CodUsuarioAnulo] nvarchar(20) NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    CONSTRAINT [PK_RefrigeriosDetalleAnulado] PRIMARY KEY ([CodSucursal], [NumRefrigerio], [CodProducto], [CodUsuarioRefrigerio])
);
GO

CREATE TABLE SOLTENIX.Regiones (
    [IdRegion] tinyint NOT NULL,
    [NombreRegion] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_Regiones] PRIMARY KEY ([IdRegion])
);
GO

CREATE TABLE SOLTENIX.RegionPromocion (
    [IdRegionPromocion] int IDENTITY(1,1) NOT NULL,
    [IdPromocion] int NULL,
    [IdRegion] tinyint NULL,
    CONSTRAINT [PK_RegionPromocion] PRIMARY KEY ([IdRegionPromocion])
);
GO

CREATE TABLE SOLTENIX.ReimpresionFacturas (
    [CodSucursal] nvarchar(2) NOT NULL,
    [IdFactur] int NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [FechaHora] datetime NOT NULL,
    [Fiscal] bit NOT NULL,
    CONSTRAINT [PK_ReimpresionFacturas] PRIMARY KEY ([CodSucursal], [IdFactur], [FechaHora])
);
GO

CREATE TABLE SOLTENIX.SapInterfaz (
    [SapInterfazId] int IDENTITY(1,1) NOT NULL,
    [CardCode] nvarchar(20) NULL,
    [DocDate] datetime NOT NULL,
    [ItemCode] nvarchar(50) NULL,
    [Quantity] float NOT NULL,
    [WareHouseCode] nvarchar(20) NULL,
    [Father] nvarchar(50) NULL,
    [TaxCode] nvarchar(20) NULL,
    [TosBo] bit NULL,
    [FechaM] datetime NULL,
    [AccountCode] nvarchar(20) NULL,
    [CogsAccountCode] nvarchar(20) NULL,
    [FechamsBo] nvarchar(20) NULL,
    [CostingCode] nvarchar(20) NULL,
    [RecordKey] decimal(18,0) NULL,
    [GTotal] decimal(18,2) NULL,
    [DiscTotal] decimal(18,2) NULL,
    [DiscPrcnt] decimal(18,2) NULL,
    [DocTotal] decimal(18,2) NULL,
    [JrnlMemo] nvarchar(100) NULL,
    [Price] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_SapInterfaz] PRIMARY KEY ([SapInterfazId])
);
GO

CREATE TABLE SOLTENIX.SapInterfazCheck (
    [FechaVenta] nvarchar(20) NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Chek] bit NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_SapInterfazCheck] PRIMARY KEY ([FechaVenta], [FechaRegistro])
);
GO

CREATE TABLE SOLTENIX.Servidores (
    [IdServidor] tinyint NOT NULL,
    [IdRegion] tinyint NULL,
    [IpServidor] nvarchar(50) NULL,
    [NombreServidor] nvarchar(100) NULL,
    [Central] bit NOT NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_Servidores] PRIMARY KEY ([IdServidor])
);
GO

CREATE TABLE SOLTENIX.Sodas (
    [CodSodas] nvarchar(20) NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Grafico] nvarchar(200) NULL,
    [Titulo] nvarchar(100) NULL,
    [CodProducto2] nvarchar(20) NULL,
    CONSTRAINT [PK_Sodas] PRIMARY KEY ([CodSodas], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.SodasDisponibles (
    [Codigo] nvarchar(20) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_SodasDisponibles] PRIMARY KEY ([Codigo])
);
GO

CREATE TABLE SOLTENIX.StockInsumo (
    [CodInsumo] nvarchar(20) NOT NULL,
    [CodInsumoPadre] nvarchar(20) NULL,
    [Articulo] nvarchar(100) NULL,
    [Activo] bit NULL,
    [Equivalencia] decimal(18,4) NULL,
    [CodUnidad] nvarchar(20) NULL,
    [CodUnidad2] nvarchar(20) NULL,
    [CodSap] nvarchar(20) NULL,
    [CodProveedor] nvarchar(20) NULL,
    CONSTRAINT [PK_StockInsumo] PRIMARY KEY ([CodInsumo])
);
GO

CREATE TABLE SOLTENIX.StockInsumoConsolidadoMensual (
    [CodInsumo] nvarchar(20) NOT NULL,
    [CantidadTotal] decimal(18,4) NULL,
    [FechaCierre] datetime NULL,
    [FechaRegistro] datetime NULL,
    CONSTRAINT [PK_StockInsumoConsolidadoMensual] PRIMARY KEY ([CodInsumo])
);
GO

CREATE TABLE SOLTENIX.StockInsumoSaldoActual (
    [CodSucursal] nvarchar(2) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [StockMinimo] decimal(18,4) NOT NULL,
    [StockMaximo] decimal(18,4) NOT NULL,
    CONSTRAINT [PK_StockInsumoSaldoActual] PRIMARY KEY ([CodSucursal], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.StockInsumoSucursalMensual (
    [CodSucursal] nvarchar(2) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [FechaCierre] datetime NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_StockInsumoSucursalMensual] PRIMARY KEY ([CodSucursal], [CodInsumo], [FechaRegistro])
);
GO

CREATE TABLE SOLTENIX.StockProducto (
    [CodProducto] nvarchar(20) NOT NULL,
    [CodProductoPadre] nvarchar(20) NULL,
    [Activo] bit NOT NULL,
    [Articulo] nvarchar(100) NULL,
    [Precio] decimal(18,2) NULL,
    [CodUnidad] nvarchar(20) NULL,
    [CodSap] nvarchar(20) NULL,
    [CantidadReferencia] int NULL,
    [Extra] bit NOT NULL,
    [Refrigerio] bit NULL,
    CONSTRAINT [PK_StockProducto] PRIMARY KEY ([CodProducto])
);
GO

CREATE TABLE SOLTENIX.Sucursales (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NombreSucursal] nvarchar(100) NULL,
    [Activo] bit NULL,
    [Servidor] nvarchar(100) NULL,
    [Direccion] nvarchar(500) NULL,
    [Telefono] nvarchar(50) NULL,
    [SucII] nvarchar(20) NULL,
    [CodTipoRest] nvarchar(20) NULL,
    [IdRegion] tinyint NULL,
    [NroSillas] int NULL,
    CONSTRAINT [PK_Sucursales] PRIMARY KEY ([CodSucursal])
);
GO

CREATE TABLE SOLTENIX.SucursalPromocion (
    [IdSucursalPromocion] int IDENTITY(1,1) NOT NULL,
    [IdPromocion] int NULL,
    [CodSucursal] nvarchar(2) NULL,
    CONSTRAINT [PK_SucursalPromocion] PRIMARY KEY ([IdSucursalPromocion])
);
GO

CREATE TABLE SOLTENIX.TextoFactura (
    [IdTexto] int NOT NULL,
    [FechaInicio] datetime NOT NULL,
    [FechaFin] datetime NULL,
    CONSTRAINT [PK_TextoFactura] PRIMARY KEY ([IdTexto])
);
GO

CREATE TABLE SOLTENIX.TiemposPostPago (
    [Indice] nvarchar(20) NOT NULL,
    [Flag] bit NOT NULL,
    [HoraAlarma] nvarchar(20) NULL,
    [HoraEntrega] nvarchar(20) NULL,
    [HoraAntesEntrega] nvarchar(20) NULL,
    [Boton] bit NOT NULL,
    CONSTRAINT [PK_TiemposPostPago] PRIMARY KEY ([Indice])
);
GO

CREATE TABLE SOLTENIX.TipoCliente (
    [CodTipoCliente] nvarchar(20) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_TipoCliente] PRIMARY KEY ([CodTipoCliente])
);
GO

CREATE TABLE SOLTENIX.TipoMontoPromocion (
    [IdTipoMontoPromocion] int NOT NULL,
    [DescripcionTipoPromo] nvarchar(200) NULL,
    CONSTRAINT [PK_TipoMontoPromocion] PRIMARY KEY ([IdTipoMontoPromocion])
);
GO

CREATE TABLE SOLTENIX.TipoPagoDelivery (
    [varCodigo] nvarchar(20) NOT NULL,
    [Pago] nvarchar(50) NULL,
    [Moneda] nvarchar(20) NULL,
    [Monto] nvarchar(20) NULL,
    [MontoBs] nvarchar(20) NULL,
    [Delivery] int NOT NULL,
    CONSTRAINT [PK_TipoPagoDelivery] PRIMARY KEY ([varCodigo], [Delivery])
);
GO

CREATE TABLE SOLTENIX.TipoProduccion (
    [CodTipoProduccion] nvarchar(20) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    CONSTRAINT [PK_TipoProduccion] PRIMARY KEY ([CodTipoProduccion])
);
GO

CREATE TABLE SOLTENIX.TipoRestaurante (
    [CodTipoRest] nvarchar(20) NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_TipoRestaurante] PRIMARY KEY ([CodTipoRest])
);
GO

CREATE TABLE SOLTENIX.TipoVale (
    [CodTipoVale] nvarchar(20) NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_TipoVale] PRIMARY KEY ([CodTipoVale])
);
GO

CREATE TABLE SOLTENIX.TransferenciaSucursal (
    [NumOperacionTransferencia] int NOT NULL,
    [SucSale] nvarchar(2) NOT NULL,
    [SucRecibe] nvarchar(2) NULL,
    [Fecha] datetime NOT NULL,
    [CodUsuarioSale] nvarchar(20) NULL,
    [Confirmado] bit NOT NULL,
    [CodMotivo] nvarchar(20) NULL,
    [CodUsuarioRecibe] nvarchar(20) NULL,
    [Referencia] nvarchar(500) NULL,
    CONSTRAINT [PK_TransferenciaSucursal] PRIMARY KEY ([NumOperacionTransferencia], [SucSale])
);
GO

CREATE TABLE SOLTENIX.TransferenciaSucursalDetalle (
    [NumOperacionTransferencia] int NOT NULL,
    [SucSale] nvarchar(2) NOT NULL,
    [SucRecibe] nvarchar(2) NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [SaldoActual] decimal(18,4) NOT NULL,
    [Recibido] decimal(18,4) NULL,
    CONSTRAINT [PK_TransferenciaSucursalDetalle] PRIMARY KEY ([NumOperacionTransferencia], [SucSale], [CodInsumo])
);
GO

CREATE TABLE SOLTENIX.Unidades (
    [CodUnidad] nvarchar(20) NOT NULL,
    [DescripcionUnidad] nvarchar(200) NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_Unidades] PRIMARY KEY ([CodUnidad])
);
GO

CREATE TABLE SOLTENIX.UsuarioServidores (
    [UsuarioServidorId] int NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [IdRegion] tinyint NOT NULL,
    [IpServidor] nvarchar(50) NULL,
    [Activo] bit NOT NULL,
    [IdServidor] tinyint NOT NULL,
    CONSTRAINT [PK_UsuarioServidores] PRIMARY KEY ([UsuarioServidorId])
);
GO

CREATE TABLE SOLTENIX.ValesLiberados (
    [CodReferencia] nvarchar(20) NOT NULL,
    [CodVale] int NOT NULL,
    [CodTipoVale] nvarchar(20) NULL,
    [CodCliente] nvarchar(20) NULL,
    [NumLiberado] int NOT NULL,
    [Valor] int NOT NULL,
    [FechaInicio] datetime NOT NULL,
    [FechaExpiracion] datetime NOT NULL,
    [Autorizado] bit NOT NULL,
    [Anulado] bit NOT NULL,
    [Canjeado] bit NOT NULL,
    [NumCanje] int NULL,
    [CodUsuario] nvarchar(20) NULL,
    [IdFactur] int NULL,
    [CodSucursal] nvarchar(2) NULL,
    [Observacion] nvarchar(500) NULL,
    [CodValeQr] bigint NOT NULL,
    [IdRegion] tinyint NOT NULL,
    [FacturaRespaldo] int NULL,
    CONSTRAINT [PK_ValesLiberados] PRIMARY KEY ([CodReferencia], [CodVale])
);
GO

CREATE TABLE SOLTENIX.ValesLiberadosVigentes (
    [CodReferencia] nvarchar(20) NOT NULL,
    [CodVale] int NOT NULL,
    [CodTipoVale] nvarchar(20) NULL,
    [CodCliente] nvarchar(20) NULL,
    [NumLiberado] int NOT NULL,
    [Valor] int NOT NULL,
    [FechaInicio] datetime NOT NULL,
    [FechaExpiracion] datetime NOT NULL,
    [Autorizado] bit NOT NULL,
    [Anulado] bit NOT NULL,
    [Canjeado] bit NOT NULL,
    [NumCanje] int NULL,
    [CodUsuario] nvarchar(20) NULL,
    [IdFactur] int NULL,
    [CodSucursal] nvarchar(2) NULL,
    [Observacion] nvarchar(500) NULL,
    [CodValeQr] bigint NOT NULL,
    [IdRegion] tinyint NOT NULL,
    [FacturaRespaldo] int NULL,
    CONSTRAINT [PK_ValesLiberadosVigentes] PRIMARY KEY ([CodReferencia], [CodVale])
);
GO

CREATE TABLE SOLTENIX.ValesProductos (
    [CodReferencia] nvarchar(20) NOT NULL,
    [CodVale] int NOT NULL,
    [CodCliente] nvarchar(20) NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [Cantidad] int NOT NULL,
    CONSTRAINT [PK_ValesProductos] PRIMARY KEY ([CodReferencia], [CodVale], [CodProducto])
);
GO

CREATE TABLE SOLTENIX.ValesSeries (
    [CodReferencia] nvarchar(20) NOT NULL,
    [Fecha] datetime NOT NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_ValesSeries] PRIMARY KEY ([CodReferencia])
);
GO

CREATE TABLE SOLTENIX.Zona (
    [CodZona] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [CodSucursal] nvarchar(2) NOT NULL,
    [Revisado] bit NULL,
    [FechaHoraRegistro] datetime NULL,
    [Activo] bit NULL,
    CONSTRAINT [PK_Zona] PRIMARY KEY ([CodZona], [CodSucursal])
);
GO

CREATE TABLE SOLTENIX.ZonaCosto (
    [CodSucursal] nvarchar(2) NOT NULL,
    [CodZona] int NOT NULL,
    [Costo] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_ZonaCosto] PRIMARY KEY ([CodSucursal], [CodZona])
);
GO

CREATE TABLE SOLTENIX.AuxListaProdSucursal (
    [DESCRIPCION] nvarchar(200) NOT NULL,
    [ARTICULO] nvarchar(100) NOT NULL,
    [NOMBRE] nvarchar(100) NOT NULL,
    [CANTIDAD] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_AuxListaProdSucursal] PRIMARY KEY ([DESCRIPCION], [ARTICULO], [NOMBRE], [CANTIDAD])
);
GO

CREATE TABLE SOLTENIX.DireccionesOnLine (
    [CodDelivery] nvarchar(20) NOT NULL,
    [PortalDireccionId] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Referencia] nvarchar(500) NULL,
    [CodSucursal] nvarchar(2) NULL,
    CONSTRAINT [PK_DireccionesOnLine] PRIMARY KEY ([CodDelivery], [PortalDireccionId])
);
GO

CREATE TABLE SOLTENIX.TipoPagos (
    [TipoPagoId] int NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    [PagoDiferido] bit NOT NULL,
    CONSTRAINT [PK_TipoPagos] PRIMARY KEY ([TipoPagoId])
);
GO

CREATE TABLE SOLTENIX.TipoPagosOnLine (
    [CodDelivery] nvarchar(20) NOT NULL,
    [Delivery] int NOT NULL,
    [TipoPagoId] int NOT NULL,
    [Monto] decimal(18,2) NOT NULL,
    [PortalId] int NOT NULL,
    [IdFactur] int NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    [CodDescuento] nvarchar(20) NULL,
    [FechaRegistro] datetime NULL,
    CONSTRAINT [PK_TipoPagosOnLine] PRIMARY KEY ([CodDelivery], [Delivery], [TipoPagoId])
);
GO

CREATE TABLE SOLTENIX.DireccionesDeliveryEliminada (
    [CodDelivery] nvarchar(20) NOT NULL,
    [DireccionDeliveryId] int NOT NULL,
    [Telefono] nvarchar(50) NOT NULL,
    [Activo] bit NOT NULL,
    [CodUsuarioElimina] nvarchar(20) NULL,
    [FechaHoraEliminada] datetime NOT NULL,
    CONSTRAINT [PK_DireccionesDeliveryEliminada] PRIMARY KEY ([CodDelivery], [DireccionDeliveryId], [Telefono], [FechaHoraEliminada])
);
GO

CREATE TABLE SOLTENIX.DireccionesEliminada (
    [CodDelivery] nvarchar(20) NOT NULL,
    [DireccionDeliveryId] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Activo] bit NOT NULL,
    [CodZona] int NOT NULL,
    [Revisado] bit NOT NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [Referencia] nvarchar(500) NULL,
    [CodSucursal] nvarchar(2) NULL,
    CONSTRAINT [PK_DireccionesEliminada] PRIMARY KEY ([CodDelivery], [DireccionDeliveryId], [FechaHoraRegistro])
);
GO

CREATE TABLE SOLTENIX.Direcciones (
    [CodDelivery] nvarchar(20) NOT NULL,
    [DireccionDeliveryId] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [Activo] bit NOT NULL,
    [CodZona] int NOT NULL,
    [Revisado] bit NOT NULL,
    [FechaHoraRegistro] datetime NOT NULL,
    [Referencia] nvarchar(500) NULL,
    [CodSucursal] nvarchar(2) NULL,
    CONSTRAINT [PK_Direcciones] PRIMARY KEY ([CodDelivery], [DireccionDeliveryId])
);
GO

CREATE TABLE SOLTENIX.Hamburguesas (
    [CodHamburguesa] int NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    CONSTRAINT [PK_Hamburguesas] PRIMARY KEY ([CodHamburguesa])
);
GO

CREATE TABLE SOLTENIX.ProductosHamburguesa (
    [CodProducto] nvarchar(20) NOT NULL,
    [CodHamburguesa] int NOT NULL,
    CONSTRAINT [PK_ProductosHamburguesa] PRIMARY KEY ([CodHamburguesa], [CodProducto])
);
GO

-- ---------------------------------------------------------------------------
-- Tables that only the raw SQL of the code names (no entity class).

-- Central customer list read with SELECT * into ClientesCentralDto (GestorClienteCuentasPorCobrar).
CREATE TABLE SOLTENIX.ClientesCentral (
    [CodCliente] nvarchar(20) NOT NULL,
    [RazonSocial] nvarchar(100) NULL,
    [Ci] nvarchar(20) NULL,
    [Nit] nvarchar(20) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_ClientesCentral] PRIMARY KEY ([CodCliente])
);
GO

-- Outbox of invoice states for the web portal (spInsertEnvioWebPost enqueues, UploadApp sends).
-- Every UPDATE/DELETE of UploadApp filters NroFactura, PortalId and Accion.
CREATE TABLE SOLTENIX.EnvioWebPost (
    [NroPedido] int NULL,
    [PortalId] int NOT NULL,
    [NroFactura] int NOT NULL,
    [Accion] nvarchar(20) NOT NULL,
    [Enviado] bit NOT NULL DEFAULT (0),
    [Respuesta] nvarchar(max) NULL,
    [FechaUltimoInt] datetime NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT [PK_EnvioWebPost] PRIMARY KEY ([NroFactura], [PortalId], [Accion])
);
GO

-- Sent rows: INSERT INTO ...Historico SELECT * FROM ...EnvioWebPost, so the columns and their order
-- are those of EnvioWebPost. FechaUltimoInt (set when the row was sent) tells repeated sends apart.
CREATE TABLE SOLTENIX.EnvioWebPostHistorico (
    [NroPedido] int NULL,
    [PortalId] int NOT NULL,
    [NroFactura] int NOT NULL,
    [Accion] nvarchar(20) NOT NULL,
    [Enviado] bit NOT NULL DEFAULT (0),
    [Respuesta] nvarchar(max) NULL,
    [FechaUltimoInt] datetime NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT [PK_EnvioWebPostHistorico] PRIMARY KEY ([NroFactura], [PortalId], [Accion], [FechaUltimoInt])
);
GO

-- Online payment methods per delivery company (GestorMetodoPago, spFormaPagosOnline*).
CREATE TABLE SOLTENIX.FormaPagosOnline (
    [FormaPagoOnlineId] int NOT NULL,
    [CodCliente] nvarchar(20) NULL,
    [Nombre] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_FormaPagosOnline] PRIMARY KEY ([FormaPagoOnlineId])
);
GO

-- Other payment methods (GestorMetodoPago.FiltroDatos: id + 50).
CREATE TABLE SOLTENIX.FormasPago (
    [id] int NOT NULL,
    [NOMBRE] nvarchar(100) NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_FormasPago] PRIMARY KEY ([id])
);
GO

-- Draft twin of HistorialAtencionDelivery (FacturacionManager.ObtenerNroPedidoDelivery/ObtenerCodDelivery).
CREATE TABLE SOLTENIX.HistorialAtencionDeliveryTemp (
    [CodDelivery] nvarchar(20) NOT NULL,
    [Delivery] int NOT NULL,
    [Nombre] nvarchar(100) NULL,
    [Ci] nvarchar(20) NULL,
    [Nit] nvarchar(20) NULL,
    [RazonSocial] nvarchar(100) NULL,
    [CostoEnvio] nvarchar(20) NULL,
    [Telefono] nvarchar(50) NULL,
    [DireccionId] int NOT NULL,
    [Direccion] nvarchar(500) NULL,
    [Transporte] nvarchar(100) NULL,
    [AtencionDelivery] bit NOT NULL,
    [CodTelefonista] nvarchar(20) NULL,
    [EnUso] bit NOT NULL,
    [Facturado] bit NOT NULL,
    [Entregado] decimal(18,2) NOT NULL,
    [Total] decimal(18,2) NOT NULL,
    [Cambio] decimal(18,2) NOT NULL,
    [CostoDeEnvio] decimal(18,2) NOT NULL,
    [TotalNeto] decimal(18,2) NOT NULL,
    [Cambio2] decimal(18,2) NOT NULL,
    [Prioridad] bit NOT NULL,
    [Comanda] int NULL,
    [CodSucursal] nvarchar(2) NULL,
    [IdFactur] int NULL,
    [FechaRegistro] datetime NOT NULL,
    [Reclamo] nvarchar(500) NULL,
    [Observaciones] nvarchar(500) NULL,
    [MontoTarjeta] decimal(18,2) NULL,
    CONSTRAINT [PK_HistorialAtencionDeliveryTemp] PRIMARY KEY ([CodDelivery], [Delivery])
);
GO

-- Reasons for voiding online orders, read with SELECT * into MotivoAnulacionOnlineDto.
CREATE TABLE SOLTENIX.MotivoAnulacionPedidosOnline (
    [MotivoAnulacionId] tinyint NOT NULL,
    [Descripcion] nvarchar(200) NULL,
    [ReasignacionPedido] bit NOT NULL,
    [Activo] bit NOT NULL,
    CONSTRAINT [PK_MotivoAnulacionPedidosOnline] PRIMARY KEY ([MotivoAnulacionId])
);
GO

-- Products counted for online promotions (GestorStock.ProductosPromocionOnlineList).
CREATE TABLE SOLTENIX.ProductosPromocionOnline (
    [CodProducto] nvarchar(20) NOT NULL,
    [Cantidad] int NOT NULL,
    [Activo] bit NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_ProductosPromocionOnline] PRIMARY KEY ([CodProducto])
);
GO

-- Recipes of the central catalog (GestorRecetas.*Central); shape of RecetasDetalle.
CREATE TABLE SOLTENIX.RecetasDetalleCentral (
    [CodProducto] nvarchar(20) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    CONSTRAINT [PK_RecetasDetalleCentral] PRIMARY KEY ([CodProducto], [CodInsumo])
);
GO

-- Recipe history of the central catalog; shape of RecetasHistorial.
CREATE TABLE SOLTENIX.RecetasHistorialCentral (
    [Fecha] datetime NOT NULL,
    [CodProducto] nvarchar(20) NOT NULL,
    [CodInsumo] nvarchar(20) NOT NULL,
    [Cantidad] decimal(18,4) NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    CONSTRAINT [PK_RecetasHistorialCentral] PRIMARY KEY ([Fecha], [CodProducto], [CodInsumo])
);
GO

-- Products of the central catalog (GestorStock, GestorRecetas); shape of StockProducto.
CREATE TABLE SOLTENIX.StockProductoCentral (
    [CodProducto] nvarchar(20) NOT NULL,
    [CodProductoPadre] nvarchar(20) NULL,
    [Activo] bit NOT NULL,
    [Articulo] nvarchar(100) NULL,
    [Precio] decimal(18,2) NULL,
    [CodUnidad] nvarchar(20) NULL,
    [CodSap] nvarchar(20) NULL,
    [CantidadReferencia] int NULL,
    [Extra] bit NOT NULL,
    [Refrigerio] bit NULL,
    CONSTRAINT [PK_StockProductoCentral] PRIMARY KEY ([CodProducto])
);
GO

-- Supplies of the central catalog (GestorStockInsumo, GestorRecetas); shape of StockInsumo.
CREATE TABLE SOLTENIX.StockInsumoCentral (
    [CodInsumo] nvarchar(20) NOT NULL,
    [CodInsumoPadre] nvarchar(20) NULL,
    [Articulo] nvarchar(100) NULL,
    [Activo] bit NULL,
    [Equivalencia] decimal(18,4) NULL,
    [CodUnidad] nvarchar(20) NULL,
    [CodUnidad2] nvarchar(20) NULL,
    [CodSap] nvarchar(20) NULL,
    [CodProveedor] nvarchar(20) NULL,
    CONSTRAINT [PK_StockInsumoCentral] PRIMARY KEY ([CodInsumo])
);
GO

-- SAP sales interface of the central server (GestorVentasSap.*Central); shape of SapInterfaz.
CREATE TABLE SOLTENIX.SapInterfazCentral (
    [SapInterfazId] int IDENTITY(1,1) NOT NULL,
    [CardCode] nvarchar(20) NULL,
    [DocDate] datetime NOT NULL,
    [ItemCode] nvarchar(50) NULL,
    [Quantity] float NOT NULL,
    [WareHouseCode] nvarchar(20) NULL,
    [Father] nvarchar(50) NULL,
    [TaxCode] nvarchar(20) NULL,
    [TosBo] bit NULL,
    [FechaM] datetime NULL,
    [AccountCode] nvarchar(20) NULL,
    [CogsAccountCode] nvarchar(20) NULL,
    [FechamsBo] nvarchar(20) NULL,
    [CostingCode] nvarchar(20) NULL,
    [RecordKey] decimal(18,0) NULL,
    [GTotal] decimal(18,2) NULL,
    [DiscTotal] decimal(18,2) NULL,
    [DiscPrcnt] decimal(18,2) NULL,
    [DocTotal] decimal(18,2) NULL,
    [JrnlMemo] nvarchar(100) NULL,
    [Price] decimal(18,2) NOT NULL,
    CONSTRAINT [PK_SapInterfazCentral] PRIMARY KEY ([SapInterfazId])
);
GO

-- Central export log. Written positionally: INSERT ... VALUES (@FechaVenta, @CodUsuario, 1, GETDATE()).
CREATE TABLE SOLTENIX.SapInterfazCheckCentral (
    [FechaVenta] nvarchar(20) NOT NULL,
    [CodUsuario] nvarchar(20) NULL,
    [Chek] bit NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    CONSTRAINT [PK_SapInterfazCheckCentral] PRIMARY KEY ([FechaVenta], [FechaRegistro])
);
GO

-- Electronic-invoicing contingency (CAFC) ranges per branch (GestorContingencia).
CREATE TABLE SOLTENIX.Sfe_Contingencias (
    [CodSucursal] nvarchar(2) NOT NULL,
    [ContingenciaId] int NOT NULL,
    [CodigoCafc] nvarchar(50) NULL,
    [FechaVigencia] datetime NOT NULL,
    [FechaRegistro] datetime NOT NULL,
    [Activo] bit NOT NULL,
    [Inicio] int NOT NULL,
    [Final] int NOT NULL,
    CONSTRAINT [PK_Sfe_Contingencias] PRIMARY KEY ([CodSucursal], [ContingenciaId])
);
GO

-- Draft twin of TipoPagosOnLine (GestorCierreCaja, GestorReporte.ReporteTipoPagoOnLine).
CREATE TABLE SOLTENIX.TipoPagosOnLineTemp (
    [CodDelivery] nvarchar(20) NOT NULL,
    [Delivery] int NOT NULL,
    [TipoPagoId] int NOT NULL,
    [Monto] decimal(18,2) NOT NULL,
    [PortalId] int NOT NULL,
    [IdFactur] int NOT NULL,
    [CodSucursal] nvarchar(2) NULL,
    [CodDescuento] nvarchar(20) NULL,
    [FechaRegistro] datetime NULL,
    CONSTRAINT [PK_TipoPagosOnLineTemp] PRIMARY KEY ([CodDelivery], [Delivery], [TipoPagoId])
);
GO

-- Payment-type adjustments made per cashier session (GestorTipoTransaccion.ValidarAjusteCajero).
CREATE TABLE SOLTENIX.TipoTransaccionUsuarioModif (
    [CodSucursal] nvarchar(2) NOT NULL,
    [NroHabilitacionCajero] int NOT NULL,
    [CantModif] int NULL,
    CONSTRAINT [PK_TipoTransaccionUsuarioModif] PRIMARY KEY ([CodSucursal], [NroHabilitacionCajero])
);
GO

-- Voucher batches, read with SELECT * into ValeLiberadoDto: the columns of ValesLiberados, plus the
-- creation and redemption dates; NumCanje, IdFactur and FacturaRespaldo are int (not null) there.
CREATE TABLE SOLTENIX.ValesLiberadosLotes (
    [CodReferencia] nvarchar(20) NOT NULL,
    [CodVale] int NOT NULL,
    [CodTipoVale] nvarchar(20) NULL,
    [CodCliente] nvarchar(20) NULL,
    [NumLiberado] int NOT NULL,
    [Valor] int NOT NULL,
    [FechaInicio] datetime NOT NULL,
    [FechaExpiracion] datetime NOT NULL,
    [Autorizado] bit NOT NULL,
    [Anulado] bit NOT NULL,
    [Canjeado] bit NOT NULL,
    [NumCanje] int NOT NULL DEFAULT (0),
    [CodUsuario] nvarchar(20) NULL,
    [IdFactur] int NOT NULL DEFAULT (0),
    [CodSucursal] nvarchar(2) NULL,
    [Observacion] nvarchar(500) NULL,
    [CodValeQr] bigint NOT NULL,
    [IdRegion] tinyint NOT NULL,
    [FacturaRespaldo] int NOT NULL DEFAULT (0),
    [FechaCreacionVale] datetime NOT NULL DEFAULT (GETDATE()),
    [FechaCanjeado] datetime NULL,
    CONSTRAINT [PK_ValesLiberadosLotes] PRIMARY KEY ([CodReferencia], [CodVale])
);
GO
