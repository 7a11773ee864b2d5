/*
 * Maps database tables to classes that derive from tabla. Each constructor hands a table name and
 * a record id to the base constructor, which reads that row and copies its columns into the public
 * a_ fields. A field gets a column when its name, after the six-character prefix, matches that
 * column's name. Fields that the row lacks or holds as NULL keep their defaults. The classes
 * without a base only forward fixed table or view names to tabla.f_dtt_listar, and doc_documento
 * adds one lookup query of its own.
 */
using System;
using System.Data;

namespace capadatos.samm_datos
{
    /// <summary>
    /// A document row; a_int_id_subtipoDocumento, filled from column id_subtipoDocumento, is the
    /// key that the type lookup below reads.
    /// </summary>
    public class doc_documento : tabla
    {
        /// <summary>
        /// Once the prefix is dropped, these read the columns id, id_tercero_cliente, id_documento
        /// and id_subtipoDocumento.
        /// </summary>
        public int a_int_id, a_int_id_tercero_cliente, a_int_id_documento, a_int_id_subtipoDocumento;
        public string a_str_eid;
        public doc_documento(int p_int_id, int p_int_idUsuario) : base("doc_documento", p_int_id) { }

        // The document type of the document's subtype (0 when none).
        public int a_int_id_tipodocumento()
        {
            DataTable vDttSubtipo = f_dtt_consulta("select id_tipoDocumento from doc_subtipoDocumento where id = @p0", a_int_id_subtipoDocumento);
            // Takes the first row's value. A subtype id with no matching row gives 0, and a row
            // whose id_tipoDocumento is NULL makes Convert.ToInt32 throw on DBNull.
            return vDttSubtipo.Rows.Count > 0 ? Convert.ToInt32(vDttSubtipo.Rows[0][0]) : 0;
        }

        public string f_str_getEid()
        {
            return a_str_eid;
        }
    }

    /// <summary>
    /// The table name contains a dot; tabla wraps it as [doc_documento.cotizacion], so the dot is
    /// read as part of one name and not as a schema separator.
    /// </summary>
    public class doc_documento_cotizacion : tabla
    {
        public int a_int_id_usuario_asesor;
        public doc_documento_cotizacion(int p_int_id, int p_int_idUsuario) : base("doc_documento.cotizacion", p_int_id) { }
    }

    public class doc_documento_ot : tabla
    {
        public int a_int_id_sucursal, a_int_id_equipo;
        public doc_documento_ot(int p_int_id, int p_int_idUsuario) : base("doc_documento.ot", p_int_id) { }
    }

    public class doc_documento_solicitud : tabla
    {
        public int a_int_id_sucursal, a_int_id_equipo;
        public doc_documento_solicitud(int p_int_id, int p_int_idUsuario) : base("doc_documento.solicitud", p_int_id) { }
    }

    public class doc_documento_alquiler : tabla
    {
        public int a_int_id;
        public doc_documento_alquiler(int p_int_id, int p_int_idUsuario) : base("doc_documento.alquiler", p_int_id) { }
    }

    public class doc_prioridadDocumento : tabla
    {
        /// <summary>
        /// The response time that Documento.f_dat_fechaLimite adds, in hours, to a document date.
        /// </summary>
        public int a_int_tiempoRespuesta;
        public doc_prioridadDocumento(int p_int_id, int p_int_idUsuario) : base("doc_prioridadDocumento", p_int_id) { }
    }

    public class doc_prioridadSubtipoDocumento
    {
        /// <summary>
        /// Lists rows of doc_prioridadSubtipoDocumento, passing the filter, order, column list and
        /// company id straight to tabla.f_dtt_listar.
        /// </summary>
        public static DataTable f_dttdoc_prioridadSubtipoDocumentos(string p_str_filtro, string p_str_orden, string p_str_campos, string p_str_eid)
        {
            return tabla.f_dtt_listar("doc_prioridadSubtipoDocumento", p_str_filtro, p_str_orden, p_str_campos, p_str_eid);
        }
    }

    public class seg_usuario : tabla
    {
        public int a_int_id_cargo, a_int_id_perfil, a_int_id_usuarioPadre;
        public seg_usuario(int p_int_id, int p_int_idUsuario) : base("seg_usuario", p_int_id) { }
    }

    public class seg_cargo : tabla
    {
        /// <summary>
        /// Bit or boolean columns become bool through Convert.ChangeType, and Sucursal requires
        /// both of these to be true.
        /// </summary>
        public bool a_bol_esComercial, a_bol_esCotClientesAsociados;
        public seg_cargo(int p_int_id, int p_int_idUsuario) : base("seg_cargo", p_int_id) { }
    }

    public class ter_tercero : tabla
    {
        public int a_int_id_estadoTercero;
        public string a_str_contacto, a_str_email;
        public ter_tercero(int p_int_id, int p_int_idUsuario) : base("ter_tercero", p_int_id) { }
    }

    public class ter_estadoTercero : tabla
    {
        public string a_str_estadoTercero;
        public ter_estadoTercero(int p_int_id, int p_int_idUsuario) : base("ter_estadoTercero", p_int_id) { }
    }

    public class ter_sucursal : tabla
    {
        public int a_int_id_estadoTercero;
        public string a_str_contacto, a_str_email;
        public ter_sucursal(int p_int_id, int p_int_idUsuario) : base("ter_sucursal", p_int_id) { }

        public static DataTable f_dttter_sucursales(string p_str_filtro, string p_str_orden, string p_str_campos, string p_str_eid)
        {
            return f_dtt_listar("ter_sucursal", p_str_filtro, p_str_orden, p_str_campos, p_str_eid);
        }
    }

    public class ter_contacto : tabla
    {
        public string a_str_contacto, a_str_cargo, a_str_email;
        public ter_contacto(int p_int_id, int p_int_idUsuario) : base("ter_contacto", p_int_id) { }

        public static DataTable f_dttter_contactos(string p_str_filtro, string p_str_orden, string p_str_campos, string p_str_eid)
        {
            // Lists from the view v_ter_contacto, not from the table this class loads by id.
            return f_dtt_listar("v_ter_contacto", p_str_filtro, p_str_orden, p_str_campos, p_str_eid);
        }
    }

    public class ter_contacto_sucursal
    {
        public static DataTable f_dttter_contacto_sucursales(string p_str_filtro, string p_str_orden, string p_str_campos, string p_str_eid)
        {
            return tabla.f_dtt_listar("v_ter_contacto_sucursal", p_str_filtro, p_str_orden, p_str_campos, p_str_eid);
        }
    }

    public class gen_config
    {
        public static DataTable f_dttgen_configes(string p_str_filtro, string p_str_orden, string p_str_campos, string p_str_eid)
        {
            return tabla.f_dtt_listar("gen_config", p_str_filtro, p_str_orden, p_str_campos, p_str_eid);
        }
    }

    public class equ_equipo : tabla
    {
        /// <summary>
        /// Equipo.f_int_terceroServicio returns a_int_id_tercero_servicio as it was loaded.
        /// </summary>
        public int a_int_id_sucursal, a_int_id_tercero, a_int_id_tercero_servicio;
        public string a_str_nombreContacto;
        public equ_equipo(int p_int_id, int p_int_idUsuario) : base("equ_equipo", p_int_id) { }
    }
}
