// Stand-in for the engine's UnityEngine.UI components: they hold their values and draw nothing.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		private float fill = 1f;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}

	// The value stays in 0..1 and, with two or more steps, snaps to the nearest step.
	public class Scrollbar : MonoBehaviour
	{
		private float val;
		public int numberOfSteps;
		public float value
		{
			get { return numberOfSteps > 1 ? Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1) : val; }
			set { val = Mathf.Clamp01(value); }
		}
	}

	public class ScrollRect : MonoBehaviour { }

	public class Dropdown : MonoBehaviour { }
}
