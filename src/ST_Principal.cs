/*
 * Wraps an ST_Identity together with a copy of a role array and answers role checks for the
 * signed-in user. IsInRole walks the copied roles and grants every requested role to anyone
 * holding "Administrators".
 */
namespace SOLLARA.ST_ExamBiz
{
	using System;
	using System.Configuration;
	using System.Data.SqlClient;
	using System.Security.Principal;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.ApplicationBlocks.Data;

	/// <summary>
	/// ST_Principal 用于权限角色的类
	/// </summary>
	public class ST_Principal: IPrincipal
	{
		// 用于ST_Identity的成员
		private ST_Identity _identity;
		// 用于string的成员角色
		private string[] _roles;
		// 用于数据库链接字符
		private readonly string connectionString;

		// 初始化类
		public ST_Principal(ST_Identity identity, string[] roles)
		{
			// Read before the null check, so this lookup happens even when the constructor then
			// throws.
			connectionString = ConfigurationSettings.AppSettings["ConnString"] ;

			// 不为空
			if(identity == null)
			{
				throw new ArgumentNullException( "identity" );
			}

			// 为ST_Identity赋值
			_identity = identity;

			// Copies the array element by element, so later changes to the caller's array do not
			// alter this principal's roles. A null array stays null.
			if(roles != null)
			{
				// 新建角色空间
				_roles = new string[roles.Length];

				// 逐个赋给_roles[]
				for(int i=0;i<roles.Length; ++i)
				{
					_roles[i]=roles[i];
				}
			}
			else
				_roles=null;
		}

		public string[] Roles
		{
			get
			{
				return _roles;
			}
		}

		public IIdentity Identity
		{
			get
			{
				return _identity;
			}
		}

		// 检查是否角色匹配
		public bool IsInRole(string role)
		{
			// 不为空
			if(role==string.Empty || role==null)
				throw new ArgumentNullException("role");

			// 属性匹配
			if(_roles == null)
			{
				return false;
			}

			// 角色列表循环
			for(int i=0; i< _roles.Length; ++i)
			{
				// 是管理员？
				if(_roles[i] == "Administrators")
					return true;

				// 是该角色
				if(_roles[i] != null && string.Compare( _roles[i], role, true , System.Globalization.CultureInfo.InvariantCulture) == 0)
				{
					return true;
				}
			}
			return false;
		}
	}
}
