/*
 * Reads company records through the Entity Framework context using raw SQL. One method returns
 * every row of SOLTENIX.Empresas as DTOs and turns any error into a null result. The other runs a
 * parameterized batch that lists the owner company plus the registered companies, in a short or a
 * detailed form, and returns the rows as a DataTable. Both methods use the context the caller
 * passes in and only read from the database.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;

namespace Soltenix.Gestor.Negocio
{
    public class GestorEmpresa : IGestorEmpresa
    {
        public List<EmpresaDto> ObtenerEmpresas(EVNETECEntities contexto)
        {
            try
            {
                // Columns are matched to EmpresaDto properties by name, and ToList runs the query
                // at once, inside the try block.
                List<EmpresaDto> empresas = contexto.Database.SqlQuery<EmpresaDto>(@"SELECT * FROM SOLTENIX.Empresas").ToList();

                return empresas;
            }
            catch(Exception exp)
            {
                var mensaje = exp.Message;

                // Any query or mapping failure yields null instead of an exception, so callers
                // must handle a null list.
                return null;
            }
        }

        public DataTable ObtenerListaEmpresas(bool pDetalle, bool pSoloEmpresas, EVNETECEntities contexto)
        {
	                    // The owner row comes from SOLTENIX.CONFIG settings and is inserted first, so
	                    // it always precedes the companies sorted by name. A missing setting
	                    // leaves that field null instead of failing.
	                    string strSQL = $@"DECLARE @TEMP TABLE(Nit varchar(20), Nombre nvarchar(100))
	                                    DECLARE @TEMPDETALLE TABLE(Nit varchar(20), Nombre nvarchar(50), Direccion NVARCHAR(100), Telefono VARCHAR(20), Activo BIT)
	                                    DECLARE @vchNit varchar(20)
	                                    declare @vchNombre nvarchar(50)
	                                    DECLARE @nvcDireccion  nvarchar(100)
	                                    DECLARE @vchTelefono varchar(20)
	                                    DECLARE @intACTUAL int
    
                                        set @vchNit = (SELECT valor FROM SOLTENIX.CONFIG WHERE RTRIM(VARIABLE) = 'WC_NIT') 
                                        SET @vchNombre = (SELECT valor FROM SOLTENIX.CONFIG WHERE RTRIM(VARIABLE) = 'WC_TITULO1') 
                                        set @nvcDireccion = (SELECT valor FROM SOLTENIX.CONFIG WHERE RTRIM(VARIABLE) = 'WC_DIR_EMPRESA') 
                                        SET @vchTelefono = (SELECT valor FROM SOLTENIX.CONFIG WHERE RTRIM(VARIABLE) = 'WC_TEL_EMPRESA')
    
                                        IF @bitDetalle = 0
                                        BEGIN
		                                    if @bitSoloEmpresas = 0
		                                    begin
			                                    insert into @TEMP 
			                                    values(@vchNit, @vchNombre) 
		                                    end
		                                    insert into @TEMP
		                                    SELECT  Nit, Nombre FROM SOLTENIX.EMPRESAS ORDER BY Nombre
		
		                                    SELECT * FROM @TEMP 
	                                    END
	                                    ELSE
	                                    BEGIN
		                                    INSERT INTO @TEMPDETALLE
		                                    VALUES(@vchNit, @vchNombre, @nvcDireccion, @vchTelefono, 1)
		
		                                    INSERT INTO @TEMPDETALLE
		                                    SELECT Nit, Nombre, Direccion, Telefono, Activo FROM SOLTENIX.EMPRESAS ORDER BY Nombre
		
		                                    SELECT * FROM @TEMPDETALLE 
	                                    END";

            // When pDetalle is true the short branch is skipped, so pSoloEmpresas has no effect
            // and the owner row is always included with Activo set to 1. When pDetalle is false,
            // pSoloEmpresas true leaves the owner row out.
            var detalle = new SqlParameter("@bitDetalle", pDetalle);
            var soloemp = new SqlParameter("@bitSoloEmpresas", pSoloEmpresas);

            // Rows are mapped to ListaEmpresasDto by column name and then copied into a DataTable
            // by the shared conversion extension.
            var lista = contexto.Database.SqlQuery<ListaEmpresasDto>(strSQL, detalle, soloemp).ToList();

            DataTable dt = lista.ConvertirListaDataTable();

            return dt;
        }

    }
}
