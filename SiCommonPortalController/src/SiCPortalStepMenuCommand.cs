using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SiCommonPortalInterface;

namespace SiCommonPortalController
{
    /// <summary>
    /// Class provides methods that determine delegate action when a menu item is clicked.
    /// </summary>
    public class SiCPortalStepMenuCommand : ICommand
    {
        /// <summary>
        /// Delegate that is called when a menu item is clicked.
        /// </summary>
        public Func<SiEPortalStepMenuItemFunction, bool?, Task> ExecuteAsyncCommand;

        /// <summary>
        /// Property of type <see cref="SiEPortalStepMenuItemFunction"/>. Used in <see cref="executeAsyncCommand"/> to determine the type of menu item.
        /// </summary>
        public SiEPortalStepMenuItemFunction Type { get; set; }

        /// <summary>
        /// Property that is used to determine if a menu item is selectable or not. It is passed to <see cref="ExecuteAsyncCommand"/> in <see cref="executeAsyncCommand"/>.
        /// </summary>
        public bool? IsSelectable { get; set; }

        /// <summary>
        /// Event is fired when the <see cref="CanExecute(object)"/> value has changed.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Action depending on <see cref="SiEPortalStepMenuItemFunction"/> and <see cref="IsSelectable"/> with an object as parameter.
        /// </summary>
        public event Action<SiEPortalStepMenuItemFunction, bool?, object> ExecuteCommandWithObject;

        /// <summary>
        /// Executes <see cref="ExecuteAsyncCommand"/> with the parameters set.
        /// </summary>
        /// <returns>Task</returns>
        protected virtual async Task executeAsyncCommand()
        {
            // The command runs only when a delegate is assigned, and this is guarded by the same
            // check as in Execute.
            if (ExecuteAsyncCommand != null)
            {
                await ExecuteAsyncCommand(Type, IsSelectable);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the command can execute.
        /// </summary>
        /// <param name="parameter">parameter</param>
        /// <returns>value that indicates whether the command can execute.</returns>
        public bool CanExecute(object parameter)
        {
            // The command is always enabled, so CanExecuteChanged is never raised.
            return true;
        }

        /// <summary>
        /// Method is called on a <see cref="ICommand"/>. Is used to determine the delegate action on the <see cref="ExecuteCommandWithObject"/> and also call
        /// the Async command.
        /// </summary>
        /// <param name="parameter">parameter</param>
        public async void Execute(object parameter)
        {
            // Execute is async void, so an exception thrown by the delegate cannot be caught by
            // the caller and goes to the dispatcher's unhandled-exception handling.
            if (ExecuteAsyncCommand != null)
            {
                await executeAsyncCommand();
            }

            // The drag notice is raised only after the async action has completed, and only for
            // StartDragObject; it receives the command parameter, which the async delegate never
            // sees.
            if (Type == SiEPortalStepMenuItemFunction.StartDragObject)
            {
                if (ExecuteCommandWithObject != null)
                {
                    ExecuteCommandWithObject(Type, IsSelectable, parameter);
                }
            }
        }
    }
}
