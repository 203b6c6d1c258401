namespace VelraTra.Core.Client
{
	/// <summary>
	/// Holder of the gateway client's shared members.
	/// </summary>
	public static class MobileClient
	{
	}
}
