namespace Toolset
{
	/// <summary>
	/// Conversation blogger; Connection holds one, and nothing of it is used yet.
	/// </summary>
	public class ConversationBlogger
	{
	}
}
