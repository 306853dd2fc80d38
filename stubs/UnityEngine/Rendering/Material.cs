// Stand-in for Unity's Material (Unity can't be had here): keeps its colour and named textures; nothing is drawn.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a colour and named textures; GetTexture finds a texture by hashing each stored name
	/// through Shader.PropertyToID and comparing ids.
	/// </summary>
	public class Material : Object
	{
#pragma warning disable 649
		[Serializable]
		internal struct TextureProperty
		{
			public string name;
			public Texture texture;
		}
#pragma warning restore 649

		private Color m_color;
		internal TextureProperty[] m_textures = new TextureProperty[0];
		internal Renderer m_owner;

		public Color color { get { return m_color; } set { m_color = value; } }

		public Texture GetTexture(int nameID)
		{
			for (int i = 0; i < m_textures.Length; i++)
			{
				if (Shader.PropertyToID(m_textures[i].name) == nameID)
					return m_textures[i].texture;
			}
			return null;
		}

		internal Material CopyFor(Renderer owner)
		{
			Material copy = new Material();
			copy.name = name + " (Instance)";
			copy.m_color = m_color;
			copy.m_textures = (TextureProperty[])m_textures.Clone();
			copy.m_owner = owner;
			return copy;
		}
	}
}
