/*
 * Runs xUnit checks on the quote form. Each test opens the page as a numbered user with a query
 * string, may post one field change under its posted name, and compares the shown values, the list
 * options or the raw HTML. The expected texts and numbers depend on the site's data.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace pruebas
{
    /// <summary>
    /// IClassFixture makes xUnit build one sitio and hand it to every test in this class.
    /// </summary>
    public class cotizacion : IClassFixture<sitio>
    {
        private sitio a_obj_sitio;

        public cotizacion(sitio p_obj_sitio)
        {
            a_obj_sitio = p_obj_sitio;
        }

        private navegador f_obj_abrir(int p_int_usuario, string p_str_consulta)
        {
            return new navegador(a_obj_sitio).s_abrir(p_int_usuario, p_str_consulta);
        }

        [Fact]
        public void s_desdeOtCuyoOrigenEsCotizacion()
        {
            navegador vObjPagina = f_obj_abrir(1, "gen=3");
            Assert.Equal(new[] { "Cliente Uno", "Carla", "Sede Norte", "Compresor", "30 días", "1", "Cotización de servicio", "COS" },
                vObjPagina.f_arr_mostrados("bus_tercero_cliente", "bus_usuario_asesor", "bus_sucursal", "bus_equipo", "txt_validez", "txt_version", "bus_subtipoDocumento", "txt_prefijo"));
        }

        [Fact]
        public void s_desdeCotizacionSiguienteVersion()
        {
            // Documento.f_int_versionCotizacion adds one to the highest version among quote 1 and
            // the quotes generated from it, so a highest stored version of 2 yields 3.
            Assert.Equal("3", f_obj_abrir(1, "gen=1").f_str_mostrado("txt_version"));
        }

        [Fact]
        public void s_desdeSolicitudDeClienteNoAsignado()
        {
            Assert.Equal(new[] { "", "Ana", "Sede Dos", "Motor" }, f_obj_abrir(1, "gen=4").f_arr_mostrados("bus_tercero_cliente", "bus_usuario_asesor", "bus_sucursal", "bus_equipo"));
            // When user 2 opens the same request, bus_usuario_asesor is left empty.
            Assert.Equal("", f_obj_abrir(2, "gen=4").f_str_mostrado("bus_usuario_asesor"));
        }

        [Fact]
        public void s_cotizacionExistenteFechaSegunEstado()
        {
            // The pattern picks the rendered input whose id contains the date box's _valor child;
            // Adicion must render it disabled and Consulta must not.
            Assert.Contains("disabled", Regex.Match(f_obj_abrir(1, "id=1&estado=Adicion").a_str_html, "<input[^>]*fec_fecha_fh_valor[^>]*>").Value);
            Assert.DoesNotContain("disabled", Regex.Match(f_obj_abrir(1, "id=1&estado=Consulta").a_str_html, "<input[^>]*fec_fecha_fh_valor[^>]*>").Value);
        }

        [Fact]
        public void s_subtipoCambiaPrefijoYPrioridades()
        {
            // The posted name is the list's UniqueID: the control id followed by $valor.
            navegador vObjPagina = f_obj_abrir(1, "").s_enviar("bus_subtipoDocumento$valor", "2");
            Assert.Equal("COR", vObjPagina.f_str_mostrado("txt_prefijo"));
            // The leading "" is the "-1" item that s_enlazar adds on each bind; the rest come
            // sorted by their text, as in Alta, Baja, Media.
            Assert.Equal(new[] { "", "Alta" }, vObjPagina.f_arr_opciones("bus_prioridadDocumento"));
            vObjPagina.s_enviar("bus_subtipoDocumento$valor", "1");
            Assert.Equal("COS", vObjPagina.f_str_mostrado("txt_prefijo"));
            Assert.Equal(new[] { "", "Alta", "Baja", "Media" }, vObjPagina.f_arr_opciones("bus_prioridadDocumento"));
        }

        [Fact]
        public void s_clienteLlenaSucursalYContacto()
        {
            Assert.Equal(new[] { "Sede Norte", "Pedro Uno", "pedro@uno.co" },
                f_obj_abrir(1, "").s_enviar("bus_tercero_cliente$valor", "1").f_arr_mostrados("bus_sucursal", "txt_contacto", "txt_email"));
            // With no client, a commercial user with associated clients sees only the associated branches.
            navegador vObjPagina = f_obj_abrir(1, "gen=3").s_enviar("bus_tercero_cliente$valor", "-1");
            Assert.Equal(new[] { "", "Sede Norte" }, vObjPagina.f_arr_opciones("bus_sucursal"));
            // With the client set to -1, the branch picker shows its empty item.
            Assert.Equal("", vObjPagina.f_str_mostrado("bus_sucursal"));
        }

        [Fact]
        public void s_clienteBloqueadoAvisoCortado()
        {
            navegador vObjPagina = f_obj_abrir(2, "id=1&estado=Consulta").s_enviar("bus_tercero_cliente$valor", "2");
            // Captures the span's opening tag and its text up to the next tag.
            string vStrAviso = Regex.Match(vObjPagina.a_str_html, "<span id=\"frm_lbl_clienteBloqueado\"[^>]*>[^<]*").Value;
            // The visible text is cut and ends in "..", while the title attribute keeps the full
            // message.
            Assert.EndsWith(">Cliente bloqueado: Bloqueado por ..", vStrAviso);
            Assert.Equal("Cliente bloqueado: Bloqueado por cartera vencida", navegador.f_str_atributo(vStrAviso, "title"));
            Assert.Equal("Sede Dos", vObjPagina.f_str_mostrado("bus_sucursal"));
        }

        [Fact]
        public void s_prioridadCalculaFechaLimite()
        {
            navegador vObjPagina = f_obj_abrir(1, "").s_enviar("fec_fecha_fh$valor", "2026-01-01 02:00").s_enviar("bus_prioridadDocumento$valor", "2");
            // f_dat_fechaLimite adds the priority's response time in hours, so moving 02:00 to
            // 02:00 on the next day means priority 2 holds 24.
            Assert.Equal("2026-01-02 02:00", vObjPagina.f_str_mostrado("fec_fechaLimite_fh"));
        }

        [Fact]
        public void s_aiuMuestraPorcentajes()
        {
            navegador vObjPagina = f_obj_abrir(1, "").s_enviar("rbl_esAIU", "1");
            Assert.Equal(new[] { "10", "5", "8" }, vObjPagina.f_arr_mostrados("txt_procentajeA", "txt_procentajeI", "txt_procentajeU"));
            // The hidden value rows must not appear in the HTML at all, and choosing 0 removes the
            // percentage rows as well.
            Assert.DoesNotContain("tr_valorA", vObjPagina.a_str_html);
            Assert.DoesNotContain("tr_porcentajeA", vObjPagina.s_enviar("rbl_esAIU", "0").a_str_html);
        }

        [Fact]
        public void s_equipoListaSolicitudesYLlena()
        {
            navegador vObjPagina = f_obj_abrir(1, "").s_enviar("bus_equipo$valor", "1");
            // Matches the link that lnk_Documento builds: the request number as the text and the
            // quote page with gen set to its id as the target.
            Assert.Contains("href=\"cotizacion.aspx?gen=5\">SOL-2</a>", vObjPagina.a_str_html);
            Assert.Equal(new[] { "Jorge Planta", "Proveedor SA", "Cliente Uno", "Sede Norte" },
                vObjPagina.f_arr_mostrados("txt_contacto", "bus_tercero_proveedor", "bus_tercero_cliente", "bus_sucursal"));
        }

        [Fact]
        public void s_contactoLlenaDatos()
        {
            Assert.Equal(new[] { "Sonia Sur", "Compras", "sonia@uno.co" },
                f_obj_abrir(1, "").s_enviar("busContactos$valor", "2").f_arr_mostrados("txt_contacto", "txt_cargo", "txt_email"));
        }

        [Fact]
        public void s_sucursalLlenaContactoOLimitaEquiposDeFso()
        {
            Assert.Equal(new[] { "Rosa Sur", "rosa@uno.co" }, f_obj_abrir(1, "").s_enviar("bus_sucursal$valor", "2").f_arr_mostrados("txt_contacto", "txt_email"));
            // User 2 opening record 1 with src=6 sees only one piece of equipment for branch 1.
            Assert.Equal(new[] { "", "Bomba" }, f_obj_abrir(2, "id=1&src=6").s_enviar("bus_sucursal$valor", "1").f_arr_opciones("bus_equipo"));
        }

        [Fact]
        public void s_origenPrecargaCliente()
        {
            // src=1 preloads the client and the branch, while the subtype and the prefix stay
            // empty.
            Assert.Equal(new[] { "Cliente Uno", "Sede Norte", "", "" },
                f_obj_abrir(1, "src=1").f_arr_mostrados("bus_tercero_cliente", "bus_sucursal", "bus_subtipoDocumento", "txt_prefijo"));
        }
    }
}
