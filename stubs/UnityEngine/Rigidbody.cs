// Stand-in for Unity's Rigidbody: physics is not rebuilt; it keeps its velocity and the frame loop moves and turns its transform by it.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag;
		public bool isKinematic, useGravity = true;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				default: velocity += force * Time.deltaTime / mass; break;
			}
		}
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += mode == ForceMode.VelocityChange ? torque : torque * Time.deltaTime / mass; }
	}
}
