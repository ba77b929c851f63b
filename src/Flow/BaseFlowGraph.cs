using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Fenratro.Flow
{
    /// <summary>
    /// A list of nodes read from JSON: an array of node objects, each with "$type" naming its node
    /// class in the short assembly-qualified form "Namespace.Class, Fenratro" beside the node's
    /// public fields, e.g. [{"$type":"Fenratro.Flow.RewardProps, Fenratro","propsId":"it0001",
    /// "method":"Add","value":2}]. GetValue runs the nodes in order and returns the last one's
    /// value; nodes read the values given with SetVariable.
    /// </summary>
    public class BaseFlowGraph
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
        };

        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public List<FlowNodeEntry> List { get; set; } = new List<FlowNodeEntry>();

        public static T FromJson<T>(string json) where T : BaseFlowGraph, new()
        {
            var nodes = JsonConvert.DeserializeObject<List<IFlowNode>>(json, settings);
            return new T { List = nodes.Select(node => new FlowNodeEntry { Node = node }).ToList() };
        }

        public object GetValue()
        {
            object value = null;
            foreach (FlowNodeEntry entry in List)
            {
                var node = (IFlowNode)entry.Node;
                node.Graph = this;
                value = node.GetValue();
            }
            return value;
        }

        /// <summary>
        /// The last node's value as a T; an empty graph gives default.
        /// </summary>
        public T GetValue<T>()
        {
            object value = GetValue();
            if (value == null || value is T)
                return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public void SetVariable(string name, object value)
        {
            variables[name] = value;
        }

        public T GetVariable<T>(string name)
        {
            return variables.TryGetValue(name, out object value) ? (T)value : default;
        }
    }
}
