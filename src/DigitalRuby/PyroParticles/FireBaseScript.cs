/*
 * Declares a projectile-collision callback, a handler contract that takes the object and its Unity
 * collision, and two serializable min/max pairs that Unity can edit in the inspector.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);

    public interface ICollisionHandler
    {
        void HandleCollision(GameObject obj, Collision c);
    }

    [System.Serializable]
    public struct RangeOfFloats
    {
        public float Minimum;
        public float Maximum;
    }

    [System.Serializable]
    public struct RangeOfIntegers
    {
        public int Minimum;
        public int Maximum;
    }
}
