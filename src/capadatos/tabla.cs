/*
 * Carries every database read in the program. f_dtt_consulta takes the "datos" connection string,
 * gets the provider factory it names and fills a DataTable from a parameterized command.
 * f_dtt_listar composes a select on top of it, and the constructor uses it to load one row and set
 * the subclass's public fields by reflection.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace capadatos
{
    // Base of the table classes: loads one row by id into the public fields named a_<type>_<column>. With no row the fields keep their defaults.
    public class tabla
    {
        public tabla(string p_str_tabla, int p_int_id)
        {
            DataTable vDttFila = f_dtt_consulta("select * from [" + p_str_tabla + "] where id = @p0", p_int_id);
            foreach (FieldInfo vObjCampo in GetType().GetFields())
            {
                // Drops the six-character prefix, so a_int_id_sucursal reads column id_sucursal; a
                // public field whose name is shorter than six characters throws here.
                string vStrColumna = vObjCampo.Name.Substring(6);
                // A column that the row lacks, or a NULL value, also leaves the field at its
                // default.
                if (vDttFila.Rows.Count > 0 && vDttFila.Columns.Contains(vStrColumna) && vDttFila.Rows[0][vStrColumna] != DBNull.Value)
                {
                    // A value that Convert.ChangeType cannot turn into the field's type throws.
                    vObjCampo.SetValue(this, Convert.ChangeType(vDttFila.Rows[0][vStrColumna], vObjCampo.FieldType));
                }
            }
        }

        // Runs the SQL on the "datos" connection; the values go in as @p0, @p1...
        public static DataTable f_dtt_consulta(string p_str_sql, params object[] p_obj_valores)
        {
            ConnectionStringSettings vObjCadena = ConfigurationManager.ConnectionStrings["datos"];
            DbProviderFactory vObjFabrica = DbProviderFactories.GetFactory(vObjCadena.ProviderName);
            using (DbConnection vObjConexion = vObjFabrica.CreateConnection())
            {
                vObjConexion.ConnectionString = vObjCadena.ConnectionString;
                DbCommand vObjComando = vObjConexion.CreateCommand();
                vObjComando.CommandText = p_str_sql;
                for (int i = 0; i < p_obj_valores.Length; i++)
                {
                    DbParameter vObjParametro = vObjComando.CreateParameter();
                    // Value i binds to @p followed by i, so the placeholders follow the argument
                    // order and @p0 is the first value.
                    vObjParametro.ParameterName = "@p" + i;
                    vObjParametro.Value = p_obj_valores[i];
                    vObjComando.Parameters.Add(vObjParametro);
                }
                DbDataAdapter vObjAdaptador = vObjFabrica.CreateDataAdapter();
                vObjAdaptador.SelectCommand = vObjComando;
                DataTable res = new DataTable();
                // Fill opens the closed connection itself and closes it again afterwards.
                vObjAdaptador.Fill(res);
                return res;
            }
        }

        // select campos|* from tabla where (filtro) [and eid = @p0] [order by orden]
        public static DataTable f_dtt_listar(string p_str_tabla, string p_str_filtro, string p_str_orden, string p_str_campos, string p_str_eid)
        {
            // The filter goes inside the parentheses unchanged and cannot be empty. The filter "1
            // = 0" returns no rows but still returns the columns, which
            // Aplicacion.f_bol_tablaMultiempresa reads.
            string vStrSql = "select " + (string.IsNullOrEmpty(p_str_campos) ? "*" : p_str_campos) + " from [" + p_str_tabla + "] where (" + p_str_filtro + ")";
            object[] vObjValores = new object[0];
            if (!string.IsNullOrEmpty(p_str_eid))
            {
                vStrSql += " and eid = @p0";
                vObjValores = new object[] { p_str_eid };
            }
            if (!string.IsNullOrEmpty(p_str_orden))
            {
                vStrSql += " order by " + p_str_orden;
            }
            return f_dtt_consulta(vStrSql, vObjValores);
        }
    }
}
