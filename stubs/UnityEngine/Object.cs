// A stand-in for Unity's engine library, written from this project's calls; it is not the engine.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The base of every engine object. A destroyed object compares equal to null, as in the engine.
    /// </summary>
    public class Object
    {
        private string _name;
        private bool _destroyed;

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Returns a new copy named "name(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            T copy = (T)original.Copy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Destroys the object at once; the stand-in has no frames to wait for. Null is ignored.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj != null)
            {
                obj.MarkDestroyed();
            }
        }

        internal virtual Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        internal virtual void MarkDestroyed()
        {
            _destroyed = true;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xIsNull = (object)x == null || x._destroyed;
            bool yIsNull = (object)y == null || y._destroyed;
            return xIsNull || yIsNull ? xIsNull && yIsNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return (other == null || other is Object) && this == (other as Object);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
