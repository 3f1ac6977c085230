// Stand-in for the COM registration host System.EnterpriseServices.Internal.Publish,
// whose methods throw NotImplementedException under Mono. RegisterAssembly and
// UnRegisterAssembly do regasm's part: they load the assembly and call its
// [ComRegisterFunction] / [ComUnregisterFunction] methods. There is no global
// assembly cache to fill here, so GacInstall and GacRemove do nothing.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace System.EnterpriseServices.Internal
{
    public class Publish
    {
        public void GacInstall(string assemblyPath)
        {
        }

        public void GacRemove(string assemblyPath)
        {
        }

        public void RegisterAssembly(string assemblyPath)
        {
            Invoke(assemblyPath, typeof(ComRegisterFunctionAttribute));
        }

        public void UnRegisterAssembly(string assemblyPath)
        {
            Invoke(assemblyPath, typeof(ComUnregisterFunctionAttribute));
        }

        private static void Invoke(string assemblyPath, Type attribute)
        {
            // the caller hands in a Windows path (folder + "\\name.dll")
            Assembly assembly = Assembly.LoadFrom(assemblyPath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            foreach (Type type in assembly.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (method.IsDefined(attribute, false))
                    {
                        method.Invoke(null, new object[] { type.AssemblyQualifiedName });
                    }
                }
            }
        }
    }
}
