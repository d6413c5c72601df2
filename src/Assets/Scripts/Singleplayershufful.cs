using UnityEngine;

// The single-player deal: ShuffleManager's deal for the two players, showing the single-player pot.
public class Singleplayershufful : ShuffleManager
{
    public Singleplayershufful()
    {
        PlayerCount = 2;
    }
    protected override int PlayerPot()
    {
        return PlayerPrefs.GetInt("PotMoneyTotal");
    }
}
