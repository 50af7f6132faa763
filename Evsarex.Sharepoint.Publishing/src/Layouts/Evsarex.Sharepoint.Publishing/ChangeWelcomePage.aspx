<%@ Assembly Name="Evsarex.Sharepoint.Publishing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=76ac3abf0faf5e48" %>
<%@ Page Language="C#" Inherits="Evsarex.Sharepoint.Publishing.ChangeWelcomePage" MasterPageFile="~/_layouts/application.master" %>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">
    <asp:Literal ID="litChangeWelcomePage" runat="server" Text="<%$Resources:FenbeVo,changeWelcomePage%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitleInTitleArea" runat="server">
    <asp:Literal ID="litChangeWelcomePage1" runat="server" Text="<%$Resources:FenbeVo,changeWelcomePage%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
    <table>
        <tr>
            <td>
                <h3><asp:Literal ID="litWelcome" runat="server" Text="<%$Resources:FenbeVo,welcome%>" /></h3>
                <asp:Literal ID="litWelcomeDescription" runat="server" Text="<%$Resources:FenbeVo,welcomeDescription%>" />
            </td>
            <td>
                <asp:Literal ID="litwelkom" runat="server" Text="<%$Resources:FenbeVo,welkom%>" /><br />
                <asp:Literal ID="Literal1" runat="server" Text="<%$Resources:FenbeVo,url%>" />
                <asp:TextBox ID="tbxWelcomePageUrl" runat="server" Width="300" />
                <input type="button" id="iptBrowse" runat="server" value="<%$Resources:FenbeVo,browse%>"
                    onclick="SP.UI.ModalDialog.showModalDialog({ url: 'UrlPicker.aspx', dialogReturnValueCallback: function (result, value) { if (result == SP.UI.DialogResult.OK) document.getElementById('ctl00_PlaceHolderMain_tbxWelcomePageUrl').value = value; } });" />
            </td>
        </tr>
    </table>
    <asp:Button ID="btnOk" runat="server" Text="<%$Resources:FenbeVo,ok%>" OnClick="SetWelcomePage" />
    <asp:Button ID="btnCancel" runat="server" Text="<%$Resources:FenbeVo,cancel%>" OnClick="DoCancel" />
</asp:Content>
