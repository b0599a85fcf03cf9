// Stand-in for the host framework's parameter manager, which cannot be had: the parameter tree of a device,
// path to attribute, and the brick that holds one.
using System;
using System.Collections.Generic;
using ParametersManager.Valorizations.Attributes;

namespace FunctionsManager.ParameterManager
{
    /// <summary>
    /// Parameter tree of a device: its attributes by path; null for a path that the device lacks.
    /// </summary>
    public class ParameterManagerPort : Dictionary<String, IAttribute>
    {
        public Object GetElement(String path)
        {
            return GetAttribute(path);
        }

        public IAttribute GetAttribute(String path)
        {
            IAttribute attribute;
            TryGetValue(path, out attribute);
            return attribute;
        }
    }

    /// <summary>
    /// Brick that holds a parameter tree.
    /// </summary>
    public class ParameterManagerBrick
    {
        public ParameterManagerPort parameterManagerPort = new ParameterManagerPort();
    }
}
