/*
 * Checks that SiCPortalStepMenuCommand.Execute first runs ExecuteAsyncCommand with the command's
 * type and selectability. Only after that task completes does it raise ExecuteCommandWithObject
 * with the parameter, and only when the type is StartDragObject.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SiCommonPortalController;
using SiCommonPortalInterface;
using Xunit;

namespace SiCommonPortal.Tests
{
    public class SiCPortalStepMenuCommandTests
    {
        [Fact]
        public async Task Execute_AwaitsTheAsyncCommandAndRaisesTheDragOnlyForStartDragObject()
        {
            var calls = new List<string>();
            var asyncDone = new TaskCompletionSource<bool>();
            var dragged = new TaskCompletionSource<object>();
            var command = new SiCPortalStepMenuCommand { Type = SiEPortalStepMenuItemFunction.StartDragObject, IsSelectable = true };
            command.ExecuteAsyncCommand = (type, isSelectable) => { calls.Add(type + " " + isSelectable); return asyncDone.Task; };
            command.ExecuteCommandWithObject += (type, isSelectable, parameter) => dragged.SetResult(parameter);

            command.Execute("dragged item");
            // The drag event waits for the async command: it has not fired while asyncDone is
            // still pending.
            Assert.False(dragged.Task.IsCompleted);
            asyncDone.SetResult(true);
            Assert.Equal("dragged item", await dragged.Task);

            // With another type, the async command still runs and is recorded as "1 True".
            command.Type = (SiEPortalStepMenuItemFunction)1;
            command.Execute("other item");
            Assert.Equal(new[] { "StartDragObject True", "1 True" }, calls);
        }
    }
}
