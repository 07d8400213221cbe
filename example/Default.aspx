<%@ Page Language="C#" %>
<%@ Import Namespace="SOLLARA.ST_ExamBiz" %>
<script runat="server">
	void ST_Register(object sender, EventArgs e)
	{
		ST_User user = new ST_User();
		int userid;
		if (user.ST_IsUserExist(ST_Name.Text))
		{
			ST_Message.Text = "That name is taken.";
		}
		else
		{
			user.ST_InsertUserInfo(ST_Name.Text, ST_Pass.Text, out userid);
			ST_Message.Text = "Registered with id " + userid + ".";
		}
	}

	void ST_SignIn(object sender, EventArgs e)
	{
		ST_Auth auth = new ST_Auth();
		int userid;
		if (ST_Name.Text != "" && auth.ST_Login(ST_Name.Text, ST_Pass.Text, out userid))
		{
			ST_Identity identity = new ST_Identity(ST_Name.Text, userid);
			identity.Roles = auth.ST_LoginType(ST_Name.Text)[0];
			identity.Save();
			Response.Redirect(Request.Path);
		}
		else
		{
			ST_Message.Text = "Sign-in failed.";
		}
	}

	void Page_PreRender(object sender, EventArgs e)
	{
		ST_Identity identity = new ST_Identity(ST_Name.Text);
		ST_Principal principal = new ST_Principal(identity, new string[] { identity.Roles });
		ST_Status.Text = identity.IsAuthenticated
			? Server.HtmlEncode("Signed in: " + identity.Name + ", id " + identity.UserID + ", role " + identity.Roles + ", administrator: " + principal.IsInRole("Administrators"))
			: "Nobody is signed in.";
	}
</script>
<html>
<body>
	<form runat="server">
		<p><asp:Label id="ST_Status" runat="server" /></p>
		<p>Name <asp:TextBox id="ST_Name" runat="server" /> Password <asp:TextBox id="ST_Pass" TextMode="Password" runat="server" /></p>
		<p><asp:Button Text="Register" OnClick="ST_Register" runat="server" /> <asp:Button Text="Sign in" OnClick="ST_SignIn" runat="server" /></p>
		<p><asp:Label id="ST_Message" runat="server" /></p>
	</form>
</body>
</html>
