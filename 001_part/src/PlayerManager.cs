/*
 * Keeps the player's name, cash and total earnings on a component kept across scene loads, and
 * copies them to and from PlayerPrefs under matching keys.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {
	
	public string playerName;
	public int cash;
	public int totalEarnings;
	
	// Use this for initialization
	void Start () {
	DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void save()
	{
		PlayerPrefs.SetInt("PlayerCash",cash);
		PlayerPrefs.SetInt("TotalEarnings",totalEarnings);
		PlayerPrefs.SetString("PlayerName",playerName);
	}
	
	public void load()
	{
		cash = PlayerPrefs.GetInt("PlayerCash");
		totalEarnings = PlayerPrefs.GetInt("TotalEarnings");
		playerName = PlayerPrefs.GetString("PlayerName");
	}
	
	public void setName (string givenName)
	{
		playerName=givenName;
	}
	
	/// <summary>
	/// Clears the values in memory only, so save() must follow to overwrite the stored ones.
	/// </summary>
	public void zeroData()
	{
		playerName="Player";
		cash=0;
		totalEarnings=0;
	}
	
	

}
