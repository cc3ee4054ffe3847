// A stand-in for Unity's engine library, written from this project's calls; it is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A named object holding a Transform and the components added to it.
    /// </summary>
    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private readonly Transform _transform;
        private bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            _transform = AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public void SetActive(bool value)
        {
            _activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            AttachComponent(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// The copy gets its own Transform, without parent, and its own copy of each component.
        /// </summary>
        internal override Object Copy()
        {
            GameObject copy = new GameObject(name);
            copy._activeSelf = _activeSelf;
            foreach (Component component in _components)
            {
                if (component != _transform)
                {
                    copy.AttachComponent((Component)component.Copy());
                }
            }
            return copy;
        }

        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            foreach (Component component in _components.ToArray())
            {
                Destroy(component);
            }
        }

        internal void RemoveComponent(Component component)
        {
            _components.Remove(component);
        }

        private void AttachComponent(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }
    }
}
