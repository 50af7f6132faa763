<%@ Assembly Name="Evsarex.Sharepoint.Publishing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=76ac3abf0faf5e48" %>
<%@ Page Language="C#" Inherits="Evsarex.Sharepoint.Publishing.ChangeMasterPage" MasterPageFile="~/_layouts/application.master" %>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">
    <asp:Literal ID="litChangeMasterPage" runat="server" Text="<%$Resources:FenbeVo,changeMasterPage%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitleInTitleArea" runat="server">
    <asp:Literal ID="litChangeMasterPage1" runat="server" Text="<%$Resources:FenbeVo,changeMasterPage%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
    <table>
        <tr>
            <td>
                <h3><asp:Literal ID="litSiteMasterPage" runat="server" Text="<%$Resources:FenbeVo,siteMasterPage%>" /></h3>
                <asp:Literal ID="litSiteMasterPageDescription" runat="server" Text="<%$Resources:FenbeVo,siteMasterPageDescription%>" />
            </td>
            <td>
                <asp:RadioButton ID="rdbInheritMaster" runat="server" GroupName="master" Text="Inherit the master page of the parent site" /><br />
                <asp:RadioButton ID="rdbSelectMaster" runat="server" GroupName="master" Text="Use this master page:" />
                <asp:DropDownList ID="ddlMasterPages" runat="server" />
            </td>
        </tr>
        <tr>
            <td>
                <h3><asp:Literal ID="litAlternateCSSuRL" runat="server" Text="<%$Resources:FenbeVo,alternateCSSuRL%>" /></h3>
                <asp:Literal ID="litAlternateCSSuRLDescription" runat="server" Text="<%$Resources:FenbeVo,alternateCSSuRLDescription%>" />
            </td>
            <td>
                <asp:RadioButton ID="rdbAltParentCss" runat="server" GroupName="css" Text="Inherit the alternate CSS URL of the parent site" /><br />
                <asp:RadioButton ID="rdbMSfDefaultCss" runat="server" GroupName="css" Text="Use the default style sheet" /><br />
                <asp:RadioButton ID="rdbSelectCss" runat="server" GroupName="css" Text="Use this style sheet:" />
                <asp:TextBox ID="tbxCssUrl" runat="server" Width="300" />
                <input type="button" id="iptBrowse" runat="server" value="<%$Resources:FenbeVo,browse%>"
                    onclick="SP.UI.ModalDialog.showModalDialog({ url: 'UrlPicker.aspx', dialogReturnValueCallback: function (result, value) { if (result == SP.UI.DialogResult.OK) document.getElementById('ctl00_PlaceHolderMain_tbxCssUrl').value = value; } });" />
            </td>
        </tr>
    </table>
    <asp:Button ID="btnok" runat="server" Text="<%$Resources:FenbeVo,ok%>" OnClick="SaveSettings" />
    <asp:Button ID="Button1" runat="server" Text="<%$Resources:FenbeVo,cancel%>" OnClick="DoCancel" />
</asp:Content>
