/*
 * Carries the signed-in user's name, numeric id and role string, and keeps them in a
 * forms-authentication cookie named ST_Rights. Save packs Roles, Name and UserID into the ticket's
 * user data as "roles|name|id|", encrypts the ticket and adds the cookie to the response. The
 * single-argument constructor later decrypts that cookie from the request and splits the same
 * string back into the three fields. Both paths need a current HttpContext.
 */
namespace SOLLARA.ST_ExamBiz
{
	using System;
	using System.Data.SqlClient;
	using System.Security.Principal;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.ApplicationBlocks.Data;

	/// <summary>
	/// Summary description for ST_Identity.
	/// </summary>
	public class ST_Identity: IIdentity
	{
		protected string _name;
		protected int _userID = 0;
		/// <summary>
		/// Starts empty, so Save writes nothing before the first bar when no role was assigned.
		/// </summary>
		private string _Roles="";

		// 初始化类（从cookie）
		public ST_Identity(string username)
		{

			// 通过cookie初始化角色
			HttpCookie authCookie = HttpContext.Current.Request.Cookies["ST_Rights"];			
			// A missing cookie gives a null ticket. An expired ticket or blank user data leaves
			// _name null and _userID 0, so IsAuthenticated is false.
			FormsAuthenticationTicket ticket = authCookie == null ? null : FormsAuthentication.Decrypt(authCookie.Value);
			if(ticket != null && !ticket.Expired)
			{
				// 获取用户数据
				string roles = ticket.UserData;
				
				if(roles != null && roles.Trim() != string.Empty)
				{
					// For user data "User|name1|7|", Split gives four parts: "User", "name1", "7"
					// and "". Index 0 is the role, 1 the name and 2 the id 7; the trailing empty
					// element left by Save's final bar is ignored.
					string[] arrRoles = roles.Split('|');
					_Roles = arrRoles[0];
					_name = arrRoles[1];
					_userID =System.Convert.ToInt32(arrRoles[2]);
				}
			}
		}


		// 初始化类
		public ST_Identity(string name, int userID)
		{
			
			if(name == null)
			{
				throw new ArgumentNullException( "name" );
			}

			_name = name;
			_userID = userID;
			
		}
		/// <summary>
		/// The ticket lasts 60 minutes from now, is not persistent and records Name as its user
		/// name. No expiry is set on the cookie itself.
		/// </summary>
		public void Save()
		{
			string roles; 
			
			roles=string.Empty;
			roles += Roles + "|";
			roles += Name + "|";
			roles += UserID + "|";

			// Create the cookie.　Create a new ticket
			FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(
				1, Name, DateTime.Now, DateTime.Now.AddMinutes(60), false, roles,@"/");
							
			// Write the cookie
			HttpCookie cookie = new HttpCookie("ST_Rights", FormsAuthentication.Encrypt(ticket));
			HttpContext.Current.Response.Cookies.Add(cookie);
		}			

		public bool IsAuthenticated
		{
			get
			{
				// A null or empty name counts as not authenticated, whatever UserID holds.
				return _name != null && !_name.Equals("");
			}
		}
		public string AuthenticationType
		{
			get
			{
				return "form";
			}
		}

		/// <summary>
		/// Gets the user name.
		/// </summary>
		/// <value>The user name.</value>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		public int UserID
		{
			get
			{
				return _userID;
			}
		}
		
		/// <summary>
		/// Gets or sets the user roles.
		/// </summary>
		public string Roles
		{
			get
			{
				return _Roles;
			}
			set
			{
				_Roles = value;
			}
		}
	}

}
