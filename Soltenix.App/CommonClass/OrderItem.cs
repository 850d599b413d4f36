namespace CommonClass
{
    /// <summary>
    /// Una linea de detalle de un ticket guardada como texto: cantidad, articulo, importe y
    /// precio unitario separados por un delimitador que no aparece en el texto impreso.
    /// </summary>
    public class OrderItem
    {
        #region Attributes

        private readonly char _Delimitador;

        #endregion

        public OrderItem(char pDelimitador)
        {
            _Delimitador = pDelimitador;
        }

        #region Methods

        public string GenerateItem(string pCantidad, string pArticulo, string pImporte, string pPrecioUnitario)
        {
            return pCantidad + _Delimitador + pArticulo + _Delimitador + pImporte + _Delimitador + pPrecioUnitario;
        }

        public string GetItemCantidad(string pLinea)
        {
            return Campo(pLinea, 0);
        }

        public string GetItemName(string pLinea)
        {
            return Campo(pLinea, 1);
        }

        public string GetItemPrice(string pLinea)
        {
            return Campo(pLinea, 2);
        }

        public string GetItemPriceUnit(string pLinea)
        {
            return Campo(pLinea, 3);
        }

        private string Campo(string pLinea, int pIndice)
        {
            string[] campos = pLinea.Split(_Delimitador);
            return pIndice < campos.Length ? campos[pIndice] : string.Empty;
        }

        #endregion
    }
}
