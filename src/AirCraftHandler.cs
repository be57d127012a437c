/*
 * Runs the mission on the player's aircraft (HelicopterApache, tagged Player). The mission number is
 * GameConstants.levelNo (1 to 12); its objective codes must be reached in order: 1-4 rings (Hurdle.tag),
 * 5 runway landing, 6 take-off, 7 ship landing, 8 people rescued, 9 enemy bases destroyed. Free mode
 * has no objectives. Messages show on textMessageInfo and then call the named method: MissionFailed,
 * MissionComplete or EmptyFunction. A won mission scores its reward, saves the coins to "totalcash",
 * unlocks the next mission and raises "unlockedlevels". The game-over dialog's restart reloads the
 * level and its next button plays the next mission; the AttackButton switches the attack view and
 * its AttackInsideCamera.
 */
using UnityEngine;
using System.Collections;

public class AirCraftHandler : MonoBehaviour {

	public GameObject ControlShiftButton;
	public bool isAttackButtonPressed;
	public bool isHelpVisible;
	public int NoOfBases;

	public MissionDetail missionDetail;
	public GameOverDialog gameOverDialog;
	public int missionNo = 1;
	public int objectiveIndex;
	public int damageTaken;
	public float messageTime = 2f;

	// Objective codes and the reward in coins of missions 1 to 12.
	static readonly int[][] missionObjectives = {
		new int[] {6, 5},
		new int[] {6, 1, 5},
		new int[] {6, 1, 2, 5},
		new int[] {6, 9, 5},
		new int[] {6, 1, 2, 3, 5},
		new int[] {6, 7},
		new int[] {6, 8, 5},
		new int[] {6, 1, 2, 3, 4, 7},
		new int[] {6, 9, 7},
		new int[] {6, 8, 7},
		new int[] {6, 1, 2, 3, 4, 8, 5},
		new int[] {6, 9, 8, 5},
	};
	static readonly int[] missionRewards = {500, 750, 1000, 1250, 1500, 1750, 2000, 2250, 2500, 2750, 3000, 3500};

	private MissionLevels mission = new MissionLevels();
	private int objectiveCount;
	private int reward;
	private bool missionEnded;
	private TextMesh textMessageInfo;
	private GameObject nextButton;

	void Awake () {
		GameConstants.Reset();
		if (GameConstants.CurrentGameMode == GameMode.CareerMode) {
			missionNo = System.Math.Clamp(GameConstants.levelNo, 1, missionRewards.Length);
			GameConstants.levelNo = missionNo;
			mission.levelValues = missionObjectives[missionNo - 1];
			objectiveCount = mission.levelValues.Length;
			reward = missionRewards[missionNo - 1];
		}
	}

	void Start () {
		if (GameObject.Find("textMessageInfo"))
			textMessageInfo = GameObject.Find("textMessageInfo").GetComponent<TextMesh>();
		if (ControlShiftButton == null)
			ControlShiftButton = GameObject.Find("ControlShiftButton");
		if (missionDetail == null && GameObject.Find("MissionDetail"))
			missionDetail = GameObject.Find("MissionDetail").GetComponent<MissionDetail>();
		if (missionDetail != null && missionDetail.NoOfBasesArr != null)
			NoOfBases = missionDetail.NoOfBasesArr.Length;

		if (GameObject.Find("AttackButton"))
			GameObject.Find("AttackButton").GetComponent<DialogButton>().TouchDown_Click_Event += AttackButton_OnClick;

		if (gameOverDialog == null && GameObject.Find("GameOverDialog"))
			gameOverDialog = GameObject.Find("GameOverDialog").GetComponent<GameOverDialog>();
		if (gameOverDialog != null) {
			gameOverDialog.transform.FindChild("gameover_button_restart").GetComponent<DialogButton>().TouchDown_Click_Event += RestartButton_OnClick;
			nextButton = gameOverDialog.transform.FindChild("gameover_button_next").gameObject;
			nextButton.GetComponent<DialogButton>().TouchDown_Click_Event += NextButton_OnClick;
			gameOverDialog.gameObject.SetActive(false);
		}
		if (objectiveCount > 0)
			ShowMissionStatMessage("Mission " + missionNo + ": " + objectiveCount + " objectives", "EmptyFunction");
	}

