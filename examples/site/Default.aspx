<%@ Page Language="C#" Inherits="Aldelin.Web.UI.BasePage" %>
<%@ Register TagPrefix="aldelin" Namespace="Aldelin.Web.UI.Controls" Assembly="Aldelin" %>
<%@ Register TagPrefix="uc" TagName="Article" Src="~/Article.ascx" %>
<script runat="server">
    protected void Add_Click(object sender, EventArgs e)
    {
        Article.Add();
        Alert.Show("已添加, 最新 ID: " + Aldelin.Data.SqlServer.DbHelperSQL.Query("SELECT MAX([ID]) FROM [Article]").Tables[0].Rows[0][0]);
    }

    protected void Read_Click(object sender, EventArgs e)
    {
        Article.Read(int.Parse(Id.Text));
        Alert.Show("已读取 " + Id.Text);
    }

    protected void Update_Click(object sender, EventArgs e)
    {
        Article.Update(int.Parse(Id.Text));
        Alert.Show("已更新 " + Id.Text);
    }

    protected void Delete_Click(object sender, EventArgs e)
    {
        Article.Delete(Id.Text);
        Alert.Show("已删除 " + Id.Text);
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Aldelin 示例</title></head>
<body>
<form id="form1" runat="server">
    <aldelin:Alert ID="Alert" runat="server" />
    <uc:Article ID="Article" runat="server" />
    ID(删除时可用逗号分隔多个): <asp:TextBox ID="Id" runat="server" /><br />
    <asp:Button ID="AddButton" runat="server" Text="添加" OnClick="Add_Click" />
    <asp:Button ID="ReadButton" runat="server" Text="读取" OnClick="Read_Click" />
    <asp:Button ID="UpdateButton" runat="server" Text="更新" OnClick="Update_Click" />
    <asp:Button ID="DeleteButton" runat="server" Text="删除" OnClick="Delete_Click" />
</form>
</body>
</html>
