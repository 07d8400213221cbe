/*
 * Adds, renames, soft-deletes and reads course rows. Each method builds one SQL statement and runs
 * it through SqlHelper with the connection string read in the constructor. Deleting only sets
 * ST_IsDeleted to 1, and both read methods filter on ST_IsDeleted=0, so a deleted course no longer
 * appears in results but its row stays in the table. The course name is passed as a parameter,
 * while the integer id is appended to the statement text.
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
	/// ST_Course 的摘要说明。
	/// </summary>
	public class ST_Course
	{
		private string st_ConnString;

		public ST_Course()
		{
			st_ConnString = ConfigurationSettings.AppSettings["ConnString"];
		}

		/// <summary>
		/// Substitutes an empty string for null so every parameter carries a value.
		/// </summary>
		private static SqlParameter ST_MakeParam(string name,string value)
		{
			return new SqlParameter(name,value == null ? string.Empty : value);
		}
		
		public void ST_InsertCourseInfo(string ST_CourseName)
		{
			string ST_SqlString; 
			ST_SqlString = "insert ST_CourseInfo(ST_CourseName) values(@ST_CourseName)";
			Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(st_ConnString,CommandType.Text,ST_SqlString,ST_MakeParam("@ST_CourseName",ST_CourseName));
		}
		public void ST_UpdateCourseInfo(string ST_CourseName,int ST_CourseID)
		{
			string ST_SqlString;

			// The rename has no ST_IsDeleted filter, so it also applies to a soft-deleted course.
			// An id with no row changes nothing and raises no error.
			ST_SqlString = "update ST_CourseInfo set ST_CourseName=@ST_CourseName where ST_CourseID=" + ST_CourseID;
			Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(st_ConnString,CommandType.Text,ST_SqlString,ST_MakeParam("@ST_CourseName",ST_CourseName));
		}
		public void ST_DeleteCourseInfo(int ST_CourseID)
		{
			string ST_SqlString;

			ST_SqlString = "update ST_CourseInfo set ST_IsDeleted=1 where  ST_CourseID=" + ST_CourseID;
			Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(st_ConnString,CommandType.Text,ST_SqlString);
		}
		/// <summary>
		/// Returns a DataSet whose first table holds the live rows with that id. For a deleted or
		/// unknown id, that table is empty.
		/// </summary>
		public DataSet ST_GetCourseInfo(int ST_CourseID)
		{
			string ST_SqlString;
			DataSet ds;

			ST_SqlString = "select * from ST_CourseInfo where ST_IsDeleted=0 and ST_CourseID=" + ST_CourseID;
			ds = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(st_ConnString,CommandType.Text,ST_SqlString);

			return ds;
		}
		public DataSet ST_GetAllCourseInfo()
		{
			string ST_SqlString;
			DataSet ds;

			ST_SqlString = "select * from ST_CourseInfo where ST_IsDeleted=0";
			ds = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(st_ConnString,CommandType.Text,ST_SqlString);

			return ds;
		}
	}
}
