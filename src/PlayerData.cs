using System;
using UnityEngine;

[Serializable]
public class PlayerData : MonoBehaviour
{
	public int[] highscore;
	public int[] bossLvlReached;

}
