/// <summary>
/// Shorter aliases for three of MainNav's language constants, whose values are fixed at compile
/// time.
/// </summary>
public class LanguageCode {
	
	public const int SEFARDI = MainNav.LANGUAGE_ENGLISH_SEFARDI;
	public const int HEBREW = MainNav.LANGUAGE_HEBREW;
	public const int ASHKENAZI = MainNav.LANGUAGE_ENGLISH_ASHKENAZI;
	
}
