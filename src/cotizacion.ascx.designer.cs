namespace samm_componentes
{
    public partial class controles_seg_doc_documento_cotizacion
    {
        protected global::samm_componentes.buscador bus_documento, bus_subtipoDocumento, bus_tercero_cliente, bus_sucursal, bus_equipo,
            bus_usuario_asesor, bus_tercero_proveedor, bus_prioridadDocumento;
        protected global::samm_componentes.buscadorMultiple busContactos;
        protected global::samm_componentes.fecha fec_fecha_fh, fec_fechaSugerida_fh, fec_fechaLimite_fh;
        protected global::samm_componentes.lnk_Documento eqSols;
        protected global::System.Web.UI.WebControls.TextBox txt_prefijo, txt_documento_numero, txt_version, txt_contacto, txt_cargo, txt_email,
            txt_validez, txt_procentajeA, txt_procentajeI, txt_procentajeU, txt_subtotal, txt_descuento, txt_iva, txt_total, txt_costo;
        protected global::System.Web.UI.WebControls.Label lbl_clienteBloqueado, lbl_sucursalBloqueado;
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_esAIU;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_porcentajeA, tr_porcentajeI, tr_porcentajeU, tr_valorA, tr_valorI, tr_valorU;
    }
}
