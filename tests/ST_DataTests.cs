/*
 * xUnit tests drive ST_User, ST_Auth, ST_Course and ST_Question against one SQLite database that
 * the static constructor rebuilds once per run. All tests share that database and nothing is
 * cleaned up between them. Each test therefore uses its own user names and its own course numbers
 * (100, 200, 201), so rows from other tests cannot change its counts. The helpers register a user
 * and turn the first table of a returned DataSet into rows.
 */
namespace SOLLARA.ST_ExamBiz.Tests
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.IO;
	using System.Linq;
	using Microsoft.ApplicationBlocks.Data;
	using Xunit;

	public class ST_DataTests
	{
		/// <summary>
		/// Runs once before the first test. It deletes any ST_Exam.db left in the output folder,
		/// then runs the whole ST_ExamBiz.sql script through ExecuteNonQuery on the ConnString
		/// connection.
		/// </summary>
		static ST_DataTests()
		{
			string directory = AppDomain.CurrentDomain.BaseDirectory;
			File.Delete(Path.Combine(directory, "ST_Exam.db"));
			SqlHelper.ExecuteNonQuery(ConfigurationSettings.AppSettings["ConnString"], CommandType.Text, File.ReadAllText(Path.Combine(directory, "ST_ExamBiz.sql")));
		}

		private static int ST_Register(string name, string pass)
		{
			int userid;
			// ST_InsertUserInfo hands back the new user's id only through its out parameter.
			new ST_User().ST_InsertUserInfo(name, pass, out userid);
			return userid;
		}

		private static DataRow[] ST_Rows(DataSet ds)
		{
			// Select with no filter returns every row of the first table as an array. The tests
			// never look at any later table.
			return ds.Tables[0].Select();
		}

		[Fact]
		public void ST_RegisterGivesEachUserItsOwnId()
		{
			Assert.NotEqual(ST_Register("reg1", "p1"), ST_Register("reg2", "p2"));
			ST_User user = new ST_User();
			Assert.True(user.ST_IsUserExist("reg1"));
			Assert.True(user.ST_IsUserExist("reg2"));
			Assert.False(user.ST_IsUserExist("unknown"));
		}

		[Fact]
		public void ST_LoginChecksThePassword()
		{
			int id = ST_Register("login", "right");
			int userid;
			Assert.True(new ST_Auth().ST_Login("login", "right", out userid));
			Assert.Equal(id, userid);
			Assert.False(new ST_Auth().ST_Login("login", "wrong", out userid));
		}

		[Fact]
		public void ST_LoginTypeAndIdComeFromTheUser()
		{
			int id = ST_Register("typed", "pass");
			ST_Auth auth = new ST_Auth();
			Assert.Equal(new string[] { "User" }, auth.ST_LoginType("typed"));
			Assert.Equal(id, auth.ST_LoginID("typed"));
			// A name with no user gives -1, not 0 or an exception.
			Assert.Equal(-1, auth.ST_LoginID("unknown"));
		}

		[Fact]
		public void ST_ChangedPasswordAloneSignsIn()
		{
			int id = ST_Register("changer", "old");
			new ST_User().ST_UpdateUserInfo("new", id);
			int userid;
			Assert.False(new ST_Auth().ST_Login("changer", "old", out userid));
			Assert.True(new ST_Auth().ST_Login("changer", "new", out userid));
		}

		[Fact]
		public void ST_GetUserInfoGivesThatUser()
		{
			ST_Register("other", "x");
			int id = ST_Register("reader", "secret");
			DataRow row = ST_Rows(new ST_User().ST_GetUserInfo(id)).Single();
			Assert.Equal("reader", row["ST_Name"]);
			Assert.Equal("secret", row["ST_Pass"]);
			Assert.Equal("User", row["ST_Type"]);
		}

		[Fact]
		public void ST_CoursesAreAddedRenamedAndDeleted()
		{
			ST_Course course = new ST_Course();
			course.ST_InsertCourseInfo("Maths");
			course.ST_InsertCourseInfo("History");
			DataRow[] added = ST_Rows(course.ST_GetAllCourseInfo());
			// Ids are looked up by name because the shared course table may already hold rows from
			// other runs of this test class.
			int maths = Convert.ToInt32(added.Single(r => r["ST_CourseName"].Equals("Maths"))["ST_CourseID"]);
			int history = Convert.ToInt32(added.Single(r => r["ST_CourseName"].Equals("History"))["ST_CourseID"]);
			course.ST_UpdateCourseInfo("Algebra", maths);
			course.ST_DeleteCourseInfo(history);
			string[] names = ST_Rows(course.ST_GetAllCourseInfo()).Select(r => (string)r["ST_CourseName"]).ToArray();
			Assert.Contains("Algebra", names);
			Assert.DoesNotContain("Maths", names);
			Assert.DoesNotContain("History", names);
			Assert.Empty(ST_Rows(course.ST_GetCourseInfo(history)));
			Assert.Equal("Algebra", ST_Rows(course.ST_GetCourseInfo(maths)).Single()["ST_CourseName"]);
		}

		[Fact]
		public void ST_QuestionsAreAddedEditedAndDeleted()
		{
			ST_Question question = new ST_Question();
			question.ST_InsertQuestionInfo("1+1?", "1", "2", "3", "4", "B", 100);
			question.ST_InsertQuestionInfo("2+2?", "1", "2", "3", "4", "D", 100);
			DataRow[] added = ST_Rows(question.ST_GetAllQuestionInfo(100));
			// Either row may be kept. The later checks only need the two ids to differ and both
			// rows to belong to course 100.
			int kept = Convert.ToInt32(added[0]["ST_QuestionID"]);
			int deleted = Convert.ToInt32(added[1]["ST_QuestionID"]);
			question.ST_UpdateQuestionInfo("3-1?", "0", "1", "2", "3", "C", 100, kept);
			question.ST_DeleteQuestionInfo(deleted);
			// Course 100 must now hold exactly one question, so a deleted question must drop out
			// of the per-course list, not only out of ST_GetQuestionInfo.
			Assert.Equal("3-1?", ST_Rows(question.ST_GetAllQuestionInfo(100)).Single()["ST_QuestionDes"]);
			Assert.Equal("C", ST_Rows(question.ST_GetQuestionInfo(kept)).Single()["ST_RightAnswer"]);
			Assert.Empty(ST_Rows(question.ST_GetQuestionInfo(deleted)));
			DataRow[] all = ST_Rows(question.ST_GetAllQuestionInfo());
			Assert.Contains(all, r => r["ST_QuestionDes"].Equals("3-1?"));
			Assert.DoesNotContain(all, r => Convert.ToInt32(r["ST_QuestionID"]) == deleted);
		}

		[Fact]
		public void ST_TenQuestionPaperIsDrawnFromLiveQuestionsOfTheCourse()
		{
			ST_Question question = new ST_Question();
			// Inserting 13 and deleting one leaves 12 live questions in course 200. That is more
			// than ten, so the paper has to choose among them, and none of the 13 in course 201
			// may appear.
			for (int i = 0; i < 13; i++)
			{
				question.ST_InsertQuestionInfo("paper " + i, "a", "b", "c", "d", "A", 200);
				question.ST_InsertQuestionInfo("beside " + i, "a", "b", "c", "d", "A", 201);
			}
			question.ST_DeleteQuestionInfo(Convert.ToInt32(ST_Rows(question.ST_GetAllQuestionInfo(200))[0]["ST_QuestionID"]));
			DataRow[] paper = ST_Rows(question.ST_GetTenQuestionInfo(200));
			// Ten distinct ids means exactly ten questions with no repeats.
			Assert.Equal(10, paper.Select(r => r["ST_QuestionID"]).Distinct().Count());
			// SQLite hands integers back as Int64, and Assert.Equal compares the boxed values
			// here. So 200L matches the column, while a plain 200 would not.
			Assert.All(paper, r => Assert.Equal(200L, r["ST_CourseID"]));
			// An ST_IsDeleted of 0 shows that the question deleted above was not drawn.
			Assert.All(paper, r => Assert.Equal(0L, r["ST_IsDeleted"]));
		}
	}
}
