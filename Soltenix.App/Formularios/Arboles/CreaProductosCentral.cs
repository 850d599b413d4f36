namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica un producto del catalogo central (arbol "ArbolStockCentral"): la forma de
    /// CreaProductos sobre StockProductoCentral.
    /// </summary>
    public class CreaProductosCentral : CreaProductos
    {
        public CreaProductosCentral()
            : base(true)
        {
            Name = "CreaProductosCentral";
        }
    }
}
