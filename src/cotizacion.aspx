<%@ Page Language="C#" Inherits="samm_web.FormularioDocumento" %>
<%@ Register TagPrefix="samm" TagName="cotizacion" Src="~/cotizacion.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Cotización</title></head>
<body>
    <form runat="server">
        <samm:cotizacion ID="frm" runat="server" />
    </form>
</body>
</html>
