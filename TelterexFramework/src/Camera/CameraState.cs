/*
 * Keeps an orbit camera's values and turns them into two row-vector matrices. Update places the
 * eye on a sphere of radius Distance around Target from Yaw and Pitch, builds the view basis from
 * it, rebuilds the perspective matrix from FieldOfView, Aspect, Near and Far, then raises
 * CameraUpdate. Orbit, Pan, Zoom, SetViewport and the bound setters each change a value and then
 * call Update; the plain property setters don't, so a caller setting them directly must call
 * Update itself. Both matrices are allocated once and rewritten in place on every Update.
 */
using System;

namespace Telterex.Framework.Camera
{
	/// <summary>
	/// An orbit camera around Target (Z up): Yaw and Pitch in radians, Distance from the target.
	/// Every change recomputes ViewMatrix (left-handed look-at) and ProjMatrix (perspective) and
	/// raises CameraUpdate. Setting the bounds re-aims at the centre and backs off to fit them.
	/// </summary>
	public class CameraState
	{
		/// <summary>
		/// Kept only for Fit, which needs both corners; each bound setter refits using the other
		/// corner as last set.
		/// </summary>
		Vec3 boundMinimum, boundMaximum;

		public CameraState()
		{
			ProjMatrix = new CameraMatrix();
			ViewMatrix = new CameraMatrix();
			Yaw = (float)Math.PI * 0.25f;
			Pitch = 0.4f;
			Distance = 10;
			FieldOfView = (float)Math.PI / 4;
			Aspect = 1;
			Near = 0.1f;
			Far = 10000;
			// Fills both matrices so they hold a valid camera before anyone reads them.
			Update();
		}

		public event EventHandler CameraUpdate;

		public CameraMatrix ProjMatrix { get; private set; }
		public CameraMatrix ViewMatrix { get; private set; }
		public Vec3 Target { get; set; }
		public float Yaw { get; set; }
		public float Pitch { get; set; }
		public float Distance { get; set; }
		public float FieldOfView { get; set; }
		public float Aspect { get; set; }
		public float Near { get; set; }
		public float Far { get; set; }

		public Vec3 BoundCenter
		{
			set { Target = value; Update(); }
		}

		public Vec3 BoundMinimum
		{
			set { boundMinimum = value; Fit(); }
		}

		public Vec3 BoundMaximum
		{
			set { boundMaximum = value; Fit(); }
		}

		void Fit()
		{
			float dx = boundMaximum.X - boundMinimum.X, dy = boundMaximum.Y - boundMinimum.Y, dz = boundMaximum.Z - boundMinimum.Z;
			// Half the box diagonal is the radius of a sphere around the box; e.g. a 2x2x2 box
			// gives sqrt(12)/2 ≈ 1.73.
			float radius = (float)Math.Sqrt( dx * dx + dy * dy + dz * dz ) * 0.5f;
			// A zero-size box keeps the old Distance; otherwise the eye backs off until the sphere
			// touches the view cone, e.g. 1.73 / sin(22.5°) ≈ 4.53 with the default 45° field.
			if ( radius > 0 )
				Distance = radius / (float)Math.Sin( FieldOfView * 0.5f );
			Update();
		}

		public void Orbit( float yaw, float pitch )
		{
			Yaw += yaw;
			// Pitch stays just inside ±π/2 so the view direction keeps a horizontal part, from
			// which Update builds the right axis.
			Pitch = Math.Max( -1.55f, Math.Min( 1.55f, Pitch + pitch ) );
			Update();
		}

		/// <summary>Moves the target along the view's right and up axes, scaled by the distance.</summary>
		public void Pan( float right, float up )
		{
			// Columns 0 and 1 of the first three rows hold the world-space right and up axes
			// written by the last Update; scaling by Distance keeps the on-screen pan speed
			// similar at any zoom.
			float[,] v = ViewMatrix.Data;
			Target = new Vec3( Target.X + ( v[0, 0] * right + v[0, 1] * up ) * Distance, Target.Y + ( v[1, 0] * right + v[1, 1] * up ) * Distance, Target.Z + ( v[2, 0] * right + v[2, 1] * up ) * Distance );
			Update();
		}

		/// <summary>Multiplies the distance; a factor below 1 moves closer.</summary>
		public void Zoom( float factor )
		{
			// The floor of twice Near keeps the eye beyond the near plane, so zooming in never
			// reaches the target.
			Distance = Math.Max( Near * 2, Distance * factor );
			Update();
		}

		public void SetViewport( int width, int height )
		{
			// A zero height would divide by zero, so the aspect falls back to 1.
			Aspect = height > 0 ? (float)width / height : 1;
			Update();
		}

		public void Update()
		{
			float cp = (float)Math.Cos( Pitch );
			// Yaw turns around Z and Pitch lifts above the XY plane; e.g. Yaw π/4, Pitch 0 and
			// Distance 10 put the eye at Target + (7.07, 7.07, 0).
			Vec3 eye = new Vec3( Target.X + Distance * cp * (float)Math.Cos( Yaw ), Target.Y + Distance * cp * (float)Math.Sin( Yaw ), Target.Z + Distance * (float)Math.Sin( Pitch ) );
			float[] z = Normalize( Target.X - eye.X, Target.Y - eye.Y, Target.Z - eye.Z );
			float[] x = Normalize( -z[1], z[0], 0 ); // up (0,0,1) x z
			// y = z × x completes the basis, giving an up axis perpendicular to both.
			float[] y = { z[1] * x[2] - z[2] * x[1], z[2] * x[0] - z[0] * x[2], z[0] * x[1] - z[1] * x[0] };
			float[] e = { eye.X, eye.Y, eye.Z };
			float[,] v = ViewMatrix.Data;
			for ( int i = 0; i < 3; i++ )
			{
				v[i, 0] = x[i]; v[i, 1] = y[i]; v[i, 2] = z[i]; v[i, 3] = 0;
			}
			// The last row moves the eye to the origin, as a row-vector view matrix needs.
			v[3, 0] = -Dot( x, e ); v[3, 1] = -Dot( y, e ); v[3, 2] = -Dot( z, e ); v[3, 3] = 1;

			float yScale = 1 / (float)Math.Tan( FieldOfView * 0.5f );
			float[,] p = ProjMatrix.Data;
			Array.Clear( p, 0, p.Length );
			p[0, 0] = yScale / Aspect;
			p[1, 1] = yScale;
			// Depth maps Near to 0 and Far to 1, and p[2, 3] copies view-space z into w for the
			// perspective divide.
			p[2, 2] = Far / ( Far - Near );
			p[2, 3] = 1;
			p[3, 2] = -Near * Far / ( Far - Near );

			CameraUpdate?.Invoke( this, EventArgs.Empty );
		}

		static float Dot( float[] a, float[] b )
		{
			return a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
		}

		static float[] Normalize( float x, float y, float z )
		{
			float l = (float)Math.Sqrt( x * x + y * y + z * z );
			return l > 0 ? new[] { x / l, y / l, z / l } : new[] { 1f, 0f, 0f };
		}
	}
}
