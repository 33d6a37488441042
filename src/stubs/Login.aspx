<%-- Stand-in for the site's sign-in: signs in the client named by ?ClientId= and opens the Combined Portfolio report. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        FTWebControl.SessionManager.GetLoggedinUser = new FT.GenericBL.User { ClientId = Request.QueryString["ClientId"] };
        Response.Redirect("~/Reports/CombinedPortfolio.aspx");
    }
</script>
