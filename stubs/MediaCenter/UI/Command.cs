// Stand-in of the Windows Media Center host for running tubeCore here: commands, which fire
// Invoked when invoked.
using System;

namespace Microsoft.MediaCenter.UI
{
    public interface ICommand : IPropertyObject
    {
        string Description { get; }

        event EventHandler Invoked;

        void Invoke();
    }

    public class Command : ModelItem, ICommand
    {
        public Command()
        {
        }

        public Command(IModelItemOwner owner) : base(owner)
        {
        }

        public Command(IModelItemOwner owner, string description, EventHandler invokedHandler) : base(owner)
        {
            Description = description;
            if (invokedHandler != null)
            {
                Invoked += invokedHandler;
            }
        }

        public event EventHandler Invoked;

        public virtual void Invoke()
        {
            var handler = Invoked;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
