/*
 * Stores, edits, soft-deletes and reads multiple-choice questions, each with a description, four
 * answers, a right answer and a course id. Every method builds one SQL statement and runs it
 * through SqlHelper with the connection string read in the constructor. Text fields are passed as
 * parameters, while integer ids are appended to the statement. Deletion only sets ST_IsDeleted to
 * 1, and every read filters on ST_IsDeleted=0, so deleted questions leave all results but stay in
 * the table. ST_GetTenQuestionInfo draws a random set for one course.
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
	/// ST_Question 的摘要说明。
	/// </summary>
	public class ST_Question
	{
		private string st_ConnString;

		public ST_Question()
		{
			st_ConnString = ConfigurationSettings.AppSettings["ConnString"];
		}

		/// <summary>
		/// Replaces null with an empty string, so an omitted answer is stored as an empty value.
		/// </summary>
		private static SqlParameter ST_MakeParam(string name,string value)
		{
			return new SqlParameter(name,value == null ? string.Empty : value);
		}

		public void ST_InsertQuestionInfo(string ST_QuestionDes,string ST_Answer1,string ST_Answer2,string ST_Answer3,string ST_Answer4,string ST_RightAnswer,int ST_CourseID)
		{
			string ST_SqlString;

			// The course id is wrapped in single quotes, so it reaches the database as a string
			// literal such as '3' and not as a parameter.
			ST_SqlString = "insert ST_QuestionInfo(ST_QuestionDes,ST_Answer1,ST_Answer2,ST_Answer3,ST_Answer4,ST_RightAnswer,ST_CourseID) values(@ST_QuestionDes,@ST_Answer1,@ST_Answer2,@ST_Answer3,@ST_Answer4,@ST_RightAnswer,'" + ST_CourseID + "')"; 
			Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(st_ConnString,CommandType.Text,ST_SqlString,
				ST_MakeParam("@ST_QuestionDes",ST_QuestionDes),
				ST_MakeParam("@ST_Answer1",ST_Answer1),
				ST_MakeParam("@ST_Answer2",ST_Answer2),
				ST_MakeParam("@ST_Answer3",ST_Answer3),
				ST_MakeParam("@ST_Answer4",ST_Answer4),
				ST_MakeParam("@ST_RightAnswer",ST_RightAnswer));
		}
		public void ST_UpdateQuestionInfo(string ST_QuestionDes,string ST_Answer1,string ST_Answer2,string ST_Answer3,string ST_Answer4,string ST_RightAnswer,int ST_CourseID,int ST_QuestionID)
		{
			string ST_SqlString;

			// Sets all six text columns and the course id together. A null answer overwrites the
			// old value with an empty string through ST_MakeParam.
			ST_SqlString = "update ST_QuestionInfo set ST_QuestionDes=@ST_QuestionDes,ST_Answer1=@ST_Answer1,ST_Answer2=@ST_Answer2,ST_Answer3=@ST_Answer3,ST_Answer4=@ST_Answer4,ST_RightAnswer=@ST_RightAnswer,ST_CourseID=" + ST_CourseID + " where ST_QuestionID=" + ST_QuestionID; 
			Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(st_ConnString,CommandType.Text,ST_SqlString,
				ST_MakeParam("@ST_QuestionDes",ST_QuestionDes),
				ST_MakeParam("@ST_Answer1",ST_Answer1),
				ST_MakeParam("@ST_Answer2",ST_Answer2),
				ST_MakeParam("@ST_Answer3",ST_Answer3),
				ST_MakeParam("@ST_Answer4",ST_Answer4),
				ST_MakeParam("@ST_RightAnswer",ST_RightAnswer));
		}
		public void ST_DeleteQuestionInfo(int ST_QuestionID)
		{
			string ST_SqlString;

			// Soft delete: once this flag is set, every read method here stops returning the row.
			ST_SqlString = "update ST_QuestionInfo set ST_IsDeleted=1 where  ST_QuestionID=" + ST_QuestionID; 
			Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(st_ConnString,CommandType.Text,ST_SqlString);
		}
		public DataSet ST_GetAllQuestionInfo(int ST_CourseID)
		{
			string ST_SqlString;
			DataSet ds;

			ST_SqlString = "select * from ST_QuestionInfo where ST_IsDeleted=0 and ST_CourseID=" + ST_CourseID;
			ds = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(st_ConnString,CommandType.Text,ST_SqlString);

			return ds;
		}
		public DataSet ST_GetTenQuestionInfo(int ST_CourseID)
		{
			string ST_SqlString;
			DataSet ds;

			// Ordering by newid() shuffles the rows on each call, and top 10 keeps the first ten.
			// A course with fewer than ten live questions returns all of them, in random order.
			ST_SqlString = "select top 10 * from ST_QuestionInfo where ST_IsDeleted=0 and ST_CourseID=" + ST_CourseID + " order by newid()";
			ds = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(st_ConnString,CommandType.Text,ST_SqlString);

			return ds;
		}
		public DataSet ST_GetQuestionInfo(int ST_QuestionID)
		{
			string ST_SqlString;
			DataSet ds;

			ST_SqlString = "select * from ST_QuestionInfo where ST_IsDeleted=0 and ST_QuestionID=" + ST_QuestionID;
			ds = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(st_ConnString,CommandType.Text,ST_SqlString);

			return ds;
		}
		/// <summary>
		/// Returns the live questions of every course, with no course filter.
		/// </summary>
		public DataSet ST_GetAllQuestionInfo()
		{
			string ST_SqlString;
			DataSet ds;

			ST_SqlString = "select * from ST_QuestionInfo where ST_IsDeleted=0";
			ds = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteDataset(st_ConnString,CommandType.Text,ST_SqlString);

			return ds;
		}
	}
}
