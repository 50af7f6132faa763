<%@ Page Language="C#" MasterPageFile="~/_layouts/application.master" %>
<%-- Stand-in for SharePoint 2010's page of a web's features: activate or deactivate each one found in the hive. --%>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Xml.Linq" %>
<%@ Import Namespace="Microsoft.SharePoint" %>
<%@ Import Namespace="Microsoft.SharePoint.Utilities" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack) Bind();
    }

    void Bind()
    {
        features.DataSource = Directory.GetDirectories(SPUtility.GetGenericSetupPath("TEMPLATE/FEATURES"))
            .Select(d => XDocument.Load(Path.Combine(d, "Feature.xml")).Root)
            .Select(f => new { Id = (string)f.Attribute("Id"), Title = (string)f.Attribute("Title"), Active = SPContext.Current.Web.Features[new Guid((string)f.Attribute("Id"))] != null });
        features.DataBind();
    }

    protected void Toggle(object sender, CommandEventArgs e)
    {
        var id = new Guid((string)e.CommandArgument);
        SPFeatureCollection webFeatures = SPContext.Current.Web.Features;
        if (webFeatures[id] == null) webFeatures.Add(id);
        else webFeatures.Remove(id);
        Bind();
    }
</script>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">Site Features</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitleInTitleArea" runat="server">Site Features</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
    <asp:Repeater ID="features" runat="server">
        <ItemTemplate>
            <p><%# Eval("Title") %> <asp:Button runat="server" Text='<%# (bool)Eval("Active") ? "Deactivate" : "Activate" %>' CommandArgument='<%# Eval("Id") %>' OnCommand="Toggle" /></p>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
