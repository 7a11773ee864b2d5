/*
 * A web user control for editing a quotation document. On the first request it locks the computed
 * and numbering fields. For a new record it also fills defaults from the generating document:
 * client, advisor, branch, equipment, version, subtype and dates. Then it marks the required
 * fields and binds the lists. Later selections cascade through postback handlers: client sets
 * branches, equipment and contacts; branch sets equipment and contacts; equipment sets its request
 * list; priority sets the deadline. Each selector keeps its SQL filter fragments in a_str_filtros
 * and a_str_filtroTemporal, and the s_llenarcontroles overloads copy contact data from whichever
 * client, branch, equipment or contact was chosen.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using capadatos;
using capadatos.samm_datos;

namespace samm_componentes
{
    public partial class controles_seg_doc_documento_cotizacion : samm_web.formularioASCX
    {
        /// <summary>
        /// Setup runs only on the first request, so a postback does not reset the defaults or the
        /// user's selections; after that, the selection handlers keep the controls in step.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                s_controlesEdicion();
            }
        }
        /// <summary>
        /// Works in three stages. It locks the fields the user must not type (prefix, number,
        /// subtotal, total, discount, IVA, cost, version). It fills defaults when
        /// a_int_idRegistroSeleccionado is 0, or otherwise adjusts the date field by form state.
        /// Finally, in every case, it sets validation and binds the subtype and priority lists.
        /// </summary>
        private void s_controlesEdicion()
        {
            this.bus_documento.a_bol_deshabilitar = true;
            this.bus_tercero_cliente.a_bol_postBack = true;
            this.txt_prefijo.ReadOnly = true;
            this.txt_documento_numero.ReadOnly = true;
            this.txt_subtotal.ReadOnly = true;
            this.txt_total.ReadOnly = true;
            this.txt_descuento.ReadOnly = true;
            this.txt_iva.ReadOnly = true;
            this.txt_costo.ReadOnly = true;
            // A new quote starts at version 1; the Cotizacion branch further down can replace it
            // with a computed version.
            if (a_int_idRegistroSeleccionado == 0)
            {
                this.txt_version.Text = 1.ToString();
            }
            this.txt_version.ReadOnly = true;

            // New record only: a_int_idDocumentoGen names the document this quote is generated
            // from, and most defaults are copied from it.
            if (a_int_idRegistroSeleccionado == 0)
            {
                // Validity text comes from the general REST parameter of the documentos module for
                // the current company.
                this.txt_validez.Text = samm_logica.Aplicacion.f_str_parametroGeneral(samm_logica.enu_config.REST.ToString(), "documentos", samm_web.web.f_str_empresaActual());
                doc_documento vObjDocAcuerdo = new doc_documento(a_int_idDocumentoGen, samm_web.web.f_int_usuarioActual());
                // The client is preset only if the current user is assigned to that client;
                // otherwise -1 leaves the selector empty.
                bus_tercero_cliente.ValorSeleccionado = (!(samm_logica.Tercero.f_bln_usuarioAsignado(vObjDocAcuerdo.a_int_id_tercero_cliente, samm_web.web.f_int_usuarioActual(),vObjDocAcuerdo.f_str_getEid())) ? -1 : vObjDocAcuerdo.a_int_id_tercero_cliente);
                // The & binds before &&, so this reads a_int_idDocumentoGen > 0 and (source is an
                // OT and it points to a parent document). When that parent is a quote, the advisor
                // of that earlier quote is reused.
                if (a_int_idDocumentoGen > 0 && vObjDocAcuerdo.a_int_id_tipodocumento() == (int)(samm_logica.enu_tipoDocumento.OT) & vObjDocAcuerdo.a_int_id_documento>0)
                {
                    doc_documento vObjSolicitud = new doc_documento(vObjDocAcuerdo.a_int_id_documento, samm_web.web.f_int_usuarioActual());
                    if (vObjSolicitud.a_int_id_tipodocumento() == (int)(samm_logica.enu_tipoDocumento.Cotizacion))
                    {
                        doc_documento_cotizacion vObjCot = new doc_documento_cotizacion(vObjSolicitud.a_int_id, samm_web.web.f_int_usuarioActual());
                        bus_usuario_asesor.ValorSeleccionado = vObjCot.a_int_id_usuario_asesor;
                    }
                }
                // When no advisor came from an earlier quote, the current user becomes the advisor
                // only if their cargo is marked commercial; otherwise the advisor stays empty
                // (-1).
                if (bus_usuario_asesor.ValorSeleccionado <= 0)
                {
                    seg_usuario vObjUsuario = new seg_usuario(samm_web.web.f_int_usuarioActual(), samm_web.web.f_int_usuarioActual());
                    seg_cargo vObjCargo = new seg_cargo(vObjUsuario.a_int_id_cargo, samm_web.web.f_int_usuarioActual());
                    if (vObjCargo.a_bol_esComercial == true)
                    {
                        bus_usuario_asesor.ValorSeleccionado = samm_web.web.f_int_usuarioActual();
                    }
                    else
                    {
                        bus_usuario_asesor.ValorSeleccionado = -1;
                    }
                }
                // Shows the source document in its selector, locked against change.
                this.bus_documento.ValorSeleccionado = a_int_idDocumentoGen;
                this.bus_documento.a_bol_deshabilitar = true;
                // Only priorities defined for the Cotizacion document type are offered.
                bus_prioridadDocumento.a_str_filtros = "id_tipoDocumento=" + (int)(samm_logica.enu_tipoDocumento.Cotizacion);
                this.fec_fecha_fh.FechaSeleccionada = samm_web.web.f_dta_fechaConfigurada();
                this.fec_fecha_fh.a_bol_deshabilitar = false;
                // Starts with AIU off ("0") and calls the handler directly with null arguments, so
                // the percentage rows are hidden exactly as a user change would hide them.
                this.rbl_esAIU.SelectedValue = "0";
                rbl_esAIU_SelectedIndexChanged(null, null);
                // Branch and equipment come from the source: for an OT or a Solicitud they are
                // copied from it, and the branch list is bound before its value is assigned. For a
                // source quote, only the version is taken over.
                if (vObjDocAcuerdo.a_int_id_tipodocumento() == (int)(samm_logica.enu_tipoDocumento.OT))
                {
                    doc_documento_ot vObjOt = new doc_documento_ot(a_int_idDocumentoGen, samm_web.web.f_int_usuarioActual());
                    bus_sucursal.s_enlazar();
                    bus_sucursal.ValorSeleccionado = vObjOt.a_int_id_sucursal;
                    bus_equipo.ValorSeleccionado = vObjOt.a_int_id_equipo;
                }
                else if (vObjDocAcuerdo.a_int_id_tipodocumento() == (int)(samm_logica.enu_tipoDocumento.Solicitud))
                {
                    doc_documento_solicitud vObjSolicitud = new doc_documento_solicitud(a_int_idDocumentoGen, samm_web.web.f_int_usuarioActual());
                    bus_sucursal.s_enlazar();
                    bus_sucursal.ValorSeleccionado = vObjSolicitud.a_int_id_sucursal;
                    bus_equipo.ValorSeleccionado = vObjSolicitud.a_int_id_equipo;
                    bus_equipo.s_enlazar();
                }
                else if (vObjDocAcuerdo.a_int_id_tipodocumento() == (int)(samm_logica.enu_tipoDocumento.Cotizacion))
                {
                    // The source document is passed by ref, so the call may replace
                    // vObjDocAcuerdo; nothing below reads it again.
                    txt_version.Text = samm_logica.Documento.f_int_versionCotizacion(ref vObjDocAcuerdo, samm_web.web.f_str_empresaActual("doc_documento.cotizacion")).ToString();
                }

                // A "src" query value means the quote is created from another document, and
                // s_precargarInfo takes over. Without it, the subtype list is filtered for quotes
                // and the page's default subtype is selected.
                if (!string.IsNullOrEmpty(Request.QueryString["src"]))
                {
                    s_precargarInfo();
                }
                else
                {
                    bus_subtipoDocumento.a_str_filtros = base.f_str_obtenerFiltroDocumento(samm_logica.enu_tipoDocumento.Cotizacion);
                    bus_subtipoDocumento.s_enlazar();
                    // The cast requires this control to sit on a samm_web.FormularioDocumento
                    // page; on any other page it throws InvalidCastException.
                    bus_subtipoDocumento.ValorSeleccionado = ((samm_web.FormularioDocumento)this.Page).f_int_subtipoPredeterminado((int)samm_logica.enu_tipoDocumento.Cotizacion);
                }
                // No default subtype and no "src": the selection is set to 0 and the temporary
                // filter is cleared, so the whole filtered list is offered.
                if (bus_subtipoDocumento.ValorSeleccionado <= 0 & string.IsNullOrEmpty(Request.QueryString["src"]))
                {
                    bus_subtipoDocumento.ValorSeleccionado = 0;
                    if (bus_subtipoDocumento.TextoSeleccionado.Contains("#Modif#"))
                    {
                        bus_subtipoDocumento.ValorSeleccionado = 0;
                    }
                    this.bus_subtipoDocumento.a_str_filtroTemporal = "";

                }
                ((samm_web.FormularioDocumento)this.Page).s_setPrefijo(this.bus_subtipoDocumento, this.txt_prefijo, false,true);
                // With -1 as equipment, the request list is bound with no equipment; s_bus_equipo
                // rebinds it once equipment is picked.
                this.eqSols.a_int_idEquipo = -1;
                this.eqSols.s_enlazar();
            }
            else if (a_enu_estadoFormulario == samm_logica.enu_estadoFormulario.Adicion)
            {
                // Existing record: in Adicion state the date is locked, in Consulta it stays
                // editable.
                this.fec_fecha_fh.a_bol_deshabilitar = true;
            }
            else if (a_enu_estadoFormulario == samm_logica.enu_estadoFormulario.Consulta)
            {
                this.fec_fecha_fh.a_bol_deshabilitar = false;
            }
            // Runs for every state: subtype, date, suggested date and deadline become required in
            // the "form" validation group.
            this.bus_subtipoDocumento.a_str_grupoValidacion = "form";
            this.bus_subtipoDocumento.a_bln_obligatorio = true;
            this.bus_subtipoDocumento.s_enlazar();
            this.fec_fecha_fh.a_str_grupoValidacion = "form";
            this.fec_fecha_fh.a_bln_obligatorio = true;
            this.fec_fechaSugerida_fh.a_str_grupoValidacion = "form";
            this.fec_fechaSugerida_fh.a_bln_obligatorio = true;
            this.fec_fechaLimite_fh.a_str_grupoValidacion = "form";
            this.fec_fechaLimite_fh.a_bln_obligatorio = true;
            this.bus_prioridadDocumento.s_enlazar();
            // Passes the rendered client id of the prefix box to the subtype selector.
            this.bus_subtipoDocumento.a_str_clientIDTxtPrefijo = this.txt_prefijo.ClientID;
            s_habilitarCalculoFechaLimite();
        }
        /// <summary>
        /// Narrows the priority list to the priorities configured for the chosen subtype. If none
        /// are configured, the temporary filter is cleared and the list shows all of them again.
        /// </summary>
        protected void bus_subtipoDocumento_seleccionar(object sender, EventArgs e)
        {
            ((samm_web.FormularioDocumento)this.Page).s_setPrefijo(this.bus_subtipoDocumento, this.txt_prefijo, false,false);
            // A subtype of 0 or less leaves the priority filter as it was.
            if (bus_subtipoDocumento.ValorSeleccionado > 0)
            {
                // Reads the priorities linked to this subtype; their id_prioridadDocumento values
                // are joined with commas into the selector's temporary id list.
                DataTable vDttPrioridad = doc_prioridadSubtipoDocumento.f_dttdoc_prioridadSubtipoDocumentos("id_subtipoDocumento = " + bus_subtipoDocumento.ValorSeleccionado, "", "", samm_web.web.f_str_empresaActual());
                if (vDttPrioridad.Rows.Count > 0)
                {
                    bus_prioridadDocumento.a_str_filtroTemporal = " id in (" + samm_logica.Miscelanea.f_str_campoToComas(vDttPrioridad, "id_prioridadDocumento", ",") + " )";
                }
                else
                {
                    bus_prioridadDocumento.a_str_filtroTemporal = "";
                }
                bus_prioridadDocumento.s_enlazar();
            }
        }

        /// <summary>
        /// Reruns the client cascade whenever the client changes.
        /// </summary>
        protected void bus_tercero_cliente_seleccionar(object sender, EventArgs e)
        {
            s_bus_tercero((a_int_idRegistroSeleccionado == 0));
        }
        /// <summary>
        /// Rebuilds everything that depends on the client: the blocked-client label, then
        /// parameters and filters for equipment, branches and contacts, selecting the branch when
        /// exactly one matches. With no client (0 or less) the branch is cleared and the lists fall
        /// back to the commercial-user branch filter. At the end, a new record in Adicion state
        /// takes contact and e-mail from the client.
        /// </summary>
        public void s_bus_tercero(bool p_bol_llenarControles)
        {
            int vInt_idAutenticado = samm_logica.Perfil.f_int_terceroAutenticado(samm_web.web.f_int_usuarioActual().ToString(), samm_web.web.f_str_empresaActual());
            bus_sucursal.a_bol_recursivoTodoelArbol = true;
            bus_sucursal.a_bol_recursivArbol = true;
            ter_tercero vObjTercero = new ter_tercero(bus_tercero_cliente.ValorSeleccionado, -1);
            // Any state above Habilitado counts as blocked; the label shows the state name.
            if (vObjTercero.a_int_id_estadoTercero > (int)(samm_logica.enu_estadoTercero.Habilitado))
            {
                lbl_clienteBloqueado.Text = samm_web.web.f_str_textoDesdeArchivoRecurso("res_etiquetas_ort", "clienteBloqueado") + new ter_estadoTercero(vObjTercero.a_int_id_estadoTercero, -1).a_str_estadoTercero;
                lbl_clienteBloqueado.Visible = true;
                // Long messages are cut to fit. For example, a 40-character text becomes its first
                // 33 characters plus "..", 35 in all, with the full text kept in the tooltip.
                if(lbl_clienteBloqueado.Text.Length>35){
                    lbl_clienteBloqueado.ToolTip=lbl_clienteBloqueado.Text;
                    lbl_clienteBloqueado.Text = lbl_clienteBloqueado.Text.Substring(0, 33) + "..";
                }
            }
            else
            {
                lbl_clienteBloqueado.Visible = false;
            }


            // The selectors' parameters carry the client and, when a branch is chosen, the branch;
            // equipment also gets "&sol=1".
            if (bus_sucursal.ValorSeleccionado > 0)
            {
                bus_equipo.a_str_parametros = ("&ter=" + bus_tercero_cliente.ValorSeleccionado + "&suc=" + bus_sucursal.ValorSeleccionado + "&sol=1");
                busContactos.a_str_parametros = ("&ter=" + bus_tercero_cliente.ValorSeleccionado + "&suc=" + bus_sucursal.ValorSeleccionado);
                bus_sucursal.a_str_parametros = ("&ter=" + bus_tercero_cliente.ValorSeleccionado);
            }
            else
            {
                bus_equipo.a_str_parametros = ("&ter=" + bus_tercero_cliente.ValorSeleccionado + "&sol=1");
                bus_sucursal.a_str_parametros = ("&ter=" + bus_tercero_cliente.ValorSeleccionado);
                busContactos.a_str_parametros = ("&ter=" + bus_tercero_cliente.ValorSeleccionado);
            }
            if (bus_tercero_cliente.ValorSeleccionado > 0)
            {
                // Equipment is limited to the client and its branches, using the branch selector's
                // own filter if it has one. For client 7 with no branch filter this gives
                // "id_tercero=7 and id_sucursal in (select id from ter_sucursal where
                // id_tercero=7)".
                bus_equipo.a_str_filtros = "id_tercero=" + bus_tercero_cliente.ValorSeleccionado + " and id_sucursal in (select id from ter_sucursal where " + (string.IsNullOrEmpty(bus_sucursal.a_str_filtros) ? "id_tercero=" + bus_tercero_cliente.ValorSeleccionado : bus_sucursal.a_str_filtros) + ")";
                bus_equipo.s_enlazar();
                // First looks for the client's branches, restricted by the fragment from
                // f_str_filtroXSucursalesAsociadas for the current user, which is appended
                // directly.
                DataTable vDttSucursal = ter_sucursal.f_dttter_sucursales("id_tercero=" + bus_tercero_cliente.ValorSeleccionado + samm_logica.Sucursal.f_str_filtroXSucursalesAsociadas(samm_web.web.f_int_usuarioActual(), samm_web.web.f_str_empresaActual("ter_sucursal")), "", "id",
                    samm_web.web.f_str_empresaActual("ter_tercero"));
                // No associated branch: contacts are limited to the client, the client's branches
                // are reloaded without the user restriction, and the branch list uses
                // f_str_filtroSucursal. A single branch is then selected automatically.
                if (vDttSucursal.Rows.Count == 0)
                {
                    busContactos.a_str_filtroTemporal = "(id_tercero=" + bus_tercero_cliente.ValorSeleccionado + ") ";
                    vDttSucursal = ter_sucursal.f_dttter_sucursales("id_tercero=" + bus_tercero_cliente.ValorSeleccionado, "", "id",
                        samm_web.web.f_str_empresaActual("ter_tercero"));
                    bus_sucursal.a_str_filtroTemporal = ("id_tercero=" + bus_tercero_cliente.ValorSeleccionado + " and " + f_str_filtroSucursal("id"));
                    bus_sucursal.a_str_filtros = "";
                    bus_sucursal.s_enlazar();
                    if (vDttSucursal.Rows.Count == 1)
                    {
                        bus_sucursal.ValorSeleccionado = Convert.ToInt32(vDttSucursal.Rows[0]["id"]);
                    }
                }
                else
                {
                    // Associated branches exist: the temporary filter limits branches to the
                    // client. For users who are not clients, the permanent filter becomes "1=1"
                    // plus the associated-branch fragment plus any earlier filter, so each
                    // fragment can be appended.
                    bus_sucursal.a_str_filtroTemporal = "id_tercero=" + bus_tercero_cliente.ValorSeleccionado;
                    string vStrFiltrAdicional = "";
                    if (!string.IsNullOrEmpty(bus_sucursal.a_str_filtros))
                    {
                        vStrFiltrAdicional = " and " + bus_sucursal.a_str_filtros;
                    }
                    if (!samm_web.web.f_bln_esCliente())
                    {
                        bus_sucursal.a_str_filtros = ("1=1" + samm_logica.Sucursal.f_str_filtroXSucursalesAsociadas(samm_web.web.f_int_usuarioActual(), samm_web.web.f_str_empresaActual("ter_sucursal")) + vStrFiltrAdicional);
                        bus_sucursal.s_enlazar();
                    }
                    // With exactly one branch, it is selected and checked for a blocked state the
                    // same way as the client.
                    if (vDttSucursal.Rows.Count == 1)
                    {
                        bus_sucursal.ValorSeleccionado = Convert.ToInt32(vDttSucursal.Rows[0]["id"]);
                        ter_sucursal vObjSucursal = new ter_sucursal(bus_sucursal.ValorSeleccionado, -1);
                        if (vObjSucursal.a_int_id_estadoTercero > (int)(samm_logica.enu_estadoTercero.Habilitado))
                        {
                            lbl_sucursalBloqueado.Visible = true;
                            lbl_sucursalBloqueado.Text = samm_web.web.f_str_textoDesdeArchivoRecurso(
                                "res_etiquetas_ort", "sucursalBloqueado") + new ter_estadoTercero(vObjSucursal.a_int_id_estadoTercero, -1).a_str_estadoTercero;
                        }
                        else
                        {
                            lbl_sucursalBloqueado.Visible = false;
                        }
                    }
                    // Child users see all contacts; other users see only active contacts linked to
                    // the selected branch.
                    bool vBolUsuarioHijo = samm_logica.Aplicacion.f_bol_usuarioHijo(samm_web.web.f_int_usuarioActual());
                    if (vBolUsuarioHijo)
                    {
                        s_filtroContacto("");
                    }
                    else
                    {
                        s_filtroContacto(" id in (select id_contacto from ter_contacto_sucursal where active =1 and id_sucursal=" + bus_sucursal.ValorSeleccionado + " )  ");
                    }
                }
                busContactos.s_enlazar();
            }
            else
            {
                // No client: the branch is cleared to -1 and the branch list is limited only by
                // f_str_filtroSucursal. Equipment is unfiltered, and non-child users see contacts
                // of any client (id_tercero>0).
                bus_sucursal.ValorSeleccionado = -1;
                bus_sucursal.a_str_filtroTemporal =("" + f_str_filtroSucursal("id"));
                bus_sucursal.s_enlazar();
                bus_equipo.a_str_filtros = "";
                bus_equipo.s_enlazar();
                bool vBolUsuarioHijo = samm_logica.Aplicacion.f_bol_usuarioHijo(samm_web.web.f_int_usuarioActual());
                if (vBolUsuarioHijo)
                {
                    s_filtroContacto("");
                }
                else
                {
                    s_filtroContacto("id_tercero>0 ");
                }
                busContactos.s_enlazar();
            }
            // Only a new record being added takes contact and e-mail from the client.
            if (a_int_idRegistroSeleccionado == 0 & a_enu_estadoFormulario == samm_logica.enu_estadoFormulario.Adicion)
            {
                this.s_llenarcontroles(vObjTercero);
            }
        }
        /// <summary>
        /// Copies contact and e-mail from the client and repeats the blocked-client label. If the
        /// client has no contact name, it takes the first of the client's contacts that have user
        /// profile 3 or no user (id_usuario 0) and fills contact and position from it.
        /// </summary>
        public void s_llenarcontroles(ter_tercero p_obj)
        {
            this.txt_contacto.Text = p_obj.a_str_contacto;
            this.txt_email.Text = p_obj.a_str_email;
            if (p_obj.a_int_id_estadoTercero > (int)(samm_logica.enu_estadoTercero.Habilitado))
            {
                lbl_clienteBloqueado.Text = samm_web.web.f_str_textoDesdeArchivoRecurso("res_etiquetas_ort", "clienteBloqueado") + new ter_estadoTercero(p_obj.a_int_id_estadoTercero, -1).a_str_estadoTercero;
                lbl_clienteBloqueado.Visible = true;
            }
            else
            {
                lbl_clienteBloqueado.Visible = false;
            }
            if (txt_contacto.Text == "")
            {
                DataTable dt = ter_contacto.f_dttter_contactos("(seg_usuario_id_perfil=3 or id_usuario=0) and id_tercero=" + bus_tercero_cliente.ValorSeleccionado, "", "", samm_web.web.f_str_empresaActual("ter_contacto"));
                if (dt.Rows.Count > 0)
                {
                    txt_contacto.Text = dt.Rows[0]["contacto"].ToString();
                    txt_cargo.Text = dt.Rows[0]["cargo"].ToString();
                }
            }
        }
        /// <summary>
        /// Recomputes the deadline only in Adicion state. The base date is the form date unless it
        /// is unset (1900-01-01 or DateTime.MinValue), in which case the configured current date is
        /// used. The selected equipment is passed along as well.
        /// </summary>
        protected void bus_prioridadDocumento_seleccionar(object sender, EventArgs e)
        {
            if (a_enu_estadoFormulario == samm_logica.enu_estadoFormulario.Adicion)
            {
                fec_fechaLimite_fh.FechaSeleccionada = samm_logica.Documento.f_dat_fechaLimite(bus_prioridadDocumento.ValorSeleccionado, (fec_fecha_fh.FechaSeleccionada != new DateTime(1900, 1, 1, 0, 0, 0) & fec_fecha_fh.FechaSeleccionada != DateTime.MinValue ? fec_fecha_fh.FechaSeleccionada : samm_web.web.f_dta_fechaConfigurada()), new equ_equipo(bus_equipo.ValorSeleccionado, -1));
            }
        }
        private DateTime f_dat_fechaLimite(int p_int_idPrioridad, DateTime p_dat_fecha)
        {
            doc_prioridadDocumento vObjPrioridad = new doc_prioridadDocumento(p_int_idPrioridad, samm_web.web.f_int_usuarioActual());
            return p_dat_fecha.AddHours(vObjPrioridad.a_int_tiempoRespuesta);
        }
        /// <summary>
        /// Returns "columna in (...)" with the branches associated with a commercial user, else
        /// "1 = 1". Callers append it with " and ".
        /// </summary>
        private string f_str_filtroSucursal(string p_str_columna)
        {
            // "1 = 1" keeps the caller's " and " clause true when the user is not a commercial
            // user limited to associated clients, or when no branches are found.
            string varFiltro = "1 = 1";
            if (samm_logica.Sucursal.f_bol_esComercial_esCotClientesAsociados(samm_web.web.f_int_usuarioActual(), samm_web.web.f_str_empresaActual()))
            {
                // First takes branches linked to the user's own contact records. The company is
                // passed only when ter_sucursal is a multi-company table, else an empty string.
                DataTable vDttSucursales = ter_contacto_sucursal.f_dttter_contacto_sucursales("ter_contacto_id_usuario = " + samm_web.web.f_int_usuarioActual() + " and active=1", "id_sucursal", "distinct id_sucursal",samm_logica.Aplicacion.f_bol_tablaMultiempresa("ter_sucursal")?samm_web.web.f_str_empresaActual():"");
                if (vDttSucursales.Rows.Count <= 0)
                {
                    // Fallback: branches linked to any client that has a contact record for this
                    // user.
                    vDttSucursales = ter_contacto_sucursal.f_dttter_contacto_sucursales(" ter_contacto_id_tercero in (select id_tercero from ter_contacto where id_usuario =  " + samm_web.web.f_int_usuarioActual() + " and active=1) ", "id_sucursal", "distinct id_sucursal", samm_logica.Aplicacion.f_bol_tablaMultiempresa("ter_sucursal") ? samm_web.web.f_str_empresaActual() : "");
                }
                if (vDttSucursales.Rows.Count > 0)
                {
                    // For example, branches 4 and 9 with column "id" give "id in (4,9)".
                    varFiltro = p_str_columna + " in (" + samm_logica.Miscelanea.f_str_campoToComas(vDttSucursales, "id_sucursal", ",") + ")";
                }
            }
            return varFiltro;
        }
        protected void rbl_esAIU_SelectedIndexChanged(object sender, EventArgs e)
        {
            rbl_esAIUSeleccionar();
        }
        /// <summary>
        /// The value rows tr_valorA, tr_valorI and tr_valorU are hidden on every call. The
        /// percentage rows show only when AIU is on (any value but "0"), and are then filled from
        /// configuration read with the fixed company code "01".
        /// </summary>
        public void rbl_esAIUSeleccionar()
        {
            this.tr_valorA.Visible = false;
            this.tr_valorI.Visible = false;
            this.tr_valorU.Visible = false;
            if (this.rbl_esAIU.SelectedValue == "0")
            {
                this.tr_porcentajeA.Visible = false;
                this.tr_porcentajeI.Visible = false;
                this.tr_porcentajeU.Visible = false;
            }
            else
            {
                this.tr_porcentajeA.Visible = true;
                this.tr_porcentajeI.Visible = true;
                this.tr_porcentajeU.Visible = true;
                DataTable varDttConfig = gen_config.f_dttgen_configes("config = 'porcentajeAdministracion' or config= 'porcentajeImprevistos' or config= 'porcentajeUtilidad' and modulo = 'documentos'",
                                                    "", "", "01");
                string config;
                // Each row's config name decides which percentage box gets its valor; rows with
                // any other name are ignored, and a box with no matching row keeps its text.
                foreach (DataRow dr in varDttConfig.Rows)
                {
                    config = Convert.ToString(dr["config"]);
                    if (config == "porcentajeAdministracion")
                    {
                        txt_procentajeA.Text = Convert.ToString(dr["valor"]);
                    }
                    if (config == "porcentajeImprevistos")
                    {
                        txt_procentajeI.Text = Convert.ToString(dr["valor"]);
                    }
                    if (config == "porcentajeUtilidad")
                    {
                        txt_procentajeU.Text = Convert.ToString(dr["valor"]);
                    }
                }
            }
        }
        /// <summary>
        /// Branch and client are taken from the equipment only while still -1, so a choice already
        /// made is not overwritten. The contact name always comes from the equipment, and the
        /// provider is the equipment's service third party.
        /// </summary>
        public void s_llenarcontroles(equ_equipo p_obj)
        {
            if (bus_sucursal.ValorSeleccionado == -1)
            {
                bus_sucursal.ValorSeleccionado = p_obj.a_int_id_sucursal;
            }
            if (bus_tercero_cliente.ValorSeleccionado == -1)
            {
                bus_tercero_cliente.ValorSeleccionado = p_obj.a_int_id_tercero;
            }
            this.txt_contacto.Text = p_obj.a_str_nombreContacto;
            bus_tercero_proveedor.ValorSeleccionado = samm_logica.Equipo.f_int_terceroServicio(p_obj);
        }
        /// <summary>
        /// Copies contact, position and e-mail from a chosen contact.
        /// </summary>
        public void s_llenarcontroles(ter_contacto p_obj)
        {
            this.txt_contacto.Text = p_obj.a_str_contacto;
            this.txt_cargo.Text = p_obj.a_str_cargo;
            this.txt_email.Text = p_obj.a_str_email;
        }
        protected void bus_equipo_seleccionar(object sender, EventArgs e)
        {
            s_bus_equipo((a_int_idRegistroSeleccionado == 0));
        }
        /// <summary>
        /// The selector value may hold several comma-separated ids, and only the first is used; for
        /// example "12,15" loads contact 12. This happens only for a new record in Adicion state.
        /// </summary>
        protected void busContactos_seleccionar(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.busContactos.ValorSeleccionado) && this.a_int_idRegistroSeleccionado == 0
                & this.a_enu_estadoFormulario == samm_logica.enu_estadoFormulario.Adicion)
            {
                this.s_llenarcontroles(new ter_contacto(Convert.ToInt32(this.busContactos.ValorSeleccionado.Split(',')[0]), -1));
            }
        }
        /// <summary>
        /// After the branch cascade, a new record with a branch in Adicion or Consulta state takes
        /// contact and e-mail from the branch. Otherwise the "src" document is loaded, and for an
        /// FSO the equipment is cleared and limited to rental-detail items with estadoalquiler 1 or
        /// 2 inside the user's branches.
        /// </summary>
        protected void bus_sucursal_seleccionar(object sender, EventArgs e)
        {
            s_bus_sucursal((a_int_idRegistroSeleccionado == 0));
            if (a_int_idRegistroSeleccionado == 0 & bus_sucursal.ValorSeleccionado > 0 & (a_enu_estadoFormulario == samm_logica.enu_estadoFormulario.Adicion || a_enu_estadoFormulario == samm_logica.enu_estadoFormulario.Consulta))
            {
                s_llenarcontroles(new ter_sucursal(bus_sucursal.ValorSeleccionado, -1));
            }
            else
            {
                // A missing "src" makes Convert.ToInt32 return 0 for the null string; a
                // non-numeric value throws FormatException.
                doc_documento vObjDoc = new doc_documento(Convert.ToInt32(Request.QueryString["src"]), -1);
                if (vObjDoc.a_int_id_tipodocumento() == (int)(samm_logica.enu_tipoDocumento.FSO))
                {
                    bus_equipo.s_limpiar();
                    doc_documento_alquiler vObjDocAlq = new doc_documento_alquiler(vObjDoc.a_int_id, -1);
                    bus_equipo.a_str_filtros = "id in (select id_equipo from equ_detalleAlquiler where active = 1 and [id_documento.alquiler] = " + vObjDocAlq.a_int_id + " and estadoalquiler Between 1 and 2) and " + f_str_filtroSucursal("id_sucursal");
                }
            }
        }
        /// <summary>
        /// Making the priority selector post back is what lets bus_prioridadDocumento_seleccionar
        /// recompute the deadline on the server.
        /// </summary>
        private void s_habilitarCalculoFechaLimite()
        {
            this.bus_prioridadDocumento.a_bol_postBack = true;
        }
        /// <summary>
        /// Sets only the temporary contact filter; callers bind busContactos afterwards.
        /// </summary>
        private void s_filtroContacto(string p_str_filtro)
        {
            this.busContactos.a_str_filtroTemporal = p_str_filtro;
        }
        /// <summary>
        /// Lists the requests of the chosen equipment and, when asked, fills the form from it.
        /// </summary>
        public void s_bus_equipo(bool p_bol_llenarControles)
        {
            // The request list eqSols is rebound for the chosen equipment before any filling.
            this.eqSols.a_int_idEquipo = bus_equipo.ValorSeleccionado;
            this.eqSols.s_enlazar();
            if (p_bol_llenarControles)
            {
                s_llenarcontroles(new equ_equipo(bus_equipo.ValorSeleccionado, -1));
            }
        }
        /// <summary>
        /// Limits the equipment to the chosen branch and the contacts to its active contacts (child
        /// users: no branch restriction), and flags a blocked branch.
        /// </summary>
        public void s_bus_sucursal(bool p_bol_llenarControles)
        {
            // Unlike s_bus_tercero, the equipment filter is replaced by the branch condition
            // alone.
            bus_equipo.a_str_parametros = ("&ter=" + bus_tercero_cliente.ValorSeleccionado + "&suc=" + bus_sucursal.ValorSeleccionado + "&sol=1");
            busContactos.a_str_parametros = ("&ter=" + bus_tercero_cliente.ValorSeleccionado + "&suc=" + bus_sucursal.ValorSeleccionado);
            bus_equipo.a_str_filtros = "id_sucursal=" + bus_sucursal.ValorSeleccionado;
            bus_equipo.s_enlazar();
            ter_sucursal vObjSucursal = new ter_sucursal(bus_sucursal.ValorSeleccionado, -1);
            // The label's visibility doubles as the blocked test, and the text is built only when
            // the label is shown.
            lbl_sucursalBloqueado.Visible = vObjSucursal.a_int_id_estadoTercero > (int)(samm_logica.enu_estadoTercero.Habilitado);
            if (lbl_sucursalBloqueado.Visible)
            {
                lbl_sucursalBloqueado.Text = samm_web.web.f_str_textoDesdeArchivoRecurso("res_etiquetas_ort", "sucursalBloqueado") + new ter_estadoTercero(vObjSucursal.a_int_id_estadoTercero, -1).a_str_estadoTercero;
            }
            if (samm_logica.Aplicacion.f_bol_usuarioHijo(samm_web.web.f_int_usuarioActual()))
            {
                s_filtroContacto("");
            }
            else
            {
                s_filtroContacto(" id in (select id_contacto from ter_contacto_sucursal where active =1 and id_sucursal=" + bus_sucursal.ValorSeleccionado + " )  ");
            }
            busContactos.s_enlazar();
        }
        /// <summary>
        /// Copies contact and e-mail from the chosen branch; position is left unchanged.
        /// </summary>
        public void s_llenarcontroles(ter_sucursal p_obj)
        {
            this.txt_contacto.Text = p_obj.a_str_contacto;
            this.txt_email.Text = p_obj.a_str_email;
        }
        /// <summary>
        /// Takes the client of the "src" document and lists the quote subtypes with no default.
        /// </summary>
        private void s_precargarInfo()
        {
            // Reached only when "src" is non-empty; a non-numeric value makes Convert.ToInt32
            // throw FormatException.
            doc_documento vObjDoc = new doc_documento(Convert.ToInt32(Request.QueryString["src"]), -1);
            bus_tercero_cliente.ValorSeleccionado = vObjDoc.a_int_id_tercero_cliente;
            // Runs the full client cascade, so branches, equipment and contacts follow the source
            // document's client.
            s_bus_tercero(true);
            bus_subtipoDocumento.a_str_filtros = base.f_str_obtenerFiltroDocumento(samm_logica.enu_tipoDocumento.Cotizacion);
            bus_subtipoDocumento.s_enlazar();
        }
    }
}
