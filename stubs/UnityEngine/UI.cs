// Stand-in for the Unity engine (UnityEngine.UI): Text and InputField (nothing drawn).
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public Material material;
		public bool raycastTarget = true;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
		public bool supportRichText = true;
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
		public int characterLimit;
		public bool interactable = true;
		public Text textComponent;
		public Graphic placeholder;
		public bool isFocused { get { return false; } }
		public void ActivateInputField() { }
		public void DeactivateInputField() { }
	}
}
