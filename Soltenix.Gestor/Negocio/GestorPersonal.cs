/*
 * Reads staff records from the Personal table and derives the next staff code. Two methods run raw
 * SQL through Database.SqlQuery and map the rows onto whatever element type the caller gives as
 * the generic argument. The rest query the context's Personal set with LINQ and copy entity fields
 * into PersonalDto by hand. Every method takes the context from the caller and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Linq;
using System.Data.SqlClient;

namespace Soltenix.Gestor.Negocio
{
    public class GestorPersonal : IGestorPersonal
    {
        /// <summary>
        /// The type parameter named PersonalLista hides any type of that name, so the caller's type
        /// must expose properties matching CodUsuarioPadre, CodUsuario and Usuario.
        /// </summary>
        public List<PersonalLista> ObtenerDatosPersonal<PersonalLista>(EVNETECEntities contexto)
        {
            // Builds one label per row: CodUsuario "0005", Nombre "ANA ", Paterno "ROJAS", Materno
            // "LUNA" gives "0005 - ANA ROJAS LUNA". CodUsuarioPadre is always '0'. Under SQL
            // Server's default null concatenation, a NULL name part makes Usuario NULL.
            string sql = "SELECT '0' as CodUsuarioPadre, CodUsuario, CodUsuario " +
                        " + ' - ' + rtrim(Nombre) + ' ' + rtrim(Paterno) " +
                        " + ' ' + rtrim(Materno) as Usuario FROM [SOLTENIX].[Personal]";

            var resultados = contexto.Database.SqlQuery<PersonalLista>(sql).ToList();
            return resultados;
        }

        /// <summary>
        /// The type parameter named PersonalDto hides the DTO class, so the columns of SELECT * are
        /// mapped by name onto the type the caller supplies.
        /// </summary>
        public List<PersonalDto> FiltrarPersonal<PersonalDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            string sql = string.Empty;
            // With pListado true, the search is a substring match on any of the three name
            // columns: "ro" matches Paterno "ROJAS". With pListado false, it is an exact code
            // match. In both cases the value is bound as a parameter.
            if (pListado)
                sql = @"SELECT * FROM SOLTENIX.Personal WHERE Nombre LIKE '%' + @pDescripcion + '%'
                            OR Paterno LIKE '%' + @pDescripcion + '%' OR Materno LIKE '%' + @pDescripcion + '%'";
            else
                sql = "SELECT * FROM SOLTENIX.Personal WHERE CodUsuario = @pDescripcion";
            SqlParameter paramDescripcion = new SqlParameter("pDescripcion", pDescripcion);
            var resultados = contexto.Database.SqlQuery<PersonalDto>(sql, paramDescripcion).ToList();
            return resultados;
        }

        public PersonalDto ObtenerPersonalCodigo(string pCodigoPersonal, EVNETECEntities contexto)
        {
            var personal = new PersonalDto();
            // Returns null when no row matches, so the DTO created above is returned only after a
            // match.
            var dato = contexto.Personal.FirstOrDefault(x => x.CodUsuario.Equals(pCodigoPersonal));
            if (dato == null)
                return null;
            personal.CodUsuario = dato.CodUsuario;
            personal.Ci = dato.Ci;
            personal.CiExp = dato.CiExp;
            personal.Activo = dato.Activo;
            personal.CodGrupoPersonal = dato.CodGrupoPersonal;
            personal.CodSap = dato.CodSap;
            // Direccion, Materno and Telefono turn null into "", while the other text fields are
            // copied as they are.
            personal.Direccion = dato.Direccion ?? "";
            personal.FechaCrea = dato.FechaCrea;
            personal.FechaModif = dato.FechaModif;
            personal.Materno = dato.Materno ?? "";
            personal.Nombre = dato.Nombre;
            personal.Paterno = dato.Paterno;
            personal.Sexo = dato.Sexo;
            personal.Telefono = dato.Telefono ?? "";
            // Requires Saldo and Credito to hold values, because .Value throws
            // InvalidOperationException on a null column.
            personal.Saldo = dato.Saldo.Value;
            personal.Credito = dato.Credito.Value;
            return personal;
        }

        public List<PersonalDto> obtieneListadoPersonalActivo(EVNETECEntities contexto)
        {
            var lstPersonal = new List<PersonalDto>();

            // ToList loads the whole table and Activo is filtered in memory. Unlike
            // ObtenerPersonalCodigo, null address, phone and Materno stay null here.
            lstPersonal = contexto.Personal.ToList().Where(per => per.Activo).Select(per => new PersonalDto
            {
                CodUsuario = per.CodUsuario,
                Ci = per.Ci,
                CiExp = per.CiExp,
                Activo = per.Activo,
                CodGrupoPersonal = per.CodGrupoPersonal,
                CodSap = per.CodSap,
                Direccion = per.Direccion,
                FechaCrea = per.FechaCrea,
                FechaModif = per.FechaModif,
                Nombre = per.Nombre,
                Materno = per.Materno,
                Paterno = per.Paterno,
                Sexo = per.Sexo,
                Telefono = per.Telefono,
                Saldo =  per.Saldo.Value,
                Credito = per.Credito.Value
            }).ToList();

            return lstPersonal;
        }

        public List<PersonalDto> obtieneListadoPersonalActivoCxC(EVNETECEntities contexto)
        {
            var lstPersonal = new List<PersonalDto>();

            // The body is the same as obtieneListadoPersonalActivo, so both methods return the
            // same active rows.
            lstPersonal = contexto.Personal.ToList().Where(per => per.Activo).Select(per => new PersonalDto
            {
                CodUsuario = per.CodUsuario,
                Ci = per.Ci,
                CiExp = per.CiExp,
                Activo = per.Activo,
                CodGrupoPersonal = per.CodGrupoPersonal,
                CodSap = per.CodSap,
                Direccion = per.Direccion,
                FechaCrea = per.FechaCrea,
                FechaModif = per.FechaModif,
                Nombre = per.Nombre,
                Materno = per.Materno,
                Paterno = per.Paterno,
                Sexo = per.Sexo,
                Telefono = per.Telefono,
                Saldo = per.Saldo.Value,
                Credito = per.Credito.Value
            }).ToList();

            return lstPersonal;
        }

        public string ObtieneCodigoPersonal(EVNETECEntities contexto)
        {
            string codigo = "0000";
            // Max compares codes as text, so it gives the numeric maximum only while every code
            // has the same zero-padded width. On an empty table it yields null, and "0000" is
            // returned.
            var dato = contexto.Personal.Max(x => x.CodUsuario);
            if (dato != null)
            {
                // Throws FormatException if the greatest code is not all digits.
                int valor = Int32.Parse(dato);
                // Pads the next number to four digits: "0007" gives "0008", "0009" gives "0010",
                // "0999" gives "1000". A maximum of 9999 or more gives a longer, unpadded code.
                if (valor < 9)
                    codigo = "000" + (valor + 1).ToString();
                else if (valor < 99)
                    codigo = "00" + (valor + 1).ToString();
                else if (valor < 999)
                    codigo = "0" + (valor + 1).ToString();
                else
                    codigo = (valor + 1).ToString();
            }
            return codigo;
        }

        public string ObtieneNombrePersonal(string codigo, EVNETECEntities contexto)
        {
            // Returns null when no row has that code, and also when the row's Nombre is null.
            string nombre = contexto.Personal.Where(x => x.CodUsuario == codigo).Select(x => x.Nombre).FirstOrDefault();
            return nombre;
        }
    }
}
