/*
 * Checks sign-in credentials and looks up a user's type and id in the user table. Each method runs
 * one parameterized scalar query through SqlHelper, using the connection string read once in the
 * constructor. The methods share only that string, so they can be called in any order.
 */
namespace SOLLARA.ST_ExamBiz
{
	using System.Data;
	using System.Data.SqlClient;
	using System.Configuration;
	using System.Web;
	using System.Web.Security;
	using System.Web.Caching;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	/// ST_Auth 的摘要说明。
	/// </summary>
	public class ST_Auth
	{
		private string st_ConnString;

		public ST_Auth()
		{
			st_ConnString = ConfigurationSettings.AppSettings["ConnString"];
		}
		/// <summary>
		/// Sends an empty string in place of null, so a missing name or password still gives the
		/// query a value to compare.
		/// </summary>
		private static SqlParameter ST_MakeParam(string name,string value)
		{
			return new SqlParameter(name,value == null ? string.Empty : value);
		}
		/// <summary>
		/// Returns true and sets userid only when the query yields a non-empty value. With no
		/// matching row, ExecuteScalar returns null, so userid stays 0 and the result is false.
		/// int.Parse throws if the stored value is not an integer.
		/// </summary>
		public bool ST_Login(string st_name,string st_pass,out int userid)
		{
			userid = 0;

			string ST_SqlString;
			object ST_UserIdobject;

			ST_SqlString = "select st_userid from sT_Users where st_name=@st_name and st_pass=@st_pass";
			
			ST_UserIdobject = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteScalar(st_ConnString,CommandType.Text,ST_SqlString,ST_MakeParam("@st_name",st_name),ST_MakeParam("@st_pass",st_pass));

			if(ST_UserIdobject != null && ST_UserIdobject.ToString() != "")
			{
				userid = int.Parse(ST_UserIdobject.ToString());
				return true;
			}
			else
				return false;
		}
		public string[] ST_LoginType(string st_name)
		{
			string ST_SqlString;
			// The array always has exactly one slot. When the user is missing or the type reads
			// "0", slot 0 stays null and the array is not made empty.
			string[] rolestring = new string[1];
			
			ST_SqlString = "select st_type from ST_Users where st_name=@st_name";
			object ST_LoginTypeobject = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteScalar(st_ConnString,CommandType.Text,ST_SqlString,ST_MakeParam("@st_name",st_name));
			if (ST_LoginTypeobject != null && ST_LoginTypeobject.ToString() != "0")
			{
				rolestring[0] = ST_LoginTypeobject.ToString();		
			}

			return rolestring;
		}
		/// <summary>
		/// Returns -1 both when no row matches and when the stored value is "0".
		/// </summary>
		public int ST_LoginID(string st_name)
		{
			string ST_SqlString;
			ST_SqlString = "select st_id from sT_Users where st_name=@st_name";

			object ST_LoginIDobject = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteScalar(st_ConnString,CommandType.Text,ST_SqlString,ST_MakeParam("@st_name",st_name));

			if(ST_LoginIDobject != null && ST_LoginIDobject.ToString() != "0")
				return int.Parse(ST_LoginIDobject.ToString());
			else
				return -1;
			}
	}
}
