// Stand-in for the sign-in of the larger program, which is not part of this project.
// ingreso.axd?usuario=N[&empresa=01][&ReturnUrl=...] signs user N in and goes on to ReturnUrl.
using System.Web;
using System.Web.SessionState;

namespace samm_web
{
    public class ingreso : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext p_obj_contexto)
        {
            p_obj_contexto.Session["id_usuario"] = p_obj_contexto.Request.QueryString["usuario"];
            p_obj_contexto.Session["empresa"] = p_obj_contexto.Request.QueryString["empresa"] ?? "01";
            p_obj_contexto.Response.Redirect(p_obj_contexto.Request.QueryString["ReturnUrl"] ?? "cotizacion.aspx");
        }
    }
}
