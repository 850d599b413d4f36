namespace CommonClass
{
    /// <summary>
    /// Una linea de totales de un ticket guardada como texto: nombre e importe separados por un
    /// delimitador que no aparece en el texto impreso.
    /// </summary>
    public class OrderTotal
    {
        #region Attributes

        private readonly char _Delimitador;

        #endregion

        public OrderTotal(char pDelimitador)
        {
            _Delimitador = pDelimitador;
        }

        #region Methods

        public string GenerateTotal(string pNombre, string pImporte)
        {
            return pNombre + _Delimitador + pImporte;
        }

        public string GetTotalName(string pLinea)
        {
            return Campo(pLinea, 0);
        }

        public string GetTotalCantidad(string pLinea)
        {
            return Campo(pLinea, 1);
        }

        private string Campo(string pLinea, int pIndice)
        {
            string[] campos = pLinea.Split(_Delimitador);
            return pIndice < campos.Length ? campos[pIndice] : string.Empty;
        }

        #endregion
    }
}
