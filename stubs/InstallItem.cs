// Stand-in for the publisher's SDK: one app of its cross-promotion list.
public class InstallItem
{
    public int id;
    public string name;
    public string description;
    public int coin;
    public string installUrl;
    public string iconUrl;
}
