/*
 * Tests ST_Identity's cookie round trip inside an ASP.NET application host, and ST_Principal's
 * role checks. ApplicationHost.CreateApplicationHost loads ST_Host in a new application domain
 * from the bin folder of the given directory, so the test first copies its DLLs there. ST_Host
 * derives from MarshalByRefObject so the test can call it across that domain boundary. Each of its
 * methods sets HttpContext.Current to a fresh fake request before touching the identity.
 */
namespace SOLLARA.ST_ExamBiz.Tests
{
	using System;
	using System.IO;
	using System.Web;
	using System.Web.Hosting;
	using System.Web.Security;
	using Xunit;

	public class ST_IdentityTests
	{
		public class ST_Host : MarshalByRefObject
		{
			public string ST_SignIn(string name, int userid, string roles)
			{
				// The response written by Save is read back from this context's Response.Cookies.
				HttpContext.Current = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter()));
				ST_Identity identity = new ST_Identity(name, userid);
				identity.Roles = roles;
				identity.Save();
				return HttpContext.Current.Response.Cookies["ST_Rights"].Value;
			}

			public string ST_Expired(string roles)
			{
				// The ticket was issued 70 minutes ago and expired 10 minutes ago. It is encrypted
				// with the host's own keys, so only its expiry should make it fail.
				return FormsAuthentication.Encrypt(new FormsAuthenticationTicket(1, "ann", DateTime.Now.AddMinutes(-70), DateTime.Now.AddMinutes(-10), false, roles, "/"));
			}

			public string ST_Read(string cookie)
			{
				HttpContext.Current = new HttpContext(new ST_CookieRequest(cookie));
				// The test expects this one-argument constructor to fill the name, id and roles
				// from the current request's ST_Rights cookie.
				ST_Identity identity = new ST_Identity("");
				return identity.Name + "|" + identity.UserID + "|" + identity.Roles + "|" + identity.IsAuthenticated;
			}
		}

		private class ST_CookieRequest : SimpleWorkerRequest
		{
			private string _cookie;

			public ST_CookieRequest(string cookie) : base("", "", new StringWriter())
			{
				_cookie = cookie;
			}

			public override string GetKnownRequestHeader(int index)
			{
				// A null cookie sends no cookie header at all.
				return index == HeaderCookie && _cookie != null ? "ST_Rights=" + _cookie : base.GetKnownRequestHeader(index);
			}
		}

		[Fact]
		public void ST_SavedCookieGivesTheIdentityBackOnALaterRequest()
		{
			string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(Path.Combine(directory, "bin"));
			foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				File.Copy(dll, Path.Combine(directory, "bin", Path.GetFileName(dll)));
			}
			ST_Host host = (ST_Host)ApplicationHost.CreateApplicationHost(typeof(ST_Host), "/", directory);
			string cookie = host.ST_SignIn("ann", 7, "User");
			Assert.Equal("ann|7|User|True", host.ST_Read(cookie));
			// No cookie, an expired ticket, and a cookie of the right length made of zero bytes
			// must all give an empty name, id 0, no roles and no authentication.
			Assert.Equal("|0||False", host.ST_Read(null));
			Assert.Equal("|0||False", host.ST_Read(host.ST_Expired("User|ann|7|")));
			Assert.Equal("|0||False", host.ST_Read(Convert.ToBase64String(new byte[Convert.FromBase64String(cookie).Length])));
		}

		[Fact]
		public void ST_IsInRoleMatchesRoles()
		{
			ST_Identity identity = new ST_Identity("ann", 7);
			// Role names match without regard to case. Administrators also pass a Teachers check,
			// null roles match nothing, and an empty role name throws ArgumentNullException.
			Assert.True(new ST_Principal(identity, new string[] { "User" }).IsInRole("uSER"));
			Assert.False(new ST_Principal(identity, new string[] { "User" }).IsInRole("Teachers"));
			Assert.True(new ST_Principal(identity, new string[] { "Administrators" }).IsInRole("Teachers"));
			Assert.False(new ST_Principal(identity, null).IsInRole("User"));
			Assert.Throws<ArgumentNullException>(() => new ST_Principal(identity, new string[] { "User" }).IsInRole(""));
		}
	}
}
