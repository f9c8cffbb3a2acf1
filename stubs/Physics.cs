// Stand-in for the Unity engine, continued: vector and rotation math (on System.Numerics, with
// Unity's axes: y up, forward +z), ray casts against axis-aligned boxes, and the components that
// src/ uses, each recording only what the game and the host read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => default;
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		/// <summary>
		/// Here any index other than 0 or 1 gives z. Unity's Vector3 throws for an index outside 0
		/// to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator - (Vector3 a) => a * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		internal N.Vector3 n => new N.Vector3 (x, y, z);
		internal static Vector3 From (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		N.Quaternion q;
		const float Deg = (float)Math.PI / 180;

		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
		public static Vector3 operator * (Quaternion rotation, Vector3 v) => Vector3.From (N.Vector3.Transform (v.n, rotation.q));

		/// <summary>Turns z degrees about z, then x about x, then y about y, as Unity does.</summary>
		public static Quaternion Euler (Vector3 e) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (e.y * Deg, e.x * Deg, e.z * Deg) };
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Slerp (a.q, b.q, Math.Clamp (t, 0, 1)) };

		/// <summary>The rotation that turns forward (+z) onto the direction, keeping y up.</summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			if (forward.magnitude < 1e-6f)
				return identity;
			var z = N.Vector3.Normalize (forward.n);
			var x = N.Vector3.Normalize (N.Vector3.Cross (N.Vector3.UnitY, z));
			var y = N.Vector3.Cross (z, x);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)) };
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit) => Raycast (ray.origin, ray.direction, out hit, float.PositiveInfinity);
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance) => Raycast (origin, direction, out _, maxDistance);

		/// <summary>The nearest box on the ray; a box that holds the origin is not hit.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			var unit = direction * (1 / direction.magnitude);
			foreach (var box in BoxCollider.all) {
				float? distance = box.Entry (origin, unit);
				if (distance <= maxDistance && (hit.collider == null || distance < hit.distance))
					hit = new RaycastHit { collider = box, point = origin + unit * distance.Value, distance = distance.Value };
			}
			return hit.collider != null;
		}
	}

	public class Collider : Behaviour
	{
		/// <summary>
		/// Looks only on the collider's own object, whereas Unity also finds a Rigidbody on a
		/// parent.
		/// </summary>
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody> ();
	}

	/// <summary>An axis-aligned box of this size about its transform's position.</summary>
	public class BoxCollider : Collider
	{
		/// <summary>
		/// The box ignores its transform's rotation and scale, unlike Unity's box collider, which
		/// turns and scales with its object.
		/// </summary>
		public Vector3 size = new Vector3 (1, 1, 1);

		internal static IEnumerable<BoxCollider> all => Engine.activeComponents.OfType<BoxCollider> ().Where (b => b.enabled).ToList ();

		internal bool Holds (Vector3 point) => Enumerable.Range (0, 3).All (i => Math.Abs (point[i] - transform.position[i]) <= size[i] / 2);

		/// <summary>The distance along the ray to where it enters the box (slab method).</summary>
		internal float? Entry (Vector3 origin, Vector3 direction)
		{
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float min = transform.position[i] - size[i] / 2, max = transform.position[i] + size[i] / 2;
				if (direction[i] == 0) {
					if (origin[i] < min || origin[i] > max)
						return null;
					continue;
				}
				float t1 = (min - origin[i]) / direction[i], t2 = (max - origin[i]) / direction[i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near > 0 && near <= far ? near : null;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class ControllerColliderHit
	{
		public Collider collider;
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// Always true here, whereas Unity reports whether the last move touched ground.
		/// </summary>
		public bool isGrounded => true;

		/// <summary>Moves along the ground; a move that ends inside another box reports the hit.</summary>
		public void SimpleMove (Vector3 speed)
		{
			// Unity's SimpleMove adds gravity and stops at colliders. Here the object slides flat
			// and can end inside a box.
			transform.position += new Vector3 (speed.x, 0, speed.z) * Time.deltaTime;
			foreach (var box in BoxCollider.all.Where (b => b.gameObject != gameObject && b.Holds (transform.position)))
				foreach (var behaviour in gameObject.components.OfType<MonoBehaviour> ().ToList ())
					behaviour.Call ("OnControllerColliderHit", new ControllerColliderHit { collider = box });
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>
		/// Takes the first active camera whatever its tag, whereas Unity's Camera.main wants the
		/// MainCamera tag.
		/// </summary>
		public static Camera main => (Camera)Object.FindObjectOfType (typeof (Camera));

		/// <summary>Starts at the camera moved by the screen x and y, one unit each, and looks ahead.</summary>
		public Ray ScreenPointToRay (Vector3 position) =>
			new Ray (transform.position + transform.rotation * new Vector3 (position.x, position.y, 0), transform.forward);
	}

	public enum QueueMode { PlayNow }

	public class AnimationState
	{
		public string name;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState> ();
		string playing;

		public bool isPlaying => playing != null;
		public bool IsPlaying (string name) => playing == name;
		public void AddClip (string name) => states.Add (new AnimationState { name = name });
		public int GetClipCount () => states.Count;
		public IEnumerator GetEnumerator () => states.GetEnumerator ();

		/// <summary>
		/// Here a name with no clip still plays, whereas Unity's Play returns false and plays
		/// nothing.
		/// </summary>
		public void Play (string animation) => playing = animation;
		public void CrossFade (string animation, float fadeLength) => playing = animation;
		public void CrossFadeQueued (string animation, float fadeLength, QueueMode queue) => playing = animation;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
		/// <summary>
		/// Plays nothing here, unlike Unity.
		/// </summary>
		public void PlayOneShot (AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class SpriteRenderer : Behaviour { }

	public class TextMesh : Component
	{
		public string text;
	}
}
