/*
 * Resolves a full type name against a fixed set of assemblies, giving the match from the earliest
 * assembly in array order, or null when none defines it.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Common.Support
{
    public class TypeFinder
    {
        private readonly Assembly[] _assemblies;

        public TypeFinder(Assembly[] assemblies)
        {
            _assemblies = assemblies;
        }

        public Type GetTypeFromFullName(string fullName)
        {
            return _assemblies.Select(assembly => assembly.GetType(fullName)).FirstOrDefault(type => type != null);
        }
    }
}
