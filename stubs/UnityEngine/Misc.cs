// Stand-in for Unity's platform names, touches, particle systems and the [RPC] attribute that PUN's remote calls carry: plain values; nothing is emitted.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float emissionRate = 10f, startSize = 1f;
		public bool enableEmission = true, isPlaying;
		/// <summary>
		/// Only flags isPlaying; Unity's Play emits particles.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }
}
