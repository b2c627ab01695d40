// Stand-in for UnityEngine.Camera, RenderingPath and CameraClearFlags: the camera's settings, Camera.main, and the screen and viewport rays computed from the transform, fieldOfView (or orthographicSize) and Screen's size.
using System;

namespace UnityEngine
{
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		float[] m_LayerCullDistances = new float[32];
		float m_Aspect = -1f;

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		public int cullingMask { get; set; } = -1;
		public bool layerCullSpherical { get; set; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// One distance per layer (0 = use the far clip plane); read and written as copies.
		public float[] layerCullDistances
		{
			get { return (float[])m_LayerCullDistances.Clone(); }
			set
			{
				if(value == null || value.Length != 32) { Debug.LogError("Array needs to contain exactly 32 floats for layerCullDistances."); return; }
				m_LayerCullDistances = (float[])value.Clone();
			}
		}

		public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		// Width over height of the camera's pixel area unless set; ResetAspect goes back to that.
		public float aspect
		{
			get { if(m_Aspect > 0f) return m_Aspect; Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; }
			set { m_Aspect = value; }
		}
		public void ResetAspect() { m_Aspect = -1f; }

		// The first enabled camera on an active GameObject tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach(var go in Engine.AllGameObjects())
				{
					if(go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					foreach(var c in go.GetComponents<Camera>()) if(c.enabled) return c;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect p = pixelRect;
			return ViewportPointToRay(new Vector3(p.width > 0f ? (position.x - p.x) / p.width : 0f, p.height > 0f ? (position.y - p.y) / p.height : 0f, position.z));
		}

		// The ray starts on the near clip plane and runs through the viewport point (0..1 across the camera's area).
		public Ray ViewportPointToRay(Vector3 position)
		{
			float x = position.x * 2f - 1f, y = position.y * 2f - 1f;
			Quaternion rot = transform.rotation;
			Vector3 pos = transform.position;
			if(orthographic)
			{
				Vector3 offset = new Vector3(x * orthographicSize * aspect, y * orthographicSize, nearClipPlane);
				return new Ray(pos + rot * offset, rot * Vector3.forward);
			}
			float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = new Vector3(x * tanHalf * aspect, y * tanHalf, 1f);
			return new Ray(pos + rot * (dir * nearClipPlane), rot * dir);
		}
	}
}
