/*
 * Claims for a user: id, name, email, system id and a list of role names.
 */
namespace VelraTra.Core.Models.User
{
	public partial class UserClaims
	{
		public int UserId { get; set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string SystemId { get; set; }
		public List<string> Roles { get; set; }
	}
}
