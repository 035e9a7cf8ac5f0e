namespace IxnotorLibrary
{
	/// <summary>
	/// Address and sign-in of a server reached over the network.
	/// </summary>
	public class ServerSettings
	{
		public string Server { get; set; } = string.Empty;
		public int Port { get; set; }
		public string Username { get; set; } = string.Empty;
		public string Password { get; set; } = string.Empty;

		public bool IsValid()
		{
			return !string.IsNullOrWhiteSpace(Server) && Port > 0 && !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrWhiteSpace(Password);
		}
	}
}
