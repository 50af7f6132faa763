<%@ Page Language="C#" MasterPageFile="~/_layouts/application.master" %>
<%-- Stand-in for SharePoint 2010's All Site Content: each list of the web with its id, and its items with links to their form. --%>
<%@ Import Namespace="Microsoft.SharePoint" %>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">All Site Content</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitleInTitleArea" runat="server">All Site Content</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
<% foreach (SPList list in SPContext.Current.Web.Lists) { %>
    <h3 id="<%= list.ID %>"><%= HttpUtility.HtmlEncode(list.Title) %></h3>
    <ul>
    <% foreach (SPListItem item in list.Items) { %>
        <li><a href="../<%= HttpUtility.HtmlAttributeEncode(item.File.Url) %>"><%= HttpUtility.HtmlEncode(item.File.Name) %></a>
            <a href="listform.aspx?List=<%= list.ID %>&amp;ID=<%= item.ID %>"><%= HttpUtility.HtmlEncode(item.Title ?? "(no title)") %></a></li>
    <% } %>
    </ul>
<% } %>
</asp:Content>
