<%@ Control Language="C#" Inherits="Aldelin.Web.UI.DataBaseTableOperationUserControl" %>
<script runat="server">
    protected void Page_Init(object sender, EventArgs e)
    {
        // The text boxes below are the columns of the table.
        DataBaseTable = "Article";
    }
</script>
标题: <asp:TextBox ID="Title" runat="server" /><br />
正文: <asp:TextBox ID="Body" runat="server" TextMode="MultiLine" /><br />
