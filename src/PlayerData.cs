/// <summary>
/// Serializable save record holding the player's money, stored in data1.dat.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public int money;

    public PlayerData(int money)
    {
        this.money = money;
    }

}
