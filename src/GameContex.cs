/*
 * Static fields shared by every scene, since statics outlive scene loads.
 */
using UnityEngine;

public class GameContex
{
	public static int numScore;
	public static int numCoin;

	/// <summary>
	/// Lives at the start of a session.
	/// </summary>
	public static int numLifes = 3;

	public static int curLevel = 1;
	public static int nextLevel = 2;

	public static bool isSupperMario;
	public static bool isShooting;
	public static bool isShield;

	public static bool isBonusThenClickUnityAds;

	public static int numShowUnityads = 0;

	public static bool admodShowReadyScene = true;

}
