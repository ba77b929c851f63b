/*
 * Serializable copy of an EventCube's id, position and rotation; the copying constructor fills it,
 * and the parameterless one leaves it empty for deserialization.
 */
using UnityEngine;
using Fenratro.Utility;
using Newtonsoft.Json;
using MessagePack;

namespace Fenratro.Data
{
	public class EventCubeData
	{
        private Vector3 rotation;

        public EventCubeData()
        {

        }

        public EventCubeData(EventCube item)
        {
            Id = item.Id;
            Position = item.Position;
            Rotation = item.Rotation;
        }

        /// <summary>
        /// Id is excluded from JSON and MessagePack, so deserialized data carries no id until one
        /// is assigned.
        /// </summary>
        [IgnoreMember, JsonIgnore]
		public string Id { set;get;}
		public Vector3 Position { set;get;}
		public Vector3 Rotation { 

            set {

                if (rotation == value)
                {
                    return;
                }
                rotation = value; 
                
            } 
            
            get 
            {
                return rotation;
            } 
            
        }
	}
}
