// Stand-in for the Artemis entity library: Entity and EntityWorld.
using System;
using System.Collections.Generic;

namespace Artemis
{
    public sealed class Entity
    {
        readonly List<(Type key, object component)> components = new List<(Type, object)>();

        public string Tag { get; set; }
        public IEnumerable<object> Components => components.ConvertAll(c => c.component);

        // Replaces a component added under the same type or of the same runtime type.
        public void AddComponent<T>(T component)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }
            components.RemoveAll(c => c.key == typeof(T) || c.component.GetType() == component.GetType());
            components.Add((typeof(T), component));
        }

        // The component added under T, else the first one that is a T (a base type or interface).
        public T GetComponent<T>()
        {
            int i = components.FindIndex(c => c.key == typeof(T));
            i = i >= 0 ? i : components.FindIndex(c => c.component is T);
            return i < 0 ? default : (T)components[i].component;
        }
    }

    public sealed class EntityWorld
    {
        readonly List<Entity> entities = new List<Entity>();

        public IEnumerable<Entity> Entities => entities.ToArray();

        public Entity CreateEntity()
        {
            var e = new Entity();
            entities.Add(e);
            return e;
        }

        public void DeleteEntity(Entity entity)
        {
            entities.Remove(entity);
        }
    }
}
