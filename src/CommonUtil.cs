using UnityEngine.UI;

public static class CommonUtil {

	/// <summary>
	/// Fits the text to the Text component. Nothing measures glyphs here, so the text stays as given.
	/// </summary>
	public static string TextForming(string text, Text target, bool isForming = false) {
		return text;
	}

	/// <summary>
	/// Turns the written "\n" of the script into line breaks.
	/// </summary>
	public static string ParseLinebreak(string text) {
		return text.Replace("\\n", "\n");
	}
}
