// Stand-in for Unity's UI package (UnityEngine.UI), TextMeshPro (TMPro) and UnityEngine.Serialization:
// the state the game sets, nothing drawn.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ScrollRect : Component
	{
		public float horizontalNormalizedPosition;
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.Component
	{
		public string text = "";
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
