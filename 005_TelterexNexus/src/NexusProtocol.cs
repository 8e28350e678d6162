using System;
using System.Collections.Generic;
using Telterex.Framework;
using System.Drawing.Imaging;
using System.ComponentModel;
namespace Telterex.Nexus
{
    /// <summary>
    /// Exposes the shared NexusFramework to whoever holds a provider.
    /// </summary>
    public interface INexusFrameworkProvider
    {
        NexusFramework NexusFramework { get; }
    }

    /// <summary>
    /// Declares how a mode should be launched by Nexus.
    /// </summary>
    [Description("Indicates the Nexus mode launch rule.")]
    public enum NexusLaunch
    {
        /// <summary>
        /// Allows multiple instances
        /// </summary>
        [Description("Allows multiple instances.")]
        Multiple = 0,
        /// <summary>
        /// Only one instance of the mode can be active at a time
        /// </summary>
        [Description("Only one instance of the mode can be active at a time")]
        Unique,
        /// <summary>
        /// Only one instance of the mode can be active at a time and all other 'game' required modes must be shut down.
        /// </summary>
        [Description("Only one instance of the mode can be active at a time and all other 'game' required modes must be shut down.")]
        GameExclusive
    };

    /// <summary>
    /// Lets an implementer add named argument types to the supplied dictionary.
    /// </summary>
    public interface IArgumentTypeProvider
    {
        void RegisterTypes(Dictionary<string, Type> types);
    }

    /// <summary>
    /// A tool mode created by Client once the game accepts it. Its handler methods are found
    /// through NexusMessageAttribute.
    /// </summary>
    public interface INexusMode
    {
        /// <summary>
        /// Called when the client has been registered with the server. 
        /// Only pass messages after this point, as when the server recieves 
        /// the message there will be no associated client to handle it
        /// </summary>
        /// <param name="client"></param>
        void Init(INexusClient client);

        /// <summary>
        /// Called when sent from the server. Likely because being sent in 
        /// an invalid state (i.e. The user requested a new connection but 
        /// already had one open and did not consent to closing the previous one)
        /// </summary>
        void Shutdown();
    }

    /// <summary>
    /// The read-only view of a client, plus the WarnUnhandled switch and the mode-created event.
    /// </summary>
    public interface INexusClientHandle
    {
        Type ModeType { get; }
        INexusMode Mode { get; }
        NexusFramework Framework { get; }
        bool Valid { get; }

        bool WarnUnhandled { get; set; }

        event NexusFramework.ModeCreatedHandler ModeCreated;
    }

    /// <summary>
    /// The operations a mode or utility uses to register handlers, add utilities and send messages.
    /// </summary>
    public interface INexusClient : INexusClientHandle
    {

        void RegisterMessages(object o);
        void AddUtility(Type utilityType);

        bool HasMessage(string sMessageName);
        void SendMessage(string sMessageName);
        void SendMessage(string sMessageName, params object[] args);
    }

    /// <summary>
    /// Mod utilites are native Nexus modifiers that can handle messages
    /// </summary>
    public interface INexusUtility
    {
        /// <summary>
        /// Called when the client has been registered with the server. 
        /// </summary>
        /// <param name="client"></param>
        void Init(INexusClient client);

        /// <summary>
        /// Deinitialized when all utilete are disposed, or the client has lost connection
        /// </summary>
        void Shutdown();
    }
}
