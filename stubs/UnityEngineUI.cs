// Stand-in for Unity's UI components (UnityEngine.UI): the data that the game's scripts set and
// read; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : MonoBehaviour
	{
		/// <summary>The Image on the button's own object.</summary>
		public Image image { get { return GetComponent<Image> (); } }
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}
