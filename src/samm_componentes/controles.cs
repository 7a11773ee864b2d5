/*
 * Provides the server controls that the quote form is built from. controlFormulario wraps one
 * input with a RequiredFieldValidator and keeps the disabled, required and validation-group
 * settings in view state, applying them at PreRender. lista fills a list from a table through
 * tabla.f_dtt_listar and keeps the selection in view state as a comma-separated string. That
 * string is applied to the items each time the list is bound, and is read back on each user change
 * before seleccionar fires. buscador and buscadorMultiple expose the selection as an int or a
 * string, fecha reads and writes a date in a text box, and lnk_Documento lists links from a query.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.UI.WebControls;
using capadatos;

namespace samm_componentes
{
    // Base of the pickers and the date box: one input, which can be disabled and required in a validation group.
    public abstract class controlFormulario : CompositeControl
    {
        protected WebControl a_obj_entrada;
        private RequiredFieldValidator a_obj_validador = new RequiredFieldValidator();

        /// <summary>
        /// p_str_valorVacio becomes the validator's InitialValue, so a required control fails while
        /// its input still holds that value: "-1" for the lists and "" for the date box.
        /// </summary>
        protected controlFormulario(WebControl p_obj_entrada, string p_str_valorVacio)
        {
            a_obj_entrada = p_obj_entrada;
            // Inside this naming container the input posts under the control's id followed by
            // $valor, such as bus_tercero_cliente$valor, and its client id ends in _valor.
            a_obj_entrada.ID = "valor";
            a_obj_validador.ControlToValidate = "valor";
            a_obj_validador.InitialValue = p_str_valorVacio;
            a_obj_validador.Text = "*";
        }

        public bool a_bol_deshabilitar
        {
            get { return (bool?)ViewState["deshabilitar"] ?? false; }
            set { ViewState["deshabilitar"] = value; }
        }

        public bool a_bln_obligatorio
        {
            get { return (bool?)ViewState["obligatorio"] ?? false; }
            set { ViewState["obligatorio"] = value; }
        }

        public string a_str_grupoValidacion
        {
            get { return (string)ViewState["grupo"]; }
            set { ViewState["grupo"] = value; }
        }

        protected override void CreateChildControls()
        {
            Controls.Add(a_obj_entrada);
            Controls.Add(a_obj_validador);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // These are applied at PreRender, so settings that an earlier event handler changes
            // take effect in the same response.
            a_obj_entrada.Enabled = !a_bol_deshabilitar;
            a_obj_validador.Visible = a_bln_obligatorio;
            a_obj_validador.ValidationGroup = a_str_grupoValidacion;
        }
    }

    // A list over a_str_tabla showing a_str_campoTexto. The value is kept in view state and selected
    // once the list is bound; a value that the bound list lacks becomes none.
    public abstract class lista : controlFormulario
    {
        private ListControl a_obj_lista;
        private string a_str_valorVacio;
        public event EventHandler seleccionar;

        protected lista(ListControl p_obj_lista, string p_str_valorVacio) : base(p_obj_lista, "-1")
        {
            a_obj_lista = p_obj_lista;
            a_str_valorVacio = p_str_valorVacio;
            a_obj_lista.SelectedIndexChanged += s_cambiar;
        }

        public string a_str_tabla { get; set; }
        public string a_str_campoTexto { get; set; }

        public string a_str_filtros
        {
            get { return (string)ViewState["filtros"]; }
            set { ViewState["filtros"] = value; }
        }

        public string a_str_filtroTemporal
        {
            get { return (string)ViewState["filtroTemporal"]; }
            set { ViewState["filtroTemporal"] = value; }
        }

        public bool a_bol_postBack
        {
            get { return (bool?)ViewState["postBack"] ?? false; }
            set { ViewState["postBack"] = value; }
        }

        // Kept for the search window and the tree of the larger program.
        public string a_str_parametros
        {
            get { return (string)ViewState["parametros"]; }
            set { ViewState["parametros"] = value; }
        }

        public string a_str_clientIDTxtPrefijo
        {
            get { return (string)ViewState["clientIDTxtPrefijo"]; }
            set { ViewState["clientIDTxtPrefijo"] = value; }
        }

        public bool a_bol_recursivoTodoelArbol
        {
            get { return (bool?)ViewState["recursivoTodoelArbol"] ?? false; }
            set { ViewState["recursivoTodoelArbol"] = value; }
        }

        public bool a_bol_recursivArbol
        {
            get { return (bool?)ViewState["recursivArbol"] ?? false; }
            set { ViewState["recursivArbol"] = value; }
        }

        /// <summary>
        /// Remembers across postbacks that the items were already filled, so OnPreRender does not
        /// query again.
        /// </summary>
        private bool a_bol_enlazado
        {
            get { return (bool?)ViewState["enlazado"] ?? false; }
            set { ViewState["enlazado"] = value; }
        }

        /// <summary>
        /// The setter reapplies the selection only once the list is bound; before that, the value
        /// waits in view state for s_enlazar.
        /// </summary>
        protected string a_str_valor
        {
            get { return (string)ViewState["valor"] ?? a_str_valorVacio; }
            set
            {
                ViewState["valor"] = value;
                if (a_bol_enlazado)
                {
                    s_seleccionar();
                }
            }
        }

        public string TextoSeleccionado
        {
            get { return a_obj_lista.SelectedItem == null ? "" : a_obj_lista.SelectedItem.Text; }
        }

        // Binds the list with (a_str_filtros) and (a_str_filtroTemporal) and selects the value again.
        public void s_enlazar()
        {
            EnsureChildControls();
            // Starting from 1=1 lets each filter be appended with and; a_str_filtros
            // "id_tipoDocumento=2" gives "1=1 and (id_tipoDocumento=2)".
            string vStrFiltro = "1=1";
            if (!string.IsNullOrEmpty(a_str_filtros))
            {
                vStrFiltro += " and (" + a_str_filtros + ")";
            }
            if (!string.IsNullOrEmpty(a_str_filtroTemporal))
            {
                vStrFiltro += " and (" + a_str_filtroTemporal + ")";
            }
            a_obj_lista.Items.Clear();
            // The blank first item carries "-1", the same value that the validator treats as
            // empty.
            a_obj_lista.Items.Add(new ListItem("", "-1"));
            // Selects "id, text", ordered by the text field and with no company filter, so column
            // 0 is the value and column 1 the text, and the options come out sorted by their text.
            foreach (DataRow vObjFila in tabla.f_dtt_listar(a_str_tabla, vStrFiltro, a_str_campoTexto, "id, " + a_str_campoTexto, "").Rows)
            {
                a_obj_lista.Items.Add(new ListItem(Convert.ToString(vObjFila[1]), Convert.ToString(vObjFila[0])));
            }
            a_bol_enlazado = true;
            s_seleccionar();
        }

        // Empties the list and its value; it binds itself again before rendering.
        public void s_limpiar()
        {
            EnsureChildControls();
            a_obj_lista.Items.Clear();
            a_bol_enlazado = false;
            // Clearing the stored value makes a_str_valor fall back to the empty value, and the
            // cleared flag makes OnPreRender bind the list again.
            ViewState["valor"] = null;
        }

        private void s_seleccionar()
        {
            // Commas on both sides match whole ids: value "1,12" becomes ",1,12,", which contains
            // ",1," and ",12," but not ",2,".
            string vStrValores = "," + a_str_valor + ",";
            foreach (ListItem vObjItem in a_obj_lista.Items)
            {
                vObjItem.Selected = vStrValores.Contains("," + vObjItem.Value + ",");
            }
            // Storing what actually got selected turns a value absent from the list into the empty
            // value; a buscador holding 7 with no item 7 reads back -1.
            ViewState["valor"] = f_str_leerSeleccion();
        }

        private string f_str_leerSeleccion()
        {
            string vStrValores = string.Join(",", a_obj_lista.Items.Cast<ListItem>().Where(vObjItem => vObjItem.Selected).Select(vObjItem => vObjItem.Value));
            // Selected values are joined in list order, and a list with nothing selected gives the
            // empty value.
            return vStrValores.Length > 0 ? vStrValores : a_str_valorVacio;
        }

        private void s_cambiar(object sender, EventArgs e)
        {
            // The new selection is stored before seleccionar fires, so handlers already see it in
            // ValorSeleccionado.
            ViewState["valor"] = f_str_leerSeleccion();
            if (seleccionar != null)
            {
                seleccionar(this, e);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!a_bol_enlazado)
            {
                // Lists that nobody bound, or that s_limpiar cleared, are bound here after the
                // event handlers have run, so the filters those handlers set are used.
                s_enlazar();
            }
            a_obj_lista.AutoPostBack = a_bol_postBack;
            // Mono renders a disabled list without the attribute.
            a_obj_lista.Attributes.Remove("disabled");
            if (a_bol_deshabilitar)
            {
                a_obj_lista.Attributes.Add("disabled", "disabled");
            }
        }
    }

    // Drop-down picker; ValorSeleccionado is the chosen id, -1 for none.
    public class buscador : lista
    {
        public buscador() : base(new DropDownList(), "-1") { }

        public int ValorSeleccionado
        {
            get { return Convert.ToInt32(a_str_valor); }
            set { a_str_valor = value.ToString(); }
        }
    }

    // Multi-select picker; ValorSeleccionado is the chosen ids, comma-separated.
    public class buscadorMultiple : lista
    {
        /// <summary>
        /// The empty value is "", so a list with nothing selected reads as an empty string.
        /// </summary>
        public buscadorMultiple() : base(new ListBox { SelectionMode = ListSelectionMode.Multiple }, "") { }

        public string ValorSeleccionado
        {
            get { return a_str_valor; }
            set { a_str_valor = value; }
        }
    }

    // Text box for a date and time (yyyy-MM-dd HH:mm); DateTime.MinValue when empty.
    public class fecha : controlFormulario
    {
        public fecha() : base(new TextBox(), "") { }

        public DateTime FechaSeleccionada
        {
            get
            {
                DateTime res;
                // Any text that fails invariant-culture parsing, including an empty box, gives
                // DateTime.MinValue.
                return DateTime.TryParse(((TextBox)a_obj_entrada).Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out res) ? res : DateTime.MinValue;
            }
            set
            {
                // Makes sure the text box has been added as a child before its text is set.
                EnsureChildControls();
                ((TextBox)a_obj_entrada).Text = value.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            }
        }
    }

    // Links to the requests of an equipment (-1 lists none), each opening a quote generated from it.
    public class lnk_Documento : BulletedList
    {
        public lnk_Documento()
        {
            // In HyperLink mode each item's Value is rendered as the link target.
            DisplayMode = BulletedListDisplayMode.HyperLink;
        }

        public int a_int_idEquipo
        {
            get { return (int?)ViewState["idEquipo"] ?? -1; }
            set { ViewState["idEquipo"] = value; }
        }

        public void s_enlazar()
        {
            Items.Clear();
            // The request ids for the equipment come from doc_documento.solicitud, and their
            // numbers come from doc_documento.
            foreach (DataRow vObjFila in tabla.f_dtt_consulta("select id, numero from doc_documento where id in (select id from [doc_documento.solicitud] where id_equipo = @p0)", a_int_idEquipo).Rows)
            {
                // The link carries the request id as gen, which
                // formularioASCX.a_int_idDocumentoGen reads on the quote page.
                Items.Add(new ListItem(Convert.ToString(vObjFila["numero"]), "cotizacion.aspx?gen=" + vObjFila["id"]));
            }
        }
    }
}
