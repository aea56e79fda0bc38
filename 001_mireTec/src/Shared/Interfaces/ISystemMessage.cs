/*
 * Event an implementer raises to publish system messages to subscribers.
 */
namespace mireTec.Shared.Interfaces {
    using System;

    public interface ISystemMessage {
        event EventHandler<SystemMessageEventArgs> SystemMessage;
    }    
}
