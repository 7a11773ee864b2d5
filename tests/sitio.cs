/*
 * Test helpers that run the site on a free loopback port and drive its pages over HTTP. sitio
 * picks a port, has bash copy src into a temporary folder, rebuild App_Data/datos.db from the two
 * SQL files and exec ./start, then polls cotizacion.aspx until it answers 200. navegador wraps an
 * HttpClient bound to that URL. s_abrir and s_enviar store the final page address and HTML through
 * s_leer, and the reading methods parse that stored HTML with regular expressions. So s_abrir must
 * run before s_enviar or any reader.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace pruebas
{
    // Serves a copy of the built site, with its own database made from esquema.sql and datos.sql, through ./start.
    public class sitio : IDisposable
    {
        public string a_str_url;
        /// <summary>
        /// A random name that does not yet exist, so cp -r creates it as the copy of src instead of
        /// nesting src inside it.
        /// </summary>
        private string a_str_carpeta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private Process a_obj_proceso;

        public sitio()
        {
            // Port 0 lets the system choose a free port; the listener is stopped so ./start can
            // bind that port itself.
            TcpListener vObjLibre = new TcpListener(IPAddress.Loopback, 0);
            vObjLibre.Start();
            int vIntPuerto = ((IPEndPoint)vObjLibre.LocalEndpoint).Port;
            vObjLibre.Stop();
            // The "-" becomes $0, so the folder is $1, the repository root four levels above the
            // build output is $2 and the port is $3. The && chain stops at the first failing step,
            // and exec lets ./start take over the bash process that Dispose kills with its
            // children.
            a_obj_proceso = Process.Start("bash", new[] { "-c", "cd \"$2\" && cp -r src \"$1\" && rm -f \"$1\"/App_Data/datos.db && cat src/App_Data/esquema.sql tests/datos.sql | sqlite3 \"$1\"/App_Data/datos.db && SITIO=\"$1\" exec ./start $3",
                "-", a_str_carpeta, Path.Combine(AppContext.BaseDirectory, "../../../.."), vIntPuerto.ToString() });
            a_str_url = "http://127.0.0.1:" + vIntPuerto + "/";
            // Tries up to 120 times about a second apart, with 0 meaning no connection yet; the
            // constructor returns even if 200 never came.
            for (int i = 0; i < 120 && new navegador(this).f_int_estado("cotizacion.aspx") != 200; i++)
            {
                Thread.Sleep(1000);
            }
        }

        public void Dispose()
        {
            a_obj_proceso.Kill(true);
            Directory.Delete(a_str_carpeta, true);
        }
    }

    // Signs in through ingreso.axd, opens the form and posts it back as a browser does.
    public class navegador
    {
        private HttpClient a_obj_cliente = new HttpClient();
        private string a_str_pagina;
        public string a_str_html;

        public navegador(sitio p_obj_sitio)
        {
            a_obj_cliente.BaseAddress = new Uri(p_obj_sitio.a_str_url);
        }

        public int f_int_estado(string p_str_ruta)
        {
            try
            {
                // A status such as 404 comes back as its number, while a refused connection
                // arrives wrapped in the AggregateException from .Result and gives 0.
                return (int)a_obj_cliente.GetAsync(p_str_ruta).Result.StatusCode;
            }
            catch (AggregateException)
            {
                return 0;
            }
        }

        public navegador s_abrir(int p_int_usuario, string p_str_consulta)
        {
            // The whole ReturnUrl is escaped so its own query stays one parameter; the client
            // follows the redirect, and s_leer records the page it lands on.
            s_leer(a_obj_cliente.GetAsync("ingreso.axd?usuario=" + p_int_usuario + "&ReturnUrl=" + Uri.EscapeDataString("cotizacion.aspx?" + p_str_consulta)).Result);
            return this;
        }

        // Posts every field with its current value, the control's new value, and the control as __EVENTTARGET.
        public navegador s_enviar(string p_str_control, string p_str_valor)
        {
            List<KeyValuePair<string, string>> vLstCampos = new List<KeyValuePair<string, string>>();
            // Disabled inputs and unchecked radios are left out, and an input without a value
            // posts "".
            foreach (Match vObjCampo in Regex.Matches(a_str_html, "<input([^>]*)>"))
            {
                string vStrTipo = f_str_atributo(vObjCampo.Value, "type");
                if (!vObjCampo.Value.Contains("disabled=") && (vStrTipo != "radio" || vObjCampo.Value.Contains("checked=")))
                {
                    vLstCampos.Add(new KeyValuePair<string, string>(f_str_atributo(vObjCampo.Value, "name"), f_str_atributo(vObjCampo.Value, "value") ?? ""));
                }
            }
            foreach (Match vObjLista in Regex.Matches(a_str_html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                // Matches only when selected comes before value in the option tag; each match adds
                // one pair.
                foreach (Match vObjOpcion in Regex.Matches(vObjLista.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\""))
                {
                    vLstCampos.Add(new KeyValuePair<string, string>(f_str_atributo(vObjLista.Groups[1].Value, "name"), vObjOpcion.Groups[1].Value));
                }
            }
            // Posted names use "frm$" while ids use "frm_", so control "x" posts as frm$x.
            string vStrNombre = "frm$" + p_str_control;
            // Drops earlier entries so the new value and the event target are each sent once.
            vLstCampos.RemoveAll(c => c.Key == vStrNombre || c.Key == "__EVENTTARGET");
            vLstCampos.Add(new KeyValuePair<string, string>(vStrNombre, p_str_valor));
            vLstCampos.Add(new KeyValuePair<string, string>("__EVENTTARGET", vStrNombre));
            s_leer(a_obj_cliente.PostAsync(a_str_pagina, new FormUrlEncodedContent(vLstCampos)).Result);
            return this;
        }

        // What a control shows: the text of a text box, the selected option of a list.
        public string f_str_mostrado(string p_str_id)
        {
            string[] vArrSeleccion = f_arr_opciones(p_str_id, "selected=\"selected\" ");
            // Selected options are joined, so "A" and "B" give "A,B". With no such list, it reads
            // the input with id frm_<id> or frm_<id>_valor, or gives "" if none exists.
            return vArrSeleccion != null ? string.Join(",", vArrSeleccion) : f_str_atributo(Regex.Match(a_str_html, "<input[^>]*id=\"frm_" + p_str_id + "(_valor)?\"[^>]*>").Value, "value") ?? "";
        }

        public string[] f_arr_mostrados(params string[] p_arr_ids)
        {
            return Array.ConvertAll(p_arr_ids, f_str_mostrado);
        }

        // The option texts of a list (null when there is no such list).
        public string[] f_arr_opciones(string p_str_id, string p_str_marca = "")
        {
            // The lazy match ends at the first </select> after the list's id.
            Match vObjLista = Regex.Match(a_str_html, "id=\"frm_" + p_str_id + "_valor\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
            if (!vObjLista.Success)
            {
                return null;
            }
            List<string> vLstTextos = new List<string>();
            // The mark is placed right after "<option ", so passing the selected attribute keeps
            // only options where it comes first.
            foreach (Match vObjOpcion in Regex.Matches(vObjLista.Groups[1].Value, "<option " + p_str_marca + "[^>]*>([^<]*)<"))
            {
                vLstTextos.Add(WebUtility.HtmlDecode(vObjOpcion.Groups[1].Value));
            }
            return vLstTextos.ToArray();
        }

        public static string f_str_atributo(string p_str_etiqueta, string p_str_nombre)
        {
            Match vObjValor = Regex.Match(p_str_etiqueta, "\\b" + p_str_nombre + "=\"([^\"]*)\"");
            // The value is HTML-decoded, so &amp; becomes &, and a missing attribute gives null.
            return vObjValor.Success ? WebUtility.HtmlDecode(vObjValor.Groups[1].Value) : null;
        }

        private void s_leer(HttpResponseMessage p_obj_respuesta)
        {
            // After redirects this is the final address, which the next s_enviar posts to.
            a_str_pagina = p_obj_respuesta.RequestMessage.RequestUri.ToString();
            a_str_html = p_obj_respuesta.Content.ReadAsStringAsync().Result;
        }
    }
}
