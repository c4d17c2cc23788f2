/*
 * Keeps one static instance, created when the class is first used, whose constructor subscribes to
 * the decoupler event for command messages. FirePostCommand wraps a command in such a message and
 * posts it, and the handler calls the command's Do when the event delivers that message.
 */
namespace SoftwarePatterns
{
	/// <summary>
	/// Private Command Handler
	/// </summary>
	internal class		CommandHandler
	{
		static CommandHandler m_Instance = new CommandHandler();
		
		private CommandHandler()
		{
			PostMessage_CommandDecouple.GetHandler().Event += new PostMessageChangeHandler(OnDecoupledCommandCall);
		}
		
		void OnDecoupledCommandCall(object source,PostMessageArgs Args)
		{
			PostMessage_CommandDecouple Info = (PostMessage_CommandDecouple)Args.Information;
			Info.TheCommand.Do();
		}


		//Static Access
		static public void	FirePostCommand(Command Com)
		{
			m_Instance.PrivateFirePostCommand(Com);
		}

		public void	PrivateFirePostCommand(Command Com)
		{
			PostMessage_CommandDecouple	Msg = new PostMessage_CommandDecouple();
			Msg.TheCommand = Com;
			Msg.Fire();
		}
	
	}
	
}
