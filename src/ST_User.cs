/*
 * Creates user rows, checks whether a name is taken, changes a password and reads a user row, each
 * through one SqlHelper call with the connection string read in the constructor. New users always
 * get the type 'User'. The name check is a separate method, so the insert itself does no duplicate
 * test.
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
	/// ST_User 的摘要说明。
	/// </summary>
	public class ST_User
	{
		private string st_ConnString;

		public ST_User()
		{
			st_ConnString = ConfigurationSettings.AppSettings["ConnString"];
		}
		private static SqlParameter ST_MakeParam(string name,string value)
		{
			return new SqlParameter(name,value == null ? string.Empty : value);
		}
		public void ST_InsertUserInfo(string ST_Name,string ST_Pass,out int ST_Userid)
		{
			string ST_SqlString;
			object ST_IdObject;

			// Both statements run as one batch, so scope_identity() returns the id generated by
			// this insert. ExecuteScalar hands back that value, for example 42, and int.Parse
			// turns it into the out parameter. A failed insert throws before the parse is reached.
			ST_SqlString = "insert ST_Users(ST_Name,ST_Pass,ST_Type) values(@ST_Name,@ST_Pass,'User');select scope_identity();";
			ST_IdObject = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteScalar(st_ConnString,CommandType.Text,ST_SqlString,ST_MakeParam("@ST_Name",ST_Name),ST_MakeParam("@ST_Pass",ST_Pass));

			ST_Userid = int.Parse(ST_IdObject.ToString());
		}
		public bool ST_IsUserExist(string ST_Name)
		{
			string ST_SqlString;
			object ST_UserCountobject;

			ST_SqlString = "select count(ST_Userid) from ST_Users where ST_Name=@ST_Name";
			ST_UserCountobject = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteScalar(st_ConnString,CommandType.Text,ST_SqlString,ST_MakeParam("@ST_Name",ST_Name));

			// count() always returns one row, so an unused name gives "0" and false, while any
			// count of one or more gives true.
			if(ST_UserCountobject != null && ST_UserCountobject.ToString() != "0")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		public void ST_UpdateUserInfo(string ST_Pass,int ST_UserID)
		{
			string ST_SqlString;

			// Changes only the password. An unknown id updates no rows and raises no error.
			ST_SqlString = "update ST_Users set ST_Pass=@ST_Pass where ST_UserID=" + ST_UserID;
			Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(st_ConnString,CommandType.Text,ST_SqlString,ST_MakeParam("@ST_Pass",ST_Pass));
		}
		public DataSet ST_GetUserInfo(int ST_UserID)
		{
			string ST_SqlString;
			DataSet ds;

			// The result holds every column of the matching user row, or an empty table for an
			// unknown id.
			ST_SqlString = "select * from ST_Users where ST_UserID=" + ST_UserID;
			ds = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(st_ConnString,CommandType.Text,ST_SqlString);

			return ds;
		}
	}
}
