// A stand-in for Unity's engine library, written from this project's calls; it is not the engine.
namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject. A destroyed component leaves its GameObject.
    /// </summary>
    public class Component : Object
    {
        private GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
            internal set { _gameObject = value; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            _gameObject.RemoveComponent(this);
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        private Transform _parent;

        public Transform parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
    }
}
