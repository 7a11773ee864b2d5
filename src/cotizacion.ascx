<%@ Control Language="C#" Inherits="samm_componentes.controles_seg_doc_documento_cotizacion" %>
<%@ Register TagPrefix="samm" Namespace="samm_componentes" Assembly="sitio" %>
<table>
    <tr><td>Documento generador</td><td><samm:buscador ID="bus_documento" runat="server" a_str_tabla="doc_documento" a_str_campoTexto="numero" /></td></tr>
    <tr><td>Subtipo</td><td><samm:buscador ID="bus_subtipoDocumento" runat="server" a_str_tabla="doc_subtipoDocumento" a_str_campoTexto="subtipoDocumento" a_bol_postBack="true" OnSeleccionar="bus_subtipoDocumento_seleccionar" /></td></tr>
    <tr><td>Prefijo</td><td><asp:TextBox ID="txt_prefijo" runat="server" /></td></tr>
    <tr><td>Número</td><td><asp:TextBox ID="txt_documento_numero" runat="server" /></td></tr>
    <tr><td>Versión</td><td><asp:TextBox ID="txt_version" runat="server" /></td></tr>
    <tr><td>Fecha</td><td><samm:fecha ID="fec_fecha_fh" runat="server" /></td></tr>
    <tr><td>Fecha sugerida</td><td><samm:fecha ID="fec_fechaSugerida_fh" runat="server" /></td></tr>
    <tr><td>Cliente</td><td><samm:buscador ID="bus_tercero_cliente" runat="server" a_str_tabla="ter_tercero" a_str_campoTexto="tercero" OnSeleccionar="bus_tercero_cliente_seleccionar" />
        <asp:Label ID="lbl_clienteBloqueado" runat="server" Visible="false" /></td></tr>
    <tr><td>Sucursal</td><td><samm:buscador ID="bus_sucursal" runat="server" a_str_tabla="ter_sucursal" a_str_campoTexto="sucursal" a_bol_postBack="true" OnSeleccionar="bus_sucursal_seleccionar" />
        <asp:Label ID="lbl_sucursalBloqueado" runat="server" Visible="false" /></td></tr>
    <tr><td>Equipo</td><td><samm:buscador ID="bus_equipo" runat="server" a_str_tabla="equ_equipo" a_str_campoTexto="equipo" a_bol_postBack="true" OnSeleccionar="bus_equipo_seleccionar" /></td></tr>
    <tr><td>Solicitudes del equipo</td><td><samm:lnk_Documento ID="eqSols" runat="server" /></td></tr>
    <tr><td>Contactos</td><td><samm:buscadorMultiple ID="busContactos" runat="server" a_str_tabla="ter_contacto" a_str_campoTexto="contacto" a_bol_postBack="true" OnSeleccionar="busContactos_seleccionar" /></td></tr>
    <tr><td>Contacto</td><td><asp:TextBox ID="txt_contacto" runat="server" /></td></tr>
    <tr><td>Cargo</td><td><asp:TextBox ID="txt_cargo" runat="server" /></td></tr>
    <tr><td>Correo</td><td><asp:TextBox ID="txt_email" runat="server" /></td></tr>
    <tr><td>Asesor</td><td><samm:buscador ID="bus_usuario_asesor" runat="server" a_str_tabla="seg_usuario" a_str_campoTexto="usuario" /></td></tr>
    <tr><td>Proveedor del servicio</td><td><samm:buscador ID="bus_tercero_proveedor" runat="server" a_str_tabla="ter_tercero" a_str_campoTexto="tercero" /></td></tr>
    <tr><td>Prioridad</td><td><samm:buscador ID="bus_prioridadDocumento" runat="server" a_str_tabla="doc_prioridadDocumento" a_str_campoTexto="prioridadDocumento" OnSeleccionar="bus_prioridadDocumento_seleccionar" /></td></tr>
    <tr><td>Fecha límite</td><td><samm:fecha ID="fec_fechaLimite_fh" runat="server" /></td></tr>
    <tr><td>Validez</td><td><asp:TextBox ID="txt_validez" runat="server" /></td></tr>
    <tr><td>AIU</td><td><asp:RadioButtonList ID="rbl_esAIU" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rbl_esAIU_SelectedIndexChanged" RepeatDirection="Horizontal">
        <asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Sí</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr id="tr_porcentajeA" runat="server"><td>% Administración</td><td><asp:TextBox ID="txt_procentajeA" runat="server" /></td></tr>
    <tr id="tr_porcentajeI" runat="server"><td>% Imprevistos</td><td><asp:TextBox ID="txt_procentajeI" runat="server" /></td></tr>
    <tr id="tr_porcentajeU" runat="server"><td>% Utilidad</td><td><asp:TextBox ID="txt_procentajeU" runat="server" /></td></tr>
    <tr id="tr_valorA" runat="server"><td>Valor administración</td><td></td></tr>
    <tr id="tr_valorI" runat="server"><td>Valor imprevistos</td><td></td></tr>
    <tr id="tr_valorU" runat="server"><td>Valor utilidad</td><td></td></tr>
    <tr><td>Subtotal</td><td><asp:TextBox ID="txt_subtotal" runat="server" /></td></tr>
    <tr><td>Descuento</td><td><asp:TextBox ID="txt_descuento" runat="server" /></td></tr>
    <tr><td>IVA</td><td><asp:TextBox ID="txt_iva" runat="server" /></td></tr>
    <tr><td>Total</td><td><asp:TextBox ID="txt_total" runat="server" /></td></tr>
    <tr><td>Costo</td><td><asp:TextBox ID="txt_costo" runat="server" /></td></tr>
</table>
