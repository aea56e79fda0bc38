/*
 * Event an object raises to have work run on the UI thread.
 */
using System;
namespace mireTec.Shared.Interfaces {
    public interface IExecuteInUIThread {
        event EventHandler<ActionArgs> ExecuteInUIThread;
    }
}
