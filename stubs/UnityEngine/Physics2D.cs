// Stand-in for Unity's 2D physics components: they keep state and simulate nothing.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
	}
}
