// Stand-in for the Unity engine (UnityEngine.UI): Text and InputField (nothing drawn).
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
		public Graphic placeholder;
	}
}
