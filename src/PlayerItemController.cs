/*
 * Displays one player's leaderboard row for a chosen block mode. GetPlayerScoreAndMeta clears the
 * row and starts a coroutine on googleController, whose callback ReceiveScoreAndMetaResult either
 * fills the fields or shows a no-data message. The view button is unhooked while loading and
 * rehooked only when a ranked card arrives. ShowMetaData can then hand the stored card and mode
 * string to the MetaBoardCreator found through the object tagged MetaBoard.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerItemController : MonoBehaviour {

	public GoogleController googleController;
	public LanguageController languageController;

	public Image image;
	public Image loadingImage;
	public Text rankText;
	public Text nameText;
	public Text scoreText;
	public Text viewButtonText;
	public Text highBlockText;
	public Text highBlockGenText;
	
	public Text timeScaleText;

	public GameObject button;
	public GameObject highBlock;
	
	public GameObject panel;

	public GameObject highscoreBoardController;
	GameObject metaBoardHolder;
	
	MetaBoardCreator creator;

	public PlayerCard card;

	public string timeCode;

	public string numGame;

	public string numGameType;

	bool isInitialized = false;
	int highBlockFontSize;
	
	// Use this for initialization
	void Awake () {

		panel = gameObject;

		viewButtonText = button.GetComponentInChildren<Text>();

		// highBlock needs at least two Text children: the first shows the block number, the second
		// its level.
		highBlockText = highBlock.GetComponentsInChildren<Text>()[0]; 
		highBlockGenText = highBlock.GetComponentsInChildren<Text>()[1]; 
		// Kept as the size for one-digit block numbers, since UpdateData shrinks the text for
		// longer numbers.
		highBlockFontSize = highBlockText.fontSize;
		
		Initalize();
	}
	
	void Initalize()
	{
		// Needs a scene object tagged MetaBoard whose MetaBoardHolder has a boardObject carrying a
		// MetaBoardCreator, or the following lines hit a null reference.
		metaBoardHolder = GameObject.FindGameObjectWithTag("MetaBoard");
		highscoreBoardController = metaBoardHolder.GetComponent<MetaBoardHolder>().boardObject;
		creator = highscoreBoardController.GetComponent<MetaBoardCreator>();

		button.GetComponent<Button>().onClick.AddListener(ShowMetaData);

		isInitialized = true;
	}
	
	public void SetButton()
	{
		metaBoardHolder = GameObject.FindGameObjectWithTag("MetaBoard");
		highscoreBoardController = metaBoardHolder.GetComponent<MetaBoardHolder>().boardObject;
		creator = highscoreBoardController.GetComponent<MetaBoardCreator>();

		button.GetComponent<Button>().onClick.AddListener(ShowMetaData);
	}
	
	public void GetPlayerScoreAndMeta(int blockMode)
	{
		numGame = blockMode.ToString();
		viewButtonText.text = string.Empty;
		
		rankText.text = string.Empty;
		nameText.text = string.Empty;
		scoreText.text = string.Empty;
		highBlockText.text = string.Empty;
		highBlockGenText.text = string.Empty;
		
		loadingImage.gameObject.SetActive(true);
		
		// Until a ranked result arrives, clicking the button opens no board.
		button.GetComponent<Button>().onClick.RemoveListener(ShowMetaData);
		
		StartCoroutine(googleController.GetPlayerScoreAtMode(blockMode, ReceiveScoreAndMetaResult));
	}
	
	
	public void ReceiveScoreAndMetaResult(PlayerCard card)
	{
		this.card = card;

		loadingImage.gameObject.SetActive(false);
		
		// Rank 0 counts as no entry, and the button stays unhooked.
		if(card == null ||  card.rank == 0)
		{
			viewButtonText.text = languageController.GetText("highScoresNoBoardData");
		}
		else
		{ 										
			UpdateData(card);
			
			button.GetComponent<Button>().onClick.AddListener(ShowMetaData);
		}
	}



	public void SetMetaData(string metaData)
	{
		// Needs card to be non-null, which holds only after ReceiveScoreAndMetaResult has received
		// a card.
		card.boardData = metaData;
	}

	void UpdateData(PlayerCard card)
	{
		image.sprite = card.profileImage;
		rankText.text = card.rank.ToString();
		nameText.text = card.playerName;
		scoreText.text = card.highScore.ToString();
		highBlockText.text = card.highBlockNum.ToString();
		highBlockGenText.text = "lv" + card.highBlockGen.ToString() + " ";
		numGameType = " ";
		// Example: 250 has three digits, falls to the under-1000 branch and gets size 16, while
		// anything of 100000 or more gets 6.
		if (card.highBlockNum < 10)
		{
			highBlockText.fontSize = highBlockFontSize;
		}
		else if (card.highBlockNum < 100)
		{
			highBlockText.fontSize = 18;
		}
		else if (card.highBlockNum < 1000)
		{
			highBlockText.fontSize = 16;
		}
		else if (card.highBlockNum < 10000)
		{
			highBlockText.fontSize = 12;
		}
		else if (card.highBlockNum < 100000)
		{
			highBlockText.fontSize = 8;
		}
		else
		{
			highBlockText.fontSize = 6;
		}
		viewButtonText.text = languageController.GetText("highScoresViewBoard");
	}
	
	void ShowMetaData()
	{
		creator.ShowBoard(card," ",numGame,numGameType);
	}
}
