/// <summary>
/// A land's entry in the save's LandList.
/// </summary>
public class LocalConfigurationLand
{
    public LandData land = new LandData();
}
