using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using capadatos;
using capadatos.samm_datos;

namespace samm_web
{
    public static class web
    {
        // The signed-in user, 0 when nobody is signed in.
        public static int f_int_usuarioActual()
        {
            return Convert.ToInt32(HttpContext.Current.Session["id_usuario"]);
        }

        public static string f_str_empresaActual()
        {
            return Convert.ToString(HttpContext.Current.Session["empresa"]);
        }

        // The current company for a table kept per company, else "".
        public static string f_str_empresaActual(string p_str_tabla)
        {
            return samm_logica.Aplicacion.f_bol_tablaMultiempresa(p_str_tabla) ? f_str_empresaActual() : "";
        }

        public static DateTime f_dta_fechaConfigurada()
        {
            return DateTime.Now;
        }

        public static string f_str_textoDesdeArchivoRecurso(string p_str_archivo, string p_str_clave)
        {
            return Convert.ToString(HttpContext.GetGlobalResourceObject(p_str_archivo, p_str_clave));
        }

        // True when the current user has the client profile (3).
        public static bool f_bln_esCliente()
        {
            return new seg_usuario(f_int_usuarioActual(), f_int_usuarioActual()).a_int_id_perfil == 3;
        }
    }

    // Base of the forms: the record (id), the generating document (gen) and the state (estado) come from the query.
    public class formularioASCX : UserControl
    {
        public int a_int_idRegistroSeleccionado
        {
            get { return Convert.ToInt32(Request.QueryString["id"]); }
        }

        public int a_int_idDocumentoGen
        {
            get { return Convert.ToInt32(Request.QueryString["gen"]); }
        }

        public samm_logica.enu_estadoFormulario a_enu_estadoFormulario
        {
            get
            {
                string vStrEstado = Request.QueryString["estado"];
                return string.IsNullOrEmpty(vStrEstado) ? samm_logica.enu_estadoFormulario.Adicion : (samm_logica.enu_estadoFormulario)Enum.Parse(typeof(samm_logica.enu_estadoFormulario), vStrEstado);
            }
        }

        protected string f_str_obtenerFiltroDocumento(samm_logica.enu_tipoDocumento p_enu_tipo)
        {
            return "id_tipoDocumento=" + (int)p_enu_tipo;
        }
    }

    // The page that holds a document form.
    public class FormularioDocumento : Page
    {
        // The subtype of the type marked as default, 0 when none.
        public int f_int_subtipoPredeterminado(int p_int_idTipoDocumento)
        {
            DataTable vDttSubtipo = tabla.f_dtt_consulta("select id from doc_subtipoDocumento where id_tipoDocumento = @p0 and predeterminado = 1", p_int_idTipoDocumento);
            return vDttSubtipo.Rows.Count > 0 ? Convert.ToInt32(vDttSubtipo.Rows[0][0]) : 0;
        }

        // Writes the prefix of the chosen subtype into the text box ("" when none).
        public void s_setPrefijo(samm_componentes.buscador p_obj_buscador, TextBox p_obj_prefijo, bool p_bol_opcion1, bool p_bol_opcion2)
        {
            DataTable vDttSubtipo = tabla.f_dtt_consulta("select prefijo from doc_subtipoDocumento where id = @p0", p_obj_buscador.ValorSeleccionado);
            p_obj_prefijo.Text = vDttSubtipo.Rows.Count > 0 ? Convert.ToString(vDttSubtipo.Rows[0][0]) : "";
        }
    }
}
