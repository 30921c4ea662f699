// Stand-in for the Pyro Particles asset's projectile and meteor swarm scripts, which the sources
// name and never call: empty MonoBehaviours.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	public class FireProjectileScript : MonoBehaviour { }

	public class MeteorSwarmScript : MonoBehaviour { }
}
