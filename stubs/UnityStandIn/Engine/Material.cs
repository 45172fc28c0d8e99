// Stand-in for Unity's UnityEngine.Material: a shader with named colour and texture properties.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Shader shader { get; set; }

		public Color GetColor(string propertyName)
		{
			object v;
			return props.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white;
		}

		public Texture GetTexture(string propertyName)
		{
			object v;
			return props.TryGetValue(propertyName, out v) ? v as Texture : null;
		}

		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }

		internal override Object Copy()
		{
			Material m = (Material)MemberwiseClone();
			m.props = new Dictionary<string, object>(props);
			return m;
		}
	}
}