	public void CheckMissionStat(int code)
	{
		if (missionEnded || GameConstants.isGameOver || objectiveIndex >= objectiveCount || mission.GetLevelValue(objectiveIndex) != code)
			return;
		Debug.Log("Mission objective code " + code);
		objectiveIndex++;
		if (objectiveIndex < objectiveCount) {
			ShowMissionStatMessage("Objective " + objectiveIndex + "/" + objectiveCount + " complete", "EmptyFunction");
		} else {
			missionEnded = true;
			GameConstants.isGameOver = true;
			ShowMissionStatMessage("Mission Complete", "MissionComplete");
		}
	}

	public void RescuingPeopleObjectiveCompleted()
	{
		CheckMissionStat(8);
	}

	public void ShowMissionStatMessage(string text, string method)
	{
		if (textMessageInfo != null)
			textMessageInfo.text = text;
		Debug.Log(text);
		Invoke(method, messageTime);
	}

	public void ShowDestroyBaseStatMessage(string text, string method)
	{
		ShowMissionStatMessage(text, method);
	}

	public void CalculateScore(int points)
	{
		GameConstants.totalCoins += points;
	}

	public void DoDamage()
	{
		damageTaken++;
	}

	public void EmptyFunction()
	{
	}

	public void MissionFailed()
	{
		missionEnded = true;
		GameConstants.isGameOver = true;
		GameConstants.isMissionFailed = true;
		ShowGameOver(false, 0, PlayerPrefs.GetInt("totalcash"));
	}

	public void MissionComplete()
	{
		CalculateScore(reward);
		int totalCash = PlayerPrefs.GetInt("totalcash") + GameConstants.totalCoins;
		PlayerPrefs.SetInt("totalcash", totalCash);
		GameConstants.totalCash = totalCash;
		if (missionNo < missionRewards.Length) {
			PlayerPrefs.SetInt("l1m" + (missionNo + 1), 1);
			PlayerPrefs.SetInt("unlockedlevels", System.Math.Max(PlayerPrefs.GetInt("unlockedlevels", 1), missionNo + 1));
		}
		PlayerPrefs.Save();
		ShowGameOver(true, GameConstants.totalCoins, totalCash);
	}

	void ShowGameOver(bool success, int coins, int totalCash)
	{
		if (gameOverDialog == null)
			return;
		gameOverDialog.gameObject.SetActive(true);
		StartCoroutine(FillGameOverDialog(success, coins, totalCash));
	}

	// Waits a frame so that the dialog, hidden since the level started, has run its Start.
	IEnumerator FillGameOverDialog(bool success, int coins, int totalCash)
	{
		yield return null;
		gameOverDialog.Show(success);
		nextButton.SetActive(success && missionNo < missionRewards.Length);
		gameOverDialog.SetHeadshotText(damageTaken);
		gameOverDialog.SetRewardValue(coins + string.Empty);
		gameOverDialog.SetTargetObjectiveText(objectiveIndex + "/" + objectiveCount);
		gameOverDialog.SetTotalPoints(totalCash + string.Empty);
	}

	void AttackButton_OnClick(GameObject sender)
	{
		isAttackButtonPressed = !isAttackButtonPressed;
		GameObject.Find("AttackInsideCamera").GetComponent<Camera>().enabled = isAttackButtonPressed;
	}

	void RestartButton_OnClick(GameObject sender)
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	void NextButton_OnClick(GameObject sender)
	{
		GameConstants.levelNo = missionNo + 1;
		Application.LoadLevel(Application.loadedLevel);
	}
}
