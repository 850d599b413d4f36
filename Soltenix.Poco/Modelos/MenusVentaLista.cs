/*
 * Plain holder with CodMenusPadre beside CodMenus, a Titulo, two product and article pairs,
 * Grafico and a Combo string. Extras, Presas and Soda are non-nullable flags, and CantExtra and
 * Numero are ints that default to zero.
 */
namespace Soltenix.Poco.Modelos
{
    public class MenusVentaLista
    {
        public string CodMenusPadre { get; set; }
        public string CodMenus { get; set; }
        public string Titulo { get; set; }
        public string CodProducto { get; set; }
        public bool Activo { get; set; }
        public string Combo { get; set; }
        public bool Extras { get; set; }
        public bool Presas { get; set; }
        public bool Soda { get; set; }
        public string Articulo { get; set; }
        public string Grafico { get; set; }
        public string CodProducto2 { get; set; }
        public string Articulo2 { get; set; }
        public int CantExtra { get; set; }
        public int Numero { get; set; }

    }
}
