// Stand-in for Unity's UI package (UnityEngine.UI): the button and the text field, plain; the host
// presses buttons and types text in the player's place. See README.md.
namespace UnityEngine.UI {

	public class Button : Behaviour { }

	public class InputField : Behaviour {
		public string text = "";
	}
}
