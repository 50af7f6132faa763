<%@ Page Language="C#" MasterPageFile="~/_layouts/application.master" %>
<%-- Stand-in for SharePoint 2010's list item form (?List={id}&ID=n): each field of the item through its FieldRenderingControl. --%>
<%@ Import Namespace="Microsoft.SharePoint" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        foreach (SPField field in SPContext.Current.Item.Fields)
        {
            var row = new TableRow();
            row.Cells.Add(new TableCell { Text = HttpUtility.HtmlEncode(field.Title) });
            var value = new TableCell();
            value.Controls.Add(field.FieldRenderingControl);
            row.Cells.Add(value);
            fields.Rows.Add(row);
        }
    }
</script>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">Item</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
    <asp:Table ID="fields" runat="server" />
</asp:Content>
