// Stand-in for UnityEngine.Material: a shader, a render queue and named float, colour/vector and texture properties, stored and read back by name or by Shader.PropertyToID id.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		[Serializable]
		internal class Property
		{
			public string name;
			public int kind;          // 0 float, 1 colour or vector, 2 texture
			public Vector4 value;     // float in x; colour/vector; texture scale in xy and offset in zw
			public Texture texture;
		}
		const int FloatKind = 0, VectorKind = 1, TextureKind = 2;

		Shader m_Shader;
		int m_CustomRenderQueue = -1;
		List<Property> m_Properties = new List<Property>();
		[NonSerialized] internal Object owner;   // the renderer that made this instance, see Renderer.material

		Material() : this((Shader)null) { }
		public Material(Shader shader) { m_Shader = shader; SetColor("_Color", Color.white); }
		public Material(Material source)
		{
			if(source == null) throw new ArgumentNullException("source");
			m_Shader = source.m_Shader;
			m_CustomRenderQueue = source.m_CustomRenderQueue;
			foreach(var p in source.m_Properties) m_Properties.Add(new Property { name = p.name, kind = p.kind, value = p.value, texture = p.texture });
			name = source.name;
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public int renderQueue
		{
			get { return m_CustomRenderQueue >= 0 ? m_CustomRenderQueue : (m_Shader != null ? m_Shader.renderQueue : 2000); }
			set { m_CustomRenderQueue = value; }
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		Property Find(string name, int kind, bool create)
		{
			foreach(var p in m_Properties) if(p.kind == kind && p.name == name) return p;
			if(!create) return null;
			var added = new Property { name = name, kind = kind, value = kind == TextureKind ? new Vector4(1f, 1f, 0f, 0f) : Vector4.zero };
			m_Properties.Add(added);
			return added;
		}

		/// <summary>
		/// HasProperty here is true only for names already set on this material, in any kind,
		/// including the _Color that every new material gets; Unity instead asks the material's
		/// shader whether it declares the property.
		/// </summary>
		public bool HasProperty(string propertyName) { return m_Properties.Exists(p => p.name == propertyName); }
		public bool HasProperty(int nameID) { return HasProperty(Shader.NameOfID(nameID)); }

		public void SetFloat(string propertyName, float value) { Find(propertyName, FloatKind, true).value = new Vector4(value, 0f, 0f, 0f); }
		public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOfID(nameID), value); }
		public float GetFloat(string propertyName) { var p = Find(propertyName, FloatKind, false); return p != null ? p.value.x : 0f; }
		public float GetFloat(int nameID) { return GetFloat(Shader.NameOfID(nameID)); }

		public void SetVector(string propertyName, Vector4 vector) { Find(propertyName, VectorKind, true).value = vector; }
		public void SetVector(int nameID, Vector4 vector) { SetVector(Shader.NameOfID(nameID), vector); }
		public Vector4 GetVector(string propertyName) { var p = Find(propertyName, VectorKind, false); return p != null ? p.value : Vector4.zero; }
		public Vector4 GetVector(int nameID) { return GetVector(Shader.NameOfID(nameID)); }

		public void SetColor(string propertyName, Color color) { SetVector(propertyName, color); }
		public void SetColor(int nameID, Color color) { SetVector(nameID, color); }
		public Color GetColor(string propertyName) { return GetVector(propertyName); }
		public Color GetColor(int nameID) { return GetVector(nameID); }

		public void SetTexture(string propertyName, Texture texture) { Find(propertyName, TextureKind, true).texture = texture; }
		public void SetTexture(int nameID, Texture texture) { SetTexture(Shader.NameOfID(nameID), texture); }
		public Texture GetTexture(string propertyName) { var p = Find(propertyName, TextureKind, false); return p != null ? p.texture : null; }
		public Texture GetTexture(int nameID) { return GetTexture(Shader.NameOfID(nameID)); }

		public void SetTextureOffset(string propertyName, Vector2 offset) { var p = Find(propertyName, TextureKind, true); p.value.z = offset.x; p.value.w = offset.y; }
		public Vector2 GetTextureOffset(string propertyName) { var p = Find(propertyName, TextureKind, false); return p != null ? new Vector2(p.value.z, p.value.w) : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { var p = Find(propertyName, TextureKind, true); p.value.x = scale.x; p.value.y = scale.y; }
		public Vector2 GetTextureScale(string propertyName) { var p = Find(propertyName, TextureKind, false); return p != null ? new Vector2(p.value.x, p.value.y) : Vector2.one; }
	}
}
