// Stand-in for Mirror's attributes (Command, ClientRpc, TargetRpc, SyncVar, Scene). The weaver
// (Weaver/Weaver.cs) rewrites the methods marked [Command], [ClientRpc] and [TargetRpc]; SyncVars are
// plain fields. NetworkServer.DeliverCommand reads [Command] to find a remote client's command.
using System;

namespace Mirror
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        /// <summary>False lets any client call it, not only the object's owner.</summary>
        public bool requiresAuthority = true;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class TargetRpcAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }

    /// <summary>Marks a string field that names a scene.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SceneAttribute : Attribute { }
}
