
/*
 * CommandExecuter asks a command's CanExecute, then runs Execute or FailedToExecute and returns
 * the result of that check. The coin and turbo commands update Profile counters.
 */
namespace Commands
{
	public static class CommandExecuter
	{
		public static bool Execute(ICommand command)
		{
			bool canExecute = command.CanExecute ();
			if(canExecute)
				command.Execute();
			else
				command.FailedToExecute();

			return canExecute;
		}
	}

	public class EarnCoinsCommand : ICommand
	{
		int _reward;
		public EarnCoinsCommand(int reward)
		{
			this._reward = reward;
		}

		public void Execute ()
		{
			
			Profile.SetCoins ( Profile.GetCoins() + _reward);
			Profile.TotalRewards += _reward;
		}

		public bool CanExecute ()
		{
			// A reward of 149 is credited; a reward of 150 or more is dropped silently.
			return this._reward < 150;
		}

		public void FailedToExecute ()
		{
		}
	}

	public class TurboCommand : ICommand
	{
		/// <summary>
		/// Must be set before use, because each method dereferences it.
		/// </summary>
		public MyGamePlayNameSpace.MyGamePlay Game;
		public string Message;
		public TurboCommand ()
		{
		}

		public void Execute ()
		{
			// get turbo
			Game.Turbo ();
			Profile.TurboCount--;
		}

		public bool CanExecute ()
		{
			return Game.CanTurbo ();
		}

		/// <summary>
		/// Message is written only here; Execute leaves it unchanged.
		/// </summary>
		public void FailedToExecute ()
		{
			if(Game.TurboCount == 0)
				Message = "You have no more turbo!!!";
			else
				Message = "Turbo is now activated!!!";
		}
	}

}
