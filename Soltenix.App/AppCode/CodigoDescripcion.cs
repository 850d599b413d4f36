namespace Soltenix.App.AppCode
{
    /// <summary>
    /// Un par de valores para llenar un ComboBox desde una lista convertida en DataTable: la
    /// primera columna (Codigo) es el ValueMember y la segunda (Descripcion) el DisplayMember.
    /// </summary>
    public class CodigoDescripcion<T1, T2>
    {
        public CodigoDescripcion(T1 pCodigo, T2 pDescripcion)
        {
            Codigo = pCodigo;
            Descripcion = pDescripcion;
        }

        public T1 Codigo { get; set; }

        public T2 Descripcion { get; set; }
    }
}
