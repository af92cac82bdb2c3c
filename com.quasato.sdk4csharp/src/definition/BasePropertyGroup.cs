using com.quasato.sdk4csharp.bean;
using System;
using System.Collections.Generic;

namespace com.quasato.sdk4csharp.definition
{
    public interface BasePropertyGroup
    {
        /// <summary>
        /// The property groups the node has.
        /// </summary>
        List<PropertyGroup> getGroups(String nodeId);

        void removeGroup(String nodeId, String grpName);
    }
}
