using System;
using System.Data;
using System.Linq;
using capadatos;
using capadatos.samm_datos;

namespace samm_logica
{
    public enum enu_tipoDocumento { Solicitud = 1, Cotizacion = 2, OT = 3, FSO = 4 }
    public enum enu_estadoTercero { Habilitado = 1 }
    public enum enu_estadoFormulario { Adicion, Consulta }
    public enum enu_config { REST }

    public static class Aplicacion
    {
        // The value of a general setting, "" when it is not configured.
        public static string f_str_parametroGeneral(string p_str_config, string p_str_modulo, string p_str_eid)
        {
            DataTable vDttConfig = tabla.f_dtt_consulta("select valor from gen_config where config = @p0 and modulo = @p1 and eid = @p2", p_str_config, p_str_modulo, p_str_eid);
            return vDttConfig.Rows.Count > 0 ? Convert.ToString(vDttConfig.Rows[0][0]) : "";
        }

        public static bool f_bol_usuarioHijo(int p_int_idUsuario)
        {
            return new seg_usuario(p_int_idUsuario, p_int_idUsuario).a_int_id_usuarioPadre > 0;
        }

        // A table is kept per company when it has an eid column.
        public static bool f_bol_tablaMultiempresa(string p_str_tabla)
        {
            return tabla.f_dtt_listar(p_str_tabla, "1 = 0", "", "", "").Columns.Contains("eid");
        }
    }

    public static class Tercero
    {
        // True when an active contact of the client belongs to the user.
        public static bool f_bln_usuarioAsignado(int p_int_idTercero, int p_int_idUsuario, string p_str_eid)
        {
            return tabla.f_dtt_consulta("select id from ter_contacto where id_tercero = @p0 and id_usuario = @p1 and active = 1 and (@p2 = '' or eid = @p2)", p_int_idTercero, p_int_idUsuario, p_str_eid ?? "").Rows.Count > 0;
        }
    }

    public static class Perfil
    {
        // The client of the user's active contact, 0 when the user is no client's contact.
        public static int f_int_terceroAutenticado(string p_str_idUsuario, string p_str_eid)
        {
            DataTable vDttContacto = tabla.f_dtt_consulta("select id_tercero from ter_contacto where id_usuario = @p0 and active = 1 and eid = @p1", p_str_idUsuario, p_str_eid);
            return vDttContacto.Rows.Count > 0 ? Convert.ToInt32(vDttContacto.Rows[0][0]) : 0;
        }
    }

    public static class Sucursal
    {
        // " and id in (...)" with the branches of the user's active contact branches.
        public static string f_str_filtroXSucursalesAsociadas(int p_int_idUsuario, string p_str_eid)
        {
            DataTable vDttSucursales = tabla.f_dtt_consulta("select distinct id_sucursal from v_ter_contacto_sucursal where ter_contacto_id_usuario = @p0 and active = 1 and (@p1 = '' or eid = @p1)", p_int_idUsuario, p_str_eid);
            return " and id in (" + Miscelanea.f_str_campoToComas(vDttSucursales, "id_sucursal", ",") + ")";
        }

        public static bool f_bol_esComercial_esCotClientesAsociados(int p_int_idUsuario, string p_str_eid)
        {
            seg_cargo vObjCargo = new seg_cargo(new seg_usuario(p_int_idUsuario, p_int_idUsuario).a_int_id_cargo, p_int_idUsuario);
            return vObjCargo.a_bol_esComercial && vObjCargo.a_bol_esCotClientesAsociados;
        }
    }

    public static class Documento
    {
        // The next version of a quote: one more than the highest among the quote and the quotes generated from it.
        public static int f_int_versionCotizacion(ref doc_documento p_obj_documento, string p_str_eid)
        {
            DataTable vDttVersion = tabla.f_dtt_consulta("select max(c.version) from [doc_documento.cotizacion] c join doc_documento d on d.id = c.id where (d.id = @p0 or d.id_documento = @p0) and (@p1 = '' or d.eid = @p1)", p_obj_documento.a_int_id, p_str_eid);
            return (vDttVersion.Rows[0][0] == DBNull.Value ? 0 : Convert.ToInt32(vDttVersion.Rows[0][0])) + 1;
        }

        // The date plus the priority's response time in hours.
        public static DateTime f_dat_fechaLimite(int p_int_idPrioridad, DateTime p_dat_fecha, equ_equipo p_obj_equipo)
        {
            return p_dat_fecha.AddHours(new doc_prioridadDocumento(p_int_idPrioridad, -1).a_int_tiempoRespuesta);
        }
    }

    public static class Miscelanea
    {
        public static string f_str_campoToComas(DataTable p_dtt_tabla, string p_str_campo, string p_str_separador)
        {
            return string.Join(p_str_separador, p_dtt_tabla.Rows.Cast<DataRow>().Select(vObjFila => Convert.ToString(vObjFila[p_str_campo])));
        }
    }

    public static class Equipo
    {
        public static int f_int_terceroServicio(equ_equipo p_obj_equipo)
        {
            return p_obj_equipo.a_int_id_tercero_servicio;
        }
    }
}
