namespace Soltenix.App.Formularios.Arboles
{
    /// <summary>
    /// Crea o modifica un insumo del catalogo central (arbol "ArbolInsumosCentral"): la forma de
    /// CreaInsumos sobre StockInsumoCentral.
    /// </summary>
    public class CreaInsumosCentral : CreaInsumos
    {
        public CreaInsumosCentral()
            : base(true)
        {
            Name = "CreaInsumosCentral";
        }
    }
}
