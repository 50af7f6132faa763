<%@ Assembly Name="Evsarex.Sharepoint.Publishing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=76ac3abf0faf5e48" %>
<%@ Page Language="C#" Inherits="Evsarex.Sharepoint.Publishing.CreatePage" MasterPageFile="~/_layouts/application.master" %>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">
    <asp:Literal ID="litCreatePage" runat="server" Text="<%$Resources:FenbeVo,createPage%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitleInTitleArea" runat="server">
    <asp:Literal ID="litCreatePage1" runat="server" Text="<%$Resources:FenbeVo,createPage%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
    <table>
        <tr>
            <td>
                <h3><asp:Literal ID="litPageTitleandDescription" runat="server" Text="<%$Resources:FenbeVo,pageTitleandDescription%>" /></h3>
                <asp:Literal ID="litEnterPageDetails" runat="server" Text="<%$Resources:FenbeVo,enterPageDetails%>" />
            </td>
            <td>
                <asp:Literal ID="litTitle" runat="server" Text="<%$Resources:FenbeVo,titel%>" />
                <asp:TextBox ID="tbxTitle" runat="server" /><br />
                <asp:Literal ID="litDescription" runat="server" Text="<%$Resources:FenbeVo,descrip%>" />
                <asp:TextBox ID="tbxDescription" runat="server" TextMode="MultiLine" /><br />
                <asp:Literal ID="litURLName" runat="server" Text="<%$Resources:FenbeVo,uRLName%>" />
                <asp:Literal ID="litPages" runat="server" Text="<%$Resources:FenbeVo,pages%>" />/<asp:TextBox ID="tbxPageUrlName" runat="server" />.aspx<br />
                <asp:Literal ID="litAlertMsg" runat="server" Text="<%$Resources:FenbeVo,alertMsg%>" />
                <asp:Literal ID="litAlertMsg1" runat="server" Text="<%$Resources:FenbeVo,alertMsg1%>" />
                <asp:Literal ID="litAlertMsg2" runat="server" Text="<%$Resources:FenbeVo,alertMsg2%>" />
            </td>
        </tr>
        <tr>
            <td>
                <h3><asp:Literal ID="litPageLayout" runat="server" Text="<%$Resources:FenbeVo,pageLayout%>" /></h3>
                <asp:Literal ID="litCreatePageDescription" runat="server" Text="<%$Resources:FenbeVo,createPageDescription%>" />
            </td>
            <td>
                <asp:Literal ID="litSelectPageLayout" runat="server" Text="<%$Resources:FenbeVo,selectPageLayout%>" /><br />
                <asp:ListBox ID="lstbxPageTemplatePicker" runat="server" Rows="6" /><br />
                <asp:Label ID="lblMessage" runat="server" />
            </td>
        </tr>
    </table>
    <asp:Button ID="btnCreatePage" runat="server" Text="<%$Resources:FenbeVo,create%>" OnClick="CreateNewPage" />
    <asp:Button ID="btnCancel" runat="server" Text="<%$Resources:FenbeVo,cancel%>" OnClick="DoCancel" />
</asp:Content>
