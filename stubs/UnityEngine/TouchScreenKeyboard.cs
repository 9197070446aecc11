// Stand-in for UnityEngine.TouchScreenKeyboard: the on-screen keyboard object (nothing is shown; input comes from the host).
namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default
	}

	public class TouchScreenKeyboard
	{
		public string text;
		public bool active;

		public TouchScreenKeyboard(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			this.text = text;
			active = true;
		}
	}
}
