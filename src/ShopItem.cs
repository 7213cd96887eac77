/// <summary>
/// One shop row of Config/Shop.json. type 3 is paid in diamonds (number, "0" for the free row),
/// type 5 in money (number is the price, productId the store id); costnumber is what the row
/// gives: seconds of earnings (additiontype 7 and the free row), land price steps (9), angel bonus
/// percent (5) or diamonds (type 5).
/// </summary>
public class ShopItem
{
    public int type;
    public string number;
    public int costnumber;
    public int additiontype;
    public string productId;
    public string shop_name;
    public string picture;
    public string shop_describe;
}
