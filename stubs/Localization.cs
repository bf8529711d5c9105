// Stand-in for the UI kit's localization: it only holds the language that the game sets.
public static class Localization {
	public static string language;
}
