// Stand-in for the engine's math types (UnityEngine): vectors, rotations, Mathf and Random,
// only the members that the scripts in src/ call.
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public Vector2(float x, float y){ this.x = x; this.y = y; }

		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static Vector2 operator *(Vector2 v, float f){ return new Vector2(v.x * f, v.y * f); }
		public static Vector2 operator -(Vector2 v){ return new Vector2(-v.x, -v.y); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 v, float f){ return new Vector3(v.x * f, v.y * f, v.z * f); }
	}

	public struct Quaternion {

		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// angles in degrees, applied about z, then x, then y
		public Vector3 eulerAngles {
			set { this = Axis(value.y, 0, 1, 0) * Axis(value.x, 1, 0, 0) * Axis(value.z, 0, 0, 1); }
		}

		public static Quaternion Euler(float x, float y, float z){
			Quaternion q = new Quaternion();
			q.eulerAngles = new Vector3(x, y, z);
			return q;
		}

		static Quaternion Axis(float degrees, float ax, float ay, float az){
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			                      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			                      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			                      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// rotates a vector: v + 2w(u x v) + 2u x (u x v)
		public static Vector3 operator *(Quaternion q, Vector3 v){
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b){
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public static class Mathf {

		public static float Abs(float f){ return Math.Abs(f); }

		// critically damped spring towards target over Time.deltaTime
		public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime){
			float omega = 2f / Math.Max(0.0001f, smoothTime);
			float k = omega * Time.deltaTime;
			float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
			float change = current - target;
			float temp = (velocity + omega * change) * Time.deltaTime;
			velocity = (velocity - omega * temp) * decay;
			return target + (change + temp) * decay;
		}
	}

	public static class Random {

		static System.Random random = new System.Random();

		// host's part: a fixed seed for a repeatable run
		public static void InitState(int seed){ random = new System.Random(seed); }

		// both ends can come out
		public static float Range(float min, float max){
			return min + (max - min) * (float)(random.Next(0x1000001) / (double)0x1000000);
		}

		// the top is left out
		public static int Range(int min, int max){
			return max <= min ? min : random.Next(min, max);
		}
	}
}
