/// <summary>
/// One text of Config/Language.json, looked up by id in ConfigManager.ClientLanguageConfig.
/// </summary>
public class LanguageItem
{
    public string describe;
}
