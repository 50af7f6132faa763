<%@ Assembly Name="Evsarex.Sharepoint.Publishing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=76ac3abf0faf5e48" %>
<%@ Page Language="C#" Inherits="Evsarex.Sharepoint.Publishing.NewPageLayout" MasterPageFile="~/_layouts/application.master" %>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">
    <asp:Literal ID="litNewPageLayout" runat="server" Text="<%$Resources:FenbeVo,newPageLayout%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitleInTitleArea" runat="server">
    <asp:Literal ID="litNewPageLayout1" runat="server" Text="<%$Resources:FenbeVo,newPageLayout%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
    <table>
        <tr>
            <td>
                <h3><asp:Literal ID="litAssociatedContentType" runat="server" Text="<%$Resources:FenbeVo,associatedContentType%>" /></h3>
                <asp:Literal ID="litNewPageLayoutDescription" runat="server" Text="<%$Resources:FenbeVo,newPageLayoutDescription%>" />
            </td>
            <td>
                <asp:Literal ID="litContentTypeGroup" runat="server" Text="<%$Resources:FenbeVo,contentTypeGroup%>" /><br />
                <asp:DropDownList ID="ddlContentGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlContentGroup_SelectedIndexChanged" /><br />
                <asp:Literal ID="litContentTypeName" runat="server" Text="<%$Resources:FenbeVo,contentTypeName%>" /><br />
                <asp:DropDownList ID="ddlContentName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlContentName_SelectedIndexChanged" /><br />
                <asp:Literal ID="litDescript" runat="server" Text="<%$Resources:FenbeVo,descrip%>" />
                <asp:Label ID="lblContentTypeDescription" runat="server" /><br />
                <a id="lnkNewContentType" runat="server"><asp:Literal ID="litNewSiteContent" runat="server" Text="<%$Resources:FenbeVo,createNewSiteContentType%>" /></a>
            </td>
        </tr>
        <tr>
            <td>
                <h3><asp:Literal ID="litPageLayoutDescript" runat="server" Text="<%$Resources:FenbeVo,pageLayoutDescript%>" /></h3>
                <asp:Literal ID="litPageLayoutDetails" runat="server" Text="<%$Resources:FenbeVo,pageLayoutDescription%>" />
            </td>
            <td>
                <asp:Literal ID="litURLName" runat="server" Text="<%$Resources:FenbeVo,uRLName%>" />
                <asp:TextBox ID="tbxUrlName" runat="server" />.aspx<br />
                <asp:Literal ID="litAlertMsg" runat="server" Text="<%$Resources:FenbeVo,alertMsg%>" />
                <asp:Literal ID="litAlertMsg1" runat="server" Text="<%$Resources:FenbeVo,alertMsg1%>" /><br />
                <asp:Literal ID="litWelcome" runat="server" Text="<%$Resources:FenbeVo,pageLayoutDetails%>" /><br />
                <asp:Literal ID="litTitlee" runat="server" Text="<%$Resources:FenbeVo,titel%>" />
                <asp:TextBox ID="tbxTitle" runat="server" /><br />
                <asp:Literal ID="litDecri" runat="server" Text="<%$Resources:FenbeVo,descrip%>" />
                <asp:TextBox ID="tbxDesc" runat="server" TextMode="MultiLine" />
            </td>
        </tr>
    </table>
    <asp:Button ID="btnOk" runat="server" Text="<%$Resources:FenbeVo,ok%>" OnClick="CreatePageLayout" />
    <asp:Button ID="btnCancl" runat="server" Text="<%$Resources:FenbeVo,cancel%>" OnClick="DoCancel" />
</asp:Content>
