/// <summary>
/// The languages that LanguageController loads from the "languages" resource.
/// </summary>
public enum LANGUAGE
{
    ENGLISH,
    JAPANESE,
    KOREAN
}
