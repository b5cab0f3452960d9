// Stand-in for the part of Mirror's weaver that the game needs: after Game.dll is built, every
// [Command], [ClientRpc] and [TargetRpc] method is rewritten so that it first hands its arguments to
// NetworkBehaviour.RemoteCall, which writes them with NetworkWriter, reads them back with
// NetworkReader and runs the method on the values read back (a [TargetRpc] for a simulated player's
// connection is only written). SyncVars are left as plain fields.
// Usage: Weaver ASSEMBLY REFERENCE... (the assemblies it was built against, Stubs.dll among them).
using System;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

DefaultAssemblyResolver resolver = new DefaultAssemblyResolver();
foreach (string folder in args.Skip(1).Select(Path.GetDirectoryName).Distinct())
{
    resolver.AddSearchDirectory(folder);
}
using ModuleDefinition module = ModuleDefinition.ReadModule(args[0], new ReaderParameters { ReadWrite = true, ReadSymbols = true, AssemblyResolver = resolver });
MethodReference remoteCall = module.ImportReference(resolver.Resolve(AssemblyNameReference.Parse("Stubs")).MainModule
    .GetType("Mirror.NetworkBehaviour").Methods.Single(m => m.Name == "RemoteCall"));
string[] remote = { "Mirror.CommandAttribute", "Mirror.ClientRpcAttribute", "Mirror.TargetRpcAttribute" };
int woven = 0;
foreach (MethodDefinition method in module.GetTypes().SelectMany(t => t.Methods))
{
    // A method already woven (an incremental build that compiled nothing) starts with the call.
    if (!method.CustomAttributes.Any(a => remote.Contains(a.AttributeType.FullName)) || method.Body.Instructions.Any(i => i.Operand is MethodReference m && m.FullName == remoteCall.FullName))
    {
        continue;
    }
    // if (RemoteCall(methodof(Method), new object[] { arguments })) return;  then the body as it was.
    ILProcessor il = method.Body.GetILProcessor();
    Instruction body = method.Body.Instructions[0];
    il.InsertBefore(body, il.Create(OpCodes.Ldarg_0));
    il.InsertBefore(body, il.Create(OpCodes.Ldtoken, method));
    il.InsertBefore(body, il.Create(OpCodes.Ldc_I4, method.Parameters.Count));
    il.InsertBefore(body, il.Create(OpCodes.Newarr, module.TypeSystem.Object));
    foreach (ParameterDefinition parameter in method.Parameters)
    {
        il.InsertBefore(body, il.Create(OpCodes.Dup));
        il.InsertBefore(body, il.Create(OpCodes.Ldc_I4, parameter.Index));
        il.InsertBefore(body, il.Create(OpCodes.Ldarg, parameter));
        if (parameter.ParameterType.IsValueType)
        {
            il.InsertBefore(body, il.Create(OpCodes.Box, parameter.ParameterType));
        }
        il.InsertBefore(body, il.Create(OpCodes.Stelem_Ref));
    }
    il.InsertBefore(body, il.Create(OpCodes.Call, remoteCall));
    il.InsertBefore(body, il.Create(OpCodes.Brfalse, body));
    il.InsertBefore(body, il.Create(OpCodes.Ret));
    woven++;
}
module.Write(new WriterParameters { WriteSymbols = true });
Console.WriteLine($"Weaver: {woven} remote calls woven in {Path.GetFileName(args[0])}");
