/*
 * Resolves a type name first through Type.GetType, which searches the calling assembly and
 * mscorlib, then through each assembly this one references, returning null if none defines it.
 */
using System;
using System.Reflection;

namespace Evsarix {
    public class Reflection {
        public static Type getType(string typeName) {
            Type type = System.Type.GetType(typeName);
            if (type != null)
                return type;

            var currentAssembly = Assembly.GetExecutingAssembly();
            var referencedAssemblies = currentAssembly.GetReferencedAssemblies();
            foreach (var assemblyName in referencedAssemblies) {
                // Assembly.Load throws if a referenced assembly cannot be found.
                var assembly = Assembly.Load(assemblyName);
                if (assembly != null) {
                    type = assembly.GetType(typeName);
                    if (type != null)
                        return type;
                }
            }
            return null;
        }
    }
}
