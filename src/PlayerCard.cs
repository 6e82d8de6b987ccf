/*
 * Holds one leaderboard entry: profile sprite, name, score, rank, highest block and its level, a
 * board data string, and whether it is the current user.
 */
using UnityEngine;

public class PlayerCard  {

	public Sprite profileImage;
	public string playerName;
	public int highScore;
	public int rank;
	public int highBlockNum;
	public int highBlockGen;
	public string boardData;
	public bool isCurrentUser;
	
	public PlayerCard(Sprite image, string name, int score, int rankValue, int highBlock, int highBlockLevel, string metaData, bool currentUser)
	{
		profileImage = image;
		playerName = name;
		highScore = score;
		rank = rankValue;
		highBlockNum = highBlock;
		highBlockGen = highBlockLevel;
		boardData = metaData;
		isCurrentUser = currentUser;
	}
}
