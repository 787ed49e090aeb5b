/*
 * Declares a command contract: an availability check, an action and a failure hook.
 */
namespace Commands
{
    public interface ICommand
    {
        bool CanExecute();
        void Execute();
        void FailedToExecute();
    }
}
