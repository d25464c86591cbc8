/*
 * Immutable record of one method invocation: its name, parameter objects and creation time, all
 * set only through the constructor. MethodCallLogger indexes it with a single parameter.
 */
using System;
using System.Collections.Generic;

namespace Common.ServiceInfrastructure.Logging
{
    public class MethodCall
    {
        public string MethodName { get; }

        public IEnumerable<object> MethodParameters { get; }

        public DateTime Created { get; }

        public MethodCall(string methodName, IEnumerable<object> methodParameters, DateTime created)
        {
            this.MethodName = methodName;
            this.MethodParameters = methodParameters;
            this.Created = created;
        }
    }
}
