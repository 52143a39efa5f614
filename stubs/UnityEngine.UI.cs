// Stand-in for Unity's UI components: a text's string and an image's fill, nothing drawn.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public float fillAmount;
	}
}
