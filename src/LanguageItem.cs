/// <summary>
/// One text of Config/Language.json, looked up by id in ConfigManager.ClinetLanguageConfig.
/// </summary>
public class LanguageItem
{
    public string describe;
}
