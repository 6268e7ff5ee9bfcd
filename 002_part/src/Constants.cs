/*
 * Keeps a multiplayer race's shared state in static fields: player id slots, numeric ids seen on
 * the game screen, end-race acknowledgements, and each finisher's name and time. Callers fill
 * these through the Add methods, read counts and the largest screen id, and call ResetConstants to
 * clear the per-race data.
 */
using UnityEngine;
using System.Collections;
using System;

public class Constants  {

	/// <summary>
	/// Starts as three placeholders; addPlayers overwrites the slots in order from index 0.
	/// </summary>
	public static string[] Players = new string[]{"Test1","Test2","Test3"};
	
	public static int PlayerCount=0;
	public static int clientCount;
	public static int TotalPlayerCount ;
	public static string[] ConnectedPlayersId ;
	public static ArrayList OnGameScreen = new ArrayList();
	public static string UserIdentity="nil";
	public static int QuitCount=0;
	
	public static bool isMultiPlayerFoundMatch = false;
	public static string	ColorState="nil";
	public static ArrayList EndRaceAck = new ArrayList();
	public static bool isConnectionSlow = true;
	public static int msgSent = 0;
	public static int msgRcv = 0;
	
	public static ArrayList endRaceTime = new ArrayList();
	public static ArrayList endRaceName = new ArrayList();
	
	public static string fastestLap = string.Empty;
	public static int[] ranks = new int [4];
	public static float[] totalTime = new float[4];
	
	public static bool MultiPlayerLowBandwdith = false;
	
	/// <summary>
	/// An id already in any slot, placeholder or real, is ignored; e.g. the first new id replaces
	/// Test1 and PlayerCount becomes 1.
	/// </summary>
	public static void addPlayers(string PlayerId){
		Debug.Log("M in Constants adding player id "+ PlayerId);
		foreach (string list in Players) {
			if(PlayerId == list)
				return;
		}
		// A race holds the user and three others, so a further id has no slot.
		if(PlayerCount == Players.Length)
			return;
		Players[PlayerCount] = PlayerId;
		PlayerCount++;
	}
	public static int GetConnectedPlayersCount(){
		return ConnectedPlayersId.Length;
	}
	
	
	public static int ConnectedPlayers(){
		return PlayerCount;
	}
	
	public static int ConnectedClients(){
		return clientCount;
	}
	
	public static void AddClient(){
		clientCount++;
	}
	
	
	/// <summary>
	/// int.Parse throws on text that is not a whole number; ids are stored as boxed ints, so
	/// Contains matches by value and a repeat is skipped.
	/// </summary>
	public static void AddUserOnGameScreen(string pid){
		
		  int a = int.Parse(pid);
		if(OnGameScreen.Contains(a))
		{
			Debug.Log("User Already on Game Screen");
			return;
		}
		else
		{
			Debug.Log("User Added"+a);
			OnGameScreen.Add(a);
		}
		
	}
	public static void AddEndRaceACK(string pid){
		
		  int a = int.Parse(pid);
		if(EndRaceAck.Contains(a))
		{
			Debug.Log("User Already on Game Screen");
			return;
		}
		else
		{
			EndRaceAck.Add(a);
		}
	}
	
	public static int GetOnGameScreenCount(){
		
		try
		{
		Debug.Log("ReturningGetOnGameScreenCount"+OnGameScreen.Count);
		return OnGameScreen.Count;
			
		}
		catch
		{
			return 0;
		}
	}
	public static int GetEndRaceAckCount(){
		
		try
		{
		return EndRaceAck.Count;
			
		}
		catch
		{
			return 0;
		}
	}
	
	
	public static void AddQuitUser(){
		
		QuitCount ++;
		
	}
	
	 
	/// <summary>
	/// ColorState, isConnectionSlow, fastestLap, ranks, totalTime and MultiPlayerLowBandwdith keep
	/// their values across this reset.
	/// </summary>
	public static void ResetConstants(){
		
		Players = new string[]{"Test1","Test2","Test3"};
	
		PlayerCount=0;
		TotalPlayerCount = 0;
        OnGameScreen = new ArrayList();
		EndRaceAck = new ArrayList();
		clientCount = 0;
		UserIdentity = "nil";
	     QuitCount = 0;
		
		isMultiPlayerFoundMatch = false;
		msgRcv = 0;
		msgSent = 0;
		endRaceTime = new ArrayList();
		endRaceName = new ArrayList();
	}
	
	
	public static int HeighestRandom(){
		// Sorts in place, so later ValueIndex calls see ascending order; e.g. 7, 3, 12 becomes 3,
		// 7, 12 and 12 is returned. On an empty list the index is -1, which throws, and -1 is
		// returned.
		OnGameScreen.Sort();
		try{
		return int.Parse(OnGameScreen[OnGameScreen.Count - 1].ToString());
		}catch
		{
			return -1;
		}
		
	}
	
	public static int ValueIndex(int data){
		
		// Returns -1 when the id is absent.
		return OnGameScreen.IndexOf(data);
	}
	
	public static void AddEndRaceTime(string name, string time){
		
		Debug.Log("Name count"+endRaceName.Count.ToString());
		Debug.Log("Time count"+endRaceTime.Count.ToString());
		// Each name is recorded once, so endRaceName and endRaceTime stay parallel; each
		// endRaceTime entry is a two-element name and time array.
		if(endRaceName.Contains(name))
			return;
		
		string [] array = new string[2];
		array[0] = name;
		array[1] = time;
		endRaceName.Add(name);
		
		endRaceTime.Add(array);
	}
}
